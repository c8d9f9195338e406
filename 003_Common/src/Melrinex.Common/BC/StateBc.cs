/*
 * Resolves states and countries for address handling by wrapping a state-country repository built
 * on a context created per instance. Free-text names are normalised to the spelling the repository
 * is queried with before lookup. Id lookups by state name, country name or SAP key return 0 when
 * nothing matches, so callers must treat 0 as not found. Several methods project repository rows
 * into StateVem lists of name and id.
 */
using System.Collections.Generic;
using Melrinex.Common.EDM;
using Melrinex.Common.Repositories;
using Melrinex.Common.Utilities;
using Melrinex.Common.VEM;
namespace Melrinex.Common.BC
{
  public class StateBc
  {
    private readonly CommonEntities _commonEntities;
    public EStateCountryRepository EStatesCountryRepository;
    public StateBc()
    {
      _commonEntities = new CommonEntities();
      EStatesCountryRepository = new EStateCountryRepository(_commonEntities);
    }
    /// <summary>
    ///  El sistema cuenta con la opcion de descargar el campo en español
    /// </summary>
    /// <param name="stateId">Identificador del estado</param>
    /// <returns> retorna estado en español</returns>
    public string GetSpanishAddressState(long stateId)
    {
      
      var state = EStatesCountryRepository.GetStateFromId(stateId);
      if (state != null)
        return state.State;
      // An unknown id yields an empty string, not null.
      return "";
    }
    public long GetStateByStateName(string state)    
    {
      // Comparisons are exact and case-sensitive: "ESTADO DE MEXICO" becomes "México", but "Estado
      // de Mexico" is passed to the repository unchanged.
      if (state == "ESTADO DE MEXICO" || state == "ESTADO DE MÉXICO" || state == "mexico" || state == "Mexico")
        state = "México";
      // The listed abbreviations of the federal district are rewritten to "Distrito Federal"
      // before lookup.
      if (state == "DF" || state == "df" || state == "D.F." || state == "D.F")
        state = "Distrito Federal";
      var stateFinded = EStatesCountryRepository.GetStateByName(state);
      if (stateFinded != null)
        return stateFinded.Id;
      return 0;
    }

    public long GetCountryByCountryName(string country)
    {
      // Upper, title and lower-case spellings without the accent, plus "MÉXICO", are mapped to
      // "México". Any other spelling reaches the repository as given.
      if (country == "MEXICO" || country == "Mexico" || country == "MÉXICO" || country == "mexico")
        country = "México";
      var countryFinded = EStatesCountryRepository.GetCountryFromName(country);
      if (countryFinded != null)
        return countryFinded.Id;
      return 0;
    }

    /// <param name="countryId"> país seleccionado para desplegar los estados que contiene</param>
    /// <returns> retorna una lista de estados </returns>
    public List<StateVem> GetAddressStatesByCountryId(long countryId)
    {
      var addressStates = EStatesCountryRepository.GetStatesFromCountryId(countryId);
      var addressStatesList = new List<StateVem>();
      foreach (var addressState in addressStates)
      {
        var stateVem = new StateVem();
        stateVem.Name = addressState.State;
        stateVem.Id = addressState.Id;
        addressStatesList.Add(stateVem);
      }
      return addressStatesList;
    }
    public CountryVem GetCountryById(long countryId)
    {
      var countryVem = EStatesCountryRepository.GetCountryById(countryId);
      return countryVem;
    }
    public List<StateVem> GetAddressMexicoStates()
    {
      // This assumes a country named exactly "México" exists, because if the lookup returns null,
      // reading Id throws.
      var mexicoCountry = EStatesCountryRepository.GetCountryFromName("México");
      var addressStates = EStatesCountryRepository.GetStatesFromCountryId(mexicoCountry.Id);
      var addressStatesList = new List<StateVem>();
      foreach (var addressState in addressStates)
      {
        var stateVem = new StateVem();
        stateVem.Name = addressState.State;
        stateVem.Id = addressState.Id;
        addressStatesList.Add(stateVem);
      }
      return addressStatesList;
    }
    public long GetStateCodeByStateId(long stateId)
    {      
      var state = EStatesCountryRepository.GetStateFromId(stateId);      
      // The state must exist, since it is dereferenced without a null check, and a missing
      // StateCode returns 0.
      if (state.StateCode.HasValue)
        return state.StateCode.Value;
      return 0;
    }
    public string GetSatCodeByStateId(long stateId)
    {
      var state = EStatesCountryRepository.GetStateFromId(stateId);      
      // This has the same precondition as GetStateCodeByStateId: an id with no state row throws
      // here rather than returning null.
      return state.SatCode;
    }
    public StateVem GetStateById(long stateId)
    {
      var state = EStatesCountryRepository.GetStateVemFromId(stateId);
      return state;
    }
    public List<StateVem> GetStatesByCountryIdAndName(string name, long countryId)
    {
      var state = EStatesCountryRepository.GetStatesFromCountryIdAndName(name, countryId);
      return state;
    }
    public long GetStateIdBySap(string sap)
    {
      var state = EStatesCountryRepository.GetStateBySap(sap);
      if (state != null)
      {
        return state.Id;
      }
      return 0;
    }
  }
}
