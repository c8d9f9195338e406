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
            _commonEntities.ContextOptions.LazyLoadingEnabled = true;
        }

        internal List<LocalityVem> GetLocalitiesByDescription(string name)
        {
            List<LocalityVem> localityVemList;


            localityVemList = _commonEntities.ELocalities.Where(c => c.Description.Contains(name)).Select(c => new LocalityVem()
            {
                Id = c.Id,
                Code = c.Code,
                Description = c.Description

            }).Take(100).ToList();

            return localityVemList;
        }

        internal List<ELocality> GetLocalityByCode(string code)
        {
            List<ELocality> localityVemList;


            localityVemList = _commonEntities.ELocalities.Where(c => c.Code.Contains(code)).Take(100).ToList();
              
            return localityVemList;
        }

        internal LocalityVem GetLocalityCodeByName(string name)
        {
            LocalityVem localityVem;


            localityVem = _commonEntities.ELocalities.Where(c => c.Description.ToUpper() == name.ToUpper()).Select(c => new LocalityVem()
            {
                Id = c.Id,
                Code = c.Code,
                Description = c.Description

            }).FirstOrDefault();

            return localityVem;
        }

        internal List<LocalityVem> GetLocalitiesByName(string name)
        {
            List<LocalityVem> localityVemList;


            localityVemList = _commonEntities.ELocalities.Where(c => c.Description.Contains(name)).Select(c => new LocalityVem()
            {
                Id = c.Id,
                Code = c.Code,
                Description = c.Description,
                StateCode = c.StateCode

            }).Take(100).ToList();

            return localityVemList;
        }

        internal LocalityVem GetLocalityById(long id)
        {
            LocalityVem localityVem;


            localityVem = _commonEntities.ELocalities.Where(c => c.Id == id).Select(c => new LocalityVem()
            {
                Id = c.Id,
                Code = c.Code,
                Description = c.Description

            }).FirstOrDefault();

            return localityVem;
        }

        internal List<LocalityVem> GetLocalitiesByFullCode(string code)
        {
            List<LocalityVem> localityVemList;


            localityVemList = _commonEntities.ELocalities.Where(c => c.Code == code).Select(c => new LocalityVem()
            {
                Id = c.Id,
                Code = c.Code,
                Description = c.Description,
                StateCode = c.StateCode
            }).ToList();

            return localityVemList;
        }

        internal List<ELocality> GetAllELocalities()
        {
            var localityList = this._commonEntities.ELocalities.Select(c => c).ToList();
            return localityList;
        }
    }
}
