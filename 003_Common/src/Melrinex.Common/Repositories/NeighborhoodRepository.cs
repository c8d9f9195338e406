using System;
using System.Collections.Generic;
using System.Linq;
using Melrinex.Common.EDM;
using Melrinex.Common.Vem;

namespace Melrinex.Common.Repositories
{
    /// <summary>
    /// This Class contains the access to the neighborhood database entity in the local DB using Entity Framework. contains all the needed queries to acomplish the operations needesd for the application
    /// </summary>
    public class NeighborhoodRepository
    {
        private readonly CommonEntities _commonEntities;

        /// <summary>
        /// This is the constructor of the NeighborhoodRepository, the context of the Entities class has to be set in the calling class
        /// </summary>
        /// <param name="context">Entities context to query</param>
        public NeighborhoodRepository(CommonEntities context)
        {
            _commonEntities = context;
            // Lazy loading is enabled on the caller's context, so it stays on for every other
            // repository sharing it.
            _commonEntities.ContextOptions.LazyLoadingEnabled = true;

        }
            
        /// <summary>
        /// Gets a collection of localities where its name contains the name passed as a parameter
        /// </summary>
        /// <param name="name">name to search for</param>
        internal List<NeighborhoodVem> GetNeighborhoodsByDescription(string name)
        {
            // Results are capped at 100 rows with no ordering, so when more names match, which
            // ones come back is not fixed.
            List<NeighborhoodVem> neighborhoods =
                _commonEntities.ENeighborhoods.Where(c => c.Name.Contains(name)).Select(c => new NeighborhoodVem
                {
                    Id = c.Id,
                    Code = (c.Code),
                    Name = (c.Name)
                }).Take(100).ToList();

            return neighborhoods;

        }

        /// <summary>
        /// Gets a collection of localities where its CODE contains the CODE passed as a parameter
        /// </summary>
        /// <param name="code">code to search for</param>
        internal List<ENeighborhood> GetNeighborhoodByCode(string code)
        {
            // The code is matched as a substring, so "12" also matches "312" or "1205". Results
            // are capped at 100 rows.
            List<ENeighborhood> locality = _commonEntities.ENeighborhoods.Where(c => c.Code.Contains(code)).Take(100).ToList();

            return locality;

        }

        /// <summary>
        /// Gets a Locality that contains the id sent as parameter
        /// </summary>
        /// <param name="id">Locality Id to search for</param>
        internal NeighborhoodVem GetNeighborhoodById(long id)
        {
            var locality =
                _commonEntities.ENeighborhoods.Where(c => c.Id == id).Select(c => new NeighborhoodVem
                {
                    Id = c.Id,
                    Code = (c.Code),
                    Name = (c.Name)
                }).FirstOrDefault();

            return locality;
        }

        /// <summary>
        /// Gets a collection of all the neighborhoods
        /// </summary>
        internal List<ENeighborhood> GetAllENeighborhoods()
        {
            // Loads every neighborhood row into memory with no cap.
            var list = _commonEntities.ENeighborhoods.Select(c => c).ToList();

            return list;
        }

        /// <summary>
        /// Gets the localities whose code equals the full code passed as a parameter
        /// </summary>
        /// <param name="code">Full Code to search for</param>
        internal List<NeighborhoodVem> GetNeighborhoodsByFullCode(string code)
        {
            
            // Only this query and GetNeighborhoodsByName fill PostalCode; the other projections
            // leave it unset.
            var locality =
                _commonEntities.ENeighborhoods.Where(c => c.Code == code).Select(c => new NeighborhoodVem
                {
                    Id = c.Id,
                    Code = (c.Code),
                    Name = (c.Name),
                    PostalCode = c.PostalCode,
                }).ToList();

            return locality;
        }

        /// <summary>
        /// Gets the Locality whose name matches, ignoring case, the name passed as a parameter
        /// </summary>
        /// <param name="name">Name of the locality to search for</param>
        internal NeighborhoodVem GetNeighborhoodCodeByName(string name)
        {

            // Both sides are upper-cased so "centro" and "CENTRO" match. If several rows match,
            // only the first is kept, in no fixed order.
            var locality =
                _commonEntities.ENeighborhoods.Where(c => c.Name.ToUpper() == name.ToUpper()).Select(c => new NeighborhoodVem
                {
                    Id = c.Id,
                    Code = (c.Code),
                    Name = (c.Name)

                }).FirstOrDefault();

            return locality;
        }

        /// <summary>
        /// Gets up to 500 neighborhoods whose name contains the given text, ordered by postal code.
        /// </summary>
        internal List<NeighborhoodVem> GetNeighborhoodsByName(string name)
        {
            // Ordering comes before Take, so when more than 500 names match, the 500 with the
            // lowest postal codes are kept rather than an unordered set.
            List<NeighborhoodVem> neighborhoods =
                _commonEntities.ENeighborhoods.Where(c => c.Name.Contains(name)).OrderBy(c=>c.PostalCode).Select(c => new NeighborhoodVem
                {
                    Id = c.Id,
                    Code = (c.Code),
                    Name = (c.Name),
                    PostalCode = c.PostalCode,
              

                }).Take(500).ToList();

            return neighborhoods;
        }

        /// <summary>
        /// Gets the Locality's name that contains the Id passed as a parameter
        /// </summary>
        /// <param name="id">Id of the locality to search for</param>
        internal string GetNeighborhoodNameById(long id)
        {

            // Returns null when no neighborhood has this id.
            string locality =
                _commonEntities.ENeighborhoods.Where(c => c.Id == id).Select(c => c.Name).FirstOrDefault();

            return locality;
        }
    }
}
