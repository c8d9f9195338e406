/*
 * Read-only queries against the ELocalities set of a context supplied by the caller, mostly
 * projected into LocalityVem objects. Substring searches are capped at 100 rows with no ordering,
 * so the database decides which rows come back. Exact-code and all-rows queries have no cap.
 * Single-row lookups return null when nothing matches.
 */
using Melrinex.Common.EDM;
using Melrinex.Common.Vem;
using System;
using System.Data.Objects;
using System.Linq;
using System.Collections.Generic;

namespace Melrinex.Common.Repositories
{
    public class LocalityRepository
    {
        private readonly CommonEntities _commonEntities;

        public LocalityRepository(CommonEntities context)
        {
            _commonEntities = context;
            // This changes the caller's context itself, so lazy loading is also on for every other
            // repository sharing it.
            _commonEntities.ContextOptions.LazyLoadingEnabled = true;
        }

        internal List<LocalityVem> GetLocalitiesByDescription(string name)
        {
            // Contains becomes a substring match in the query, for example "Mar" matching any
            // description holding those letters; only Id, Code and Description are filled.
            return _commonEntities.ELocalities.Where(c => c.Description.Contains(name)).Select(c => new LocalityVem()
            {
                Id = c.Id,
                Code = c.Code,
                Description = c.Description

            }).Take(100).ToList();
        }

        internal List<ELocality> GetLocalityByCode(string code)
        {
            // Returns tracked entities rather than view objects, matching code by substring.
            return _commonEntities.ELocalities.Where(c => c.Code.Contains(code)).Take(100).ToList();
        }

        internal LocalityVem GetLocalityCodeByName(string name)
        {
            // Upper-casing both sides makes the equality case-insensitive; the first matching row
            // is returned, or null.
            return _commonEntities.ELocalities.Where(c => c.Description.ToUpper() == name.ToUpper()).Select(c => new LocalityVem()
            {
                Id = c.Id,
                Code = c.Code,
                Description = c.Description

            }).FirstOrDefault();
        }

        internal List<LocalityVem> GetLocalitiesByName(string name)
        {
            // Same filter and cap as GetLocalitiesByDescription, but StateCode is filled as well.
            return _commonEntities.ELocalities.Where(c => c.Description.Contains(name)).Select(c => new LocalityVem()
            {
                Id = c.Id,
                Code = c.Code,
                Description = c.Description,
                StateCode = c.StateCode

            }).Take(100).ToList();
        }

        internal LocalityVem GetLocalityById(long id)
        {
            return _commonEntities.ELocalities.Where(c => c.Id == id).Select(c => new LocalityVem()
            {
                Id = c.Id,
                Code = c.Code,
                Description = c.Description

            }).FirstOrDefault();
        }

        internal List<LocalityVem> GetLocalitiesByFullCode(string code)
        {
            // Exact code equality, so unlike the other searches every match is returned with no
            // 100-row cap.
            return _commonEntities.ELocalities.Where(c => c.Code == code).Select(c => new LocalityVem()
            {
                Id = c.Id,
                Code = c.Code,
                Description = c.Description,
                StateCode = c.StateCode
            }).ToList();
        }

        internal List<ELocality> GetAllELocalities()
        {
            // Loads the whole table into memory as tracked entities.
            var localityList = this._commonEntities.ELocalities.Select(c => c).ToList();
            return localityList;
        }
    }
}
