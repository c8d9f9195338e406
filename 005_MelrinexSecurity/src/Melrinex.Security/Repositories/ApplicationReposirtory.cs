/*
 * Reads and writes Application records, plus the partners and users linked to an application,
 * through one SecurityEntities context handed in by the caller. Writes go through SaveChanges on
 * that shared context, so any other pending change tracked there is committed at the same moment.
 * Queries run against the store only when ToList or FirstOrDefault is called.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Melrinex.Common.VEM;
using Melrinex.Security.EDM;

namespace Melrinex.Security.Repositories
{
    public class ApplicationReposirtory
    {
        private readonly SecurityEntities SecurityContext;

        /// <summary>
        /// Turning on lazy loading changes the passed context itself, so the setting also holds for
        /// every other user of that same context.
        /// </summary>
        internal ApplicationReposirtory(SecurityEntities context)
        {
            SecurityContext = context;

            SecurityContext.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// The new object is saved at once and stays tracked by the context afterwards.
        /// </summary>
        internal void AddNewAplication(Application application)
        {
            
            SecurityContext.Applications.AddObject(application);
            SecurityContext.SaveChanges();
        }

        internal Application GetApplicationById(long id)
        {
            var result = SecurityContext.Applications.Where(a => a.Id == id).FirstOrDefault();
            
            return result;
        }

        internal List<Application> GetAppByFilters(string appName, bool state)
        {
            var result = SecurityContext.Applications.Where(a => a.Name.Contains(appName) && a.IsActive == state).ToList();
            return result;
        }

        internal List<Application> GetAllActiveList()
        {
            var res = SecurityContext.Applications.Where(a => a.IsActive).ToList();
            return res;
        }

      

        /// <summary>
        /// Name is a substring match through Contains, and rows come from walking each partner's
        /// Applications with no Distinct applied.
        /// </summary>
        internal List<Partner> GetAppPartnersByFilters(long appId, bool state, string name)
        {
            var result = from p in SecurityContext.Partners
                         from a in p.Applications
                         where a.Id == appId && p.Name.Contains(name) && p.IsActive == state
                         select p;
                

            return result.ToList();
        }

        /// <summary>
        /// Nothing is passed in, so the caller must first edit objects fetched from this same
        /// context; SaveChanges then commits all of them.
        /// </summary>
        internal void UpdateApplication()
        {
            SecurityContext.SaveChanges();
        }

        internal Application GetAppById(long applicationId)
        {
            var result =
                SecurityContext.Applications.Where(a => a.Id == applicationId).FirstOrDefault();
            return result;
        }

        internal List<DictionaryVem> GetAllActiveAppList()
        {
            var apps = SecurityContext.Applications.Where(a => a.IsActive);
            // Projecting inside the query fetches only Id and Name, which become Key and Value.
            var res = apps.Select(a => new DictionaryVem{Key = a.Id, Value = a.Name}).ToList();
            return res;
        }

        /// <summary>
        /// A user holding several roles in the application yields one row per role until Distinct
        /// folds them into one.
        /// </summary>
        internal List<User> GetAppUsersByFilters(long appId, bool status, string firstName, string lastName)
        {
            var result = from u in SecurityContext.Users
                         from r in u.Roles
                         where r.ApplicationId == appId && u.FirstName.Contains(firstName) && u.LastName.Contains(lastName) && u.IsActive == status
                         select u;

            return result.Distinct().ToList();
        }
    }
}
