using System;
using System.Collections.Generic;
using Melrinex.Security.Dictionary;
using Melrinex.Security.EDM;
using Melrinex.Security.Exception;
using Melrinex.Security.Repositories;
using Melrinex.Security.VEM;
using Melrinex.Common.VEM;
using ApplicationVem = Melrinex.Security.VEM.ApplicationVem;

namespace Melrinex.Security.BC
{
    /// <summary>
    /// All repositories below share one SecurityEntities context, so saving through any of them
    /// also writes changes made through the others. Each new ApplicationBc opens its own context.
    /// </summary>
    public class ApplicationBc
    {
        private readonly SecurityEntities SecurityContext;
        private readonly ApplicationReposirtory ApplicationRepository;
        private readonly UserRepository UserRepository;
        private readonly PartnerRepository PartnerRepository;
        private readonly RoleRepository RoleRepository;
        private readonly PermissionRepository PermissionRepository;
        private readonly PermissionCategoryRepository PermissionCategoryRepository;

        public ApplicationBc()
        {
            SecurityContext = new SecurityEntities();
            ApplicationRepository = new ApplicationReposirtory(SecurityContext);
            UserRepository = new UserRepository(SecurityContext);
            PartnerRepository = new PartnerRepository(SecurityContext);
            RoleRepository = new RoleRepository(SecurityContext);
            PermissionRepository = new PermissionRepository(SecurityContext);
            PermissionCategoryRepository = new PermissionCategoryRepository(SecurityContext);
        }

        /// <summary>
        /// Create a new Security Application
        /// </summary>
        /// <param name="application">The new Security Application to save</param>
        /// <param name="loggedInUserVem"> Time where the user enter to the system</param>
        /// <returns>The Id of the new application</returns>
        public long CreateApplication(ApplicationVem application, LoggedInUserVem loggedInUserVem)
        {
            // Only an active system user may create. Anything else, including a null application,
            // ends in error 102 at the bottom.
            User loggedInUser = UserRepository.GetUserById(loggedInUserVem.UserId);
            if (loggedInUser.IsSystemUser && loggedInUser.IsActive)
            {
                if (application != null)
                {
                    // MainPartnerId, EmailHits and MaxHits must all be nonzero. Error 101 carries
                    // the three values as given, e.g. "0", "10", "100".
                    if (application.MainPartnerId == 0 || application.EmailHits == 0 || application.MaxHits == 0)
                    {
#region Validation
                        var excep = SecurityDictionary.GetExceptionByCode(101, application.MainPartnerId.ToString(),
                                                        application.EmailHits.ToString(), application.MaxHits.ToString(), loggedInUserVem);
                        throw new SecurityFriendlyException(excep);
#endregion
                    }

                    #region Create

                    // New applications start active, with creation and update stamps taken at the
                    // same moment and the caller recorded as both creator and updater.
                    var newApplication = new EDM.Application()
                                                 {
                                                     IsActive = true,
                                                     Name = application.Name,
                                                     Description = application.Description,
                                                     CreationDate = DateTime.Now,
                                                     UpdateDate = DateTime.Now,
                                                     UpdateUserId = loggedInUser.Id,
                                                     CreationUserId = loggedInUser.Id,
                                                     MainPartnerId = application.MainPartnerId,
                                                     MaxHits = application.MaxHits,
                                                     EmailHits = application.EmailHits
                                                 };

                    ApplicationRepository.AddNewAplication(newApplication);
                    #endregion


                    return newApplication.Id;
                }
            }

            #region Validation el usuario es el reller o el usuario actual no es un Admin logueado
            // Reached when the user check fails or application is null; both report 102.
            var error = SecurityDictionary.GetExceptionByCode(102, loggedInUserVem);
            throw new SecurityFriendlyException(error);
            #endregion
        }

        /// <summary>
        /// Get the list of Application filter by application name and/or state
        /// The applicationName can be empty and the list is all by state or
        /// filter by name the list of all applications with state = true or with state = false
        /// </summary>
        /// <param name="applicationName">Name of application field of the persistent Application class</param>
        /// <param name="state">State field persistent Application that represent the actual state of the Application
        /// If true => The application is active, if false the application is deactivated</param>
        /// <param name="loggedInUserVem"> Time where the user enter to the system</param>
        /// <returns></returns>
        public List<ApplicationVem> GetAppByFilters(string applicationName, bool state, LoggedInUserVem loggedInUserVem)
        {
            // Restricted to active system users; other callers get error 103.
            User loggedInUser = UserRepository.GetUserById(loggedInUserVem.UserId);
            if (loggedInUser.IsSystemUser && loggedInUser.IsActive)
            {
                var result = new List<ApplicationVem>();

                List<EDM.Application> apps = ApplicationRepository.GetAppByFilters(applicationName, state);
                foreach (EDM.Application application in apps)
                {
                    // Description and creator or updater names are not filled in list results.
                    var appVem = new ApplicationVem();
                    appVem.IsActive = application.IsActive;
                    appVem.Name = application.Name;
                    appVem.CreationDate = application.CreationDate;
                    appVem.UpdateDate = application.UpdateDate;
                    appVem.Id = application.Id;

                    // MainPartnerId is nullable; null or 0 leaves the view's default of 0.
                    if (application.MainPartnerId != 0 && application.MainPartnerId != null)
                        appVem.MainPartnerId = application.MainPartnerId.Value;
                    result.Add(appVem);
                }
                return result;
            }
            else
                //El usuario debe ser un usuario system de la aplicación
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(103, loggedInUserVem));
        }



        /// <summary>
        /// Get the list of the Applications wiht state = True,
        /// if some problem occurred the return value can be null
        /// </summary>
        /// <param name="loggedInUserVem"> Time where the user enter to the system</param>
        /// <returns> the list of the Applications wiht state = True</returns>
        public List<ApplicationVem> GetAllActiveList(LoggedInUserVem loggedInUserVem)
        {

            User loggedInUser = UserRepository.GetUserById(loggedInUserVem.UserId);
            if (loggedInUser.IsSystemUser && loggedInUser.IsActive)
            {
                var result = new List<ApplicationVem>();
                // Same mapping as GetAppByFilters, but over every active application.
                List<EDM.Application> apps = ApplicationRepository.GetAllActiveList();
                foreach (EDM.Application application in apps)
                {
                    var appVem = new ApplicationVem();
                    appVem.IsActive = application.IsActive;
                    appVem.Name = application.Name;
                    appVem.CreationDate = application.CreationDate;
                    appVem.UpdateDate = application.UpdateDate;
                    appVem.Id = application.Id;

                    if (application.MainPartnerId != 0 && application.MainPartnerId != null)
                        appVem.MainPartnerId = application.MainPartnerId.Value;
                    result.Add(appVem);
                }
                return result;
            }
            else
                //El usuario debe ser un usuario system de la aplicación
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(103, loggedInUserVem));

        }

        /// <summary>
        /// Get the list of the Applications wiht state = True,
        /// if some problem occurred the return value can be null
        /// </summary>
        /// <param name="loggedInUserVem"> Time where the user enter to the system</param>
        /// <returns> the list of the Applications wiht state = True</returns>
        public List<ApplicationVem> GetAllActiveListForNoSysadmin(LoggedInUserVem loggedInUserVem)
        {
            // Only IsActive is checked, so non-system users may call this. The result holds just
            // Id, Name and IsActive; dates and main partner stay at their defaults.
            User loggedInUser = UserRepository.GetUserById(loggedInUserVem.UserId);
            if (loggedInUser.IsActive)
            {
                var result = new List<ApplicationVem>();

                List<EDM.Application> apps = ApplicationRepository.GetAllActiveList();
                foreach (EDM.Application application in apps)
                {
                    var appVem = new ApplicationVem();
                    appVem.IsActive = application.IsActive;
                    appVem.Name = application.Name;
                    appVem.Id = application.Id;
                    
                    result.Add(appVem);
                }
                return result;
            }
            else
                //El usuario debe ser un usuario activo de la aplicación
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(103, loggedInUserVem));

        }

        /// <summary>
        /// Get the list of the Applications wiht state = True,
        /// if some problem occurred the return value can be null
        /// </summary>
        /// <param name="loggedInUserVem"> Time where the user enter to the system</param>
        /// <returns> the list of the Applications wiht state = True</returns>
        public Dictionary<long, string> GetAllActiveAppList(LoggedInUserVem loggedInUserVem)
        {
            User loggedInUser = UserRepository.GetUserById(loggedInUserVem.UserId);
            if (loggedInUser.IsSystemUser && loggedInUser.IsActive)
            {
                var result = new Dictionary<long, string>();
                List<DictionaryVem> apps = ApplicationRepository.GetAllActiveAppList();
                foreach (DictionaryVem dictionaryVem in apps)
                    result.Add(dictionaryVem.Key, dictionaryVem.Value);

                return result;
            }
            else
                //El usuario debe ser un usuario system de la aplicación
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(103, loggedInUserVem));

        }


        /// <summary>
        /// Update an Application by application.Id
        /// </summary>
        /// <param name="application">The application to update</param>
        /// <param name="loggedInUserVem"> Time where the user enter to the system</param>
        /// <returns> the ID of the application updated</returns>
        public long UpdateApplication(ApplicationVem application, LoggedInUserVem loggedInUserVem)
        {
            // Error 105 for anyone but an active system user.
            User loggedInUser = UserRepository.GetUserById(loggedInUserVem.UserId);
            if (loggedInUser.IsSystemUser && loggedInUser.IsActive)
            {
                EDM.Application upApplication = ApplicationRepository.GetApplicationById(application.Id);

                #region Update

                // Saving always reactivates the application, even one that was deactivated.
                upApplication.IsActive = true;
                // Name and Description are overwritten as given, null included. MainPartnerId is
                // not touched here; UpdateMainPartnerInApplication changes it.
                upApplication.Name = application.Name;
                upApplication.Description = application.Description;
                upApplication.UpdateDate = DateTime.Now;
                upApplication.UpdateUserId = loggedInUser.Id;

                // Zero means keep the stored value, so MaxHits and EmailHits cannot be set to 0
                // through this method.
                if (application.MaxHits != 0)
                    upApplication.MaxHits = application.MaxHits;

                if (application.EmailHits != 0)
                    upApplication.EmailHits = application.EmailHits;

                ApplicationRepository.UpdateApplication();
                #endregion

                return upApplication.Id;
            }
            else
            {
                #region Validation el usuario es el reller o el usuario actual no es un Admin logueado
                var excep = SecurityDictionary.GetExceptionByCode(105, loggedInUserVem);
                throw new SecurityFriendlyException(excep);
                #endregion
            }

        }

        /// <summary>
        /// Get a list of Users, from the Application filter by the input parameter,
        /// if the Application has not create Users, this method return an empty list.
        /// </summary>
        /// <param name="status">Filter the data with status:
        /// True if the Users has active in the Application, false if the the Users has inactive in the Application</param>
        /// <param name="firstName">First name of the User</param>
        /// <param name="lastName">Last name of the User</param>
        /// <param name="appId">The ID of the Application</param>
        /// <param name="loggedInUserVem"> Time where the user enter to the system</param>
        /// <returns>a list of Users from the Application</returns>
        public List<UserVem> GetUsersFromPartnerByFilters(bool status, string firstName, string lastName, long appId, LoggedInUserVem loggedInUserVem)
        {
            // The session is validated first, and the role check then uses the user id it returns.
            var bc = new UserBc();
            UserVem user = bc.ReturnUserBasicsIfValid(loggedInUserVem);
            User currentUser = UserRepository.GetUserById(user.Id);

            // Only IsSystemUser is checked here, not IsActive as in the other methods. Rejection
            // gives error 106.
            if (currentUser.IsSystemUser)
            {
                var result = new List<UserVem>();
                List<User> listUser = ApplicationRepository.GetAppUsersByFilters(appId, status, firstName, lastName);
                foreach (User entityUser in listUser)
                {
                    var vemUser = new UserVem();
                    vemUser.Id = entityUser.Id;
                    vemUser.UserName = entityUser.UserName;
                    vemUser.FirstName = entityUser.FirstName;
                    vemUser.LastName = entityUser.LastName;
                    vemUser.Email = entityUser.Email;
                    vemUser.IsActive = entityUser.IsActive;
                    vemUser.LastAccessDate = entityUser.LastAccessDate;
                    vemUser.IsPublic = entityUser.IsPublic;
                    result.Add(vemUser);
                }
                return result;
            }
            else
                //El usuario debe ser un usuario system de la aplicación
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(106, loggedInUserVem));

        }

        /// <summary>
        /// Get a list of Partners, from the Application filter by the input parameter,
        /// if the Application has not create Partners, this method return an empty list.
        /// </summary>
        /// <param name="status">Filter the data with status:
        /// True if the Partners has active in the Application, false if the the Partners has inactive in the Application</param>
        /// <param name="name">Name of the Partner</param>
        /// <param name="appId">The ID of the Application</param>
        /// <param name="loggedInUserVem"> Time where the user enter to the system</param>
        /// <returns>A list of Partners from the Application</returns>
        public List<PartnerVem> GetPartnersFromAppByFilters(bool status, string name, long appId, LoggedInUserVem loggedInUserVem)
        {
            var bc = new UserBc();
            UserVem user = bc.ReturnUserBasicsIfValid(loggedInUserVem);
            User currentUser = UserRepository.GetUserById(user.Id);
            // Error 107 unless the caller is an active system user.
            if (currentUser.IsSystemUser && currentUser.IsActive)
            {
                var result = new List<PartnerVem>();
                List<Partner> listPartner = ApplicationRepository.GetAppPartnersByFilters(appId, status, name);
                foreach (Partner entityPartner in listPartner)
                {
                    var vemPartner = new PartnerVem();
                    vemPartner.Id = entityPartner.Id;
                    vemPartner.Name = entityPartner.Name;
                    vemPartner.IsActive = entityPartner.IsActive;
                    result.Add(vemPartner);
                }
                var partnerBc = new PartnerBc();
                // This repeats the active system user check through GetApplicationByIdPrivate. An
                // unknown appId leaves MainPartnerId at 0, so the block below is skipped.
                ApplicationVem app = GetApplicationById(appId, loggedInUserVem);

                //Adding the "main partner" partner of the app to the list to return
                if (app.MainPartnerId != 0)
                {
                    long mainPartnerId = app.MainPartnerId;
                    PartnerVem mainPartnerVem = partnerBc.GetPartnerById(mainPartnerId);

                    // Both this query and PartnerRepository run on this class's one context, so
                    // the main partner, if present, comes back as the same tracked instance that
                    // Contains compares against.
                    List<Partner> appPartnersInDb = ApplicationRepository.GetAppPartnersByFilters(appId, status, name);
                    Partner mainPartner = PartnerRepository.GetPartnerById(mainPartnerId);

                    //it is not already in the list that the method returned
                    if (!(appPartnersInDb.Contains(mainPartner)))
                    {
                        //the main partner match with the status value and it is not inside the returned list
                        if (status == mainPartnerVem.IsActive)
                            result.Add(mainPartnerVem);
                    }

                }
                return result;
            }
            else
                //El usuario debe ser un usuario system de la aplicación
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(107, loggedInUserVem));
        }


        /// <summary>
        /// Update the partnerId that define the main partner of the application.
        /// </summary>
        /// <param name="applicationVem" >Application with the Id and the MainPartnerId values</param>
        /// <param name="loggedInUserVem"> Time where the user enter to the system</param>
        /// <returns>the ID of the application updated</returns>
        public long UpdateMainPartnerInApplication(ApplicationVem applicationVem, LoggedInUserVem loggedInUserVem)
        {
            User loggedInUser = UserRepository.GetUserById(loggedInUserVem.UserId);
            if (loggedInUser.IsSystemUser && loggedInUser.IsActive)
            {
                EDM.Application upApplication = ApplicationRepository.GetApplicationById(applicationVem.Id);
                // A partner id of 0 is refused with error 108, which reports the current and the
                // requested partner ids. Any nonzero id is stored as given.
                if (applicationVem.MainPartnerId != 0)
                {
                    #region Update
                    upApplication.UpdateDate = DateTime.Now;
                    upApplication.UpdateUserId = loggedInUser.Id;
                    upApplication.MainPartnerId = applicationVem.MainPartnerId;

                    ApplicationRepository.UpdateApplication();
                    #endregion

                    return upApplication.Id;
                }
                else
                {
                    #region Validation el Id del partner es 0 => Valor no valido
                    var excep = SecurityDictionary.GetExceptionByCode
                        (108, upApplication.MainPartnerId.ToString(), applicationVem.MainPartnerId.ToString(), loggedInUserVem);
                    throw new SecurityFriendlyException(excep);
                    #endregion
                }
            }
            else
            {
                #region Validation el usuario es el reseller o el usuario actual no es un Admin logueado
                var excep = SecurityDictionary.GetExceptionByCode(105, loggedInUserVem);
                throw new SecurityFriendlyException(excep);
                #endregion
            }

        }

        /// <summary>
        /// Get the applicationVem that represent de values of the Persistence Application with the applicationId
        /// </summary>
        /// <param name="applicationId" >applicationId is the Id from database from Application</param>
        /// <param name="loggedInUserVem"> Time where the user enter to the system</param>
        /// <returns> The ApplicationVem that represent de values of the Persistence Application </returns>
        public ApplicationVem GetApplicationById(long applicationId, LoggedInUserVem loggedInUserVem)
        {
            // Never returns null. When the application does not exist, the fields keep their
            // defaults, so an Id of 0 means not found. Non-system callers get 103.
            var result = new ApplicationVem();
            GetApplicationByIdPrivate(applicationId, loggedInUserVem, result);
            return result;
        }


        /// <summary>
        /// Get the name of an application,
        /// Returns an empty string if the application Id does not exists.
        /// </summary>
        /// <param name="applicationId"> Application Id</param>
        /// <returns> The application name or an emtpy string</returns>
        public string GetApplicationNameById(long applicationId)
        {
            // No user check here, unlike the other lookups.
            EDM.Application app = ApplicationRepository.GetAppById(applicationId);
            return app != null ? app.Name : "";
        }

        /// <summary>
        /// Get the applicationVem that represent de values of the Persistence Application with the applicationId
        /// This method only has a different signature from its Parent GetApplicationById, to set the properties of the entity applicationVem
        /// and not to create and return one new applicationVem object
        /// </summary>
        /// <param name="applicationId" >applicationId is the Id from database of the Application</param>
        /// <param name="loggedInUserVem"> Time where the user enter to the system</param>
        public void GetApplicationById(long applicationId, ApplicationVem applicationVem, LoggedInUserVem loggedInUserVem)
        {
            // Fields are written only when the application exists; otherwise applicationVem keeps
            // whatever it held.
            GetApplicationByIdPrivate(applicationId, loggedInUserVem, applicationVem);
        }

        /// <summary>
        /// Create all the new permissions to an application, 
        /// this permissions are a  copy of the permissions from another application
        /// </summary>
        /// <param name="appliationId">The source application from which the permissions will be copy</param>
        /// <param name="toApplication">The target application to which the permission will copy</param>
        /// <param name="loggedInUserVem"> Time where the user enter to the system</param>
        public void CopyPermissionsToApplicationByAnotherApplication(long appliationId, long toApplication, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            // Only session validity is checked here, not the system-user role.
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            var permissionBc = new PermissionBc();
            List<PermissionVem> permissions = permissionBc.GetPermissionsWithSubPermissionForAppByAppId(appliationId, loggedInUserVem);
            foreach (PermissionVem permission in permissions)
            {
                // Only active permissions are copied.
                if (permission.IsActive)
                {
                    // Resetting Id to 0 and retargeting AppId makes CreateNewPermission add the
                    // permission under toApplication. The objects in the fetched list are changed
                    // in place.
                    permission.Id = 0;
                    permission.AppId = toApplication;
                    permissionBc.CreateNewPermission(permission, loggedInUserVem);
                }
            }
        }

        /// <summary>
        /// Activate Application from DataBase with its state = false.
        /// Only activate the application when the Application exists. Otherwise this method does not do nothing.
        /// If the application was already active the method does not do nothing.
        /// </summary>
        /// <param name="applicationId">Id of the Application to activate</param>
        /// <param name="loggedInUserVem">Object the represent the Logged In User</param>
        public void ActivateApplicationById(long applicationId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            // The session is validated first; then the caller must be an active system user, else
            // 105.
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            User loggedInUser = UserRepository.GetUserById(loggedInUserVem.UserId);
            if (!(loggedInUser.IsSystemUser && loggedInUser.IsActive))
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(105, loggedInUserVem));

            EDM.Application applicationEntity = ApplicationRepository.GetAppById(applicationId);

            // Unknown ids are ignored without error. An application that is already active is
            // still saved, with UpdateDate and UpdateUserId refreshed.
            if (applicationEntity != null)
            {
                applicationEntity.IsActive = true;
                applicationEntity.UpdateDate = DateTime.Now;
                applicationEntity.UpdateUserId = loggedInUserVem.UserId;
                ApplicationRepository.UpdateApplication();
            }
        }

        /// <summary>
        /// Deactivate Application from DataBase with its state = true.
        /// Only deactivate the application when the Application exists. Otherwise this method does not do nothing.
        /// If the application was already deactivated the method does not doess not do nothing.
        /// </summary>
        /// <param name="applicationId">Id of the Application to deactivate</param>
        /// <param name="loggedInUserVem">bject the represent the Logged In User</param>
        public void DeactivateApplicationById(long applicationId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            // The session is validated first; then the caller must be an active system user, else
            // 105.
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            User loggedInUser = UserRepository.GetUserById(loggedInUserVem.UserId);
            if (!(loggedInUser.IsSystemUser && loggedInUser.IsActive))
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(105, loggedInUserVem));

            EDM.Application applicationEntity = ApplicationRepository.GetAppById(applicationId);

            // Unknown ids are ignored without error. An application that is already inactive is
            // still saved, with UpdateDate and UpdateUserId refreshed.
            if (applicationEntity != null)
            {
                applicationEntity.IsActive = false;
                applicationEntity.UpdateDate = DateTime.Now;
                applicationEntity.UpdateUserId = loggedInUserVem.UserId;
                ApplicationRepository.UpdateApplication();
            }
        }

        /// <summary>
        /// Shared by both GetApplicationById overloads. Raises error 103 unless the caller is an
        /// active system user.
        /// </summary>
        private void GetApplicationByIdPrivate(long applicationId, LoggedInUserVem loggedInUserVem, ApplicationVem applicationVem)
        {
            User loggedInUser = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedInUser.IsSystemUser && loggedInUser.IsActive)
            {
                EDM.Application app = ApplicationRepository.GetAppById(applicationId);
                if (app != null)
                {
                    applicationVem.IsActive = app.IsActive;
                    applicationVem.Name = app.Name;
                    applicationVem.Description = app.Description;
                    applicationVem.CreationDate = app.CreationDate;
                    applicationVem.UpdateDate = app.UpdateDate;

                    User updater = UserRepository.GetUserById(app.UpdateUserId);
                    User creator = UserRepository.GetUserById(app.CreationUserId);

                    // Shown as the first name, a space, then the last name.
                    applicationVem.UpdaterName = updater.FirstName + " " + updater.LastName;
                    applicationVem.CreatorName = creator.FirstName + " " + creator.LastName;

                    // Nullable columns are copied only when set. When they are null, the view
                    // keeps its previous value, which matters for the overload that fills the
                    // caller's own object.
                    if (app.EmailHits != null) applicationVem.EmailHits = app.EmailHits.Value;
                    if (app.MaxHits != null) applicationVem.MaxHits = app.MaxHits.Value;
                    if (app.MainPartnerId != null) applicationVem.MainPartnerId = app.MainPartnerId.Value;
                    applicationVem.Id = app.Id;
                }
            }
            else
                //El usuario debe ser un usuario system de la aplicación
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(103, loggedInUserVem));

        }

    }
}
