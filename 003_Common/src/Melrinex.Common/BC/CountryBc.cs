/*
 * Business layer for country and postal-code lookups, built on an EStateCountryRepository that
 * shares a CommonEntities context created by the constructor. Some methods turn ECountry entities
 * into CountryVem objects here, through GetCountryVem or GetCountryLiteVem. Others pass on
 * CountryVem or EPostalCodeVem results that the repository already built. When no country is
 * found, the methods report it differently: an empty string, null, 0 or false.
 */
using Melrinex.Common.EDM;
using Melrinex.Common.Repositories;
using Melrinex.Common.VEM;
using System;
using System.Collections.Generic;

namespace Melrinex.Common.BC
{
    public class CountryBc
    {
        /// <summary>
        /// Each instance creates its own context in the constructor, and the repository below is
        /// bound to it; the repository field is public and not readonly, so it can be reassigned.
        /// </summary>
        private readonly CommonEntities _commonEntities;
        public EStateCountryRepository EStatesCountryRepository;
        public CountryBc()
        {
            this._commonEntities = new CommonEntities();
            this.EStatesCountryRepository = new EStateCountryRepository(this._commonEntities);
        }

        /// <summary>
        /// Returns the entity's Country text for the id, or an empty string when no row matches.
        /// </summary>
        public string GetSpanishAddressCountry(long countryId)
        {
            var eCountry = this.EStatesCountryRepository.GetCountryFromId(countryId);

            if (eCountry != null)
                return eCountry.Country;

            return "";
        }

        /// <summary>
        /// Copies name, key, nationality and id for each country, in the order the repository
        /// returns them; phone code is left unset.
        /// </summary>
        public List<CountryVem> GetAddressCountries()
        {
            var countries = this.EStatesCountryRepository.GetCountryList();

            var vemCountries = new List<CountryVem>();
            foreach (var country in countries)
            { 
                var countryVem = new CountryVem();
                countryVem.Name = country.Country;
                countryVem.Key = country.Key;
                countryVem.Nationality = country.Nationality;
                countryVem.Id = country.Id;
                vemCountries.Add(countryVem);
            }


            return vemCountries;
        }

        /// <summary>
        /// Looks the country up by a fixed name and returns a one-element list with only its name
        /// and id filled.
        /// </summary>
        public List<CountryVem> GetAddressCountriesMexico()
        {
            var country = this.EStatesCountryRepository.GetCountryFromName("México");
            var vemCountries = new List<CountryVem>();
            var countryVem = new CountryVem();
            countryVem.Name = country.Country; 
            countryVem.Id = country.Id;
            vemCountries.Add(countryVem);
            return vemCountries;
        }


        /// <summary>
        /// Keyed by country Key, so two countries with the same Key make Dictionary.Add throw
        /// ArgumentException, and a null Key throws ArgumentNullException.
        /// </summary>
        public Dictionary<string, string> GetCountriesList()
        {
            var countries = this.EStatesCountryRepository.GetCountryList();
            var list = new Dictionary<string, string>();

            foreach (var country in countries)
            {
                list.Add(country.Key, country.Country);
            }

            return list;
        }

        /// <summary>
        /// Maps the match with GetCountryVem, or returns null when the name finds nothing.
        /// </summary>
        public CountryVem GetCountryByName(string name)
        {
            var country = this.EStatesCountryRepository.GetCountryFromName(name);

            if (country != null)
            {
                var countryVem = this.GetCountryVem(country);
                return countryVem;
            }
            return null;
        }

        public List<CountryVem> GetCountriesByName(string name)
        {
            return this.EStatesCountryRepository.GetCountriesFromName(name);
        }

        public CountryVem GetCountryByCode(string code)
        {
            return this.EStatesCountryRepository.GetCountryByCode(code);
        }

        /// <summary>
        /// Same mapping and null result as GetCountryByName, but matched by id.
        /// </summary>
        public CountryVem GetCountryById(long id)
        {
            ECountry eCountry = this.EStatesCountryRepository.GetCountryFromId(id);

            if (eCountry != null)
            {
                var countryVem = this.GetCountryVem(eCountry);
                return countryVem;
            }

            return null;
        }

        /// <summary>
        /// Uses the lite mapping, so each item carries only phone code, name and id.
        /// </summary>
        public List<CountryVem> GetCountriesWithPhoneCodeById()
        {
            var eCountryList = this.EStatesCountryRepository.GetCountryListWithPhoneCode();
            var countryVemList = new List<CountryVem>();


            foreach (var eCountry in eCountryList)
            {
                countryVemList.Add(this.GetCountryLiteVem(eCountry));
            }
            return countryVemList;
        }

        /// <summary>
        /// Returns the matching country's Id, not its phone code; no match gives 0.
        /// </summary>
        public Int64 GetCountryByPhoneCode(Int64 phoneCode)
        {
            var eCountry = this.EStatesCountryRepository.GetCountryIdByPhoneCode(phoneCode);

            if (eCountry != null)
                return eCountry.Id;

            return 0;
        }

        public List<EPostalCodeVem> GetAddressPostalCode(string locality, string municipality, string stateCode, string postalCode)
        {
            var postalCodes = this.EStatesCountryRepository.GetPostalCodeList(locality, municipality, stateCode, postalCode);

            return postalCodes;
        }

        /// <summary>
        /// Passes null for locality, municipality and state code, leaving the postal code as the
        /// only value supplied.
        /// </summary>
        public List<EPostalCodeVem> GetAddressPostalCode(string postalCode)
        {
            var vemPostalCode = this.EStatesCountryRepository.GetPostalCodeList(null, null, null, postalCode);

            return vemPostalCode;
        }

        /// <summary>
        /// True whenever the repository returns any record for the code and grouping pair; null
        /// means false.
        /// </summary>
        public bool CountryCodeIsInGrouping(string countryCode, string grouping)
        {
            var country = this.EStatesCountryRepository.GetCountryCodeIdInGrouping(countryCode, grouping);

            if (country == null)
                return false;

            return true;
        }

        private CountryVem GetCountryVem(ECountry eCountry)
        {
            return new CountryVem()
                {
                    Key = eCountry.Key,
                    Name = eCountry.Country,
                    Nationality = eCountry.Nationality,
                    Id = eCountry.Id
                };
        }

        /// <summary>
        /// PhoneCode is nullable on the entity and is cast only when present, otherwise the view
        /// object's PhoneCode is left untouched.
        /// </summary>
        private CountryVem GetCountryLiteVem(ECountry eCountry)
        {
            var countryVem = new CountryVem();
            if (eCountry.PhoneCode != null)
                countryVem.PhoneCode = (Int64)eCountry.PhoneCode;
            countryVem.Name = eCountry.Country;
            countryVem.Id = eCountry.Id;
            return countryVem;
        }
    }
}
