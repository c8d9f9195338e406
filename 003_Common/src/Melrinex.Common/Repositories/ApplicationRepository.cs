/*
 * Adds, saves and fetches Application entities through a CommonEntities context supplied by the
 * caller.
 */
using System.Linq;
using Melrinex.Common.EDM;

namespace Melrinex.Common.Repositories
{
    public class ApplicationRepository
    {
        private readonly CommonEntities _commonContext;

        internal ApplicationRepository(CommonEntities context)
        {
            _commonContext = context;
            // The setting is applied to the caller's context object, so it also holds for other
            // code using that same context.
            _commonContext.ContextOptions.LazyLoadingEnabled = true;
        }

        internal void AddNewApplication(Application application)
        {
            _commonContext.Applications.AddObject(application);
            _commonContext.SaveChanges();
        }

        internal void UpdateApplication()
        {
            // Saves every pending change tracked by the context, such as edits made to an entity
            // returned by GetApplicationById.
            _commonContext.SaveChanges();
        }

        internal Application GetApplicationById(long id)
        {
            // FirstOrDefault yields null when no row has this id.
            var result = _commonContext.Applications.Where(a => a.Id == id).FirstOrDefault();
            return result;
        }
    }
}
