using System.Collections.Generic;
using System.Linq;
using Melrinex.Common.EDM;
using Melrinex.Common.Repositories;
using Melrinex.Common.Vem;

namespace Melrinex.Common.Bc
{
    public class NeighborhoodBc
    {
        private readonly CommonEntities _satEntities;
        private readonly NeighborhoodRepository _localityRepository;

        public NeighborhoodBc()
        {
            _satEntities = new CommonEntities();
            _localityRepository = new NeighborhoodRepository(_satEntities);
        }

        public NeighborhoodVem GetNeighborhoodById(long id)
        {
            var neighbourhood = _localityRepository.GetNeighborhoodById(id);
            return neighbourhood;
        }

        public string GetNeighborhoodNameById(long id)
        {
            var neighbourhood = _localityRepository.GetNeighborhoodNameById(id);
            return neighbourhood;
        }

        public List<NeighborhoodVem> GetNeighborhoodDescriptionByFullCode(string code)
        {
            var neighbourhood = _localityRepository.GetNeighborhoodsByFullCode(code);
            return neighbourhood;
        }

        public Dictionary<string, string> GetNeighborhoodByCode(string code)
        {
            var localities = _localityRepository.GetNeighborhoodByCode(code);
            return localities.ToDictionary(locality => locality.Code, locality => locality.Name);
        }

        public NeighborhoodVem GetNeighborhoodCodeByName(string name)
        {
            return _localityRepository.GetNeighborhoodCodeByName(name);
        }

        public List<NeighborhoodVem> GetNeighborhoodsByName(string name)
        {
            return _localityRepository.GetNeighborhoodsByName(name);
        }

        public Dictionary<string, string> GetAllNeighborhoods(string description)
        {
            var localities = _localityRepository.GetAllENeighborhoods();
            return localities.ToDictionary(locality => locality.Code, locality => locality.Name);
        }
    }
}
