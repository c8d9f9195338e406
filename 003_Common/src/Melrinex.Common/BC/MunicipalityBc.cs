/*
 * Serves municipality lookups by building its own data context and repository. Most queries pass
 * straight through, and two are reshaped into code-to-description dictionaries.
 */
using System.Collections.Generic;
using System.Linq;
using Melrinex.Common.EDM;
using Melrinex.Common.Repositories;
using Melrinex.Common.Vem;

namespace Melrinex.Common.Bc
{
  public class MunicipalityBc
  {
    /// <summary>
    /// This context is created per instance and shared only with the repository below, so every
    /// query from one MunicipalityBc runs against the same context.
    /// </summary>
    private readonly CommonEntities _commonEntities;
    private readonly MunicipalityRepository _municipalityRepository;
    public MunicipalityBc()
    {
      _commonEntities = new CommonEntities();
      _municipalityRepository = new MunicipalityRepository(_commonEntities);
    }

    public MunicipalityVem GetMunicipalityById(long id)
    {
      var respuesta = _municipalityRepository.GetMunicipalityById(id);
      return respuesta;
    }

    public List<MunicipalityVem> GetMunicipalityDescriptionByFullCode(string code)
    {
     var municipalities = _municipalityRepository.GetMunicipalitiesByFullCode(code);
     return municipalities;
    }
    public Dictionary<string, string> GetMunicipalityByCode(string code)
    {
      var municipalities = _municipalityRepository.GetMunicipalityByCode(code);
      // ToDictionary keys on Code, so a duplicate code or a null code among the returned
      // municipalities makes it throw instead of returning a partial map.
      return municipalities.ToDictionary(municipality => municipality.Code, municipality => municipality.Description);
    }
    public MunicipalityVem GetMunicipalityCodeByName(string name)
    {
      return _municipalityRepository.GetMunicipalityCodeByName(name);
    }
    public List<MunicipalityVem> GetMunicipalitiesByName(string name)
    {
      return _municipalityRepository.GetMunicipalitiesByName(name);
    }

    public Dictionary<string, string> GetAllMunicipalitys(string description)
    {
      var municipalities = _municipalityRepository.GetAllEMunicipalities();
      // This applies the same code-to-description projection as GetMunicipalityByCode to every
      // municipality the repository returns, and duplicate codes throw here too.
      return municipalities.ToDictionary(municipality => municipality.Code, municipality => municipality.Description);
    }

  }
}
