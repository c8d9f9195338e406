/*
 * Reads states, countries and postal codes from an Entity Framework object context that is handed
 * in once and kept for the repository's lifetime. Each method builds a LINQ-to-Entities query on
 * one entity set and filters it. Some methods return the entities themselves; others project rows
 * into StateVem, CountryVem or EPostalCodeVem, so the database only selects the mapped columns. A
 * query runs when ToList or FirstOrDefault is called, and single-row lookups return null when
 * nothing matches. The constructor turns on lazy loading on the passed context, so the change
 * reaches every other user of that same context instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Objects;
using Melrinex.Common.EDM;
using Melrinex.Common.VEM;

namespace Melrinex.Common.Repositories
{
    /// <summary>
    /// Holds no state besides the context and never disposes it, so the caller owns the context and
    /// its lifetime.
    /// </summary>
    public class EStateCountryRepository
    {
        /// <summary>
        /// Shared by every query in this class and assigned only in the constructor.
        /// </summary>
        CommonEntities CommonEntities;

        public EStateCountryRepository(CommonEntities context)
        {
            CommonEntities = context;
            // With lazy loading on, navigation properties of the returned entities load on first
            // access. That only works while the context is still alive. The setting is changed on
            // the caller's context, not on a copy.
            CommonEntities.ContextOptions.LazyLoadingEnabled = true;
        }

        internal List<EState> GetStatesFromCountryId(long countryId)
        {
            // Returns an empty list, not null, when the country has no states.
            var states = CommonEntities.EStates.Where(s => s.CountryId == countryId).ToList();
            return states;
        }

        internal List<StateVem> GetStatesFromCountryIdAndName(String name, long countryId)
        {
            // Contains is run as a substring match in the database, so "Jal" matches "Jalisco".
            // Rows whose PayrollSatCode is null are dropped, so every returned SatCode is set.
            var states = CommonEntities.EStates.Where(s => s.CountryId == countryId && s.State.Contains(name) && s.PayrollSatCode != null).Select(s=>new StateVem() {Id = s.Id, Name = s.State, SatCode = s.PayrollSatCode}).ToList();
            return states;
        }

        internal List<EState> GetStatesFromCountryCode(string countryCode)
        {
            // Compares the parameter against the state's own SatCode column by exact equality, not
            // against CountryId.
            var states = CommonEntities.EStates.Where(s => s.SatCode == countryCode).ToList();
            return states;
        }

        internal List<ECountry> GetCountryList()
        {
            // The identity Select adds no filter, so every country row is loaded into memory.
            var listaPaises = CommonEntities.ECountries.Select(s => s).ToList();
            return listaPaises;
        }

        internal List<VEM.CountryVem> GetCountryListVem()
        {
            // Countries without c_Pais are excluded, so each CountryVem carries a non-null
            // SatCode.
            var listaPaises = CommonEntities.ECountries.Where(s=>s.c_Pais != null).Select(s => new VEM.CountryVem() { Id = s.Id, Name = s.Country, SatCode = s.c_Pais }).ToList();
            return listaPaises;
        }
        internal EState GetStateFromId(long stateId)
        {
            // Returns null when no row has this Id.
            var state = CommonEntities.EStates.Where(s => s.Id == stateId).FirstOrDefault();
            return state;
        }

        internal StateVem GetStateVemFromId(long stateId)
        {
            // Unlike GetStatesFromCountryIdAndName, this does not filter on PayrollSatCode, so
            // SatCode can be null here.
            var state = CommonEntities.EStates.Where(s => s.Id == stateId).Select(s=>new StateVem() {Id = s.Id, Name = s.State, SatCode = s.PayrollSatCode}).FirstOrDefault();
            return state;
        }

        internal EState GetStateByName(string stateName)
        {
            // Exact equality, not a substring match. Case sensitivity follows the database
            // collation. If several rows share the name, the query has no ordering, so which row
            // comes first is not fixed.
            var state = CommonEntities.EStates.Where(s => s.State == stateName).FirstOrDefault();
            return state;
        }

        internal ECountry GetCountryFromId(long countryId)
        {
            // Returns the tracked entity, or null when the Id is absent.
            var country = CommonEntities.ECountries.Where(s => s.Id == countryId).FirstOrDefault();
            return country;
        }

        internal CountryVem GetCountryById(long countryId)
        {
            // Same lookup as GetCountryFromId but projected. SatCode comes straight from c_Pais
            // and may be null.
            var country = CommonEntities.ECountries.Where(s => s.Id == countryId).Select(s=>new CountryVem() {Id = s.Id, Name = s.Country, SatCode = s.c_Pais}).FirstOrDefault();
            return country;
        }

        internal ECountry GetCountryFromName(string countryName)
        {
            // Substring match with no ordering. If the text appears in several country names,
            // which one FirstOrDefault returns is not defined by the query.
            var country = CommonEntities.ECountries.Where(s => s.Country.Contains(countryName)).FirstOrDefault();
            return country;
        }

        internal List<CountryVem> GetCountriesFromName(string countryName)
        {
            // Take(100) comes before ToList, so the cap of 100 rows is applied in the database
            // query, not after loading.
            var country = CommonEntities.ECountries.Where(s => s.Country.Contains(countryName) && s.c_Pais != null).Select(s => new VEM.CountryVem() { Id = s.Id, Name = s.Country, SatCode = s.c_Pais }).Take(100).ToList();
            return country;
        }

        internal CountryVem GetCountryByCode(String countryCode)
        {
            // Exact match on c_Pais. Returns null when no country carries that code.
            var country = CommonEntities.ECountries.Where(s => s.c_Pais == countryCode).Select(s => new VEM.CountryVem() { Id = s.Id, Name = s.Country, SatCode = s.c_Pais }).FirstOrDefault();
            return country;
        }

        internal List<ECountry> GetCountryListWithPhoneCode()
        {
            // Keeps only countries that have a PhoneCode.
            var countries = CommonEntities.ECountries.Where(s => s.PhoneCode != null).ToList();
            return countries;
        }

        internal ECountry GetCountryIdByPhoneCode(long phoneCode)
        {
            // Returns the whole country entity, not just its Id, or null when no row has that
            // phone code.
            var country = CommonEntities.ECountries.Where(s => s.PhoneCode == phoneCode).FirstOrDefault();
            return country;
        }

        /// <summary>
        /// The postal code is always matched as a substring, so "450" also matches "45000".
        /// Locality, municipality and stateCode each add an exact-equality filter only when
        /// non-empty. The three checks give eight branches, and each branch builds its own query.
        /// For example, an empty locality, municipality "039" and stateCode "JAL" reach the branch
        /// that filters on postal code, municipality and state. Every branch projects the same
        /// three fields, and Locality is never copied into the result.
        /// </summary>
        internal List<EPostalCodeVem> GetPostalCodeList(string locality, string municipality, string stateCode, string postalCode)
        {
            // A null or empty locality sends the call to the outer else, where locality is not
            // filtered at all.
            if (!string.IsNullOrEmpty(locality))
            {
                if (!string.IsNullOrEmpty(municipality))
                {
                    // All three optional filters are present here, which is the narrowest query.
                    if (!string.IsNullOrEmpty(stateCode))
                    {
                        var postalCodesStates = CommonEntities.EPostalCodes
                            .Where(
                                s =>
                                    s.PostalCode.Contains(postalCode) && s.Locality == locality &&
                                    s.MunicipalityCode == municipality && s.StateCode == stateCode).Select(
                                        s =>
                                        new EPostalCodeVem()
                                            {
                                                Municipality = s.MunicipalityCode,
                                                PostalCode = s.PostalCode,
                                                StateCode = s.StateCode
                                            })
                            .ToList();
                        return postalCodesStates;
                    }
                    else
                    {
                        // State code was omitted, so rows from any state with this locality and
                        // municipality match.
                        var postalCodes = CommonEntities.EPostalCodes
                            .Where(
                                s =>
                                    s.PostalCode.Contains(postalCode) && s.Locality == locality &&
                                    s.MunicipalityCode == municipality).Select(
                                        s =>
                                        new EPostalCodeVem()
                                            {
                                                Municipality = s.MunicipalityCode,
                                                PostalCode = s.PostalCode,
                                                StateCode = s.StateCode
                                            })
                            .ToList();
                        return postalCodes;
                    }

                }
                else
                {
                    // Municipality was omitted, so only locality and state narrow the match.
                    if (!string.IsNullOrEmpty(stateCode))
                    {
                        var postalCodesState = CommonEntities.EPostalCodes
                            .Where(
                                s =>
                                    s.PostalCode.Contains(postalCode) && s.Locality == locality &&
                                    s.StateCode == stateCode).Select(
                                        s =>
                                        new EPostalCodeVem()
                                            {
                                                Municipality = s.MunicipalityCode,
                                                PostalCode = s.PostalCode,
                                                StateCode = s.StateCode
                                            })
                            .ToList();
                        return postalCodesState;
                    }
                    else
                    {
                        // Only locality narrows the postal-code match here.
                        var postalCodes = CommonEntities.EPostalCodes
                            .Where(s => s.PostalCode.Contains(postalCode) && s.Locality == locality)
                            .Select(s => new EPostalCodeVem()
                                             {
                                                 Municipality = s.MunicipalityCode,
                                                 PostalCode = s.PostalCode,
                                                 StateCode = s.StateCode
                                             })
                            .ToList();
                        return postalCodes;
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(municipality))
                {
                    if (!string.IsNullOrEmpty(stateCode))
                    {
                        // Locality is ignored in this half; municipality and state code filter the
                        // rows.
                        var postalCodesStates = CommonEntities.EPostalCodes
                            .Where(
                                s =>
                                    s.PostalCode.Contains(postalCode) && s.MunicipalityCode == municipality &&
                                    s.StateCode == stateCode).Select(
                                        s =>
                                        new EPostalCodeVem()
                                            {
                                                Municipality = s.MunicipalityCode,
                                                PostalCode = s.PostalCode,
                                                StateCode = s.StateCode
                                            })
                            .ToList();
                        return postalCodesStates;
                    }
                    else
                    {
                        // Only municipality narrows the postal-code match.
                        var postalCodes = CommonEntities.EPostalCodes
                            .Where(s => s.PostalCode.Contains(postalCode) && s.MunicipalityCode == municipality)
                            .Select(s => new EPostalCodeVem()
                                             {
                                                 Municipality = s.MunicipalityCode,
                                                 PostalCode = s.PostalCode,
                                                 StateCode = s.StateCode
                                             })
                            .ToList();
                        return postalCodes;
                    }

                }
                else
                {
                    if (!string.IsNullOrEmpty(stateCode))
                    {
                        // Only the state code narrows the postal-code match.
                        var postalCodesState = CommonEntities.EPostalCodes
                            .Where(s => s.PostalCode.Contains(postalCode) && s.StateCode == stateCode)
                            .Select(s => new EPostalCodeVem()
                                             {
                                                 Municipality = s.MunicipalityCode,
                                                 PostalCode = s.PostalCode,
                                                 StateCode = s.StateCode
                                             })
                            .ToList();
                        return postalCodesState;
                    }
                    else
                    {
                        // No optional filter was given, so the postal-code substring is the only
                        // condition and it is applied to the whole table.
                        var postalCodes = CommonEntities.EPostalCodes.Where(s => s.PostalCode.Contains(postalCode))
                            .Select(s => new EPostalCodeVem()
                                             {
                                                 Municipality = s.MunicipalityCode,
                                                 PostalCode = s.PostalCode,
                                                 StateCode = s.StateCode
                                             })
                            .ToList();
                        return postalCodes;
                    }
                }
            }
        }

        internal ECountry GetCountryCodeIdInGrouping(string countryCode, string grouping)
        {
            // Both the code and the grouping must match exactly. Returns null if either differs
            // from every row.
            var country =
                    CommonEntities.ECountries.Where(s => s.c_Pais == countryCode && s.Groupings == grouping).FirstOrDefault();
            return country;
        }

        internal EState GetStateBySap(String sap)
        {
            // Exact match on the SAP column. Returns null when nothing matches, and if several
            // rows share the value, which one comes first is not fixed.
            var eState = CommonEntities.EStates.Where(s => s.SAP == sap).FirstOrDefault();
            return eState;
        }
    }
}
