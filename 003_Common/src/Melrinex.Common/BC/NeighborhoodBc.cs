/*
 * Wraps NeighborhoodRepository with lookups of neighborhoods by id, name or code, passing most
 * results through unchanged and turning code lookups and the full listing into code-to-name
 * dictionaries.
 */
using System.Collections.Generic;
using System.Linq;
using Melrinex.Common.EDM;
using Melrinex.Common.Repositories;
using Melrinex.Common.Vem;

namespace Melrinex.Common.Bc
{
    public class NeighborhoodBc
    {
        private readonly CommonEntities _commonEntities;
        private readonly NeighborhoodRepository _neighborhoodRepository;

        /// <summary>
        /// Each instance creates its own CommonEntities context and hands it to the repository, so
        /// two NeighborhoodBc objects never share tracked entities.
        /// </summary>
        public NeighborhoodBc()
        {
            _commonEntities = new CommonEntities();
            _neighborhoodRepository = new NeighborhoodRepository(_commonEntities);
        }

        public NeighborhoodVem GetNeighborhoodById(long id)
        {
            var neighbourhood = _neighborhoodRepository.GetNeighborhoodById(id);
            return neighbourhood;
        }

        public string GetNeighborhoodNameById(long id)
        {
            var neighbourhood = _neighborhoodRepository.GetNeighborhoodNameById(id);
            return neighbourhood;
        }

        public List<NeighborhoodVem> GetNeighborhoodDescriptionByFullCode(string code)
        {
            var neighbourhood = _neighborhoodRepository.GetNeighborhoodsByFullCode(code);
            return neighbourhood;
        }

        public Dictionary<string, string> GetNeighborhoodByCode(string code)
        {
            var neighborhoods = _neighborhoodRepository.GetNeighborhoodByCode(code);
            // ToDictionary throws ArgumentException if two rows share a Code and
            // ArgumentNullException if a Code is null, so codes must be unique and non-null within
            // the result.
            return neighborhoods.ToDictionary(neighborhood => neighborhood.Code, neighborhood => neighborhood.Name);
        }

        public NeighborhoodVem GetNeighborhoodCodeByName(string name)
        {
            return _neighborhoodRepository.GetNeighborhoodCodeByName(name);
        }

        public List<NeighborhoodVem> GetNeighborhoodsByName(string name)
        {
            return _neighborhoodRepository.GetNeighborhoodsByName(name);
        }

        public Dictionary<string, string> GetAllNeighborhoods(string description)
        {
            var neighborhoods = _neighborhoodRepository.GetAllENeighborhoods();
            // The same key rules apply across all rows, so one repeated code anywhere makes the
            // whole call fail.
            return neighborhoods.ToDictionary(neighborhood => neighborhood.Code, neighborhood => neighborhood.Name);
        }
    }
}
