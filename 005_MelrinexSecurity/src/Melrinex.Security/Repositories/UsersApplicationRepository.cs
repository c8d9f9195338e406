/*
 * Reads and writes UsersApplication rows through a SecurityEntities context supplied by the
 * caller, so any save here also commits other pending changes on that shared context. Lookups
 * return the first match or null, or a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrinex.Security.EDM;
using Melrinex.Cryptography;

namespace Melrinex.Security.Repositories
{
    public class UsersApplicationRepository
    {
        private readonly SecurityEntities _securityContext;

        internal UsersApplicationRepository(SecurityEntities context)
        {
            _securityContext = context;
            // Lazy loading is switched on for the shared context itself, which affects every
            // repository that uses it.
            _securityContext.ContextOptions.LazyLoadingEnabled = true;
        }

        internal UsersApplication GetUsersApplicationById(long id)
        {
            var usersApplication = _securityContext.UsersApplications.Where(r => r.Id == id).FirstOrDefault();
            return usersApplication;
        }

        /// <summary>
        /// Only active rows match here; GetUsersApplicationsByAppAndPartner returns inactive ones
        /// too.
        /// </summary>
        internal UsersApplication GetUsersApplicationByApplicationAndPartnerId(long applicationId, long partnerId)
        {
            UsersApplication usersApplication = _securityContext.UsersApplications.Where(ua => ua.ApplicationId == applicationId &&
                ua.PartnerId == partnerId && ua.IsActive).FirstOrDefault();
            return usersApplication;
        }

        internal void AddNewUsersApplication(UsersApplication newUsersApplication)
        {
            _securityContext.UsersApplications.AddObject(newUsersApplication);
            _securityContext.SaveChanges();
        }

        /// <summary>
        /// Takes no entity and commits whatever changes the context is tracking.
        /// </summary>
        internal void UpdateUsersApplication()
        {
            _securityContext.SaveChanges();
        }

        internal List<UsersApplication> GetUsersApplicationsByAppAndPartner(long appId, long partnerId)
        {
            var usersApplications =
                _securityContext.UsersApplications.Where(r => r.ApplicationId == appId && r.PartnerId == partnerId).
                    ToList();
            return usersApplications;
        }
    }
}
