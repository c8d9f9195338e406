/*
 * Manages records that tie an application and a partner to a number of users, and turns them into
 * view models for callers. Every write (create, update, activate, deactivate) first loads the
 * calling user by id and goes ahead only when that user is both a system user and active.
 * Otherwise it throws a friendly exception whose text is looked up from a numeric code and the
 * caller's details. Both repositories share one context made with each instance. Reads copy the
 * stored fields into a view model and add creator and updater names.
 */
using System;
using Melrinex.Security.Dictionary;
using Melrinex.Security.EDM;
using Melrinex.Security.Repositories;
using Melrinex.Security.VEM;

namespace Melrinex.Security.BC
{
    public class UsersApplicationBc
    {
        /// <summary>
        /// Created once per instance and passed to both repositories in the constructor, so every
        /// call on this object works through the same context.
        /// </summary>
        private readonly SecurityEntities _securityContext = new SecurityEntities();

        private readonly UsersApplicationRepository _usersApplicationRepository;

        private readonly UserRepository _userRepository;

        public UsersApplicationBc() 
        {
            this._usersApplicationRepository = new UsersApplicationRepository(_securityContext);
            this._userRepository = new UserRepository(_securityContext);
        }

        /// <summary>
        /// Chooses by the incoming Id. Id 0 creates a new record for appId and partnerId. Any other
        /// Id, say 42, updates record 42, and appId and partnerId are ignored. The caller check
        /// happens here, before either branch.
        /// </summary>
        public long CreateOrUpdateUsersApplication(UsersApplicationVem theUsersApplication, long appId, long partnerId, LoggedInUserVem loggedInUserVem)
        {
            var sysUser = this._userRepository.GetUserById(loggedInUserVem.UserId);

            if (sysUser.IsSystemUser && sysUser.IsActive)
            {
                if (theUsersApplication.Id == 0)
                    return CreateUsersApplication(theUsersApplication, appId, partnerId, loggedInUserVem);
                return UpdateUsersApplication(theUsersApplication.Id, theUsersApplication, loggedInUserVem);
            }

            var exceptionMessage = SecurityDictionary.GetExceptionByCode(901, loggedInUserVem);
            throw new Exception.SecurityFriendlyException(exceptionMessage);
        }

        /// <summary>
        /// Builds an active record with the caller as both creator and updater and the current
        /// local time for both dates. It returns the Id read from the entity after the add call, so
        /// the value is whatever the repository leaves on it.
        /// </summary>
        private long CreateUsersApplication(UsersApplicationVem theUsersApplication, long appId, long partnerId, LoggedInUserVem loggedInUserVem) 
        {

            var sysUser = this._userRepository.GetUserById(loggedInUserVem.UserId);

            if (sysUser.IsSystemUser && sysUser.IsActive)
            {
                var usersApplication = new UsersApplication
                {
                    NumberOfUsers = theUsersApplication.NumberOfUsers,
                    ApplicationId = appId,
                    PartnerId = partnerId,
                    UpdateDate = DateTime.Now,
                    CreationDate = DateTime.Now,
                    UpdaterUserId = sysUser.Id,
                    CreationUserId = sysUser.Id,
                    IsActive = true
                };

                this._usersApplicationRepository.AddNewUsersApplication(usersApplication);

                return usersApplication.Id;
            }

            var exceptionMessage = SecurityDictionary.GetExceptionByCode(901, loggedInUserVem);
            throw new Exception.SecurityFriendlyException(exceptionMessage);
        }

        /// <summary>
        /// Changes only NumberOfUsers and the update stamps; ApplicationId, PartnerId, CreationDate
        /// and IsActive keep their stored values. A missing record throws code 604, and a rejected
        /// caller gets code 601.
        /// </summary>
        private long UpdateUsersApplication(long usersApplicationId, UsersApplicationVem theUsersApplication, LoggedInUserVem loggedInUserVem) 
        {
            var sysUser = this._userRepository.GetUserById(loggedInUserVem.UserId);
            if (sysUser.IsSystemUser && sysUser.IsActive)
            {
                var usersApplication = this._usersApplicationRepository.GetUsersApplicationById(usersApplicationId);
                if (usersApplication == null)
                    throw new Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604, loggedInUserVem));

                usersApplication.NumberOfUsers = theUsersApplication.NumberOfUsers;
                usersApplication.UpdateDate = DateTime.Now;
                usersApplication.UpdaterUserId = sysUser.Id;

                // The entity is edited in place before this call, which receives nothing, so all
                // edits must come before it runs.
                this._usersApplicationRepository.UpdateUsersApplication();

                return usersApplication.Id;
            }
            var exceptionMessage = SecurityDictionary.GetExceptionByCode(601, loggedInUserVem);
            throw new Exception.SecurityFriendlyException(exceptionMessage);
        }

        /// <summary>
        /// Returns a new view model filled by the validating private overload, so the caller's
        /// session is checked and a missing record throws code 604.
        /// </summary>
        public UsersApplicationVem GetUsersApplicationById(long usersApplicationId, LoggedInUserVem loggedInUserVem)
        {
            var usersApplicationVem = new UsersApplicationVem();
            GetUsersApplicationByIdPrivate(usersApplicationId, loggedInUserVem, usersApplicationVem);
            return usersApplicationVem;
        }

        /// <summary>
        /// Fills a view model the caller already owns instead of returning a new one, with the same
        /// checks as the other overload.
        /// </summary>
        public void GetUsersApplicationById(long usersApplicationId, UsersApplicationVem usersApplicationVem, LoggedInUserVem loggedInUserVem)
        {
            GetUsersApplicationByIdPrivate(usersApplicationId, loggedInUserVem, usersApplicationVem);
        }

        /// <summary>
        /// When nothing matches the pair, this returns a view model with default values (Id 0,
        /// NumberOfUsers 0) rather than throwing. This path uses the entity overload, which does no
        /// session check.
        /// </summary>
        public UsersApplicationVem GetUsersApplicationByAppAndPartner(long applicationId, long partnerId, LoggedInUserVem loggedInUserVem)
        {
            var usersApplicationVem = new UsersApplicationVem();
            var usersApplication =  this._usersApplicationRepository.GetUsersApplicationByApplicationAndPartnerId(applicationId, partnerId);

            if (usersApplication != null)
                GetUsersApplicationByIdPrivate(usersApplication, usersApplicationVem);

            return usersApplicationVem;
        }

        /// <summary>
        /// Returns the stored count for the pair, or 0 when no record exists, so a missing record
        /// and one holding 0 look the same. IsActive is not consulted.
        /// </summary>
        public long GetUsersByApplicationByAppAndPartner(long applicationId, long partnerId)
        {
            var usersApplication = this._usersApplicationRepository.GetUsersApplicationByApplicationAndPartnerId(applicationId, partnerId);

            return usersApplication != null ? usersApplication.NumberOfUsers : 0;
        }

        /// <summary>
        /// Sets IsActive to false and stamps the caller as updater. It throws code 604 for a
        /// missing record and 608 for a rejected caller. An already inactive record still has its
        /// stamps rewritten.
        /// </summary>
        public void DeactivateUsersApplication(long usersApplicationId, LoggedInUserVem loggedInUserVem)
        {
            var sysUser = this._userRepository.GetUserById(loggedInUserVem.UserId);

            if (sysUser.IsSystemUser && sysUser.IsActive)
            {
                var usersApplication = this._usersApplicationRepository.GetUsersApplicationById(usersApplicationId);

                if (usersApplication != null)
                {
                    usersApplication.IsActive = false;
                    usersApplication.UpdateDate = DateTime.Now;
                    usersApplication.UpdaterUserId = sysUser.Id;

                    this._usersApplicationRepository.UpdateUsersApplication();
                }
                else
                {
                    var exceptionMessage = SecurityDictionary.GetExceptionByCode(604, loggedInUserVem);
                    throw new Exception.SecurityFriendlyException(exceptionMessage);
                }
            }
            else
            {
                var exceptionMessage = SecurityDictionary.GetExceptionByCode(608, loggedInUserVem);
                throw new Exception.SecurityFriendlyException(exceptionMessage);
            }
        }

        /// <summary>
        /// Mirrors DeactivateUsersApplication but sets IsActive to true, and uses code 609 instead
        /// of 608 for a rejected caller.
        /// </summary>
        public void ActivateUsersApplication(long usersApplicationId, LoggedInUserVem loggedInUserVem)
        {
            var sysUser = this._userRepository.GetUserById(loggedInUserVem.UserId);

            if (sysUser.IsSystemUser && sysUser.IsActive)
            {
                var usersApplication = this._usersApplicationRepository.GetUsersApplicationById(usersApplicationId);

                if (usersApplication != null)
                {
                    usersApplication.IsActive = true;
                    usersApplication.UpdateDate = DateTime.Now;
                    usersApplication.UpdaterUserId = sysUser.Id;

                    this._usersApplicationRepository.UpdateUsersApplication();
                }
                else
                {
                    var exceptionMessage = SecurityDictionary.GetExceptionByCode(604, loggedInUserVem);
                    throw new Exception.SecurityFriendlyException(exceptionMessage);
                }
            }
            else
            {
                var exceptionMessage = SecurityDictionary.GetExceptionByCode(609, loggedInUserVem);
                throw new Exception.SecurityFriendlyException(exceptionMessage);
            }
        }

        /// <summary>
        /// Calls the update after each record rather than once at the end. A null result throws
        /// code 610, while an empty collection passes through with no change and no error.
        /// </summary>
        public void DeactivateUsersApplicationsByAppAndPartner(long appId, long partnerId, LoggedInUserVem loggedInUserVem)
        {
            var sysUser = this._userRepository.GetUserById(loggedInUserVem.UserId);
            if (!(sysUser.IsSystemUser && sysUser.IsActive))
                throw new Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(608, loggedInUserVem));

            var usersApplications = _usersApplicationRepository.GetUsersApplicationsByAppAndPartner(appId, partnerId);

            if (usersApplications != null)
            {
                foreach (var usersApplication in usersApplications)
                {
                    usersApplication.IsActive = false;
                    usersApplication.UpdateDate = DateTime.Now;
                    // The updater id comes straight from the caller's session here, whereas the
                    // single-record methods use the loaded user's Id.
                    usersApplication.UpdaterUserId = loggedInUserVem.UserId;

                    this._usersApplicationRepository.UpdateUsersApplication();
                }
            }
            else
            {
                var exceptionMessage = SecurityDictionary.GetExceptionByCode(610, loggedInUserVem);
                throw new Exception.SecurityFriendlyException(exceptionMessage);
            }

        }

        /// <summary>
        /// Checks the caller's session through UserBc first, discarding its return value, and
        /// throws code 604 for a missing record. Names join first and last name with one space, so
        /// FirstName A and LastName B give "A B".
        /// </summary>
        private void GetUsersApplicationByIdPrivate(long usersApplicationId, LoggedInUserVem loggedInUserVem, UsersApplicationVem usersApplicationVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            var usersApplication = this._usersApplicationRepository.GetUsersApplicationById(usersApplicationId);
            if (usersApplication == null)
                throw new Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604, loggedInUserVem));
            usersApplicationVem.Id = usersApplication.Id;
            usersApplicationVem.NumberOfUsers = usersApplication.NumberOfUsers;

            var creatorUser = this._userRepository.GetUserById(usersApplication.CreationUserId);
            var updaterUser = this._userRepository.GetUserById(usersApplication.UpdaterUserId);

            usersApplicationVem.UpdateDate = usersApplication.UpdateDate;
            usersApplicationVem.CreationDate = usersApplication.CreationDate;
            usersApplicationVem.ApplicationId = usersApplication.ApplicationId;
            usersApplicationVem.PartnerId = usersApplication.PartnerId;
            usersApplicationVem.UpdaterName = string.Format("{0} {1}", updaterUser.FirstName, updaterUser.LastName);
            usersApplicationVem.CreatorName = string.Format("{0} {1}", creatorUser.FirstName, creatorUser.LastName);
            usersApplicationVem.IsActive = usersApplication.IsActive;
        }

        /// <summary>
        /// Does the same mapping from an entity that is already loaded, with no session check and
        /// no null check, so callers must pass a non-null record.
        /// </summary>
        private void GetUsersApplicationByIdPrivate(UsersApplication usersApplication, UsersApplicationVem usersApplicationVem)
        {
            usersApplicationVem.Id = usersApplication.Id;
            usersApplicationVem.NumberOfUsers = usersApplication.NumberOfUsers;

            var creatorUser = this._userRepository.GetUserById(usersApplication.CreationUserId);
            var updaterUser = this._userRepository.GetUserById(usersApplication.UpdaterUserId);

            usersApplicationVem.UpdateDate = usersApplication.UpdateDate;
            usersApplicationVem.CreationDate = usersApplication.CreationDate;
            usersApplicationVem.UpdaterName = string.Format("{0} {1}", updaterUser.FirstName, updaterUser.LastName);
            usersApplicationVem.CreatorName = string.Format("{0} {1}", creatorUser.FirstName, creatorUser.LastName);
            usersApplicationVem.IsActive = usersApplication.IsActive;

            usersApplicationVem.ApplicationId = usersApplication.ApplicationId;
            usersApplicationVem.PartnerId = usersApplication.PartnerId;

        }
    }
}
