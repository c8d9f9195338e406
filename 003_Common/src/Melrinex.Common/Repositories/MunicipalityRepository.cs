using System.Collections.Generic;
using System.Linq;
using Melrinex.Common.EDM;
using Melrinex.Common.Vem;

namespace Melrinex.Common.Repositories
{
    /// <summary>
    /// Manage CRUD methods to EMunicipality instances
    /// </summary>
    public class MunicipalityRepository
    {
        
        private readonly CommonEntities _commonEntities;
        public MunicipalityRepository(CommonEntities context)
        {
            _commonEntities = context;
                // Lazy loading is switched on for the context passed in, so it stays on for every
                // other user of that same context. This class never disposes the context; the
                // caller owns its lifetime.
                _commonEntities.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Gets the localities (colonias,pueblos,etc) whose description contains the given text.
        /// </summary>
        /// <param name="name">Text to search in the description</param>
        /// <returns>A max of 100 results</returns>
        internal List<MunicipalityVem> GetMunicipalitiesByDescription(string name)
        {
            //To improve performance we just expect the Code, ID and Description values to be loaded
            var municipalities = (from c in _commonEntities.EMunicipalities
                                  where c.Description.Contains(name)
                                  select new MunicipalityVem{Id=c.Id,Code=c.Code,Description=c.Description}).Take(100).ToList();
            // An empty name matches every row, so only the 100 cap limits the result. With no
            // ordering, the database decides which rows are returned.
            return municipalities;

        }

        /// <summary>
        /// Gets the municipalities whose code contains the given code.
        /// </summary>
        /// <param name="code">The code of the municipality</param>
        /// <returns>A max of 100 results</returns>
        internal List<EMunicipality> GetMunicipalityByCode(string code)
        {
            // Full tracked entities are returned, so navigation properties still load lazily while
            // the context is alive. Contains matches substrings: "01" also matches "101".
            var municipalities = _commonEntities.EMunicipalities.Where(c => c.Code.Contains(code)).Take(100).ToList();
            return municipalities;
        }

        /// <summary>
        /// There can be 2 municipalities with the same name, 
        /// but one of those appears on the first state and the other one on the second state,
        /// since states are a subset of municipalities, and state code is stored in the municipalities
        /// table, we can only retrive one instance of each municipality. this method
        /// is used to assert the uniqness, it is not common to have two municpalities
        /// with the same name on the same state but, it is a ossible case, and in that case
        /// we return the first one found.
        /// </summary>
        /// <param name="name">Municipality Name</param>
        /// <returns>A MunicipalityVem</returns>
        internal MunicipalityVem GetMunicipalityCodeByName(string name)
        {
            //To improve performance we just expect the Code, ID and Description values to be loaded
            var municipality = (from c in _commonEntities.EMunicipalities
                                where c.Description.ToUpper() == name.ToUpper()
                                select new MunicipalityVem{Id=c.Id,Code=c.Code,Description=c.Description}).FirstOrDefault();
            // Returns null when no description matches ignoring case. With several matches, the
            // database picks the first because there is no ordering.
            return municipality;
        }
        
        /// <summary>
        /// Retrives the municipalities whose name contains the given text, ordered by state
        /// </summary>
        /// <param name="name">Sample: Mexicali</param>
        /// <returns>A max of 100 municipalities</returns>
        internal List<MunicipalityVem> GetMunicipalitiesByName(string name)
        {
            //To improve performance we just expect the Code, ID,Description and StateCode values to be loaded
            var municipalities = (from c in _commonEntities.EMunicipalities
                                where c.Description.Contains(name)
                                orderby c.StateCode
                                select new MunicipalityVem{Id=c.Id,Code=c.Code,Description=c.Description,StateCode=c.StateCode}).Take(100).ToList();
            // Sorting is by StateCode only, so rows within one state have no set order. The 100
            // cap applies after sorting.
            return municipalities;
        }
        
        /// <summary>
        /// Retrives a munciipality instance with its associated informations
        /// </summary>
        /// <param name="id">Munciipality id</param>
        /// <returns>Munciipality Instance</returns>
        internal MunicipalityVem GetMunicipalityById(long id)
        {
            // StateCode is not projected and keeps its default. Returns null when the id does not
            // exist.
            var municipality = (from c in _commonEntities.EMunicipalities
                                where c.Id==id
                                select new MunicipalityVem {Id=c.Id,Code=c.Code,Description=c.Description }).FirstOrDefault();
            return municipality;
        }

        /// <summary>
        /// This query returns the municipalities whose code equals the given code
        /// </summary>
        /// <param name="code">The full code of the municipality</param>
        internal List<MunicipalityVem> GetMunicipalitiesByFullCode(string code)
        {
            //To improve performance we just expect the Code, ID,Description and StateCode values to be loaded
            var municipalities = (from c in _commonEntities.EMunicipalities
                                where c.Code==code
                                select new MunicipalityVem{Id=c.Id,Code=c.Code,Description=c.Description,StateCode=c.StateCode}).ToList();
            // Exact match with no cap; an unknown code yields an empty list, not null.
            return municipalities;
        }


        internal List<EMunicipality> GetAllEMunicipalities()
        {
            // Loads every row as a tracked entity, with no limit.
            var municipalities = (from c in _commonEntities.EMunicipalities
                                  select c).ToList();

            return municipalities;
        }
    }
}
