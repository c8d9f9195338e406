/*
 * Manages permission categories: it creates, edits, activates, deactivates and clones them,
 * rewires their many-to-many links to permissions and roles, and reads them into Vem objects for
 * callers. All four repositories receive the one SecurityEntities context built in the
 * constructor. That lets an entity loaded through one repository be changed and then saved by a
 * no-argument UpdatePermissionCategory or UpdateRole call on another. Most methods first check the
 * caller, either by loading the user and requiring IsSystemUser and IsActive, or through a UserBc
 * validation call. Failures are raised as SecurityFriendlyException with text looked up by a
 * numeric code, and most readers append to a list the caller supplies instead of returning a new
 * one.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Melrinex.Security.Dictionary;
using Melrinex.Security.EDM;
using Melrinex.Security.Exception;
using Melrinex.Security.Repositories;
using Melrinex.Security.VEM;

#endregion

namespace Melrinex.Security.BC
{
    /// <summary>
    /// Methods follow three shapes. Some check the system user, then create or edit a category and
    /// save. Some run UserBc validation, mutate the Roles, Permissions or PermissionCategories
    /// collections of loaded entities, and save once or twice. The rest run UserBc validation,
    /// query, and map entities field by field into Vem objects, with the language-aware readers
    /// choosing EnName for English and Name for any other language.
    /// </summary>
    public class PermissionCategoryBc
    {
        /// <summary>
        /// The single context handed to every repository below. Role edits in
        /// AssignRolToPermissionCategories and DeassignPermissionCategoryFromRole are saved through
        /// the category repository's UpdatePermissionCategory, and the category repository's
        /// UpdatePermissionCategory also persists link changes on Permission entities loaded by the
        /// permission repository.
        /// </summary>
        private readonly SecurityEntities _securityContext;
        private readonly PermissionCategoryRepository _permissionCategoryRepository;
        private readonly UserRepository _userRepository;
        private readonly PermissionRepository _permissionRepository;
        /// <summary>
        /// Used here for role lookups by id. Only CloneRelationshipByRolId saves through this
        /// repository, with UpdateRole. Every other save goes through the category repository on
        /// the shared context.
        /// </summary>
        private readonly RoleRepository _rolRepository;

        /// <summary>
        /// The context must exist before the repository lines run, because each repository is
        /// constructed with it. The order among the four repository lines themselves does not
        /// matter.
        /// </summary>
        public PermissionCategoryBc()
        {
            _securityContext = new SecurityEntities();
            _permissionCategoryRepository = new PermissionCategoryRepository(_securityContext);
            _userRepository = new UserRepository(_securityContext);
            _permissionRepository = new PermissionRepository(_securityContext);
            _rolRepository = new RoleRepository(_securityContext);
        }

        /// <summary>
        /// Only a user loaded by loggedInUserVem.UserId with both IsSystemUser and IsActive may
        /// create; anyone else gets code 501. The Id, names, CodeName and DefaultCategory come from
        /// the Vem, while ApplicationId comes from appId. The category always starts active, with
        /// the caller stamped as both creator and updater. The value returned is the entity's Id as
        /// read after AddNewPermissionCategory.
        /// </summary>
        public long CreateNewPermissionCategory(PermissionCategoryVem permissionVem, long appId, LoggedInUserVem loggedInUserVem)
        {
            User systemUser = _userRepository.GetUserById(loggedInUserVem.UserId);
            if (systemUser.IsSystemUser && systemUser.IsActive)
            {
                var newPermissionCategory = new PermissionCategory();
                newPermissionCategory.CodeName = permissionVem.CodeName;
                newPermissionCategory.Id = permissionVem.Id;
                newPermissionCategory.IsActive = true;
                newPermissionCategory.Name = permissionVem.Name;
                newPermissionCategory.ApplicationId = appId;
                // CreationDate and UpdateDate come from two separate DateTime.Now reads, so they
                // can differ by a few ticks rather than being guaranteed equal.
                newPermissionCategory.CreationDate = DateTime.Now;
                newPermissionCategory.UpdateDate = DateTime.Now;
                newPermissionCategory.CreationUserId = systemUser.Id;
                newPermissionCategory.UpdaterUserId = systemUser.Id;
                newPermissionCategory.FrName = permissionVem.FrName;
                newPermissionCategory.PtName = permissionVem.PtName;
                newPermissionCategory.EnName = permissionVem.EnName;
                newPermissionCategory.DefaultCategory = permissionVem.DefaultCategory;
                _permissionCategoryRepository.AddNewPermissionCategory(newPermissionCategory);
                return newPermissionCategory.Id;
            }
            throw new Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(501, loggedInUserVem));
        }

        /// <summary>
        /// The role is looked up before anything is created, so an unknown roleId throws 604 and
        /// leaves no new category behind. CreateNewPermissionCategory then applies its own
        /// system-user check and may still throw 501. The new category is reloaded by the returned
        /// id, the role is linked to it, and the link is written with a further
        /// UpdatePermissionCategory call.
        /// </summary>
        public long CreateNewPermissionCategoryWithRoleId(PermissionCategoryVem permissionVem, long appId, long roleId,
                                                          LoggedInUserVem loggedInUserVem)
        {
            Role rol = _rolRepository.GetRoleById(roleId);
            if (rol == null)
                throw new Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604, loggedInUserVem));
            long newPermissionCategoryId = CreateNewPermissionCategory(permissionVem, appId, loggedInUserVem);
            // Reloads by the id CreateNewPermissionCategory returned, so that id must match the
            // stored row for the role link to land on the right category.
            PermissionCategory permissionCategory = _permissionCategoryRepository.GetPermissionCategoriesById(newPermissionCategoryId);
            if (rol != null)
            {
                permissionCategory.Roles.Add(rol);
                _permissionCategoryRepository.UpdatePermissionCategory();
            }
            else
                throw new Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604, loggedInUserVem));
            return newPermissionCategoryId;
        }

        /// <summary>
        /// Overwrites Name, CodeName, DefaultCategory and the three localized names, and stamps
        /// UpdateDate and UpdaterUserId with the caller. IsActive, ApplicationId and the creation
        /// stamps are left untouched. A missing category throws 506 with the id as text, and a
        /// caller that is not an active system user throws 505 with that user's id. The return
        /// value is the loaded entity's Id.
        /// </summary>
        public long UpdatePermissionCategoryInfo(long permissionId, PermissionCategoryVem permission, LoggedInUserVem loggedInUserVem)
        {
            User systemUser = _userRepository.GetUserById(loggedInUserVem.UserId);
            if (systemUser.IsSystemUser && systemUser.IsActive)
            {
                PermissionCategory permissionCategory = _permissionCategoryRepository.GetPermissionCategoriesById(permissionId);
                if (permissionCategory == null)
                    throw new
                        Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(506, permissionId.ToString(), loggedInUserVem));
                permissionCategory.Name = permission.Name;
                permissionCategory.UpdateDate = DateTime.Now;
                permissionCategory.UpdaterUserId = systemUser.Id;
                permissionCategory.CodeName = permission.CodeName;
                permissionCategory.DefaultCategory = permission.DefaultCategory;
                permissionCategory.FrName = permission.FrName;
                permissionCategory.PtName = permission.PtName;
                permissionCategory.EnName = permission.EnName;
                _permissionCategoryRepository.UpdatePermissionCategory();
                return permissionCategory.Id;
            }
            throw new
                Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(505, systemUser.Id.ToString(),loggedInUserVem));
        }

        /// <summary>
        /// Convenience overload: allocates a fresh Vem, lets PrivateGetPermissionCategoryById fill
        /// it, and returns it. It carries the same 503 and 506 exceptions.
        /// </summary>
        public PermissionCategoryVem GetPermissionCategoryById(long permissionId, LoggedInUserVem loggedInUserVem)
        {
            var permissionVem = new PermissionCategoryVem();
            PrivateGetPermissionCategoryById(permissionId, permissionVem, loggedInUserVem);
            return permissionVem;
        }

        /// <summary>
        /// Fills a Vem the caller already owns instead of allocating one. Fields that the private
        /// loader leaves unset keep whatever values the caller's object had, for example
        /// DefaultCategory when the stored value is null.
        /// </summary>
        public void GetPermissionCategoryById(long permissionId, PermissionCategoryVem permissionVem, LoggedInUserVem loggedInUserVem)
        {
            PrivateGetPermissionCategoryById(permissionId, permissionVem, loggedInUserVem);
        }

        /// <summary>
        /// Soft delete: only IsActive is set to false, and the category keeps its role and
        /// permission links. There is no check of the current state, so deactivating an inactive
        /// category just restamps UpdateDate and UpdaterUserId. A missing category throws 506; a
        /// caller who is not an active system user throws 507.
        /// </summary>
        public void DeactivatePermissionCategoryById(long permissionId, LoggedInUserVem loggedInUserVem)
        {
            User systemUser = _userRepository.GetUserById(loggedInUserVem.UserId);
            if (systemUser.IsSystemUser && systemUser.IsActive)
            {
                PermissionCategory permissionCategory = _permissionCategoryRepository.GetPermissionCategoriesById(permissionId);

                if (permissionCategory != null)
                {
                    permissionCategory.IsActive = false;
                    permissionCategory.UpdateDate = DateTime.Now;
                    permissionCategory.UpdaterUserId = systemUser.Id;
                    _permissionCategoryRepository.UpdatePermissionCategory();
                }
                else
                    throw new
                        Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(506, permissionId.ToString(),loggedInUserVem));
            }
            else
                throw new
                        Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(507,loggedInUserVem));
        }

        /// <summary>
        /// Mirror of DeactivatePermissionCategoryById that sets IsActive to true, with the same 506
        /// and 507 codes. Activating an already active category only refreshes the update stamps.
        /// </summary>
        public void ActivatePermissionCategoryById(long permissionId, LoggedInUserVem loggedInUserVem)
        {
            User systemUser = _userRepository.GetUserById(loggedInUserVem.UserId);
            if (systemUser.IsSystemUser && systemUser.IsActive)
            {
                PermissionCategory permissionCategory = _permissionCategoryRepository.GetPermissionCategoriesById(permissionId);
                if (permissionCategory != null)
                {
                    permissionCategory.IsActive = true;
                    permissionCategory.UpdateDate = DateTime.Now;
                    permissionCategory.UpdaterUserId = systemUser.Id;
                    _permissionCategoryRepository.UpdatePermissionCategory();
                }
                else
                    throw new
                        Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(506, permissionId.ToString(), loggedInUserVem));
            }
            else
                throw new
                        Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(507, loggedInUserVem));
        }

        /// <summary>
        /// Validates the caller through the UserBc variant without password validation, then
        /// delegates to the internal query. The role used for filtering is loggedInUserVem.RoleId,
        /// not a parameter, so the result covers only permissions reachable by the caller's own
        /// role.
        /// </summary>
        public void GetPermissionsByPermissionCategoryId(long permissionCategoryId,
                                                         List<PermissionVem> permissionlist, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);
            InternalGetPermissionsByPermissionCategoryId(permissionCategoryId, permissionlist, loggedInUserVem);
        }

        /// <summary>
        /// Internal entry that skips user validation, for code in this assembly that has already
        /// validated the caller. It asks the repository for the category's permissions filtered by
        /// loggedInUserVem.RoleId and appends one PermissionVem per distinct permission id to the
        /// caller's list.
        /// </summary>
        internal void InternalGetPermissionsByPermissionCategoryId(long permissionCategoryId,
                                                         List<PermissionVem> permissionlist, LoggedInUserVem loggedInUserVem)
        {
            List<Permission> permissions =
                _permissionCategoryRepository.GetPermissionListByPermissionCategoryAndRole(permissionCategoryId, loggedInUserVem.RoleId);
            // Ids seen in this call, used to drop repeated rows. Example: repository rows with ids
            // 4, 9, 4 append Vems for 4 and 9 only. Entries already in permissionlist before the
            // call are not checked, so calling twice with the same list appends everything twice.
            var permissionIds = new List<long>();
            foreach(Permission permission in permissions)
            {
                if (!permissionIds.Contains(permission.Id))
                {
                    var permitVemTemp = new PermissionVem();
                    permitVemTemp.Id = permission.Id;
                    permitVemTemp.CodeName = permission.CodeName;
                    permitVemTemp.Description = permission.Description;
                    permitVemTemp.Name = permission.Name;

                    permissionlist.Add(permitVemTemp);
                    permissionIds.Add(permission.Id);
                }
            }
            
        }

        /// <summary>
        /// Replaces the category's permission set with the listed ids and ties roleId to the
        /// category and to each listed permission. Example: list [5, 7] with role 3 yields
        /// permissions {5, 7}, with role 3 added wherever it was missing. An empty list clears all
        /// permissions and unlinks role 3 from the category. A missing category makes the whole
        /// call a silent no-op after validation.
        /// </summary>
        public void UpdatePermissionsFromPermissionCategory(long permissionCategoryId, long roleId,
                                                            List<PermissionVem> permissionlist,
                                                            LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            PermissionCategory permissionCategory =
                _permissionCategoryRepository.GetPermissionCategoriesById(permissionCategoryId);
            if (permissionCategory != null)
            {
                // Clearing first makes the list a full replacement. Permissions dropped here lose
                // only their category link; any role links they carry stay as they were.
                permissionCategory.Permissions.Clear();
                foreach (PermissionVem permitVemTemp in permissionlist)
                {
                    Permission permit = _permissionRepository.GetPermissionsById(permitVemTemp.Id);
                    permissionCategory.Permissions.Add(permit);

                    // The role is looked up again on every pass. Inside the loop the list holds at
                    // least one entry, so each pass adds roleId to the category and to the current
                    // permission wherever it is missing. The Contains checks keep the same role
                    // from being added twice.
                    Role rol = _rolRepository.GetRoleById(roleId);
                    if (permissionlist.Count > 0 && (!permissionCategory.Roles.Contains(rol) || !permit.Roles.Contains(rol)))
                    {
                        if (!permissionCategory.Roles.Contains(rol))
                            permissionCategory.Roles.Add(rol);
                        if (!permit.Roles.Contains(rol))
                            permit.Roles.Add(rol);
                    }
                    else
                        if (permissionlist.Count == 0 && (permissionCategory.Roles.Contains(rol) || permit.Roles.Contains(rol)))
                    {
                        if (permissionCategory.Roles.Contains(rol))
                            permissionCategory.Roles.Remove(rol);
                        if (permit.Roles.Contains(rol))
                            permit.Roles.Remove(rol);
                    }
                }
                // Reached with an empty list only when the loop did not run: after the Clear
                // above, the role is also detached from the category. A roleId that resolves to no
                // role leaves the category's roles unchanged.
                if (permissionlist.Count == 0)
                {
                    Role roleToRemove = _rolRepository.GetRoleById(roleId);
                    if (roleToRemove != null)
                        permissionCategory.Roles.Remove(roleToRemove);
                }
                _permissionCategoryRepository.UpdatePermissionCategory();
            }
        }



        /// <summary>
        /// Adds or removes a single permission link, depending on add. With add true, the
        /// permission joins the category if absent, and roleId is added to both the category and
        /// the permission where missing. The whole call does nothing when the category is not
        /// found.
        /// </summary>
        public void UpdatePermissionFromPermissionCategory(long permissionCategoryId, long roleId,
                                                          PermissionVem  permissionVem,
                                                            bool add, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            PermissionCategory permissionCategory =
                _permissionCategoryRepository.GetPermissionCategoriesById(permissionCategoryId);
            if (permissionCategory != null)
            {
                Permission permit = _permissionRepository.GetPermissionsById(permissionVem.Id);
                // Removal path: only the category-to-permission link is dropped. The role stays on
                // the category and on the permission, so the role still reaches that permission
                // through any other route.
                if (add)
                {
                    if (!permissionCategory.Permissions.Contains(permit))
                        permissionCategory.Permissions.Add(permit);
                    Role rol = _rolRepository.GetRoleById(roleId);
                    if (!permissionCategory.Roles.Contains(rol) || !permit.Roles.Contains(rol))
                    {
                        if (!permissionCategory.Roles.Contains(rol))
                            permissionCategory.Roles.Add(rol);
                        if (!permit.Roles.Contains(rol))
                            permit.Roles.Add(rol);
                    }
                }
                else
                    if (permissionCategory.Permissions.Contains(permit))
                    permissionCategory.Permissions.Remove(permit);
                // One save covers every change made in either branch, because all entities were
                // loaded through the shared context.
                _permissionCategoryRepository.UpdatePermissionCategory();
            }
        }


        /// <summary>
        /// Role-agnostic replacement: clears the category's permissions and adds each listed id,
        /// with no role bookkeeping. An empty list leaves the category with no permissions, and a
        /// missing category is a silent no-op.
        /// </summary>
        public void UpdatePermissionsFromPermissionCategory(long permissionCategoryId, List<PermissionVem> permissionlist,
                                                          LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            PermissionCategory permissionCategory =
                _permissionCategoryRepository.GetPermissionCategoriesById(permissionCategoryId);
            if (permissionCategory != null)
            {
                permissionCategory.Permissions.Clear();
                foreach (PermissionVem permitVemTemp in permissionlist)
                {
                    Permission permit = _permissionRepository.GetPermissionsById(permitVemTemp.Id);
                    permissionCategory.Permissions.Add(permit);
                }                
                _permissionCategoryRepository.UpdatePermissionCategory();
            }
        }

        /// <summary>
        /// Lists the permissions of appId and partnerId that are not in the category, as
        /// PermissionLiteVem entries appended to the caller's list. A missing category throws 509.
        /// Example: app permissions [1, 2, 3] and category permissions [2, 5] yield 1 and 3; 5 is
        /// ignored because it is not in the app list.
        /// </summary>
        public void GetPermissionsNotInPermissionCategory(long roleId, long permissionCategoryId, long appId, long partnerId,
                                                          List<PermissionLiteVem> permissionsToReturn, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            PermissionCategory permitCategory = _permissionCategoryRepository.GetPermissionCategoriesById(permissionCategoryId);
            if (permitCategory == null)
                throw new Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(509, loggedInUserVem));

            // This list is filtered in place, so it must be a list owned by this call. Removal
            // uses List.Contains and List.Remove, which compare with the Permission type's
            // equality.
            List<Permission> permissions = _permissionRepository.GetPermissionsByAppId(appId, partnerId);
            foreach (Permission permit in permitCategory.Permissions)
            {
                // The Contains guard keeps Remove from being called for category permissions that
                // belong to another app or partner.
                if (permissions.Contains(permit))
                    permissions.Remove(permit);
            }
            
            var permissionIds = new List<long>();
            foreach (Permission permit in permissions)
            {
                var permitVemTemp = new PermissionLiteVem();
                permitVemTemp.CodeName = permit.CodeName;
                permitVemTemp.Description = permit.Description;
                permitVemTemp.Id = permit.Id;
                permitVemTemp.IsActive = permit.IsActive;
                permitVemTemp.IsSystemPermission = permit.IsSystemPermision;
                permitVemTemp.Name = permit.Name;
                permissionsToReturn.Add(permitVemTemp);
                permissionIds.Add(permit.Id);
            }
            
        }

        /// <summary>
        /// Same subtraction as the Lite overload above, mapped into full PermissionVem objects with
        /// the same six fields. Missing category gives 509; an empty app list gives no entries.
        /// </summary>
        public void GetPermissionsNotInPermissionCategory(long permissionCategoryId, long appId, long partnerId,
                                                        List<PermissionVem> permissionsToReturn,
                                                        LoggedInUserVem loggedInUserVem)
        {

            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            PermissionCategory permitCategory = _permissionCategoryRepository.GetPermissionCategoriesById(permissionCategoryId);
            if (permitCategory == null)
                throw new Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(509, loggedInUserVem));

            List<Permission> permissions = _permissionRepository.GetPermissionsByAppId(appId, partnerId);
            foreach (Permission permit in permitCategory.Permissions)
            {
                if (permissions.Contains(permit))
                    permissions.Remove(permit);
            }
                
            foreach (Permission permit in permissions)
            {
                var permitVemTemp = new PermissionVem();
                permitVemTemp.CodeName = permit.CodeName;
                permitVemTemp.Description = permit.Description;
                permitVemTemp.Id = permit.Id;
                permitVemTemp.IsActive = permit.IsActive;
                permitVemTemp.IsSystemPermission = permit.IsSystemPermision;
                permitVemTemp.Name = permit.Name;
                permissionsToReturn.Add(permitVemTemp);
            }
            

        }

        /// <summary>
        /// Searches categories by name, state and appId; note the repository takes them in the
        /// order name, state, appId. Only CodeName, Id, IsActive and Name are mapped, so
        /// DefaultCategory and the localized names stay at their defaults. Results are appended to
        /// the caller's list.
        /// </summary>
        public void GetPermissionCategoryByFilters(string name, long appId, bool state,
                                                   List<PermissionCategoryVem> permissionCategoryVems,
                                                   LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            List<PermissionCategory> permissionCategories =
                _permissionCategoryRepository.GetPermissionCategoriesByFilters(name, state, appId);

            foreach (PermissionCategory permissionCategory in permissionCategories)
            {
                var newPermissionCategory = new PermissionCategoryVem();
                newPermissionCategory.CodeName = permissionCategory.CodeName;
                newPermissionCategory.Id = permissionCategory.Id;
                newPermissionCategory.IsActive = permissionCategory.IsActive;
                newPermissionCategory.Name = permissionCategory.Name;
                permissionCategoryVems.Add(newPermissionCategory);
            }
        }

        /// <summary>
        /// Lists the app's categories that hold at least one permission for the caller's role,
        /// loggedInUserVem.RoleId. Example: categories A and B where the role reaches two
        /// permissions in A and none in B give only A. There is one repository query per category.
        /// </summary>
        public void GetPermissionCategoryByAppId(long appId, List<PermissionCategoryVem> permissionCategoryVems,
                                                 LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);
            List<PermissionCategory> permissionCategories =
                _permissionCategoryRepository.GetPermissionCategoriesByAppId(appId);

            foreach (PermissionCategory permissionCategory in permissionCategories)
            {
                List<Permission> permissions =
                    _permissionCategoryRepository.GetPermissionListByPermissionCategoryAndRoleId(permissionCategory.Id, loggedInUserVem.RoleId);
                if (permissions.Count > 0)
                {
                    var newPermissionCategory = new PermissionCategoryVem();
                    newPermissionCategory.CodeName = permissionCategory.CodeName;
                    newPermissionCategory.Id = permissionCategory.Id;
                    newPermissionCategory.IsActive = permissionCategory.IsActive;
                    newPermissionCategory.Name = permissionCategory.Name;
                    // DefaultCategory is nullable on the entity; when it is null the Vem keeps its
                    // default value instead of receiving one.
                    if (permissionCategory.DefaultCategory.HasValue)
                        newPermissionCategory.DefaultCategory = permissionCategory.DefaultCategory.Value;
                    permissionCategoryVems.Add(newPermissionCategory);
                }
            }
        }

        /// <summary>
        /// Like GetPermissionCategoryByAppId, but each returned category also carries its
        /// permissions for the caller's role. The emptiness check runs on the unfiltered list, so a
        /// category whose permissions are all inactive still appears with an empty PermissionList.
        /// There is no duplicate-id filtering in this method.
        /// </summary>
        public void GetPermissionsAndCategoriesByAppId(long appId, List<PermissionCategoryVem> permissionCategoryVems,
                                                 LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);
            List<PermissionCategory> permissionCategories = _permissionCategoryRepository.GetPermissionCategoriesByAppId(appId);
            
            var permissionIds = new List<long>();

            foreach (PermissionCategory permissionCategory in permissionCategories)
            {
                List<Permission> permissions = _permissionCategoryRepository.GetPermissionListByPermissionCategoryAndRoleId(permissionCategory.Id, loggedInUserVem.RoleId);
                if (permissions.Count > 0)
                {
                    var newPermissionCategory = new PermissionCategoryVem();
                    newPermissionCategory.CodeName = permissionCategory.CodeName;
                    newPermissionCategory.Id = permissionCategory.Id;

                    newPermissionCategory.Name = permissionCategory.Name;
                    if (permissionCategory.DefaultCategory.HasValue)
                        newPermissionCategory.DefaultCategory = permissionCategory.DefaultCategory.Value;
                    newPermissionCategory.PermissionList = new List<PermissionVem>();
                    foreach(Permission permit in permissions)
                    {
                        // Only active permissions are mapped; inactive ones are skipped silently
                        // and do not remove their category from the result.
                        if (permit.IsActive)
                        {
                            var permitVemTemp = new PermissionVem();
                            permitVemTemp.Id = permit.Id;
                            permitVemTemp.CodeName = permit.CodeName;
                            permitVemTemp.Description = permit.Description;
                            permitVemTemp.Name = permit.Name;
                            newPermissionCategory.PermissionList.Add(permitVemTemp);
                            permissionIds.Add(permit.Id);
                        }
                    }
                    permissionCategoryVems.Add(newPermissionCategory);
                }                
            }
        }

        /// <summary>
        /// Lists categories linked to rolId in the given appId, each with its permissions for that
        /// role, fetched through the repository variant
        /// GetPermissionListByPermissionCategoryAndRoleIdWithoutIsActiveValidation. Unlike the
        /// overload below, categories with no such permissions are still returned, through the else
        /// branch, with an empty PermissionList and no DefaultCategory.
        /// </summary>
        public void GetPermissionCategoryByRolId(long rolId, long appId,
                                                 List<PermissionCategoryVem> permissionCategoryVems,
                                                 LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);
            List<PermissionCategory> permissionCategories =
                _permissionCategoryRepository.GetPermissionCategoriesByRolIdAndAppId(rolId, appId);

            foreach (PermissionCategory permissionCategory in permissionCategories)
            {
                List<Permission> permissions =
                    _permissionCategoryRepository.GetPermissionListByPermissionCategoryAndRoleIdWithoutIsActiveValidation(permissionCategory.Id, rolId);
                if (permissions.Count > 0)
                {
                    // Duplicate filtering is scoped to one category: a permission id reached
                    // through two categories appears in both lists.
                    var permissionIds = new List<long>();
                    var newPermissionCategory = new PermissionCategoryVem();
                    newPermissionCategory.PermissionList = new List<PermissionVem>();
                    foreach(Permission permit in permissions)
                    {
                        if (!permissionIds.Contains(permit.Id))
                        {
                            var permitVemTemp = new PermissionVem();
                            permitVemTemp.Id = permit.Id;
                            permitVemTemp.CodeName = permit.CodeName;
                            permitVemTemp.Description = permit.Description;
                            // For English users the permission must have an EnName, otherwise code
                            // 510 is thrown with the permission's CodeName. Throwing aborts the
                            // whole call, and categories already appended to the caller's list
                            // stay there. Every other language id falls through to Name.
                            switch (loggedInUserVem.ELanguageId)
                            {
                                case (long)Melrinex.Common.State.ELANG.English:
                                    if (string.IsNullOrEmpty(permit.EnName))
                                        throw new Melrinex.Security.Exception.SecurityFriendlyException(
                                            SecurityDictionary.GetExceptionByCode(510, permit.CodeName, loggedInUserVem));
                                    permitVemTemp.Name = permit.EnName;
                                    break;
                                default:
                                    permitVemTemp.Name = permit.Name;
                                    break;
                            }
                            
                            newPermissionCategory.PermissionList.Add(permitVemTemp);
                            permissionIds.Add(permit.Id);
                        }                        
                    }
                    newPermissionCategory.CodeName = permissionCategory.CodeName;
                    newPermissionCategory.Id = permissionCategory.Id;
                    newPermissionCategory.IsActive = permissionCategory.IsActive;
                    // Category name selection follows the same rule, with code 511 and the
                    // category's CodeName when EnName is empty.
                    switch (loggedInUserVem.ELanguageId)
                    {
                        case (long)Melrinex.Common.State.ELANG.English:
                            if (string.IsNullOrEmpty(permissionCategory.EnName))
                                throw new Melrinex.Security.Exception.SecurityFriendlyException(
                                    SecurityDictionary.GetExceptionByCode(511, permissionCategory.CodeName, loggedInUserVem));
                            newPermissionCategory.Name = permissionCategory.EnName;
                            break;
                        default:
                            newPermissionCategory.Name = permissionCategory.Name;
                            break;
                    }
                    
                    if (permissionCategory.DefaultCategory.HasValue)
                        newPermissionCategory.DefaultCategory = permissionCategory.DefaultCategory.Value;
                    permissionCategoryVems.Add(newPermissionCategory);
                }
                else
                {
                    // Empty-category branch: still requires an EnName for English users (511), and
                    // still copies CodeName, Id and IsActive, but leaves DefaultCategory unset.
                    var newPermissionCategory = new PermissionCategoryVem();
                    newPermissionCategory.PermissionList = new List<PermissionVem>();
                    switch (loggedInUserVem.ELanguageId)
                    {
                        case (long)Melrinex.Common.State.ELANG.English:
                            if (string.IsNullOrEmpty(permissionCategory.EnName))
                                throw new Melrinex.Security.Exception.SecurityFriendlyException(
                                SecurityDictionary.GetExceptionByCode(511, permissionCategory.CodeName, loggedInUserVem));
                            newPermissionCategory.Name = permissionCategory.EnName;
                            break;
                        default:
                            newPermissionCategory.Name = permissionCategory.Name;
                            break;
                    }
                    newPermissionCategory.CodeName = permissionCategory.CodeName;
                    newPermissionCategory.Id = permissionCategory.Id;
                    newPermissionCategory.IsActive = permissionCategory.IsActive;                    
                    permissionCategoryVems.Add(newPermissionCategory);
                }
            }
           
        }



        /// <summary>
        /// Like the overload above, but the app comes from loggedInUserVem.AppId and the
        /// permissions come from GetPermissionListByPermissionCategoryAndRoleId. Categories where
        /// the role reaches no permission are left out entirely. The language rules with codes 510
        /// and 511 are the same.
        /// </summary>
        public void GetPermissionCategoryByRolId(long rolId,
                                                 List<PermissionCategoryVem> permissionCategoryVems,
                                                 LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);
            List<PermissionCategory> permissionCategories =
                _permissionCategoryRepository.GetPermissionCategoriesByRolIdAndAppId(rolId, loggedInUserVem.AppId);

            foreach (PermissionCategory permissionCategory in permissionCategories)
            {
                List<Permission> permissions =
                    _permissionCategoryRepository.GetPermissionListByPermissionCategoryAndRoleId(permissionCategory.Id, rolId);
                if (permissions.Count > 0)
                {
                    var permissionIds = new List<long>();
                    var newPermissionCategory = new PermissionCategoryVem();
                    newPermissionCategory.PermissionList = new List<PermissionVem>();
                    foreach (Permission permit in permissions)
                    {
                        if (!permissionIds.Contains(permit.Id))
                        {
                            var permitVemTemp = new PermissionVem();
                            permitVemTemp.Id = permit.Id;
                            permitVemTemp.CodeName = permit.CodeName;
                            permitVemTemp.Description = permit.Description;
                            switch (loggedInUserVem.ELanguageId)
                            {
                                case (long)Melrinex.Common.State.ELANG.English:
                                    if (string.IsNullOrEmpty(permit.EnName))
                                        throw new Melrinex.Security.Exception.SecurityFriendlyException(
                                            SecurityDictionary.GetExceptionByCode(510, permit.CodeName, loggedInUserVem));
                                    permitVemTemp.Name = permit.EnName;
                                    break;
                                default:
                                    permitVemTemp.Name = permit.Name;
                                    break;
                            }

                            newPermissionCategory.PermissionList.Add(permitVemTemp);
                            permissionIds.Add(permit.Id);
                        }
                    }
                    newPermissionCategory.CodeName = permissionCategory.CodeName;
                    newPermissionCategory.Id = permissionCategory.Id;
                    newPermissionCategory.IsActive = permissionCategory.IsActive;
                    switch (loggedInUserVem.ELanguageId)
                    {
                        case (long)Melrinex.Common.State.ELANG.English:
                            if (string.IsNullOrEmpty(permissionCategory.EnName))
                                throw new Melrinex.Security.Exception.SecurityFriendlyException(
                                    SecurityDictionary.GetExceptionByCode(511, permissionCategory.CodeName, loggedInUserVem));
                            newPermissionCategory.Name = permissionCategory.EnName;
                            break;
                        default:
                            newPermissionCategory.Name = permissionCategory.Name;
                            break;
                    }

                    if (permissionCategory.DefaultCategory.HasValue)
                        newPermissionCategory.DefaultCategory = permissionCategory.DefaultCategory.Value;
                    permissionCategoryVems.Add(newPermissionCategory);
                }                
            }
        }

        /// <summary>
        /// Same result as GetPermissionCategoryByRolId(rolId, ...), and it also groups permission
        /// lists in dictionaryVem under each category's display Name, which is EnName or Name
        /// depending on language. Because the key is the localized name rather than the id, two
        /// categories showing the same name share one entry.
        /// </summary>
        public void GetPermissionCategoryByRolIdWithDictionary(long rolId,
                                                 List<PermissionCategoryVem> permissionCategoryVems, Dictionary<string, List<PermissionVem>> dictionaryVem,
                                                 LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);
            List<PermissionCategory> permissionCategories =
                _permissionCategoryRepository.GetPermissionCategoriesByRolIdAndAppId(rolId, loggedInUserVem.AppId);

            foreach (PermissionCategory permissionCategory in permissionCategories)
            {
                List<Permission> permissions =
                    _permissionCategoryRepository.GetPermissionListByPermissionCategoryAndRoleId(permissionCategory.Id, rolId);
                if (permissions.Count > 0)
                {
                    var permissionIds = new List<long>();
                    var newPermissionCategory = new PermissionCategoryVem();
                    newPermissionCategory.PermissionList = new List<PermissionVem>();
                    foreach (Permission permit in permissions)
                    {
                        if (!permissionIds.Contains(permit.Id))
                        {
                            var permitVemTemp = new PermissionVem();
                            permitVemTemp.Id = permit.Id;
                            permitVemTemp.CodeName = permit.CodeName;
                            permitVemTemp.Description = permit.Description;
                            switch (loggedInUserVem.ELanguageId)
                            {
                                case (long)Melrinex.Common.State.ELANG.English:
                                    if (string.IsNullOrEmpty(permit.EnName))
                                        throw new Melrinex.Security.Exception.SecurityFriendlyException(
                                            SecurityDictionary.GetExceptionByCode(510, permit.CodeName, loggedInUserVem));
                                    permitVemTemp.Name = permit.EnName;
                                    break;
                                default:
                                    permitVemTemp.Name = permit.Name;
                                    break;
                            }

                            newPermissionCategory.PermissionList.Add(permitVemTemp);
                            permissionIds.Add(permit.Id);
                        }
                    }
                    newPermissionCategory.CodeName = permissionCategory.CodeName;
                    newPermissionCategory.Id = permissionCategory.Id;
                    newPermissionCategory.IsActive = permissionCategory.IsActive;
                    switch (loggedInUserVem.ELanguageId)
                    {
                        case (long)Melrinex.Common.State.ELANG.English:
                            if (string.IsNullOrEmpty(permissionCategory.EnName))
                                throw new Melrinex.Security.Exception.SecurityFriendlyException(
                                    SecurityDictionary.GetExceptionByCode(511, permissionCategory.CodeName, loggedInUserVem));
                            newPermissionCategory.Name = permissionCategory.EnName;
                            break;
                        default:
                            newPermissionCategory.Name = permissionCategory.Name;
                            break;
                    }
                    
                    if (permissionCategory.DefaultCategory.HasValue)
                        newPermissionCategory.DefaultCategory = permissionCategory.DefaultCategory.Value;
                    permissionCategoryVems.Add(newPermissionCategory);
                    // Example: category A named Sales with [1, 2] is stored as is; a later
                    // category B named Sales with [3] replaces the entry with a new list [1, 2,
                    // 3]. A's own PermissionList stays [1, 2], because Concat and ToList build a
                    // fresh list. Keys left from earlier calls merge the same way, and ids are not
                    // de-duplicated across categories.
                    if (dictionaryVem.ContainsKey(newPermissionCategory.Name))
                        dictionaryVem[newPermissionCategory.Name] = dictionaryVem[newPermissionCategory.Name].Concat(newPermissionCategory.PermissionList).ToList();
                    else
                        dictionaryVem.Add(newPermissionCategory.Name, newPermissionCategory.PermissionList);
                }
            }
        }



        /// <summary>
        /// Takes the categories linked to rolId in the caller's app and, for each, the permissions
        /// returned by GetPermissionListNotInPermissionCategoryAndRoleId. Only categories with at
        /// least one such permission are returned. Mapping, duplicate filtering and the 510 and 511
        /// language rules match the readers above.
        /// </summary>
        public void GetPermissionCategoryNotInRolId(long rolId, List<PermissionCategoryVem> permissionCategoryVems, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);
            List<PermissionCategory> permissionCategories =
                _permissionCategoryRepository.GetPermissionCategoriesByRolIdAndAppId(rolId, loggedInUserVem.AppId);

            foreach (PermissionCategory permissionCategory in permissionCategories)
            {
                List<Permission> permissions =
                    _permissionCategoryRepository.GetPermissionListNotInPermissionCategoryAndRoleId(permissionCategory.Id, rolId);
                if (permissions.Count > 0)
                {
                    var newPermissionCategory = new PermissionCategoryVem();
                    newPermissionCategory.PermissionList = new List<PermissionVem>();
                    var permissionIds = new List<long>();
                    foreach(Permission permit in permissions)
                    {
                        if (!permissionIds.Contains(permit.Id))
                        {
                            var permitVemTemp = new PermissionVem();
                            permitVemTemp.Id = permit.Id;
                            permitVemTemp.CodeName = permit.CodeName;
                            permitVemTemp.Description = permit.Description;
                            switch (loggedInUserVem.ELanguageId)
                            {
                                case (long)Melrinex.Common.State.ELANG.English:
                                    if (string.IsNullOrEmpty(permit.EnName))
                                        throw new Melrinex.Security.Exception.SecurityFriendlyException(
                                            SecurityDictionary.GetExceptionByCode(510, permit.CodeName, loggedInUserVem));
                                    permitVemTemp.Name = permit.EnName;
                                    break;
                                default:
                                    permitVemTemp.Name = permit.Name;
                                    break;
                            }
                            
                            newPermissionCategory.PermissionList.Add(permitVemTemp);
                            permissionIds.Add(permit.Id);
                        }
                        
                    }
                    newPermissionCategory.CodeName = permissionCategory.CodeName;
                    newPermissionCategory.Id = permissionCategory.Id;
                    newPermissionCategory.IsActive = permissionCategory.IsActive;
                    switch (loggedInUserVem.ELanguageId)
                    {
                        case (long)Melrinex.Common.State.ELANG.English:
                            if (string.IsNullOrEmpty(permissionCategory.EnName))
                                throw new Melrinex.Security.Exception.SecurityFriendlyException(
                                    SecurityDictionary.GetExceptionByCode(511, permissionCategory.CodeName, loggedInUserVem));
                            newPermissionCategory.Name = permissionCategory.EnName;
                            break;
                        default:
                            newPermissionCategory.Name = permissionCategory.Name;
                            break;
                    }
                    if (permissionCategory.DefaultCategory.HasValue)
                        newPermissionCategory.DefaultCategory = permissionCategory.DefaultCategory.Value;
                    permissionCategoryVems.Add(newPermissionCategory);
                }                
            }
        }


        /// <summary>
        /// Returns categories from GetPermissionCategoriesNotInRolId for an explicit applicationId,
        /// as PermissionCategoryLiteVem entries without permission lists. Every returned category
        /// is mapped. An English user hitting a category without EnName gets 511, which aborts the
        /// call after earlier entries were appended.
        /// </summary>
        public void GetPermissionCategoryNotInRolId(long rolId, long applicationId, List<PermissionCategoryLiteVem> permissionCategoryVems, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);
            List<PermissionCategory> permissionCategories =
                _permissionCategoryRepository.GetPermissionCategoriesNotInRolId(rolId, applicationId);

            foreach (PermissionCategory permissionCategory in permissionCategories)
            {
                var newPermissionCategory = new PermissionCategoryLiteVem();
                newPermissionCategory.CodeName = permissionCategory.CodeName;
                newPermissionCategory.Id = permissionCategory.Id;
                newPermissionCategory.IsActive = permissionCategory.IsActive;
                switch (loggedInUserVem.ELanguageId)
                {
                    case (long)Melrinex.Common.State.ELANG.English:
                        if (string.IsNullOrEmpty(permissionCategory.EnName))
                            throw new Melrinex.Security.Exception.SecurityFriendlyException(
                                SecurityDictionary.GetExceptionByCode(511, permissionCategory.CodeName, loggedInUserVem));
                        newPermissionCategory.Name = permissionCategory.EnName;
                        break;
                    default:
                        newPermissionCategory.Name = permissionCategory.Name;
                        break;
                }
                if (permissionCategory.DefaultCategory.HasValue)
                    newPermissionCategory.DefaultCategory = permissionCategory.DefaultCategory.Value;
                permissionCategoryVems.Add(newPermissionCategory);
            }
        }



        /// <summary>
        /// Replaces the category's roles with the roles in rolIdList. The Clear is saved before any
        /// role is added, so if a later step throws, the category is left with no roles rather than
        /// its old set. A missing category throws 509.
        /// </summary>
        public void AssignRolListToPermissionCategory(long permissionCategoryId, List<long> rolIdList, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            

            PermissionCategory permissionCategory = _permissionCategoryRepository.GetPermissionCategoriesById(permissionCategoryId);
            if (permissionCategory != null)
            {
                permissionCategory.Roles.Clear();
                _permissionCategoryRepository.UpdatePermissionCategory();
                // Each id is resolved and added in list order, followed by a single save for all
                // additions.
                foreach(long rolId in rolIdList)
                {
                    Role rol = _rolRepository.GetRoleById(rolId);
                    permissionCategory.Roles.Add(rol);
                }
                _permissionCategoryRepository.UpdatePermissionCategory();
            }
            else
                throw new Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(509, loggedInUserVem)); 
        }

        /// <summary>
        /// Same replace pattern seen from the role side: the role's categories are cleared and
        /// saved, then each listed category is attached and saved again. A missing role also throws
        /// 509. The saves go through the category repository, which shares its context with the
        /// role repository.
        /// </summary>
        public void AssignRolToPermissionCategories(List<long> permissionCategoiesId, long rolId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            Role rol = _rolRepository.GetRoleById(rolId);
            if (rol != null)
            {
                rol.PermissionCategories.Clear();
                _permissionCategoryRepository.UpdatePermissionCategory();
                foreach (long permissionCatId in permissionCategoiesId)
                {
                    PermissionCategory permissionCategory = _permissionCategoryRepository.GetPermissionCategoriesById(permissionCatId);
                    rol.PermissionCategories.Add(permissionCategory);
                }
                _permissionCategoryRepository.UpdatePermissionCategory();
            }
            else
                throw new Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(509, loggedInUserVem)); 
        }

        /// <summary>
        /// Unlinks one category from one role. It is silent rather than throwing when the role is
        /// missing, the category is missing, or the two are not linked. Permission-to-role links
        /// are not touched.
        /// </summary>
        public void DeassignPermissionCategoryFromRole(long permissionCategoryId, long roleId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            Role rol = _rolRepository.GetRoleById(roleId);
            if (rol != null)
            {
                PermissionCategory permissionCategory = _permissionCategoryRepository.GetPermissionCategoriesById(permissionCategoryId);
                if (permissionCategory != null && rol.PermissionCategories.Contains(permissionCategory))
                {
                    rol.PermissionCategories.Remove(permissionCategory);
                    _permissionCategoryRepository.UpdatePermissionCategory();
                }
            }
        }


        /// <summary>
        /// Appends every permission linked to the category, as returned by
        /// GetPermissionListByPermissionCategory, with no role filter and no duplicate filtering.
        /// The caller is validated with the full UserBc check.
        /// </summary>
        public void GetPermissionsInPermissionCategory(long permissionCategoryId, List<PermissionVem> permissionlist, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            List<Permission> permits = _permissionCategoryRepository.GetPermissionListByPermissionCategory(permissionCategoryId);
            foreach(Permission permit in permits)
            {
                var permitToAdd = new PermissionVem();
                permitToAdd.Id = permit.Id;
                permitToAdd.CodeName = permit.CodeName;
                permitToAdd.Description = permit.Description;
                permitToAdd.Name = permit.Name;
                permissionlist.Add(permitToAdd);
            }
            

        }

        /// <summary>
        /// Builds and returns a new list, one entry per category containing the permission, with
        /// only Id and Name filled. It never returns null.
        /// </summary>
        public List<PermissionCategoryVem> GetPermissionCategoryByPermissionId(long permissionId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var permissionCategoryVems = new List<PermissionCategoryVem>();
            List<PermissionCategory> permissionCategories = _permissionCategoryRepository.GetPermissionCategoriesByPermissionId(permissionId);
            foreach (PermissionCategory permissionCategory in permissionCategories)
            {
                var newPermissionCategory = new PermissionCategoryVem();
                newPermissionCategory.Id = permissionCategory.Id;
                newPermissionCategory.Name = permissionCategory.Name;
                permissionCategoryVems.Add(newPermissionCategory);
            }
            return permissionCategoryVems;

        }

        /// <summary>
        /// Copies rolId's category links onto newrolId after wiping newrolId's own links. Example:
        /// role 2 linked to A and B, role 7 linked to C: afterwards role 7 is linked to A and B.
        /// Permission-to-role links are not copied. The method takes no logged-in user, so no
        /// validation runs here.
        /// </summary>
        public void CloneRelationshipByRolId(long rolId, long newrolId)
        {
            Role rol = _rolRepository.GetRoleById(newrolId);
            rol.PermissionCategories.Clear();
            // The clear is saved through the role repository before the source role's categories
            // are read, so the copy starts from an empty set.
            _rolRepository.UpdateRole();
            List<PermissionCategory> permissionCategories = _permissionCategoryRepository.GetPermissionCategoriesByRolId(rolId);
            foreach (PermissionCategory pCategoryTemp in permissionCategories)
            {
                var roleids = pCategoryTemp.Roles.Select(r => r.Id).ToList();
                // The id check avoids adding newrolId to a category whose Roles already hold it.
                if (!roleids.Contains(newrolId))
                {
                    pCategoryTemp.Roles.Add(rol);
                }
            }
            _permissionCategoryRepository.UpdatePermissionCategory();
        }

        /// <summary>
        /// Returns the categories linked to roleId in appId, filtered by the active flag passed to
        /// the repository, as Lite Vems with DefaultCategory copied when present. The returned list
        /// is always new and never null.
        /// </summary>
        public List<PermissionCategoryLiteVem> GetPermissionCategoryListByAppId(long appId, long roleId, bool permissionCategoryIsActive, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var returnValue = new List<PermissionCategoryLiteVem>();
            List<PermissionCategory> permissionCategories = _permissionCategoryRepository.GetPermissionCategoriesByRolIdAndAppId(roleId, appId, permissionCategoryIsActive);
            foreach (PermissionCategory pCategoryTemp in permissionCategories)
            {
                var permissionCategoryLiteVem = new PermissionCategoryLiteVem();
                permissionCategoryLiteVem.Name = pCategoryTemp.Name;
                permissionCategoryLiteVem.Id = pCategoryTemp.Id;
                permissionCategoryLiteVem.IsActive = pCategoryTemp.IsActive;
                permissionCategoryLiteVem.CodeName = pCategoryTemp.CodeName;
                if (pCategoryTemp.DefaultCategory.HasValue)
                    permissionCategoryLiteVem.DefaultCategory = pCategoryTemp.DefaultCategory.Value;
                returnValue.Add(permissionCategoryLiteVem);
            }
            return returnValue;
        }

        /// <summary>
        /// The repository can give back null; it is replaced with an empty dictionary, so callers
        /// always receive a dictionary keyed by category id.
        /// </summary>
        public Dictionary<long,string> GetPermissionCategoryNamesByAppId(long appId, long roleId, bool permissionCategoryIsActive, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            Dictionary<long,string> returnValue = _permissionCategoryRepository.GetPermissionCategoriesNamesByRolIdAndAppId(roleId, appId, permissionCategoryIsActive);
            if (returnValue == null)
                returnValue = new Dictionary<long, string>();
            return returnValue;
            
        }

        /// <summary>
        /// Creates a copy of an existing category for targetAppId, takes names and CodeName from
        /// the Vem, gives it the source's permissions and, when the role exists, ties targetRoleId
        /// to the copy and to those permissions. It requires an active system user and an existing
        /// source; otherwise it throws 501 in both cases. The new Id is returned after the final
        /// save.
        /// </summary>
        public long ClonePermissionCategory(long permissionCategoryId, PermissionCategoryVem permissioncategoryVem, long targetRoleId, long targetAppId, LoggedInUserVem loggedInUserVem)
        {
            User systemUser = _userRepository.GetUserById(loggedInUserVem.UserId);
            PermissionCategory permissionCategory = _permissionCategoryRepository.GetPermissionCategoriesById(permissionCategoryId);
            if (systemUser.IsSystemUser && systemUser.IsActive && permissionCategory != null)
            {
                // Unlike CreateNewPermissionCategory, the Id and DefaultCategory are not taken
                // from the Vem, and the copy always starts active.
                var newPermissionCategory = new PermissionCategory();
                newPermissionCategory.CodeName = permissioncategoryVem.CodeName;
                newPermissionCategory.IsActive = true;
                newPermissionCategory.Name = permissioncategoryVem.Name;
                newPermissionCategory.ApplicationId = targetAppId;
                newPermissionCategory.CreationDate = DateTime.Now;
                newPermissionCategory.UpdateDate = DateTime.Now;
                newPermissionCategory.CreationUserId = systemUser.Id;
                newPermissionCategory.UpdaterUserId = systemUser.Id;
                newPermissionCategory.FrName = permissioncategoryVem.FrName;
                newPermissionCategory.PtName = permissioncategoryVem.PtName;
                newPermissionCategory.EnName = permissioncategoryVem.EnName;
                _permissionCategoryRepository.AddNewPermissionCategory(newPermissionCategory);

                // When targetRoleId resolves to no role, the copy is created without any role, and
                // no permission receives one below.
                Role rol = _rolRepository.GetRoleById(targetRoleId);
                if (rol != null)
                {
                    newPermissionCategory.Roles.Add(rol);
                }

                // The copy links to the same Permission entities as the source, not to new ones.
                // Any later change to a permission is therefore seen from both categories.
                foreach(Permission permit in permissionCategory.Permissions)
                {
                    newPermissionCategory.Permissions.Add(permit);
                }
                // Each source permission gains the target role unless it already holds a role with
                // that id. Only permit.Roles changes here, so the collection being iterated is not
                // modified.
                foreach (Permission permit in permissionCategory.Permissions)
                {
                    Role rolToDelete = permit.Roles.Where(pr => pr.Id == targetRoleId).FirstOrDefault();
                    if (rolToDelete == null && rol != null)
                        permit.Roles.Add(rol);
                }
                _permissionCategoryRepository.UpdatePermissionCategory();
                return newPermissionCategory.Id;
            }
            // Reached when the caller is not an active system user or the source category was not
            // found. The same code 501 is used for both.
            throw new Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(501, loggedInUserVem));
        }

        #region private methods
        /// <summary>
        /// Shared loader behind both GetPermissionCategoryById overloads. It requires an active
        /// system user (503) and an existing category (506, with the id as text), then fills the
        /// caller's Vem with every stored field plus the creator's and updater's display names.
        /// </summary>
        private void PrivateGetPermissionCategoryById(long permissionCategoryId, PermissionCategoryVem permissionCategoryVem, LoggedInUserVem loggedInUserVem)
        {
            User systemUser = _userRepository.GetUserById(loggedInUserVem.UserId);
            if (systemUser.IsSystemUser && systemUser.IsActive)
            {
                PermissionCategory permissionCategory = _permissionCategoryRepository.GetPermissionCategoriesById(permissionCategoryId);

                if (permissionCategory != null)
                {
                    // Two extra user lookups, by UpdaterUserId and CreationUserId, supply the
                    // display names. They return the same user when one person created and last
                    // updated the category.
                    User updaterUser = _userRepository.GetUserById(permissionCategory.UpdaterUserId);
                    User createUser = _userRepository.GetUserById(permissionCategory.CreationUserId);

                    permissionCategoryVem.CodeName = permissionCategory.CodeName;
                    permissionCategoryVem.Id = permissionCategory.Id;
                    permissionCategoryVem.IsActive = permissionCategory.IsActive;
                    permissionCategoryVem.Name = permissionCategory.Name;
                    permissionCategoryVem.EnName = permissionCategory.EnName;
                    permissionCategoryVem.FrName = permissionCategory.FrName;
                    permissionCategoryVem.PtName = permissionCategory.PtName;
                    permissionCategoryVem.CreationDate = permissionCategory.CreationDate;
                    if(permissionCategory.DefaultCategory.HasValue)
                        permissionCategoryVem.DefaultCategory = permissionCategory.DefaultCategory.Value;
                    permissionCategoryVem.UpdateDate = permissionCategory.UpdateDate;
                    // Display names are first and last name joined by one space: FirstName "A" and
                    // LastName "B" give "A B".
                    permissionCategoryVem.CreatorName = createUser.FirstName + " " + createUser.LastName;
                    permissionCategoryVem.UpdaterName = updaterUser.FirstName + " " + updaterUser.LastName;
                    return;
                }
                // Reached only when the caller passed the user check but no category has the
                // requested id.
                throw new Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(506, permissionCategoryId.ToString(), loggedInUserVem));
            }
            throw new Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(503, loggedInUserVem));

        } 
        #endregion
    }
}
