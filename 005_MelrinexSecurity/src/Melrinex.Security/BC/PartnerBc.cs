/*
 * Handles partners for the security module: creating them and linking them to an application,
 * seeding their roles from the application's main partner, and granting system users the partner's
 * system role. It also lists a partner's users, roles and permissions, filtered by whether the
 * caller is a system user and by the caller's role level. Every repository wraps the one
 * SecurityEntities context built in the constructor. Changes made through navigation properties,
 * such as adding a partner to each system user's Partners, stay pending on that shared context
 * until a later repository update call persists them. Most public methods first validate the
 * caller through a new UserBc, then reload the caller's User entity to check IsActive or
 * IsSystemUser before doing any work.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Melrinex.Logging;
using Melrinex.Security.EDM;
using Melrinex.Security.Exception;
using Melrinex.Security.Repositories;
using Melrinex.Security.VEM;
using Melrinex.Security.Dictionary;
using ELanguages = Melrinex.Common.State.ELANG;

namespace Melrinex.Security.BC
{
    /// <summary>
    /// A PartnerBc keeps one context for its whole lifetime, so entities loaded by one method call
    /// can be reused and changed by a later call on the same instance.
    /// </summary>
    public class PartnerBc
    {
        /// <summary>
        /// This is the single context that every repository below receives, which lets a change
        /// made through one repository be saved by another repository's update call.
        /// </summary>
        private readonly SecurityEntities SecurityContext;
        /// <summary>
        /// These repositories are assigned only in the constructor, and each of them receives
        /// SecurityContext.
        /// </summary>
        private PartnerRepository PartnerRepository;
        private UserRepository UserRepository;
        private ApplicationReposirtory ApplicationRepository;
        private RoleRepository RoleRepository;
        private PermissionRepository PermissionRepository;

        /// <summary>
        /// The context has to be created first because each repository constructor takes it as its
        /// argument.
        /// </summary>
        public PartnerBc()
        {
            SecurityContext = new SecurityEntities();
            PartnerRepository = new PartnerRepository(SecurityContext);
            UserRepository = new UserRepository(SecurityContext);
            ApplicationRepository = new ApplicationReposirtory(SecurityContext);
            RoleRepository = new RoleRepository(SecurityContext);
            PermissionRepository = new PermissionRepository(SecurityContext);
        }


        /// <summary>
        /// The partner is created and linked to appId and to every system user. Roles are then
        /// seeded or reactivated, the pending user links are saved, and the partner's system role
        /// is granted to system users. An inactive caller gets exception code 301, looked up in
        /// Spanish whatever the caller's language.
        /// </summary>
        public PartnerVem CreateNewPartner(String name, long appId, long loggedInUserId)
        {
            var consultUser = UserRepository.GetUserById(loggedInUserId);
            if (consultUser.IsActive)
            {

                // The repository's add step is expected to assign newPartner.Id, because the role
                // seeding and the returned PartnerVem both read that Id afterwards.
                Partner newPartner = CreatePartner(loggedInUserId, name, appId);

                PartnerVem partnerWithNewId = new PartnerVem();

                // Roles must exist before the next step runs, because AddSystemUserToPartnerInApp
                // looks up this partner's system role for the application and does nothing if none
                // has been copied yet.
                AddRolesToPartner(consultUser, appId, newPartner);

                // This persists the system users' Partners links that CreatePartner added to the
                // shared context without saving.
                UserRepository.UpdateUser();

                // Se agrega a todos los system user este partner
                AddSystemUserToPartnerInApp(newPartner.Id, appId);

                // Only Id and Name are returned; the other PartnerVem fields keep their defaults.
                partnerWithNewId.Id = newPartner.Id;
                partnerWithNewId.Name = newPartner.Name;
                return partnerWithNewId;
            }
            else
            {
                // The message language is fixed to Spanish here, while later methods pass
                // loggedInUserVem so the caller's language is used.
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(301, (long)ELanguages.Spanish));
            }
        }

        /// <summary>
        /// This behaves like CreateNewPartner, except that when useMainPartnerRoles is false the
        /// partner is still linked to the application and to system users but gets no roles. The
        /// system-role grant is then skipped too.
        /// </summary>
        public PartnerVem CreateNewPartnerToZalvavexTech(String name,bool useMainPartnerRoles, long appId, long loggedInUserId)
        {
            var consultUser = UserRepository.GetUserById(loggedInUserId);
            if (consultUser.IsActive)
            {

                Partner newPartner = CreatePartner(loggedInUserId, name, appId);

                PartnerVem partnerWithNewId = new PartnerVem();

                // When this flag is false, no roles are copied from the main partner and no
                // existing roles are reactivated.
                if (useMainPartnerRoles)
                    AddRolesToPartner(consultUser, appId, newPartner);

                UserRepository.UpdateUser();


                // Se agrega a todos los system user este partner
                if (useMainPartnerRoles)
                    AddSystemUserToPartnerInApp(newPartner.Id, appId);

                partnerWithNewId.Id = newPartner.Id;
                partnerWithNewId.Name = newPartner.Name;
                return partnerWithNewId;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(301, (long)ELanguages.Spanish));
            }
        }

        /// <summary>
        /// Here appId 0 means no application. CreatePartnerByDistributor then skips the application
        /// link, and both role steps are skipped even when useMainPartnerRoles is true. For
        /// example, appId 0 with the flag true yields a partner linked only to system users, with
        /// no roles.
        /// </summary>
        public PartnerVem CreateNewPartnerToZalvavexTechByDistributor(String name, bool useMainPartnerRoles, long appId, long loggedInUserId)
        {
            var consultUser = UserRepository.GetUserById(loggedInUserId);
            if (consultUser.IsActive)
            {

                Partner newPartner = CreatePartnerByDistributor(loggedInUserId, name, appId);

                PartnerVem partnerWithNewId = new PartnerVem();

                // Both conditions are required, because seeding roles for application 0 would have
                // no application to copy roles from.
                if (useMainPartnerRoles && appId!=0)
                    AddRolesToPartner(consultUser, appId, newPartner);

                UserRepository.UpdateUser();


                // Se agrega a todos los system user este partner
                if (useMainPartnerRoles && appId!=0)
                    AddSystemUserToPartnerInApp(newPartner.Id, appId);

                partnerWithNewId.Id = newPartner.Id;
                partnerWithNewId.Name = newPartner.Name;
                return partnerWithNewId;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(301, (long)ELanguages.Spanish));
            }
        }

        /// <summary>
        /// This builds the partner inline in the same way as CreatePartner, linking it to the
        /// application and to every system user. It never seeds roles and never grants a system
        /// role.
        /// </summary>
        public PartnerVem CreateNewPartnerForTelrerexSite(String name, long appId, long loggedInUserId)
        {
            var consultUser = UserRepository.GetUserById(loggedInUserId);
            if (consultUser.IsActive)
            {

                var newPartner = new Partner()
                    {
                        Name = name,
                        IsActive = true,
                        CreationDate = DateTime.Now,
                        CreationUserId = loggedInUserId,
                        UpdateDate = DateTime.Now,
                        UpdaterUserId = loggedInUserId
                    };
                newPartner.Applications.Add(ApplicationRepository.GetApplicationById(appId));
                PartnerRepository.AddNewPartner(newPartner);
                // Each system user gets the new partner in its Partners collection, and the single
                // UpdateUser call below saves those links.
                List<User> systemUsers = UserRepository.GetSystemUsers();
                foreach (User user in systemUsers)
                {
                    user.Partners.Add(newPartner);
                }
                UserRepository.UpdateUser();
                // The Id is read after UpdateUser, so it holds whatever value the add step
                // assigned.
                return new PartnerVem { Id = newPartner.Id, Name = newPartner.Name };
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(301, (long)ELanguages.Spanish));
            }

        }


        /// <summary>
        /// The candidate query depends on whether the caller is a system user. A user is kept only
        /// when their role level in the caller's application and partner is numerically greater
        /// than or equal to the caller's. For example, with a caller at level 2, users at levels 2
        /// and 3 are kept and a user at level 1 is dropped.
        /// </summary>
        public List<UserVem> GetUsersFromPartnerByFiltersInBranch(
            Boolean status,
            String firstName,
            String lastName,
            LoggedInUserVem loggedInUserVem
            )
        {
            var userBc = new UserBc();
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var consultUser = UserRepository.GetUserById(userVem.Id);
            // This is the caller's own role, looked up in the application and partner carried by
            // loggedInUserVem, and it serves as the baseline for the level comparison below.
            var consultRoleUser = UserRepository.GetUserRoleInApp(userVem.Id, loggedInUserVem.AppId, loggedInUserVem.PartnerId);


            List<User> users;
            List<UserVem> usersVem = new List<UserVem>();

            // The system-user query takes no role id, while the other query also filters by
            // loggedInUserVem.RoleId. The branch id from the caller's session is passed in both
            // cases.
            if (consultUser.IsSystemUser)
            {
                 users = PartnerRepository.GetUsersByFiltersWithSystemUsersInBranch(
                    status,
                    firstName,
                    lastName,
                   loggedInUserVem.PartnerId,
                   loggedInUserVem.AppId,
                   loggedInUserVem.BranchId
                    );
            }
            else
            {
                users = PartnerRepository.GetUsersByFiltersWithoutSystemUsersInBranch(
                    status,
                    firstName,
                    lastName,
                   loggedInUserVem.PartnerId,
                   loggedInUserVem.AppId,
                   loggedInUserVem.BranchId,
                   loggedInUserVem.RoleId
                    );

            }

            foreach (User user in users)
            {

                var consultRoleUserFromUserGet = UserRepository.GetUserRoleInApp(user.Id, loggedInUserVem.AppId, loggedInUserVem.PartnerId);

                // A user with no role in this application and partner is left out of the result.
                if (consultRoleUserFromUserGet != null)
                {
                    // RoleLevel is compared with the lifted nullable operator, which yields false
                    // when either side is null, so such users are left out as well.
                    if (consultRoleUser.RoleLevel <= consultRoleUserFromUserGet.RoleLevel)
                    {
                        var userVemTemp = new UserVem();
                        userVemTemp.Id = user.Id;
                        userVemTemp.UserName = user.UserName;
                        userVemTemp.FirstName = user.FirstName;
                        userVemTemp.LastName = user.LastName;
                        userVemTemp.Email = user.Email;
                        userVemTemp.IsActive = user.IsActive;
                        userVemTemp.LastAccessDate = user.LastAccessDate;
                        userVemTemp.IsPublic = user.IsPublic;
                        // This repeats the lookup with the same three arguments, so it returns the
                        // role already checked as non-null above.
                        var tempRole = UserRepository.GetUserRoleInApp(userVemTemp.Id, loggedInUserVem.AppId, loggedInUserVem.PartnerId);
                        userVemTemp.CurrentRoleId = tempRole.Id;

                        usersVem.Add(userVemTemp);
                    }
                }
            }

            return usersVem;
        }

        /// <summary>
        /// The lite variant passes the caller's role level into the repository, which then returns
        /// UserVem objects directly, so there is no per-user role lookup here. If the caller's
        /// RoleLevel is null, no query runs and an empty list is returned.
        /// </summary>
        public List<UserVem> GetLiteUsersFromPartnerByFiltersInBranch(Boolean status, String firstName, String lastName, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var consultUser = UserRepository.GetUserById(userVem.Id);
            var consultRoleUser = UserRepository.GetUserRoleInApp(userVem.Id, loggedInUserVem.AppId, loggedInUserVem.PartnerId);


            List<UserVem> users = new List<UserVem>();

            if (consultUser.IsSystemUser)
            {
                // The cast to long is reached only after the null check on the same line, so it
                // cannot fail on a missing level.
                if (consultRoleUser.RoleLevel != null) users = PartnerRepository.GetLiteUsersByFiltersWithSystemUsersInBranch(status, firstName, lastName, loggedInUserVem.PartnerId, loggedInUserVem.AppId, loggedInUserVem.BranchId, (long)consultRoleUser.RoleLevel);
            }
            else
            {
                if (consultRoleUser.RoleLevel != null) users = PartnerRepository.GetLiteUsersByFiltersWithoutSystemUsersInBranch(status, firstName, lastName, loggedInUserVem.PartnerId, loggedInUserVem.AppId, loggedInUserVem.BranchId, loggedInUserVem.RoleId, (long)consultRoleUser.RoleLevel);
            }

            return users;
        }




        /// <summary>
        /// The partnerId and appId parameters are used here instead of the values in
        /// loggedInUserVem, and no role-level filter is applied. Each user's role name is taken
        /// from their roles in appId.
        /// </summary>
        public List<UserVem> GetUsersFromPartnerByFilters(
            Boolean status,
            String firstName,
            String lastName,
            long partnerId,
            long appId,
            LoggedInUserVem loggedInUserVem
            )
        {
            var userBc = new UserBc();
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var consultUser = UserRepository.GetUserById(userVem.Id);

            List<User> users;
            List<UserVem> usersVem = new List<UserVem>();

            if (consultUser.IsSystemUser)
            {
                users = PartnerRepository.GetUsersByFiltersWithSystemUsers(
                    status,
                    firstName,
                    lastName,
                   partnerId,
                   appId
                    );
            }
            else
            {
                // Non-system callers get users narrowed by the caller's RoleId, through a query
                // that leaves system users out.
                users = PartnerRepository.GetUsersByFiltersWithoutSystemUsersByRole(
                    status,
                    firstName,
                    lastName,
                   partnerId,
                   appId,
                   loggedInUserVem.RoleId
                    );

            }


            foreach (User user in users)
            {
                var userVemTemp = new UserVem();
                userVemTemp.Id = user.Id;
                userVemTemp.UserName = user.UserName;
                userVemTemp.FirstName = user.FirstName;
                userVemTemp.LastName = user.LastName;
                userVemTemp.Email = user.Email;
                userVemTemp.IsActive = user.IsActive;
                userVemTemp.LastAccessDate = user.LastAccessDate;
                userVemTemp.IsPublic = user.IsPublic;
                // This takes the name of the user's first role in appId, or null when the user has
                // no role in that application.
                userVemTemp.CurrentRoleName = (from role in user.Roles where role.ApplicationId == appId select role.Name).FirstOrDefault();

                usersVem.Add(userVemTemp);
            }

            return usersVem;
        }

        /// <summary>
        /// This returns the partner's roles in the application, each with its active permissions
        /// and their active sub-permissions. System callers use the query that includes system
        /// roles. For everyone else, system permissions and system sub-permissions are hidden. A
        /// role whose permissions are all filtered out still appears, with an empty list.
        /// </summary>
        public List<RoleVem> GetRolesFromParnerId(long partnerId, long appId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var consultUser = UserRepository.GetUserById(userVem.Id);

            List<Role> result;
            List<RoleVem> RolesVem = new List<RoleVem>();


            // The null check runs only after ReturnUserBasicsIfValid has accepted the caller, and
            // code 302 is then looked up in the caller's language.
            if (consultUser == null) throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(302, loggedInUserVem));

            if (consultUser.IsSystemUser)
            {
                result = PartnerRepository.GetPartnerRolesWithSystemRole(partnerId, appId);
            }
            else
            {
                var roleUser = UserRepository.GetUserRoleInApp(userVem.Id, loggedInUserVem.AppId, loggedInUserVem.PartnerId);
                // This call uses the partnerId and appId parameters, not the caller's own
                // application and partner.
                result = PartnerRepository.GetPartnerRoles(partnerId, appId);
            }

            if (result != null)
            {
                foreach (var role in result)
                {
                    var roleVem = new RoleVem();
                    roleVem.Id = role.Id;
                    roleVem.Name = role.Name;
                    roleVem.CodeName = role.CodeName;
                    roleVem.Permissions = new List<PermissionVem>();
                    foreach (Permission permission in role.Permissions)
                    {
                        // Inactive permissions are skipped whoever the caller is.
                        if (permission.IsActive)
                        {
                            // Non-system callers never see permissions flagged as system, even
                            // when the role itself is visible to them.
                            if (!consultUser.IsSystemUser && permission.IsSystemPermision)
                            {
                                continue;
                            }

                            var permissionVem = new PermissionVem();
                            permissionVem.Id = permission.Id;
                            permissionVem.Name = permission.Name;
                            permissionVem.Description = permission.Description;
                            permissionVem.SubPermissions = new List<SubPermissionVem>();
                            foreach (SubPermission subPermission in permission.SubPermissions)
                            {
                                if (subPermission.IsActive)
                                {
                                    // The same hiding rule is applied one level down, to
                                    // sub-permissions.
                                    if (!consultUser.IsSystemUser && subPermission.IsSystemPermission)
                                    {
                                        continue;
                                    }
                                    var subPermissionVem = new SubPermissionVem();
                                    subPermissionVem.Id = subPermission.Id;
                                    subPermissionVem.Name = subPermission.Name;
                                    subPermissionVem.Description = subPermission.Description;
                                    permissionVem.SubPermissions.Add(subPermissionVem);
                                }
                            }
                            roleVem.Permissions.Add(permissionVem);
                        }
                    }
                    RolesVem.Add(roleVem);   
                }
            }

            return RolesVem;
        }


        /// <summary>
        /// This works like GetRolesFromParnerId, with two differences. Non-system callers only get
        /// roles the repository selects for their own role level, and a null level gives an empty
        /// list. Callers in English get EnName values, and a single missing English name throws, so
        /// no partial list is returned.
        /// </summary>
        public List<RoleVem> GetRolesFromParnerIdWithRoleLevel(long partnerId, long appId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var consultUser = UserRepository.GetUserById(userVem.Id);

            List<Role> result;
            List<RoleVem> RolesVem = new List<RoleVem>();


            if (consultUser == null) throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(302, loggedInUserVem));

            if (consultUser.IsSystemUser)
            {
                result = PartnerRepository.GetPartnerRolesWithSystemRole(partnerId, appId);
            }
            else
            {
                var roleUser = UserRepository.GetUserRoleInApp(userVem.Id, loggedInUserVem.AppId, loggedInUserVem.PartnerId);

                // A null RoleLevel leaves result null, so the mapping loop is skipped and an empty
                // list is returned.
                if (roleUser.RoleLevel != null)
                    result = PartnerRepository.GetPartnerRolesByRoleLevel(partnerId, appId, (long)roleUser.RoleLevel);
                else
                {
                    result = null;
                }
            }

            if (result != null)
            {
                foreach (var role in result)
                {
                    var roleVem = new RoleVem();
                    roleVem.Id = role.Id;
                    // When the caller is in English and the role has no EnName, code 513 is thrown
                    // with the role's CodeName. Other callers always get the base Name.
                    if (loggedInUserVem.ELanguageId == (long)ELanguages.English && string.IsNullOrEmpty(role.EnName))
                        throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(513, role.CodeName, loggedInUserVem));
                    else if (loggedInUserVem.ELanguageId == (long)ELanguages.English)
                        roleVem.Name = role.EnName;
                    else
                        roleVem.Name = role.Name;
                    roleVem.CodeName = role.CodeName;
                    roleVem.Permissions = new List<PermissionVem>();
                    foreach (Permission permission in role.Permissions)
                    {
                        if (permission.IsActive)
                        {
                            if (!consultUser.IsSystemUser && permission.IsSystemPermision)
                            {
                                continue;
                            }

                            var permissionVem = new PermissionVem();
                            permissionVem.Id = permission.Id;
                            // This applies the same English rule to permissions, with code 510 and
                            // the permission's CodeName. Description is never translated.
                            if (loggedInUserVem.ELanguageId == (long)ELanguages.English && string.IsNullOrEmpty(permission.EnName))
                                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(510, permission.CodeName, loggedInUserVem));
                            else if (loggedInUserVem.ELanguageId == (long)ELanguages.English)
                                permissionVem.Name = permission.EnName;
                            else
                                permissionVem.Name = permission.Name;
                            permissionVem.Description = permission.Description;
                            permissionVem.SubPermissions = new List<SubPermissionVem>();
                            foreach (SubPermission subPermission in permission.SubPermissions)
                            {
                                if (subPermission.IsActive)
                                {
                                    if (!consultUser.IsSystemUser && subPermission.IsSystemPermission)
                                    {
                                        continue;
                                    }
                                    var subPermissionVem = new SubPermissionVem();
                                    subPermissionVem.Id = subPermission.Id;
                                    // The Name set here is replaced just below by the language
                                    // choice, where code 512 covers a missing English
                                    // sub-permission name.
                                    subPermissionVem.Name = subPermission.Name;
                                    if (loggedInUserVem.ELanguageId == (long)ELanguages.English && string.IsNullOrEmpty(subPermission.EnName))
                                        throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(512, subPermission.CodeName, loggedInUserVem));
                                    else if (loggedInUserVem.ELanguageId == (long)ELanguages.English)
                                        subPermissionVem.Name = subPermission.EnName;
                                    else
                                        subPermissionVem.Name = subPermission.Name;
                                    subPermissionVem.Description = subPermission.Description;
                                    permissionVem.SubPermissions.Add(subPermissionVem);
                                }
                            }
                            roleVem.Permissions.Add(permissionVem);
                        }
                    }
                    RolesVem.Add(roleVem);                    
                }
            }

            return RolesVem;
        }


        /// <summary>
        /// This returns a flat list of roles matching the name and state filters, without
        /// permissions. System callers use the query that includes system roles.
        /// </summary>
        public List<RoleVem> GetRolesByFiltersFromParnerId(long partnerId, long appId, string roleName, bool state, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var consultUser = UserRepository.GetUserById(userVem.Id);

            List<Role> result;
            List<RoleVem> RolesVem = new List<RoleVem>();


            if (consultUser == null) throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(302, loggedInUserVem));

            if (consultUser.IsSystemUser)
            {
                result = PartnerRepository.GetPartnerRolesWithSystemRoleByFilters(partnerId, appId, roleName,state);
            }
            else
                result = PartnerRepository.GetPartnerRolesByFilters(partnerId, appId, roleName, state);

            foreach (var role in result)
            {
                var roleVem = new RoleVem();
                roleVem.Id = role.Id;
                roleVem.Name = role.Name;
                // When a role has no level, RoleVem.RoleLevel keeps its default value.
                if (role.RoleLevel != null) roleVem.RoleLevel = role.RoleLevel.Value;
                roleVem.CodeName = role.CodeName;
                roleVem.IsSystemRole = role.IsSystemRole;
                RolesVem.Add(roleVem);                
            }

            return RolesVem;
        }



        /// <summary>
        /// This finds the partner's system role in the application and, if one exists, hands its id
        /// to UserBc.AddRolesToSystemUsers. A partner with no system role for that application
        /// leaves system users untouched.
        /// </summary>
        public void AddSystemUserToPartnerInApp(long partnerId, long appId)
        {
            Role systemRole = PartnerRepository.GetPartnerSystemRoleByApplication(partnerId, appId);
            UserBc userBc = new UserBc();
            if (systemRole != null)
            userBc.AddRolesToSystemUsers(systemRole.Id);

        }

        /// <summary>
        /// The steps are the same as in AddSystemUserToPartnerInApp: lookup, then a grant only when
        /// a system role is found.
        /// </summary>
        public void AddSystemUserToPartnerInAppIfExists(long partnerId, long appId)
        {
            Role systemRole = PartnerRepository.GetPartnerSystemRoleByApplication(partnerId, appId);
            UserBc userBc = new UserBc();

            if (systemRole != null)
            userBc.AddRolesToSystemUsers(systemRole.Id);
        }


        /// <summary>
        /// An active caller is required, otherwise code 304 is thrown. A partner already in the
        /// application's filtered partner list triggers code 303. Otherwise the partner is linked
        /// and saved, its roles are seeded or reactivated, and its system role is granted to system
        /// users.
        /// </summary>
        public void AddPartnerToApplication(long partnerId, long applicationId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var consultUser = UserRepository.GetUserById(userVem.Id);

            if (consultUser.IsActive)
            {
                // The partner is checked against this filtered list of the application's partners
                // before any link is made.
                var appPartners = ApplicationRepository.GetAppPartnersByFilters(applicationId, true, String.Empty);

                var partner = PartnerRepository.GetPartnerById(partnerId);

                if (!appPartners.Contains(partner))
                {
                    // The partner is loaded again here, and the link to the application is saved
                    // before roles are seeded.
                    Partner partnerToAdd = PartnerRepository.GetPartnerById(partnerId);
                    partnerToAdd.Applications.Add(ApplicationRepository.GetApplicationById(applicationId));
                    PartnerRepository.UpdatePartner();

                    // Roles are handled after the link is saved, and the system-role grant below
                    // needs them to exist.
                    AddRolesToPartner(consultUser, applicationId, partnerToAdd);

                    // Se agrega a todos los system user este partner
                    AddSystemUserToPartnerInApp(partnerId, applicationId);

                }
                else
                {
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(303, loggedInUserVem));
                }




            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(304, loggedInUserVem));
            }
        }


        /// <summary>
        /// This variant does not check that the caller is active and touches no roles or system
        /// users. It links the partner only when the partner is absent from both the application's
        /// filtered list and its own Applications collection, so an existing link is never added
        /// twice. If the partner is already present, the method simply returns.
        /// </summary>
        public void AddPartnerToApplicationIfNotExists(long partnerId, long applicationId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var consultUser = UserRepository.GetUserById(userVem.Id);
            
                var appPartners = ApplicationRepository.GetAppPartnersByFilters(applicationId, true, String.Empty);

                var partner = PartnerRepository.GetPartnerById(partnerId);

                if (!appPartners.Contains(partner))
                {
                    Partner partnerToAdd = PartnerRepository.GetPartnerById(partnerId);
                    Application application = ApplicationRepository.GetApplicationById(applicationId);
                    // This second check catches a link that exists but was excluded from the
                    // filtered partner list.
                    if (!partnerToAdd.Applications.Contains(application))
                    {
                        partnerToAdd.Applications.Add(application);
                        PartnerRepository.UpdatePartner();
                    }

                }
                
        }

        /// <summary>
        /// If the partner already has roles in the application, each one is reactivated and saved.
        /// Otherwise, when the application has a main partner, each of the main partner's roles for
        /// the application is copied into a new role owned by this partner. With no main partner,
        /// nothing happens.
        /// </summary>
        private void AddRolesToPartner(User consultUser, long applicationId, Partner partner)
        {
            var application = ApplicationRepository.GetAppById(applicationId);
            List<Role> roleInNewPartner = PartnerRepository.GetPartnerRolesByApplication(partner.Id, applicationId);
            // This is the path taken by a partner whose roles were deactivated earlier by
            // AddPartnerToApplicationUpdate: the existing rows are switched back on instead of
            // being duplicated.
            if (roleInNewPartner != null && roleInNewPartner.Count > 0)
            {
                foreach (Role role in roleInNewPartner)
                {
                    role.IsActive = true;
                    // The save runs once per role, so each reactivation is persisted as the loop
                    // goes.
                    RoleRepository.UpdateRole();
                }
            }

            else if (application.MainPartnerId.HasValue)
            {
                // For example, if the main partner has two roles in the application and this
                // partner has none, two new roles are created, each with the same name, code,
                // level and system flag as its source.
                List<Role> roles = PartnerRepository.GetPartnerRolesByApplication(application.MainPartnerId.Value,
                                                                                  applicationId);
                foreach (Role role in roles)
                {
                    if (!partner.Roles.Contains(role))
                    {
                        var roleById = RoleRepository.GetRoleById(role.Id);
                        // The creation and update dates use DateTime.Today, so they carry no time
                        // of day, while partner creation uses DateTime.Now. The consultUser passed
                        // in is recorded as both creator and updater.
                        var newRole = new Role
                            {
                                Name = roleById.Name,
                                PartnerId = partner.Id,
                                Description = roleById.Description,
                                IsActive = true,
                                IsSystemRole = roleById.IsSystemRole,
                                CodeName = roleById.CodeName,
                                CreationDate = DateTime.Today,
                                UpdateDate = DateTime.Today,
                                CreationUserId = consultUser.Id,
                                UpdaterUserId = consultUser.Id,
                                Partner = partner,
                                RoleLevel = roleById.RoleLevel,
                                ApplicationId = applicationId
                            };

                        // The copy points at the same Permission entities as the source role; no
                        // new permission rows are created. The Contains check attaches each
                        // permission only once.
                        var permissions = RoleRepository.GetPermissionsByRoleId(roleById.Id);
                        foreach (Permission permission in permissions)
                        {
                            if (!newRole.Permissions.Contains(permission))
                            {
                                newRole.Permissions.Add(permission);
                            }
                        }

                        RoleRepository.AddNewRole(newRole);
                    }
                }
            }
        }



        /// <summary>
        /// System users who are active get every partner as an Id and Name pair; anyone else gets
        /// code 304.
        /// </summary>
        public List<PartnerVem> GetAllPartner(LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var consultUser = UserRepository.GetUserById(userVem.Id);

            var allPartner = PartnerRepository.GetAllPartner();
            List<PartnerVem> partnersVem = new List<PartnerVem>();

            if (consultUser.IsSystemUser && consultUser.IsActive)
            {
                foreach (Partner partner in allPartner)
                {
                    var partnerVem = new PartnerVem();
                    partnerVem.Id = partner.Id;
                    partnerVem.Name = partner.Name;
                    partnersVem.Add(partnerVem);
                }

                return partnersVem;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(304, loggedInUserVem));
            }
        }


        /// <summary>
        /// This makes the application's partner set equal to the requested list. Partners that are
        /// dropped have their roles in the application deactivated, the link collection is cleared,
        /// and each requested partner is linked again. Only partners that were not linked before
        /// get roles seeded or reactivated. For example, with {A, B} linked and {B, C} requested,
        /// A's roles are deactivated, B is relinked as it is, and C gets roles before being linked.
        /// System users are not granted any role here.
        /// </summary>
        public void AddPartnerToApplicationUpdate(List<PartnerVem> partners, long applicationId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var consultUser = UserRepository.GetUserById(userVem.Id);

            List<Partner> appPartnersInDb;
            var requestedAppPartners = new List<Partner>();

            Application application = ApplicationRepository.GetApplicationById(applicationId);
            if (consultUser.IsSystemUser && consultUser.IsActive)
            {
                // Each requested id is resolved to its Partner entity, so the Contains comparisons
                // below work on entities rather than on PartnerVem objects.
                foreach (PartnerVem partnerVem in partners)
                {
                    Partner partner = PartnerRepository.GetPartnerById(partnerVem.Id);
                    requestedAppPartners.Add(partner);
                }

                appPartnersInDb = ApplicationRepository.GetAppPartnersByFilters(applicationId, true,
                                                                               String.Empty);

                foreach (Partner partnerInDb in appPartnersInDb)
                {
                    if (!requestedAppPartners.Contains(partnerInDb))
                    {
                        var rolesInPartner = PartnerRepository.GetPartnerRoles(partnerInDb.Id, applicationId);
                        foreach (var roleInPartner in rolesInPartner)
                        {
                            // Only roles of this application are switched off; the partner keeps
                            // its roles in other applications.
                            if(roleInPartner.Application.Id==applicationId)
                            roleInPartner.IsActive = false;
                        }
                        PartnerRepository.UpdatePartner();
                    }

                }

                // Clearing the collection first means only the partners added back in the loop
                // below remain linked. The removal is saved by the UpdatePartner calls in that
                // loop.
                application.Partners.Clear();

                foreach (Partner requestedPartner in requestedAppPartners)
                {
                    // Partners that were already linked keep their existing roles, so they are
                    // neither copied nor reactivated again.
                    if (!appPartnersInDb.Contains(requestedPartner))
                    {
                        AddRolesToPartner(consultUser, applicationId, requestedPartner);
                    }
                    requestedPartner.Applications.Add(ApplicationRepository.GetApplicationById(applicationId));
                    PartnerRepository.UpdatePartner();
                }

            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(304, loggedInUserVem));
            }

        }

        /// <summary>
        /// For active system users, this returns the partners that are not in the application's
        /// filtered partner list. Other callers get code 304.
        /// </summary>
        public List<PartnerVem> GetPartnerNoInApplication(long applicationId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var consultUser = UserRepository.GetUserById(userVem.Id);

            var allPartner = PartnerRepository.GetAllPartner();
            var currentAppPartners = ApplicationRepository.GetAppPartnersByFilters(applicationId, true,
                                                                               String.Empty);

            var result = new List<PartnerVem>();

            if (consultUser.IsSystemUser && consultUser.IsActive)
            {
                foreach (Partner partner in allPartner)
                {
                    if (!currentAppPartners.Contains(partner))
                    {
                        var partnerVem = new PartnerVem();
                        partnerVem.Id = partner.Id;
                        partnerVem.Name = partner.Name;
                        result.Add(partnerVem);
                    }
                }

                return result;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(304, loggedInUserVem));
            }

        }

        /// <summary>
        /// The caller is not checked here. Id, Name and IsActive are copied from the stored
        /// partner.
        /// </summary>
        public PartnerVem GetMainPartnerById(long mainPartnerId)
        {
            var result = PartnerRepository.GetPartnerById(mainPartnerId);
            var partner = new PartnerVem() {Id = result.Id, Name = result.Name, IsActive = result.IsActive};
            return partner;
        }

        /// <summary>
        /// Active system users can rename a partner, and the new update date and updater are saved
        /// with the name. A null Name or an unknown partner id throws code 305 with the given name
        /// and id. Any other caller gets code 306, with their id and a Spanish active or inactive
        /// label. On success the partner's id is returned.
        /// </summary>
        public long UpdatePartnerInfo(PartnerVem partnerVem, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            // The caller is loaded by loggedInUserVem.UserId before ReturnUserBasicsIfValid runs,
            // and the updater recorded below is the id that validation returns.
            var consultUser = UserRepository.GetUserById(loggedInUserVem.UserId);
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            if (consultUser.IsSystemUser && consultUser.IsActive)
            {
                var partner = PartnerRepository.GetPartnerById(partnerVem.Id);

                if (partnerVem.Name != null && partner != null)
                {
                    partner.Name = partnerVem.Name;
                    partner.UpdateDate = DateTime.Now;
                    partner.UpdaterUserId = userVem.Id;
                    PartnerRepository.UpdatePartner();

                    return partner.Id;
                }
                else
                {
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(305, partnerVem.Name,
                                                                                              partnerVem.Id.ToString(), loggedInUserVem));
                }

            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(306, consultUser.Id.ToString(),
                                                                                          consultUser.IsActive ? "Activo" : "Inactivo", loggedInUserVem));
            }
        }

        /// <summary>
        /// The caller is not checked here. With partnerId 0, the returned PartnerVem carries only
        /// Id 0 and default values for every other field.
        /// </summary>
        public PartnerVem GetPartnerById(long partnerId)
        {
            var partnerVem = new PartnerVem();
            partnerVem.Id = partnerId;
            GetPartnerByIdPrivate(partnerVem);
            return partnerVem;
        }

        /// <summary>
        /// This overload fills the caller's object in place, and only for an active system user.
        /// For any other caller it returns without changing the object and without throwing.
        /// </summary>
        public void GetPartnerById(PartnerVem partnerVem, LoggedInUserVem loggedInUserVem)
        {
            var consultUser = UserRepository.GetUserById(loggedInUserVem.UserId);
            if (consultUser.IsSystemUser && consultUser.IsActive)
            {
                GetPartnerByIdPrivate(partnerVem);
            }


        }

        /// <summary>
        /// Only Id, Name and IsActive are mapped; loggedInUserVem is not consulted.
        /// </summary>
        public PartnerVem GetPartnerById(long partnerId, LoggedInUserVem loggedInUserVem)
        {
            var partnerVem = new PartnerVem();
            var partner = PartnerRepository.GetPartnerById(partnerId);
            partnerVem.Id = partner.Id;
            partnerVem.Name = partner.Name;
            partnerVem.IsActive = partner.IsActive;
            return partnerVem;

        }


        /// <summary>
        /// The system-role query runs whatever kind of user the caller is, and each role's active
        /// flag and system flag are passed through. The result is sorted by ascending role Id.
        /// </summary>
        public List<RoleVem> GetRolesFromParnerByPartnerIdAndApplicartionId(long partnerId, long appId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var consultUser = UserRepository.GetUserById(userVem.Id);

            List<Role> result;
            List<RoleVem> RolesVem = new List<RoleVem>();


            if (consultUser == null) throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(302, loggedInUserVem));

            result = PartnerRepository.GetPartnerRolesWithSystemRole(partnerId, appId);


            if (result != null)
            {
                foreach (var role in result)
                {
                    var roleVem = new RoleVem();
                    roleVem.Id = role.Id;
                    roleVem.Name = role.Name;
                    roleVem.CodeName = role.CodeName;
                    roleVem.IsActive = role.IsActive;
                    roleVem.IsSystemRole = role.IsSystemRole;
                    if (role.RoleLevel != null) roleVem.RoleLevel = role.RoleLevel.Value;
                    RolesVem.Add(roleVem);
                }
            }

            return RolesVem.OrderBy(b => b.Id).ToList();
        }


        /// <summary>
        /// The mapping and Id ordering are the same as in the previous method; only the repository
        /// query differs, taking the partner and the application together.
        /// </summary>
        public List<RoleVem> GetRolesFromParnerByPartnerAndAppToUpdaeRolesInAppWithDifferentPartner(long partnerId,
                                                                                                    long appId,
                                                                                                    LoggedInUserVem
                                                                                                        loggedInUserVem)
        {
            var userBc = new UserBc();
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var consultUser = UserRepository.GetUserById(userVem.Id);

            List<Role> result;
            var rolesVem = new List<RoleVem>();


            if (consultUser == null) throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(302, loggedInUserVem));

            result = PartnerRepository.GetPartnerRolesWithSystemRoleByAPrtnerAndApp(partnerId, appId);


            if (result != null)
            {
                foreach (var role in result)
                {
                    var roleVem = new RoleVem();
                    roleVem.Id = role.Id;
                    roleVem.Name = role.Name;
                    roleVem.CodeName = role.CodeName;
                    roleVem.IsActive = role.IsActive;
                    roleVem.IsSystemRole = role.IsSystemRole;
                    if (role.RoleLevel != null) roleVem.RoleLevel = role.RoleLevel.Value;
                    rolesVem.Add(roleVem);
                }
            }

            return rolesVem.OrderBy(b => b.Id).ToList();
        }



        /// <summary>
        /// Only active system users get the application's partners; others get code 304.
        /// </summary>
        public List<PartnerVem> GetPartnersByApplicationId(long appId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var consultUser = UserRepository.GetUserById(userVem.Id);

            var allPartner = PartnerRepository.GetPartnersByApplicationId(appId);
            List<PartnerVem> partnersVem = new List<PartnerVem>();

            if (consultUser.IsSystemUser && consultUser.IsActive)
            {
                foreach (Partner partner in allPartner)
                {
                    var partnerVem = new PartnerVem();
                    partnerVem.Id = partner.Id;
                    partnerVem.Name = partner.Name;
                    partnersVem.Add(partnerVem);
                }

                return partnersVem;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(304, loggedInUserVem));
            }
        }

        /// <summary>
        /// Here any active caller is enough; the system-user requirement of
        /// GetPartnersByApplicationId is dropped.
        /// </summary>
        public List<PartnerVem> GetPartnersByApplicationIdForNoSysadmin(long appId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var consultUser = UserRepository.GetUserById(userVem.Id);

            var allPartner = PartnerRepository.GetPartnersByApplicationId(appId);
            List<PartnerVem> partnersVem = new List<PartnerVem>();

            if (consultUser.IsActive)
            {
                foreach (Partner partner in allPartner)
                {
                    var partnerVem = new PartnerVem();
                    partnerVem.Id = partner.Id;
                    partnerVem.Name = partner.Name;
                    partnersVem.Add(partnerVem);
                }

                return partnersVem;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(304, loggedInUserVem));
            }
        }

        /// <summary>
        /// The caller is validated, but the returned user is not used. The result maps partner Id
        /// to Name, and ToDictionary throws if an Id appears twice.
        /// </summary>
        public Dictionary<long, string> GetLitePartnersByApplicationId(long appId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            var allPartner = PartnerRepository.GetLitePartnersByApplicationId(appId);

            return allPartner.ToDictionary(partner => partner.Id, partner => partner.Name);
        }

        /// <summary>
        /// No caller validation is done; the repository's id list is passed through unchanged.
        /// </summary>
        public List<long> PublicGetPartnerIdsByApplicationId(long appId)
        {
            return PartnerRepository.GetPartnerIdsByApplicationId(appId);
        }

        public String GetPartnersName(long partnerId)
        {
            return PartnerRepository.GetPartnerNameById(partnerId);
        }

        /// <summary>
        /// This overload works like the earlier GetUsersFromPartnerByFilters and also hands email
        /// and username to both repository queries.
        /// </summary>
        public List<UserVem> GetUsersFromPartnerByFilters(
     Boolean status,
     String firstName,
     String lastName,
    long partnerId,
    long appId,
    string email,
    string username,
     LoggedInUserVem loggedInUserVem
     )
        {
            var userBc = new UserBc();
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var consultUser = UserRepository.GetUserById(userVem.Id);

            List<User> users;
            List<UserVem> usersVem = new List<UserVem>();

            if (consultUser.IsSystemUser)
            {
                users = PartnerRepository.GetUsersByFiltersWithSystemUsers(
                    status,
                    firstName,
                    lastName,
                   partnerId,
                   appId,
                    email,
                    username
                    );
            }
            else
            {
                users = PartnerRepository.GetUsersByFiltersWithoutSystemUsersByRole(
                    status,
                    firstName,
                    lastName,
                   partnerId,
                   appId,
                   loggedInUserVem.RoleId,
                    email,
                    username
                    );

            }


            foreach (User user in users)
            {
                var userVemTemp = new UserVem();
                userVemTemp.Id = user.Id;
                userVemTemp.UserName = user.UserName;
                userVemTemp.FirstName = user.FirstName;
                userVemTemp.LastName = user.LastName;
                userVemTemp.Email = user.Email;
                userVemTemp.IsActive = user.IsActive;
                userVemTemp.LastAccessDate = user.LastAccessDate;
                userVemTemp.IsPublic = user.IsPublic;
                // The role name is chosen as before: the first role of the user in appId, or null
                // when there is none.
                userVemTemp.CurrentRoleName = (from role in user.Roles where role.ApplicationId == appId select role.Name).FirstOrDefault();

                usersVem.Add(userVemTemp);
            }

            return usersVem;
        }



        
        /// <summary>
        /// With Id 0, nothing is loaded and the object is left as passed in. Otherwise every field
        /// is filled from the stored partner. The creator and updater names are built as first
        /// name, a space, then last name.
        /// </summary>
        private void GetPartnerByIdPrivate(PartnerVem partner)
        {
            if (partner.Id != 0)
            {
                var partnerGetted = PartnerRepository.GetPartnerById(partner.Id);
                var consultCreationUser =
                    UserRepository.GetUserById(partnerGetted.CreationUserId);
                var consultUpdateUser =
                    UserRepository.GetUserById(partnerGetted.UpdaterUserId);

                partner.Id = partnerGetted.Id;
                partner.Name = partnerGetted.Name;
                partner.IsActive = partnerGetted.IsActive;
                partner.CreationDate = partnerGetted.CreationDate;
                partner.CreatorName = consultCreationUser.FirstName + " " + consultCreationUser.LastName;
                partner.UpdateDate = partnerGetted.UpdateDate;
                partner.UpdaterName = consultUpdateUser.FirstName + " " +
                                       consultUpdateUser.LastName;
            }
        }

        /// <summary>
        /// The partner is active, and its creation and update use the same timestamp source and the
        /// same user id. It is linked to the application, added, and then attached to every system
        /// user's Partners. Those links are not saved here; callers save them through
        /// UserRepository.UpdateUser.
        /// </summary>
        private Partner CreatePartner(long loggedInUserId, string name, long appId)
        {
            var newPartner = new Partner()
            {
                Name = name,
                IsActive = true,
                CreationDate = DateTime.Now,
                CreationUserId = loggedInUserId,
                UpdateDate = DateTime.Now,
                UpdaterUserId = loggedInUserId
            };
            newPartner.Applications.Add(ApplicationRepository.GetApplicationById(appId));
            PartnerRepository.AddNewPartner(newPartner);

            List<User> systemUsers = UserRepository.GetSystemUsers();
            foreach (User user in systemUsers)
            {
                user.Partners.Add(newPartner);
            }
            return newPartner;
        }

        /// <summary>
        /// This is the same as CreatePartner, except that appId 0 leaves the partner with no
        /// application link.
        /// </summary>
        private Partner CreatePartnerByDistributor(long loggedInUserId, string name, long appId)
        {
            var newPartner = new Partner()
            {
                Name = name,
                IsActive = true,
                CreationDate = DateTime.Now,
                CreationUserId = loggedInUserId,
                UpdateDate = DateTime.Now,
                UpdaterUserId = loggedInUserId
            };
            if (appId != 0)    newPartner.Applications.Add(ApplicationRepository.GetApplicationById(appId));
            PartnerRepository.AddNewPartner(newPartner);

            List<User> systemUsers = UserRepository.GetSystemUsers();
            foreach (User user in systemUsers)
            {
                user.Partners.Add(newPartner);
            }
            return newPartner;
        }
    }
}
