/*
 * Manages security roles: creating, updating, copying and cloning them, switching them on and off,
 * attaching permissions, permission categories and sub-permissions, and turning role entities into
 * view objects for callers. Requests enter through the public methods, which usually check the
 * caller first. They do this either by loading the user and requiring an active system user, or by
 * handing the logged-in data to UserBc. They then load entities through repositories, change them
 * and call the repository add or update method. Every repository is built on the one
 * SecurityEntities instance held by the object, so entities loaded through one repository are
 * linked to entities loaded through another. Failures surface as SecurityFriendlyException built
 * from numeric SecurityDictionary codes.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Linq;
using Melrinex.Security.Dictionary;
using Melrinex.Security.EDM;
using Melrinex.Security.Exception;
using Melrinex.Security.Repositories;
using Melrinex.Security.VEM;

namespace Melrinex.Security.BC
{
    /// <summary>
    /// Each instance creates its own SecurityEntities in the constructor, so two RoleBc objects
    /// work on separate context objects and do not see each other's loaded entities.
    /// </summary>
    public class RoleBc
    {
        /// <summary>
        /// Passed to every repository field below; it is created once per RoleBc and, being
        /// readonly, never replaced.
        /// </summary>
        private readonly SecurityEntities _securityContext;
        private readonly RoleRepository _roleRepository;
        private readonly UserRepository _userRepository;
        private readonly PermissionRepository _permissionRepository;
        private readonly PartnerRepository _partnerRepository;
        private readonly ApplicationReposirtory _applicationRepository;
        private readonly BranchRepository _branchRepository;
        private readonly PermissionCategoryRepository _permissionCategoryRepository;
        private readonly SubPermissionRepository _subPermissionRepository;



        /// <summary>
        /// The context is assigned first because each repository constructor receives it; creating
        /// a repository before that assignment would hand it a null context.
        /// </summary>
        public RoleBc()
        {
            _securityContext=new SecurityEntities();
            _roleRepository = new RoleRepository(_securityContext);
            _userRepository = new UserRepository(_securityContext);
            _permissionRepository = new PermissionRepository(_securityContext);
            _partnerRepository = new PartnerRepository(_securityContext);
            _applicationRepository = new ApplicationReposirtory(_securityContext);
            _branchRepository = new BranchRepository(_securityContext);
            _permissionCategoryRepository = new PermissionCategoryRepository(_securityContext);
            _subPermissionRepository = new SubPermissionRepository(_securityContext);
        }



        /// <summary>
        /// Creates a role for the given application and partner on behalf of an active system user
        /// and returns its Id. A RoleLevel of 0 is refused with code 602, and a caller who is not
        /// an active system user gets code 601. Only the Id of each incoming PermissionVem is used,
        /// to look the permission up. Unlike CreateRoleAndCheckIfSystemRole, a system role created
        /// here is not linked to any system user.
        /// </summary>
        public long CreateRole(RoleVem theRole,long appId,long partnerId,  LoggedInUserVem loggedInUserVem)
        {

            // The caller's rights come from the stored user record loaded by Id, not from flags
            // carried in the logged-in data.
            var user = _userRepository.GetUserById(loggedInUserVem.UserId);

            if (user.IsSystemUser&&user.IsActive)
            {
                // Only the value 0 is refused; any other level, negative ones included, is
                // accepted.
                if (theRole.RoleLevel != 0)
                {
                    // The new entity starts with the caller's names, description and system flag;
                    // ownership and audit fields are set further down.
                    var role = new Role();
                    role.CodeName = theRole.CodeName;
                    role.Description = theRole.Description;
                    role.Name = theRole.Name;
                    role.FrName = theRole.FrName;
                    role.PtName = theRole.PtName;
                    role.EnName = theRole.EnName;
                    role.IsSystemRole = theRole.IsSystemRole;
                    

                    // A null list is replaced on the caller's own RoleVem object, so the caller
                    // sees an empty list afterwards.
                    if (theRole.Permissions == null) theRole.Permissions = new List<PermissionVem>();

                    foreach (var permissionVem in theRole.Permissions)
                    {
                        // One repository lookup per entry; repeated ids are not filtered here.
                        var permission = _permissionRepository.GetPermissionsById(permissionVem.Id);

                        role.Permissions.Add(permission);

                    }
               

                    // Both the foreign key and the navigation property are set, for application
                    // and for partner, from the ids passed in rather than from the caller's data.
                    role.ApplicationId = appId;

                    role.Application = _applicationRepository.GetApplicationById(appId);
                    role.PartnerId = partnerId;

                    role.Partner = _partnerRepository.GetPartnerById(partnerId);

                    // Creation and update stamps come from consecutive DateTime.Now calls in local
                    // time, and the same user is recorded as creator and updater.
                    role.UpdateDate = DateTime.Now;
                    role.CreationDate = DateTime.Now;
                    role.UpdaterUserId = user.Id;
                    role.CreationUserId = user.Id;
                        
                    // New roles created here always start active.
                    role.IsActive = true;
                     role.IsSystemRole = theRole.IsSystemRole;
                    role.RoleLevel = theRole.RoleLevel;

                    // role.Id is read only after AddNewRole, so the returned value is whatever
                    // that call leaves on the entity.
                    _roleRepository.AddNewRole(role);

                    return role.Id;
                }
                // The dictionary receives "0" and the rejected level as text, along with the
                // logged-in data.
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(602,  "0", theRole.RoleLevel.ToString(), loggedInUserVem));

            }
            throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(601  , loggedInUserVem));

        }




        /// <summary>
        /// update role for roleId roleVariabel
        /// </summary>
        /// <param name="roleId">role id </param>
        /// <param name="theRole">Vem with modifications to update</param>
        /// <param name="loggedInUserVem">loguedUserVem for validation</param>
        /// <returns></returns>
        public long UpdateRole(long roleId,RoleVem theRole, LoggedInUserVem loggedInUserVem)
        {

            // Same authorization rule as CreateRole: only an active system user may update, and
            // others get 601 at the end.
            var user = _userRepository.GetUserById(loggedInUserVem.UserId);

            if (user.IsSystemUser&&user.IsActive)
            {
               // The role is looked up before the level check, so a missing role reports 604 even
               // when the requested level is also 0.
               var role = _roleRepository.GetRoleById(roleId);
                if (role == null)
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604  , loggedInUserVem));
                // A zero level is refused with 602, passing the stored and requested levels as
                // text. This method never touches the role's permissions;
                // UpdatePermisionsRoleForRoleId and AssignPermissionToRol do that.
                if (theRole.RoleLevel != 0)
                {
               
                    role.CodeName = theRole.CodeName;
                    role.Description = theRole.Description;
                    role.Name = theRole.Name;
                    role.IsSystemRole = theRole.IsSystemRole;
                    // Only update stamps change here; creation stamps, ApplicationId, PartnerId
                    // and IsActive keep their stored values.
                    role.UpdateDate = DateTime.Now;
                    role.UpdaterUserId = user.Id;
                    role.RoleLevel = theRole.RoleLevel;
                    role.FrName = theRole.FrName;
                    role.PtName = theRole.PtName;
                    role.EnName = theRole.EnName;

                    // Marking the role as system links it to every active system user that lacks
                    // it, and Contains avoids a second link. For example, if user A already holds
                    // the role and B does not, only B gains it. Clearing the flag removes no
                    // existing links.
                    if (theRole.IsSystemRole)
                    {
                        var systemUsers = _userRepository.GetActiveSystemUsers();
                        foreach(var sUser in systemUsers)
                        {
                            if(!sUser.Roles.Contains(role))
                                sUser.Roles.Add(role);
                        }
                        _userRepository.UpdateUser();
                    }


                    _roleRepository.UpdateRole();

                    return role.Id;
                }
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(602, role.RoleLevel.ToString(), theRole.RoleLevel.ToString(), loggedInUserVem));

            }
            throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(601  , loggedInUserVem));

        }

        /// <summary>
        /// Replaces the role's permissions and rebuilds its permission categories from them. A null
        /// or empty list returns at once with nothing changed and no caller check. Otherwise the
        /// caller must be an active system user (code 503) and the role must exist (604).
        /// </summary>
        public  void UpdatePermisionsRoleForRoleId(long roleId, List<PermissionVem> permissionVems,  LoggedInUserVem loggedInUserVem)
        {
            if (permissionVems != null&&permissionVems.Count!=0)
            {
                var user = _userRepository.GetUserById(loggedInUserVem.UserId);

                if(user.IsSystemUser&&user.IsActive)
                {
                    var role = _roleRepository.GetRoleById(roleId);
                    if (role == null)
                        throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604, loggedInUserVem));

                    // Both collections are emptied first, so the result holds only what the loop
                    // adds; categories that came from earlier permissions disappear.
                    role.Permissions.Clear();
                    role.PermissionCategories.Clear();
                    foreach (var permissionVem in permissionVems)
                    {
                        var permission = _permissionRepository.GetPermissionsById(permissionVem.Id);

                        role.Permissions.Add(permission);
                        //Aggregate of permission categories
                        var permissionCategory = permission.PermissionCategories.Where(c => c.ApplicationId == role.ApplicationId).ToList();
                      
                        // Only categories of the role's own application are kept, and Contains
                        // stops a category shared by several permissions from being added twice.
                        // Example: P1 in categories C1 and C2 and P2 in C1, all in the role's
                        // application, leave the role with C1 and C2 once each; a category of
                        // another application is skipped.
                        foreach(var permCat in permissionCategory)
                        {
                            if (!role.PermissionCategories.Contains(permCat))
                                role.PermissionCategories.Add(permCat);
                        }
                    }
                    _roleRepository.UpdateRole();
                }
                else
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(503, loggedInUserVem));
            }


        }

        /// <summary>
        /// Returns the role's permissions with their visible sub-permissions. The caller is
        /// validated through UserBc without password validation and then reloaded from the
        /// repository to read IsSystemUser.
        /// </summary>
        public List<PermissionVem> GetPermisionsByRoleId(long roleId,  LoggedInUserVem loggedInUserVem)
        {
            UserBc userBc = new UserBc();
            
            UserVem user=userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);

            var currentUser = _userRepository.GetUserById(user.Id);

            List<Permission> permissions;

            // The role is fetched before the zero check; for roleId 0 the method returns an empty
            // list whatever that lookup found.
            var role = _roleRepository.GetRoleById(roleId);

            var permissionsVems = new List<PermissionVem>();

            if (roleId==0)
            {
                return permissionsVems;
            }

                // A missing or inactive role gives code 603.
                if (role == null || role.IsActive == false)
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(603,  loggedInUserVem));



                // System users get their list from GetPermissionsByRoleIdWithSystemRoles and other
                // users from GetPermissionsByRoleId; what separates the two lists is decided in
                // the repository.
                if (currentUser.IsSystemUser)
                {
                    permissions = _permissionRepository.GetPermissionsByRoleIdWithSystemRoles(roleId);
                }
                else
                    permissions = _permissionRepository.GetPermissionsByRoleId(roleId);

                foreach (var permission in permissions)
                {
                    //permissions

                    var permissionVem = new PermissionVem();
                    permissionVem.Id = permission.Id;
                    permissionVem.Name = permission.Name;
                    permissionVem.Description = permission.Description;
                    permissionVem.CodeName = permission.CodeName;
                    // Each permission starts with an empty sub-permission list, so it is never
                    // null even when every sub-permission is filtered out.
                    permissionVem.SubPermissions = new List<SubPermissionVem>();
                    //subpermissions

                    foreach (var subPerm in permission.SubPermissions)
                    {
                        // Inactive sub-permissions are always dropped, and system sub-permissions
                        // are also dropped unless the caller is a system user. Example: S1 active,
                        // S2 inactive, S3 active and system gives S1 for a non-system user and S1
                        // plus S3 for a system user.
                        if (subPerm.IsActive)
                        {
                            if (!currentUser.IsSystemUser&&subPerm.IsSystemPermission)
                            {
                                continue;
                            }

                            var subPermissionVem = new SubPermissionVem();

                            subPermissionVem.Id = subPerm.Id;
                            subPermissionVem.Name = subPerm.Name;
                            subPermissionVem.Description = subPerm.Description;
                            subPermissionVem.CodeName = subPerm.CodeName;

                            permissionVem.SubPermissions.Add(subPermissionVem);
                        }
                    }
                    permissionsVems.Add(permissionVem);

                }

                return permissionsVems;
        }


       /// <summary>
       /// Uses the same role checks and permission source as GetPermisionsByRoleId, but each entry
       /// carries only id, name, description and code, with an empty sub-permission list.
       /// </summary>
       public  List<PermissionLiteVem> GetLitePermisionsByRoleId(long roleId,  LoggedInUserVem loggedInUserVem)
        {
            UserBc userBc = new UserBc();
             
            UserVem user = userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);

            var currentUser = _userRepository.GetUserById(user.Id);
            var role=_roleRepository.GetRoleById(roleId);
            var permissionsVems = new List<PermissionLiteVem>();

            if(roleId==0)
            {
                return permissionsVems;
            }

            if(role==null||role.IsActive==false)
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(603,  loggedInUserVem));

            // The conditional picks the repository query exactly as the if/else in
            // GetPermisionsByRoleId does.
            var permissions = currentUser.IsSystemUser ? _permissionRepository.GetPermissionsByRoleIdWithSystemRoles(roleId) : _permissionRepository.GetPermissionsByRoleId(roleId);

           foreach (var permission in permissions)
           {
                    //permissions

                    var permissionVem = new PermissionLiteVem();
                    permissionVem.Id = permission.Id;
                    permissionVem.Name = permission.Name;
                    permissionVem.Description = permission.Description;
                    permissionVem.CodeName = permission.CodeName;
                    permissionVem.SubPermissionLiteVems = new List<SubPermissionLiteVem>();
                   

                 permissionsVems.Add(permissionVem);
           }

            return permissionsVems;
        }




        /// <summary>
        /// Lists the roles holding the given permission. The caller is validated through UserBc,
        /// but the returned user is not read, and no active-state filter is applied in this method.
        /// </summary>
        public List<RoleLiteVem> GetLiteRolesByPermisionId(long permissionId,  LoggedInUserVem loggedInUserVem)
        {
            UserBc userBc = new UserBc();
            userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);

            var roles = _roleRepository.GetRolesByPemissionId(permissionId);

            var roleLiteVems = new List<RoleLiteVem>();

            foreach (var role in roles)
            {
                        var r = new RoleLiteVem();
                        r.Id = role.Id;
                        r.Name = role.Name;
                        r.Description = role.Description;
                        r.CodeName = role.CodeName;
                        roleLiteVems.Add(r);
            }
            return roleLiteVems;
        }




        /// <summary>
        /// Copies an existing role into another application and partner and returns the new role's
        /// Id. No caller check is made; loggedUserId is used only for the audit fields. The copy
        /// takes name, code, level, description, system flag and permissions, but not the localized
        /// names or permission categories. A missing source role raises 604 using the Spanish
        /// language value instead of logged-in data.
        /// </summary>
        public long CreateRoleByExistingRoleAndPartnerId(long roleId,long appId,long partnerId, long loggedUserId)
        {
            var role=_roleRepository.GetRoleById(roleId);

            if (role != null)
            {
                var newRole = new Role();
                newRole.Name = role.Name;
                newRole.CodeName = role.CodeName;
                newRole.RoleLevel = role.RoleLevel;
                newRole.Description = role.Description;
                newRole.IsSystemRole = role.IsSystemRole;
                // The new role receives the same permission entities as the source, not new ones,
                // so both roles link to shared permissions.
                foreach (var permission in role.Permissions)
                {
                    newRole.Permissions.Add(permission);
                }

                newRole.ApplicationId = appId;
                newRole.Application = _applicationRepository.GetApplicationById(appId);
                newRole.PartnerId = partnerId;
                newRole.Partner = _partnerRepository.GetPartnerById( partnerId);

                newRole.UpdateDate = DateTime.Now;
                newRole.CreationDate = DateTime.Now;
                newRole.UpdaterUserId = loggedUserId;
                newRole.CreationUserId =  loggedUserId;

                newRole.IsActive = true;
                newRole.IsSystemRole = role.IsSystemRole;

                _roleRepository.AddNewRole(newRole);
                return newRole.Id;
            }
            else
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604, (long)Melrinex.Common.State.ELANG.Spanish  ));

        }


        /// <summary>
        /// Works like CreateRoleByExistingRoleAndPartnerId, but first asks the repository for a
        /// role with the source's name and code in the target application and partner. When one is
        /// found its Id is returned and nothing is created, so a repeated call returns the earlier
        /// copy whenever the repository matches it.
        /// </summary>
        public long CreateRoleIfNecessaryByExistingRoleAndPartnerId(long roleId,long appId,long partnerId,long loggedUserId)
        {
            var role = _roleRepository.GetRoleById(roleId);

            if (role != null)
            {
                var existingRole = _roleRepository.GetRoleByAppAndPartnerAndName(appId, partnerId, role.Name,role.CodeName);
                if (existingRole == null)
                {
                    var newRole = new Role();
                    newRole.Name = role.Name;
                    newRole.CodeName = role.CodeName;
                    newRole.RoleLevel = role.RoleLevel;
                    newRole.Description = role.Description;
                    newRole.IsSystemRole = role.IsSystemRole;
                    foreach (var permission in role.Permissions)
                    {
                        newRole.Permissions.Add(permission);
                    }

                    newRole.ApplicationId = appId;
                    newRole.Application = _applicationRepository.GetApplicationById(appId);
                    newRole.PartnerId = partnerId;
                    newRole.Partner = _partnerRepository.GetPartnerById(partnerId);

                    newRole.UpdateDate = DateTime.Now;
                    newRole.CreationDate = DateTime.Now;
                    newRole.UpdaterUserId =loggedUserId;
                    newRole.CreationUserId = loggedUserId;

                    newRole.IsActive = true;
                    newRole.IsSystemRole = role.IsSystemRole;

                    _roleRepository.AddNewRole(newRole);
                    return newRole.Id;
                }
                // A matched role is returned as it is; its level and permissions are not brought
                // in line with the source.
                return existingRole.Id;
            }
            else
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604, (long)Melrinex.Common.State.ELANG.Spanish  ));
        }
        /// <summary>
        /// return a list  of RoleVems actives or inactives by filters
        /// </summary>
        /// <param name="appId">application </param>
        /// <param name="state">state status</param>
        /// <param name="name">Not require name of the role</param>
        /// <param name="codeName">Not require codename of the role</param>
        /// <param name="loggedInUserVem">validation</param>
        /// <returns></returns>
        public List<RoleVem> GetRoleByAppByFilters(long appId, bool state, string name, string codeName, LoggedInUserVem loggedInUserVem)
        {
            // Only active system users may list roles here (605 otherwise). The name and code
            // filters go straight to the repository, which decides how null or empty values
            // behave.
            var user = _userRepository.GetUserById(loggedInUserVem.UserId);

            if (user.IsSystemUser&&user.IsActive)
            {
                var roleVems = new List<RoleVem>();
                var roles = _roleRepository.GetRolesFromAppByFilters(appId, state, name, codeName);

                foreach (var role in roles)
                {
                    var roleVem = new RoleVem();
                    roleVem.Id = role.Id;
                    roleVem.CodeName = role.CodeName;
                    roleVem.Description = role.Description;
                    // A null RoleLevel leaves the RoleVem's default level; localized names and
                    // permissions are not filled.
                    if (role.RoleLevel.HasValue)
                        roleVem.RoleLevel = role.RoleLevel.Value;
                    roleVem.Name = role.Name;
                    roleVems.Add(roleVem);
                }


                return roleVems;
            }
            else
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(605  , loggedInUserVem));

        }





       /// <summary>
       /// Unlike GetRoleByAppByFilters, any active user may list, system user or not; an inactive
       /// user gets 605.
       /// </summary>
       public List<RoleVem> GetRoleByAppStatusAndPartner(long appId ,bool state, long partnerId,  LoggedInUserVem loggedInUserVem)
        {
            var user = _userRepository.GetUserById(loggedInUserVem.UserId);

            if (user.IsActive)
            {
                var returnvalue = new List<RoleVem>();
                var roles = _roleRepository.GetRolesFromStatusAppAndPartner(appId,state,partnerId);

                foreach (var role in roles)
                {
                    var roleVem = new RoleVem();
                    roleVem.Id = role.Id;
                    roleVem.CodeName = role.CodeName;
                    roleVem.Description = role.Description;
                    if (role.RoleLevel.HasValue)
                        roleVem.RoleLevel = role.RoleLevel.Value;
                    roleVem.Name = role.Name;
                    returnvalue.Add(roleVem);
                }


                return returnvalue;
            }
            else
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(605  , loggedInUserVem));

        }




        /// <summary>
        /// Allow to create a role
        /// </summary>
        /// <param name="theRole">the role must has name and codename and the rolelevel cant be 0</param>
        /// <param name="partnerId">Principal user partner id, id of partner that creates this one</param>
        /// <param name="appId"> role app id</param>
        /// <param name="loggedInUserVem">loguedinuservem</param>
        /// <returns></returns>
        public long CreateRoleAndCheckIfSystemRole(RoleVem theRole, long appId, long partnerId,  LoggedInUserVem loggedInUserVem)
        {
                 var user = _userRepository.GetUserById(loggedInUserVem.UserId);

            // Same authorization as CreateRole, but a level of 0 is reported with 606 and only the
            // requested level, instead of 602.
            if (user.IsSystemUser&&user.IsActive)
            {
                if (theRole.RoleLevel != 0)
                {
                    var role = new Role();
                    role.CodeName = theRole.CodeName;
                    role.Description = theRole.Description;
                    role.Name = theRole.Name;
                    role.IsSystemRole = theRole.IsSystemRole;
                   
                    if (theRole.Permissions == null) theRole.Permissions = new List<PermissionVem>();

                    foreach (var permissionVem in theRole.Permissions)
                    {
                        var permission = _permissionRepository.GetPermissionsById(permissionVem.Id);

                        role.Permissions.Add(permission);

                    }


                    role.ApplicationId = appId;

                    role.Application = _applicationRepository.GetApplicationById(appId);
                    role.PartnerId = partnerId;

                    role.Partner = _partnerRepository.GetPartnerById(partnerId);

                    role.UpdateDate = DateTime.Now;
                    role.CreationDate = DateTime.Now;
                    role.UpdaterUserId = user.Id;
                    role.CreationUserId = user.Id;

                    role.IsActive = true;
                    role.RoleLevel = theRole.RoleLevel;
                     role.IsSystemRole = theRole.IsSystemRole;

                     // The role is added before users are linked, so the links made below refer to
                     // an entity already handed to the repository, and UpdateUser then records
                     // them.
                     _roleRepository.AddNewRole(role);

                     // Every active system user gets the new role without a Contains check, since
                     // a role created in this call has no users yet.
                     if (theRole.IsSystemRole)
                     {
                         var systemUsers = _userRepository.GetActiveSystemUsers();

                         foreach (var systemUser in systemUsers)
                         {
                             systemUser.Roles.Add(role);
                         }
                         _userRepository.UpdateUser();
                     }
                    return role.Id;
                }
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(606, theRole.RoleLevel.ToString(), loggedInUserVem));

            }

            throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(601  , loggedInUserVem));

        }





        /// <summary>
        /// Return true if rolelevel is in the roles parameter of roles
        /// </summary>
        /// <param name="roles"></param>
        /// <param name="loggedRole"></param>
        /// <returns></returns>
        public bool RoleLevelIsContainedInRolesList(string[] roles,long loggedRole)
        {
            // roles holds role ids as strings. Empty strings are skipped and every other entry
            // goes through long.Parse, which throws on non-numeric text; a null array throws at
            // the loop.
            var dic=new Dictionary<long,long>();
            var list = new List<long>();


            foreach (var s in roles)
            {
                if (s!="")
                {
                    list.Add(long.Parse(s));
                }
                
            }
            // The comparison is by level, not by id: the result is true when any listed role
            // shares the logged role's level. Example: roles "3", "" and "7" with levels 2 and 5
            // give true for a logged role of level 5 and false for level 4.
            var loggeRoleLevel = _roleRepository.GetRoleLevelByRoleId(loggedRole);

            foreach (var s in list)
            {
                var roleLevel = _roleRepository.GetRoleLevelByRoleId(s);
                // Keying by role id means a repeated id is looked up twice but stored once; only
                // the values are searched afterwards.
                dic[s] = roleLevel;
            }

            if (dic.ContainsValue(loggeRoleLevel))
                return true;

            else
                return false;


        }





       /// <summary>
       /// Returns a new RoleVem filled by GetRoleByIdPrivate, which does the caller check and the
       /// mapping.
       /// </summary>
       public RoleVem GetRoleById(long roleId,  LoggedInUserVem loggedInUserVem)
        {
            var roleVem = new RoleVem();
            GetRoleByIdPrivate(roleId, loggedInUserVem, roleVem);

            return roleVem;
        }





        /// <summary>
        /// Returns true when the role's level is greater than or equal to the logged role's level.
        /// Example: 5 against 3 and 3 against 3 give true, and 2 against 3 gives false. A null
        /// level on either side gives false, because a lifted comparison with null is false. Either
        /// role missing raises 607 with the Spanish language value.
        /// </summary>
        public bool  RoleLevelIsLowerThanLoggedRoleLevel(long roleId,long loggedRoleId)
        {
            var loggedRole = _roleRepository.GetRoleById(loggedRoleId);
            var role = _roleRepository.GetRoleById(roleId);

            if (loggedRole != null && role != null)
            {
                return (role.RoleLevel >= loggedRole.RoleLevel&&role.RoleLevel.HasValue&&loggedRole.RoleLevel.HasValue);
                
            }
            else
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(607, (long)Melrinex.Common.State.ELANG.Spanish  ));


        }





        /// <summary>
        /// Overload that fills a RoleVem supplied by the caller; its parameter order differs from
        /// GetRoleByIdPrivate's.
        /// </summary>
        public void GetRoleById(long roleId, RoleVem roleVem, LoggedInUserVem loggedInUserVem)
        {
            GetRoleByIdPrivate(roleId, loggedInUserVem, roleVem);

        }




        /// <summary>
        /// Outputs go through ref parameters. When the role is not found they keep the values the
        /// caller passed in, so an appId preset to 0 stays 0 for an unknown role.
        /// </summary>
        public void GetAppIdAndPartnerByRoleId(long roleId,ref long appId, ref long partnerId, ref bool isSystem)
        {
            var role = _roleRepository.GetRoleById(roleId);

            if (role != null)
            {
                partnerId = role.PartnerId;
                appId = role.ApplicationId;
                isSystem = role.IsSystemRole;
            }

        }
        /// <summary>
        /// Brings role code for roleId parameter
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public string GetRoleCodeById(long roleId)
        {
            // Returns string.Empty when no role has this id; no caller check is made.
            var role = _roleRepository.GetRoleById(roleId);

            if (role != null)
            {
               return role.CodeName;
            }
            return string.Empty;

        }
        /// <summary>
        /// return roleId for that application,if not return 0
        /// </summary>
        /// <param name="code"></param>
        /// <param name="appId"></param>
        /// <param name="partnerId"></param>
        /// <returns></returns>
        public long GetRoleIdByCode(string code,long appId,long partnerId)
        {
            // The repository takes partnerId before appId, the reverse of this method's parameter
            // order; 0 comes back when no role matches.
            var role = _roleRepository.GetRoleByCodename(code, partnerId, appId);

            if (role != null)
            {
                return role.Id;
            }
            return 0;
        }



        /// <summary>
        /// Deactivation only flips IsActive and refreshes the update stamps; the role stays stored.
        /// It needs an active system user (608) and an existing role (604).
        /// </summary>
        public void DeactivateRole(long roleId,  LoggedInUserVem loggedInUserVem)
        {
            var user = _userRepository.GetUserById(loggedInUserVem.UserId);

            if (user.IsSystemUser&&user.IsActive)
            {
                var role = _roleRepository.GetRoleById(roleId);

                if (role != null)
                {
                    role.IsActive = false;
                    

                    role.UpdateDate = DateTime.Now;
                    role.UpdaterUserId = user.Id;

                    _roleRepository.UpdateRole();

                }
                else
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604  , loggedInUserVem));

            }
            else
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(608  , loggedInUserVem));
        }





        /// <summary>
        /// Mirror of DeactivateRole with code 609 for an unauthorized caller; activating an already
        /// active role still refreshes the update stamps.
        /// </summary>
        public void ActivateRole(long roleId,  LoggedInUserVem loggedInUserVem)
        {
            var user = _userRepository.GetUserById(loggedInUserVem.UserId);

            if (user.IsSystemUser&&user.IsActive)
            {
                var role = _roleRepository.GetRoleById(roleId);

                if (role != null)
                {
                    role.IsActive = true;

                

                    role.UpdateDate = DateTime.Now;
                    role.UpdaterUserId = user.Id;

                    _roleRepository.UpdateRole();

                }
                else
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604  , loggedInUserVem));

            }
            else
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(609  , loggedInUserVem));

        }





        /// <summary>
        /// Deactivates every role of the application and partner. The logged-in data is not
        /// validated here; only its UserId is written as updater. A null result raises 610, and an
        /// empty list changes nothing. UpdateRole runs once per role inside the loop.
        /// </summary>
        public void DeactivateRolesByAppAndPartner(long appId,long partnerId, LoggedInUserVem loggedInUserVem)
        {
                var roles = _roleRepository.GetRolesByAppAndPartner(appId, partnerId);

                if (roles != null)
                {
                    foreach (var role in roles)
                    {
                        role.IsActive = false;

                

                        role.UpdateDate = DateTime.Now;
                        role.UpdaterUserId = loggedInUserVem.UserId;

                        _roleRepository.UpdateRole();

                    }
                }
                else
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(610 , loggedInUserVem));
        }





       /// <summary>
       /// Fills the caller's list with active roles of the application and partner taken from the
       /// logged-in data whose level is strictly greater than the level of the user's current role.
       /// Example: a current level of 2 admits levels 3 and up. Equal levels and null levels are
       /// left out, since a lifted comparison with null is false. The current role must exist,
       /// because its RoleLevel is read directly.
       /// </summary>
       public void  GetRolesListToApplication(List<RoleVem> roleVems, LoggedInUserVem loggedInUserVem)
        {

            var userBc = new UserBc();
            // ReturnUserBasicsIfValid is used here, whereas the permission listings above use the
            // variant without password validation.
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            var role = _roleRepository.GetRoleById(userVem.CurrentRoleId);

            var roles = _roleRepository.GetRolesByAppAndPartner(loggedInUserVem.AppId, loggedInUserVem.PartnerId);

            foreach (var appRole in roles)
            {
                if (appRole.RoleLevel > role.RoleLevel &&appRole.IsActive)
                {
                    var roleVem = new RoleVem();
                    roleVem.Id = appRole.Id;
                    roleVem.Name = appRole.Name;
                    if(appRole.RoleLevel.HasValue)
                        roleVem.RoleLevel = appRole.RoleLevel.Value;

                    roleVems.Add(roleVem);
                }
            }




        }




        /// <summary>
        /// Returns the roles of one application held by the given user, with id, partner, name and
        /// level; only the caller is validated.
        /// </summary>
        public  List<RoleVem> GetRolesListByUserId(long userId, long appId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            
           

            var returnRoleVems = new List<RoleVem>();

            var roles = _roleRepository.GetRolesFromAppIdAndUserId(appId, userId);

            foreach (var role in roles)
            {

                var roleVem = new RoleVem();
                roleVem.Id = role.Id;
                roleVem.PartnerId = role.PartnerId;
                roleVem.Name = role.Name;
                if (role.RoleLevel.HasValue)
                    roleVem.RoleLevel = role.RoleLevel.Value;

                returnRoleVems.Add(roleVem);

            }

            return returnRoleVems;


        }




        /// <summary>
        /// Replaces a role's permission categories with the listed ones, so an empty list leaves
        /// none. A missing role gives 604 after caller validation. UpdateRole is called once after
        /// the clear and again after the additions, and repeated ids are not filtered.
        /// </summary>
        public void AssignPermissionCategoryListToRol(long rolId, List<long> permissionCategoryList, LoggedInUserVem loggedInUserVem)
        {

            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            var rol = _roleRepository.GetRoleById(rolId);

            if (rol != null)
            {
                rol.PermissionCategories.Clear();
                _roleRepository.UpdateRole();

                foreach (var permissionCategoryId in permissionCategoryList)
                {
                    var permissionCategory = _permissionCategoryRepository.GetPermissionCategoriesById(permissionCategoryId);

                    rol.PermissionCategories.Add(permissionCategory);
                }
                _roleRepository.UpdateRole();
            }
            else
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604  , loggedInUserVem));

        }




        /// <summary>
        /// Replaces a role's permissions with those whose ids are listed. Contains drops repeats,
        /// so 4, 4, 7 leaves permissions 4 and 7, and an empty list removes them all. Unlike
        /// UpdatePermisionsRoleForRoleId, the role's permission categories are left as they were.
        /// </summary>
        public void AssignPermissionToRol(long rolId, List<long> permissionsId, LoggedInUserVem loggedInUserVem)
        {

            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            var rol = _roleRepository.GetRoleById(rolId);
            

            if (rol != null)
            {
                rol.Permissions.Clear();

                foreach (var permissionId in permissionsId)
                {
                    var permission = _permissionRepository.GetPermissionsById(permissionId);
                    if(!rol.Permissions.Contains(permission))
                        rol.Permissions.Add(permission);
                    
                }
                _roleRepository.UpdateRole();
            }
            else
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604  , loggedInUserVem));

        }






        /// <summary>
        /// Returns the roles linked to one permission category, mapped the same way as in
        /// GetRolesListByUserId.
        /// </summary>
        public  List<RoleVem> GetRoleLisFtByCategoryId( long categoryId, LoggedInUserVem loggedInUserVem)
        {

            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);



            var returnRoleVems = new List<RoleVem>();

            var roles = _roleRepository.GetRolesByPemissionCategoryId(categoryId);

            foreach (var role in roles)
            {

                var roleVem = new RoleVem();
                roleVem.Id = role.Id;
                roleVem.PartnerId = role.PartnerId;
                roleVem.Name = role.Name;
                if (role.RoleLevel.HasValue)
                    roleVem.RoleLevel = role.RoleLevel.Value;

                returnRoleVems.Add(roleVem);

            }

            return returnRoleVems;


        }




       /// <summary>
       /// A role without a level reports 0; the role itself must exist, because its RoleLevel is
       /// read directly.
       /// </summary>
       public long GetRoleLevelById(long rolId)
        {
            var rol = _roleRepository.GetRoleById(rolId);

           return (rol.RoleLevel.HasValue?rol.RoleLevel.Value:0L);
        }




        /// <summary>
        /// Builds a nested tree of roles, their categories, permissions and sub-permissions for one
        /// application and partner. Each flag keeps the items whose IsActive equals it, so false
        /// returns only inactive items at that level, not all of them. Roles are filtered by the
        /// repository call and again below.
        /// </summary>
        public List<RoleLiteVem> GetCompleteRoleListByAppId(long appId,long partnerId,  bool roleIsActive, bool permissionCategoryIsActive, bool permissionIsActive, bool subPermissionIsActive, LoggedInUserVem loggedInUserVem)
        {

            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);



            var returnRoles = new List<RoleLiteVem>();

            var roles = _roleRepository.GetRolesByAppAndPartner(appId, partnerId, roleIsActive);

            foreach (var role in roles)
            {
                if (role.IsActive == roleIsActive)
                {
                    var roleLiteVem = new RoleLiteVem();
                    roleLiteVem.Name = role.Name;
                    roleLiteVem.Id = role.Id;
                    roleLiteVem.IsActive = role.IsActive;
                    roleLiteVem.PermissionCathegoryLiteVems = new List<PermissionCategoryLiteVem>();


                    var permissionCategoriesI = role.PermissionCategories;

                    foreach (var permissionCathegoryI in permissionCategoriesI)
                    {
                        if (permissionCathegoryI.IsActive == permissionCategoryIsActive)
                        {
                            var permissionCategoryLiteVem = new PermissionCategoryLiteVem();
                            permissionCategoryLiteVem.Name = permissionCathegoryI.Name;
                            permissionCategoryLiteVem.Id = permissionCathegoryI.Id;
                            permissionCategoryLiteVem.IsActive = permissionCathegoryI.IsActive;
                            permissionCategoryLiteVem.PermissionLiteVems = new List<PermissionLiteVem>();


                            // Pairs each permission of the category with each of its roles and
                            // keeps the permissions linked to the current role. Example: a
                            // category holding P1 (roles R1, R2) and P2 (role R2) yields P1 for R1
                            // and P1, P2 for R2; a permission in two of the role's categories
                            // appears under both.
                            var permissions = permissionCathegoryI.Permissions.SelectMany(p => p.Roles, (p, r) => new {p = p, r = r}).Where(a=>a.r.Id==roleLiteVem.Id).Select(a=>a.p).ToList();

                            foreach (var permissionI in permissions)
                            {
                                if (permissionI.IsActive == permissionIsActive)
                                {
                                    var permissionLiteVem = new PermissionLiteVem();
                                    permissionLiteVem.Name = permissionI.Name;
                                    permissionLiteVem.Id = permissionI.Id;
                                    permissionLiteVem.IsActive = permissionI.IsActive;
                                    permissionLiteVem.SubPermissionLiteVems = new List<SubPermissionLiteVem>();

                                    var subPermissions = permissionI.SubPermissions;

                                    foreach (var subPermissionI in subPermissions)
                                    {
                                        if (subPermissionI.IsActive == subPermissionIsActive)
                                        {
                                            var subPermissionLiteVem = new SubPermissionLiteVem();
                                            subPermissionLiteVem.Name = subPermissionI.Name;
                                            subPermissionLiteVem.Id = subPermissionI.Id;
                                            subPermissionLiteVem.IsActive = subPermissionI.IsActive;
                                            permissionLiteVem.SubPermissionLiteVems.Add(subPermissionLiteVem);
                                        }

                                    }

                                    permissionCategoryLiteVem.PermissionLiteVems.Add(permissionLiteVem);
                                }
                            }
                            roleLiteVem.PermissionCathegoryLiteVems.Add(permissionCategoryLiteVem);
                        }
                    }
                    // A role is added even when none of its categories pass the filter, leaving it
                    // with an empty category list.
                    returnRoles.Add(roleLiteVem);
                }
            }


            return returnRoles;
        }
        /// <summary>
        /// Flat overload with the same role filter and no nested categories; it adds description,
        /// code and system flag instead.
        /// </summary>
        public List<RoleLiteVem> GetCompleteRoleListByAppId(long appId, long partnerId, bool roleIsActive , LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            var returnRoles = new List<RoleLiteVem>();

            var roles = _roleRepository.GetRolesByAppAndPartner(appId, partnerId, roleIsActive);

            foreach (var role in roles)
            {
                if (role.IsActive == roleIsActive)
                {
                    var roleLiteVem = new RoleLiteVem();
                    roleLiteVem.Name = role.Name;
                    roleLiteVem.Id = role.Id;
                    roleLiteVem.IsActive = role.IsActive;
                    roleLiteVem.Description = role.Description;
                    roleLiteVem.CodeName = role.CodeName;
                    roleLiteVem.IsSystemRole = role.IsSystemRole;

                    returnRoles.Add(roleLiteVem);

                }
            }

            return returnRoles;
        }



        /// <summary>
        /// Returns id-to-name pairs from the repository, and a null result becomes an empty
        /// dictionary so callers can always enumerate it.
        /// </summary>
        public Dictionary<long,string> GetRoleNameListByAppId(long appId, long partnerId, bool roleIsActive, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            var roleList = _roleRepository.GetRoleNamesByAppAndPartner(appId, partnerId, roleIsActive);
            if(roleList == null)
                roleList = new Dictionary<long, string>();

            return roleList;
        }





        

        /// <summary>
        /// Creates a role in application appId from roleVem's fields and copies the source role's
        /// permission categories and permissions onto it. Partner and level come from roleVem, not
        /// from the source. A missing source raises 604 before anything is created. The role is
        /// added first and linked afterwards, and one UpdateRole covers the links.
        /// </summary>
        public  long CloneRole(long roleId,long appId, RoleVem roleVem, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

           var sourceRole= _roleRepository.GetRoleById(roleId);
            if (sourceRole == null)
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604, loggedInUserVem));

            var role = new Role();
            role.Name = roleVem.Name;
            role.EnName = roleVem.EnName;
            role.FrName = roleVem.FrName;
            role.PtName = roleVem.PtName;
            role.Description = roleVem.Description;
            
            role.IsSystemRole = roleVem.IsSystemRole;
            role.CodeName = roleVem.CodeName;
            role.UpdateDate = DateTime.Now;
            role.CreationDate = DateTime.Now;
            role.UpdaterUserId = loggedInUserVem.UserId;
            role.CreationUserId = loggedInUserVem.UserId;

            role.IsActive = true;
            role.ApplicationId = appId;
            role.PartnerId = roleVem.PartnerId;

            role.RoleLevel = roleVem.RoleLevel;
            _roleRepository.AddNewRole(role);

            // The clone links the source's existing category and permission entities rather than
            // new ones, so both roles share them.
            foreach(var permissionCat in sourceRole.PermissionCategories)
            {
                role.PermissionCategories.Add(permissionCat);
            }

            foreach(var permission in sourceRole.Permissions)
            {
                role.Permissions.Add(permission);
            }
            _roleRepository.UpdateRole();
            return role.Id;
        }





        /// <summary>
        /// Fills both caller lists. roleLiteVems gets one entry per active role, holding the active
        /// sub-permissions reached through its active permissions. subPermissionLiteVems collects
        /// each such sub-permission once across all roles, tracked by id in subpermissionsIds.
        /// </summary>
        public void GetRoleSubpermissionAssignation(  long appId, long partnerId, List<RoleLiteVem> roleLiteVems, List<SubPermissionLiteVem> subPermissionLiteVems, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            var roles = _roleRepository.GetRolesByAppAndPartner( appId, partnerId);

            var subpermissionsIds=new List<long>();


            foreach (var role in roles)
            {
                if (role.IsActive)
                {
                    var roleLiteVem = new RoleLiteVem();
                    roleLiteVem.Id = role.Id;
                    roleLiteVem.Name = role.Name;
                        roleLiteVem.IsSystemRole = role.IsSystemRole;
                    roleLiteVem.SubpermissionLiteVems=new List<SubPermissionLiteVem>();

                    // Distinct removes a sub-permission reached through two permissions of the
                    // same role; inactive permissions contribute nothing.
                    var subPermissionsList =
                        role.Permissions
                            .SelectMany(permission => permission.SubPermissions,
                                (permission, subPermission) => new {permission, subPermission}

                            )
                            .Where(a => a.permission.IsActive)
                            .Select(a => a.subPermission)
                            .Distinct()
                            .ToList();



                    foreach (var subPermission in subPermissionsList)
                    {
                        // On the first sighting across all roles, the same object goes into the
                        // shared list and into this role's list. Later sightings add a new object
                        // to the role's list only. Example: roles A and B both reaching
                        // sub-permission 9 give one shared entry and one entry in each role.
                        if (!subpermissionsIds.Contains(subPermission.Id) && subPermission.IsActive)
                        {
                            subpermissionsIds.Add(subPermission.Id);
                            var subPermissionLiteVem = new SubPermissionLiteVem();
                            subPermissionLiteVem.Name = subPermission.Name;
                            subPermissionLiteVem.Id = subPermission.Id;
                            subPermissionLiteVems.Add(subPermissionLiteVem);
                            roleLiteVem.SubpermissionLiteVems.Add(subPermissionLiteVem);
                        }
                        else if (subPermission.IsActive)
                        {
                            var subPermissionLiteVem = new SubPermissionLiteVem();
                            subPermissionLiteVem.Name = subPermission.Name;
                            subPermissionLiteVem.Id = subPermission.Id;
                            roleLiteVem.SubpermissionLiteVems.Add(subPermissionLiteVem);
                        }
                    }

                    roleLiteVems.Add(roleLiteVem);
                }
            }





        }




        /// <summary>
        /// Links role, permission, sub-permission and category in one call, adding only what is
        /// missing: the permission to the role, the sub-permission to the permission, and the role
        /// and the permission to the category. Only UpdateRole is called afterwards, once for all
        /// four changes. Role, permission and category are read without null checks, so each id
        /// must exist.
        /// </summary>
        public  void CreateNewRoleAssignation(  long rolId, long categoryId, long permissionId, long subpermissionId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            var rol = _roleRepository.GetRoleById(rolId);
            var permission = _permissionRepository.GetPermissionsById(permissionId);
            var permissionCategory = _permissionCategoryRepository.GetPermissionCategoriesById(categoryId);

            var permissionOfRole = rol.Permissions.Where(p => p.Id == permissionId).FirstOrDefault();
            if (permissionOfRole == null)
            {
                rol.Permissions.Add(permission);
            }



            var subPermission = permission.SubPermissions.Where(sp => sp.Id == subpermissionId).FirstOrDefault();
            //Se búsca permissoin para no repetir subpermisos y se agrega desde repo

            if ( subPermission == null)
            {
                // The sub-permission is attached to the permission entity itself, so every role
                // holding that permission reaches it.
                var subp = _subPermissionRepository.GetSubPermissionsBySubpermissionId(subpermissionId);
                permission.SubPermissions.Add(subp);
            }



            // Each check compares Ids, so a link already in the collection is not added a second
            // time.
            var  roleOfPermissionCategory = permissionCategory.Roles.Where(r => r.Id == rolId).FirstOrDefault();
            if (roleOfPermissionCategory == null)
            {
                permissionCategory.Roles.Add(rol);

            }

            var permOfCategory = permissionCategory.Permissions.Where(p => p.Id == permissionId).FirstOrDefault();
            if (permOfCategory == null)
            {
                permissionCategory.Permissions.Add(permission);

            }




            _roleRepository.UpdateRole();



        }

        /// <summary>
        /// Groups role ids under the text "level - name", and roles sharing both are joined with
        /// '|'. Example: two level-2 roles named Admin with ids 10 and 14 give the key "2 - Admin"
        /// with the value "10|14". A null level gives a key starting with " - ". No caller
        /// validation is made here.
        /// </summary>
        public Dictionary<string, string> GetLiteRolesByAppAndPartner(long appId, long partnerId, LoggedInUserVem loggedInUserVem)
        {
            var roles = _roleRepository.GetRolesByAppAndPartner(false ,appId, partnerId);

            var returnDic = new Dictionary<string,string>();

            // Count is read directly, so the repository result must not be null; an empty result
            // returns an empty dictionary.
            if (roles.Count != 0)
            {
                foreach (var role in roles)
                {
                    var key = role.RoleLevel + " - " + role.Name;
                    if (returnDic.ContainsKey(key))
                    {
                        returnDic[key] = returnDic[key] + "|" + role.Id;
                    }
                    else returnDic.Add(key, role.Id.ToString());

                }
            }



            return returnDic;
        }

        /// <summary>
        /// Shared body of both GetRoleById overloads: it validates the caller, loads the role (604
        /// if missing) and copies names, audit data and permissions into roleVem.
        /// </summary>
        private void GetRoleByIdPrivate(long roleId, LoggedInUserVem loggedInUserVem, RoleVem roleVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            var role = _roleRepository.GetRoleById(roleId);
            if (role == null)
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604, loggedInUserVem));

            roleVem.Name = role.Name;
            roleVem.EnName = role.EnName;
            roleVem.FrName = role.FrName;
            roleVem.PtName = role.PtName;
         
           
           
            roleVem.Id = role.Id;
            roleVem.Description = role.Description;
           
            roleVem.IsSystemRole = role.IsSystemRole;
            roleVem.CodeName = role.CodeName;

            // Creator and updater are looked up by the stored ids, and each name is FirstName, a
            // space, then LastName; both users must exist, because their fields are read directly.
            var creator = _userRepository.GetUserById(role.CreationUserId);
            var updater = _userRepository.GetUserById(role.UpdaterUserId);
           
            roleVem.UpdateDate = role.UpdateDate;
            roleVem.CreationDate = role.CreationDate;
            roleVem.UpdaterName = updater.FirstName + " " + updater.LastName;
            roleVem.CreatorName = creator.FirstName + " " + creator.LastName;
            roleVem.IsActive = role.IsActive;

            roleVem.PartnerId = role.PartnerId;

            // The level is copied only when present and non-zero; otherwise roleVem keeps the
            // level it already had, which for a new RoleVem is its default.
            if (role.RoleLevel != 0&&role.RoleLevel.HasValue)
                roleVem.RoleLevel = role.RoleLevel.Value;



            var permissions = new List<PermissionVem>();
            foreach (var permissionI in role.Permissions)
            {

                var permission = new PermissionVem();
                permission.CodeName = permissionI.CodeName;
                permission.Description = permissionI.Description;
                permission.Id = permissionI.Id;
                permission.IsActive = permissionI.IsActive;
                permission.IsSystemPermission = permissionI.IsSystemPermision;
                permission.Name = permissionI.Name;
               
                // Permissions with Id 0 are left out of the returned list.
                if (permission.Id != 0)
                {
                    permissions.Add(permission);
                }

            }

            roleVem.Permissions = permissions;
           

        }
    }
}
