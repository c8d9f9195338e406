/*
 * Holds the permission operations of the security module. Almost every public method first loads
 * the caller's stored user record through UserRepository and goes on only if that user is both a
 * system user and active; otherwise it throws a SecurityFriendlyException whose message comes from
 * SecurityDictionary by numeric code. Read methods copy Permission and SubPermission entity fields
 * into PermissionVem, PermissionLiteVem or SubPermissionVem objects. Write methods change entities
 * and their relationship collections in place, stamp UpdateDate and UpdaterUserId where they edit
 * a permission's own fields, then ask a repository to update. All five repositories share the one
 * SecurityEntities built in the constructor, which lets entities loaded by one repository be added
 * to collections of entities loaded by another, and the update can then be requested through any
 * of them.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Linq;
using Melrinex.Security.VEM;
using Melrinex.Security.EDM;
using Melrinex.Security.Dictionary;
using Melrinex.Security.Exception;
using Melrinex.Security.Repositories;

namespace Melrinex.Security.BC
{
    /// <summary>
    /// Each instance builds its own SecurityEntities, so entities loaded by one PermissionBc belong
    /// to that instance's context and are not shared with other instances or with the UserBc
    /// objects some methods create.
    /// </summary>
    public class PermissionBc
    {
        #region Attribute

        /// <summary>
        /// One context for all repositories below; relationship edits such as adding a Role loaded
        /// by _roleRepository to a Permission loaded by PermissionRepository depend on both coming
        /// from this same context.
        /// </summary>
        private readonly SecurityEntities SecurityContext;
        private readonly PermissionRepository PermissionRepository;
        private readonly UserRepository UserRepository;
        private readonly SubPermissionRepository SubpermissionRepository;
        /// <summary>
        /// The category and role repositories are only needed where permissions are linked to or
        /// unlinked from categories and roles, and for cloning.
        /// </summary>
        private readonly PermissionCategoryRepository _categoryRepository;
        private readonly RoleRepository _roleRepository;
        
        #endregion

        #region Contructors
        /// <summary>
        /// The context must exist before the repositories, since each repository receives it in its
        /// constructor.
        /// </summary>
        public PermissionBc()
        {
            SecurityContext = new SecurityEntities();
            PermissionRepository = new PermissionRepository(SecurityContext);
            UserRepository = new UserRepository(SecurityContext);
            SubpermissionRepository = new SubPermissionRepository(SecurityContext);
            _categoryRepository = new PermissionCategoryRepository(SecurityContext);
            _roleRepository = new RoleRepository(SecurityContext);
         
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Only an active system user may create a permission. Fields come from the view object,
        /// IsActive is forced to true, each listed sub-permission is resolved by id, and the caller
        /// becomes both creator and updater before AddNewPermission is called; the returned value
        /// is whatever newPermission.Id holds after that call.
        /// </summary>
        public long CreateNewPermission(PermissionVem permissionVem, LoggedInUserVem loggedInUserVem)
        {


            // The caller's rights are read from the stored user record found by
            // loggedInUserVem.UserId, not from any flag carried in the view object.
            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                var newPermission = new Permission();

                newPermission.CodeName = permissionVem.CodeName;
                newPermission.Description = permissionVem.Description;
                // Id is copied from the view before the add; the method returns newPermission.Id
                // after AddNewPermission, so any value left there by the repository is what
                // callers see.
                newPermission.Id = permissionVem.Id;
                newPermission.ApplicationId = permissionVem.AppId;
                // A new permission always starts active; the IsActive value of the view object is
                // ignored here.
                newPermission.IsActive = true;
				newPermission.IsSystemPermision = permissionVem.IsSystemPermission;
                newPermission.Name = permissionVem.Name;
                newPermission.FrName = permissionVem.FrName;
                newPermission.PtName = permissionVem.PtName;
                newPermission.EnName = permissionVem.EnName;

                // A null SubPermissions list and an empty one both create the permission with no
                // sub-permission links.
                if (permissionVem.SubPermissions != null)
                {
                    foreach (var subpermissionVem in permissionVem.SubPermissions)
                    {
                        // Only the Id of each incoming SubPermissionVem is used; the entity is
                        // reloaded so the object added to the collection comes from the shared
                        // context, and its other fields are ignored.
                        var subpermissionEntity = SubpermissionRepository.GetSubPermissionsBySubpermissionId(subpermissionVem.Id);
                        newPermission.SubPermissions.Add(subpermissionEntity);
                    }
                }

                // Creation and update dates come from two separate DateTime.Now reads, so they can
                // differ by a few ticks.
                newPermission.CreationDate = DateTime.Now;
                newPermission.UpdateDate = DateTime.Now;
                newPermission.CreationUserId = loggedUserEntity.Id;
                newPermission.UpdaterUserId = loggedUserEntity.Id;

                //Llamada al dominio
                PermissionRepository.AddNewPermission(newPermission);
                return newPermission.Id;
            }
            else
            {
                // Reached when the stored caller is not a system user or is inactive; nothing has
                // been created at this point.
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(501, loggedInUserVem));
            }
        }




        /// <summary>
        /// Checks that both the role and the category exist and throws 604 before anything is
        /// created, so a bad id leaves no new permission behind. It then creates the permission
        /// through CreateNewPermission (which applies its own system-user check), reloads it by id,
        /// links it to the category, adds the role to the category's Roles if absent, and adds the
        /// role to the permission's Roles if absent, requesting an update after each link and once
        /// more at the end.
        /// </summary>
        public long CreateNewPermissionWithCategory(PermissionVem permissionVem, long permissionCategoryId, long roleId,LoggedInUserVem loggedInUserVem)
        {
            // The role is loaded first, but both lookups finish before the null test so either
            // missing id gives the same 604.
            var roleEntity = _roleRepository.GetRoleById(roleId);
            //Obten Categoria de permiso
            PermissionCategory permissionCategoryEntity = _categoryRepository.GetPermissionCategoriesById(permissionCategoryId);
            //Sin categoria o sin mandante no se crea el permiso
            if (permissionCategoryEntity == null || roleEntity == null)
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604, loggedInUserVem));

            //Crear nuevo permiso
            long permissionId = CreateNewPermission(permissionVem, loggedInUserVem);

            //Obten Permiso
            Permission newPermissionEntity = PermissionRepository.GetPermissionsById(permissionId);

            //Si existe la categoria
            if (permissionCategoryEntity != null)
            {
                //Las una al permiso
                newPermissionEntity.PermissionCategories.Add(permissionCategoryEntity);
                // The link is made on the permission's collection, but the update is requested
                // through the category repository, which holds the same SecurityContext as
                // PermissionRepository.
                _categoryRepository.UpdatePermissionCategory();  
                //Busca si ese rol ya esta como mandante en la categoria
                var roleFormCategory = permissionCategoryEntity.Roles.Where(rolEntity => rolEntity.Id == roleId).FirstOrDefault();
                //Si no existe
                if (roleFormCategory == null)
                {
                    //Revisa que exista el mandante 
                    if(roleEntity!=null)
                    {
                        // The role is added to the category only when no role with the same id is
                        // present, so repeating the call with category 5 and role 7 leaves a
                        // single link between them.
                        permissionCategoryEntity.Roles.Add(roleEntity);
                        _categoryRepository.UpdatePermissionCategory();
                    }
                }
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604, loggedInUserVem));
            }

            //Busca calquier rol ya ligado al permiso
            var roleFormPermission = newPermissionEntity.Roles.Where(rolEntity => rolEntity.Id == roleId).FirstOrDefault();
            //si no hay
            if (roleFormPermission == null)
            {
                //Revisa que exista el mandante
                if (roleEntity != null)
                {
                    //lo añade y lo guarda
                    newPermissionEntity.Roles.Add(roleEntity);
                    // Same rule for the permission's own Roles collection: a role already attached
                    // is not added a second time.
                    _categoryRepository.UpdatePermissionCategory();
                }
                else
                {
                    //sino arroja excepcion 
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604, loggedInUserVem));
                }
            }

            //retorna id del permiso
            _categoryRepository.UpdatePermissionCategory();
            // The id returned is the one produced by CreateNewPermission, not reread from the
            // reloaded entity.
            return permissionId;


        }


        /// <summary>
        /// Returns the repository's ordered permissions for the given application, role and
        /// partner, each mapped through GetPermissionLiteVem, so only the six basic fields are
        /// filled and translated names, dates and sub-permissions stay at their defaults.
        /// </summary>
        public List<PermissionVem> GetPermissionsInRoleByRoleId(long appId, long roleId, long partnerId, LoggedInUserVem loggedInUserVem)
        {
            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                var permissionVemList = new List<PermissionVem>();

                var permissionEntityList = PermissionRepository.GetOrderedPermissionsInRoleByRoleId(appId, roleId, partnerId);

                foreach (var permissionEntity in permissionEntityList)
                {
                    var permissionVem = new PermissionVem();

                    // The PermissionVem overload is picked by the static type of the first
                    // argument and fills the new object in place.
                    GetPermissionLiteVem(permissionVem, permissionEntity);

                    permissionVemList.Add(permissionVem);
                }
                return permissionVemList;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(503, loggedInUserVem));
            }
        }

        /// <summary>
        /// Copies code name, description, id, active flag, system flag and name; any other field
        /// already on the target keeps its value.
        /// </summary>
        private void GetPermissionLiteVem(PermissionVem permissionVem, Permission permission)
        {
            permissionVem.CodeName = permission.CodeName;
            permissionVem.Description = permission.Description;
            permissionVem.Id = permission.Id;
            permissionVem.IsActive = permission.IsActive;
            permissionVem.IsSystemPermission = permission.IsSystemPermision;
            permissionVem.Name = permission.Name;
        }

        /// <summary>
        /// Same six fields as the PermissionVem overload, for the lighter view type used by the
        /// role and sub-permission listings.
        /// </summary>
        private void GetPermissionLiteVem(PermissionLiteVem permissionVem, Permission permission)
        {
            permissionVem.CodeName = permission.CodeName;
            permissionVem.Description = permission.Description;
            permissionVem.Id = permission.Id;
            permissionVem.IsActive = permission.IsActive;
            permissionVem.IsSystemPermission = permission.IsSystemPermision;
            permissionVem.Name = permission.Name;
        }

        /// <summary>
        /// Same as the three-filter overload, with isActive passed on to the repository query as an
        /// extra filter.
        /// </summary>
        public List<PermissionVem> GetPermissionsInRoleByRoleId(long appId, long roleId, long partnerId, bool isActive, LoggedInUserVem loggedInUserVem)
        {
            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                var permissionVemList = new List<PermissionVem>();
                var permissionEntityList = PermissionRepository.GetOrderedPermissionsInRoleByRoleId(appId, roleId, partnerId, isActive);

                foreach (var permissionEntity in permissionEntityList)
                {
                    var permissionVem = new PermissionVem();
                    GetPermissionLiteVem(permissionVem, permissionEntity);
                    permissionVemList.Add(permissionVem);
                }
                return permissionVemList;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(503, loggedInUserVem));
            }
        }

        /// <summary>
        /// Produces the set difference between the repository's "not in role" list and its "in
        /// role" list, keeping the order of the former. Example: not-in list A, B, C and in-role
        /// list B give A, C.
        /// </summary>
        public List<PermissionVem> GetPermissionsNotInRoleByRoleId(long appId, long roleId, long partnerId, LoggedInUserVem loggedInUserVem)
        {
            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                var permissionVemList = new List<PermissionVem>();

                List<Permission> permissionsEntityInRole = PermissionRepository.GetPermissionsInRoleByRoleId(appId, roleId, partnerId);

                List<Permission> permissionEntityNotInRoleList = PermissionRepository.GetOrderedPermissionsNotInRoleByRoleId(appId, roleId, partnerId);


                // Matching uses List.Contains and Remove with the entity's equality, so a
                // permission is dropped only when the in-role query yields an object equal to one
                // in the other list; Remove drops the first equal entry only.
                foreach (var permissionEntity in permissionsEntityInRole)
                {
                    if (permissionEntityNotInRoleList.Contains(permissionEntity))
                    {
                        permissionEntityNotInRoleList.Remove(permissionEntity);
                    }
                }

                // Inline mapping of the same six fields GetPermissionLiteVem copies; translated
                // names and sub-permissions are not filled.
                foreach (var permissionEntity in permissionEntityNotInRoleList)
                {
                    var permissionVem = new PermissionVem()
                    {
                        CodeName = permissionEntity.CodeName,
                        Description = permissionEntity.Description,
                        Id = permissionEntity.Id,
                        IsActive = permissionEntity.IsActive,
                        IsSystemPermission = permissionEntity.IsSystemPermision,
                        Name = permissionEntity.Name
                    };


                    permissionVemList.Add(permissionVem);
                }
                return permissionVemList;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(503, loggedInUserVem));
            }

        }

        /// <summary>
        /// Same filtering as GetPermissionsNotInRoleByRoleId, but the result is built as
        /// PermissionLiteVem objects.
        /// </summary>
        public List<PermissionLiteVem> GeLitePermissionsNotInRoleByRoleId(long appId, long roleId, long partnerId, LoggedInUserVem loggedInUserVem)
        {
            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                var permissionVemList = new List<PermissionLiteVem>();

                List<Permission> permissionsEntityInRole = PermissionRepository.GetPermissionsInRoleByRoleId(appId, roleId, partnerId);

                List<Permission> permissionEntityNotInRoleList = PermissionRepository.GetOrderedPermissionsNotInRoleByRoleId(appId, roleId, partnerId);


                // Same removal loop as the PermissionVem version: each in-role permission equal to
                // a not-in-role entry removes the first such entry.
                foreach (var permissionEntity in permissionsEntityInRole)
                {
                    if (permissionEntityNotInRoleList.Contains(permissionEntity))
                    {
                        permissionEntityNotInRoleList.Remove(permissionEntity);
                    }
                }

                foreach (var permissionEntity in permissionEntityNotInRoleList)
                {
                    var permissionVem = new PermissionLiteVem()
                    {
                        CodeName = permissionEntity.CodeName,
                        Description = permissionEntity.Description,
                        Id = permissionEntity.Id,
                        IsActive = permissionEntity.IsActive,
                        IsSystemPermission = permissionEntity.IsSystemPermision,
                        Name = permissionEntity.Name
                    };


                    permissionVemList.Add(permissionVem);
                }
                return permissionVemList;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(503, loggedInUserVem));
            }
        }
        /// <summary>
        /// Returns every permission the repository finds for the application, in its order, with
        /// the six basic fields and no sub-permissions.
        /// </summary>
        public List<PermissionVem> GetPermissionsForAppByAppId(long appId, LoggedInUserVem loggedInUserVem)
        {

            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                var permissionVemList = new List<PermissionVem>();

                List<Permission> permissionEntityList = PermissionRepository.GetPermissionsForAppByAppId(appId);

                foreach (var permissionEntity in permissionEntityList)
                {
                    var permissionVem = new PermissionVem()
                    {
                        CodeName = permissionEntity.CodeName,
                        Description = permissionEntity.Description,
                        Id = permissionEntity.Id,
                        IsActive = permissionEntity.IsActive,
                        IsSystemPermission = permissionEntity.IsSystemPermision,
                        Name = permissionEntity.Name
                    };

                    permissionVemList.Add(permissionVem);

                }
                return permissionVemList;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(503, loggedInUserVem));
            }
        }

        /// <summary>
        /// Like GetPermissionsForAppByAppId, but each permission also gets a SubPermissions list
        /// whose entries carry only Id; names, descriptions and flags of those entries stay at
        /// their defaults.
        /// </summary>
        public List<PermissionVem> GetPermissionsWithSubPermissionForAppByAppId(long appId, LoggedInUserVem loggedInUserVem)
        {

            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                var permissionVemList = new List<PermissionVem>();

                List<Permission> permissionEntityList = PermissionRepository.GetPermissionsForAppByAppId(appId);

                foreach (var permissionEntity in permissionEntityList)
                {
                    var permissionVem = new PermissionVem()
                    {
                        CodeName = permissionEntity.CodeName,
                        Description = permissionEntity.Description,
                        Id = permissionEntity.Id,
                        IsActive = permissionEntity.IsActive,
                        IsSystemPermission = permissionEntity.IsSystemPermision,
                        Name = permissionEntity.Name
                    };

                    var listSubPermissionVem = new List<SubPermissionVem>();

                    // Reads the permission's SubPermissions navigation collection once per
                    // permission; a permission with no links gets an empty list, never null.
                    foreach (var subPermission in permissionEntity.SubPermissions)
                    {
                        var subPermissionVem = new SubPermissionVem()
                        {
                            Id = subPermission.Id,
                        };

                        listSubPermissionVem.Add(subPermissionVem);

                    }
                    permissionVem.SubPermissions = listSubPermissionVem;

                    permissionVemList.Add(permissionVem);

                }
                return permissionVemList;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(503, loggedInUserVem));
            }
        }

        /// <summary>
        /// Requires only an active caller, not a system user. System users get the repository query
        /// that also covers system sub-permissions, other users get the plain filtered query; an id
        /// of 0 returns an empty list, and a missing or inactive permission throws 502.
        /// </summary>
        public List<SubPermissionVem> GetSubpermissionsByFiltersFromPermission(long permisionId, bool state, string name, LoggedInUserVem loggedInUserVem)
        {
            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsActive)
            {
                var subpermissionVemList = new List<SubPermissionVem>();

                List<SubPermission> subpermissionEntityList;

                // The permission is looked up before the zero test, so the lookup runs even when
                // permisionId is 0 and its result is then unused.
                Permission permision = PermissionRepository.GetPermissionsById(permisionId);

                // Because of this early return, the 502 check below only applies to non-zero ids.
                if (permisionId == 0)
                    return subpermissionVemList;

                if (permision == null || !permision.IsActive)
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(502, loggedInUserVem));

                // The caller's IsSystemUser flag only picks which repository query runs here; it
                // does not block access.
                if (loggedUserEntity.IsSystemUser)
                {
                    subpermissionEntityList = PermissionRepository.GetSubpermissionsWithSystemSubPermissionByFiltersFromPermission(permisionId, state, name);
                }
                else
                {
                    subpermissionEntityList = PermissionRepository.GetSubpermissionsByFiltersFromPermission(permisionId, state, name);
                }




                foreach (var subpermisionEntity in subpermissionEntityList)
                {
                    // Five fields are mapped; IsSubpermissionSystem keeps its default in this
                    // listing, while the other sub-permission listings fill it.
                    var subpermissionVem = new SubPermissionVem()
                                               {
                                                   CodeName = subpermisionEntity.CodeName,
                                                   Description = subpermisionEntity.Description,
                                                   Id = subpermisionEntity.Id,
                                                   IsActive = subpermisionEntity.IsActive,
                                                   Name = subpermisionEntity.Name
                                               };



                    subpermissionVemList.Add(subpermissionVem);
                }
                return subpermissionVemList;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(503, loggedInUserVem));
            }
        }

        /// <summary>
        /// Lists the sub-permissions linked to one permission, in the repository's order, for an
        /// active system user. An id of 0 returns an empty list and a missing or inactive
        /// permission throws 502, as in GetSubpermissionsByFiltersFromPermission.
        /// </summary>
        public List<SubPermissionVem> GetSubpermissionsInPermission(long permisionId, LoggedInUserVem loggedInUserVem)
        {

            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                var subpermissionVemList = new List<SubPermissionVem>();

                List<SubPermission> subpermissionEntityList;

                Permission permision = PermissionRepository.GetPermissionsById(permisionId);

                if (permisionId == 0)
                    return subpermissionVemList;

                if (permision == null || !permision.IsActive)
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(502, loggedInUserVem));
               
                // The ordered variant of the linked sub-permission query is used here, so the
                // output order is set by the repository.
                subpermissionEntityList = PermissionRepository.GetOrderedSubpermissionsToPermission(permisionId);

                

                foreach (var subpermisionEntity in subpermissionEntityList)
                {
                    var subpermissionVem = new SubPermissionVem()
                    {
                        CodeName = subpermisionEntity.CodeName,
                        Description = subpermisionEntity.Description,
                        Id = subpermisionEntity.Id,
                        IsActive = subpermisionEntity.IsActive,
                        IsSubpermissionSystem = subpermisionEntity.IsSystemPermission,
                        Name = subpermisionEntity.Name
                    };



                    subpermissionVemList.Add(subpermissionVem);
                }
                return subpermissionVemList;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(503, loggedInUserVem));
            }
        }


        /// <summary>
        /// Lists active sub-permissions not yet linked to the given permission, for an active
        /// system user. An id of 0 returns an empty list; a missing or inactive permission throws
        /// 506 with the id as message text.
        /// </summary>
        public List<SubPermissionVem> GetSubpermissionsNoInPermission(long permisionId, LoggedInUserVem loggedInUserVem)
        {


            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                var subpermissionVemList = new List<SubPermissionVem>();

                List<SubPermission> subpermissionsInPermission;

                Permission permision = PermissionRepository.GetPermissionsById(permisionId);

                if (permisionId == 0)
                    return subpermissionVemList;

                if (permision == null || !permision.IsActive)
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(506, permisionId.ToString(), loggedInUserVem));

				// The linked list is only used for membership tests, so the unordered query is
				// enough here.
				subpermissionsInPermission = PermissionRepository.GetSubpermissionsToPermission(permisionId);

				// Called with two empty strings and true as filters; the order of this list
				// becomes the order of the result.
				List<SubPermission> activeSubpermissions = SubpermissionRepository.GetOrderedSubPermissionsByFilters(string.Empty, string.Empty, true);

				foreach (var subpermisionEntity in activeSubpermissions)
				{
						// Each candidate is tested with List.Contains against the linked list, a
						// linear scan per item. Example: active S1, S2, S3 with S2 linked gives
						// S1, S3.
						if(!subpermissionsInPermission.Contains(subpermisionEntity)){

							var subpermissionVem = new SubPermissionVem()
							{
								CodeName = subpermisionEntity.CodeName,
								Description = subpermisionEntity.Description,
								Id = subpermisionEntity.Id,
								IsActive = subpermisionEntity.IsActive,
								Name = subpermisionEntity.Name,
								IsSubpermissionSystem = subpermisionEntity.IsSystemPermission
							};

								subpermissionVemList.Add(subpermissionVem);
						}
				}

				return subpermissionVemList;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(503, loggedInUserVem));
            }
        }

        /// <summary>
        /// Overwrites name, code name, description, the three translated names and the system flag
        /// from the view object and stamps the update. IsActive, ApplicationId and sub-permission
        /// links are not touched here; activation goes through ActivatePermissionById and
        /// DeactivatePermissionById.
        /// </summary>
        public long UpdatePermissionInfo(long permissionId, PermissionVem permission, LoggedInUserVem loggedInUserVem)
        {
            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                Permission permissionEntity = PermissionRepository.GetPermissionsById(permissionId);
                // A missing permission throws 506 with the requested id before any field changes.
                if (permissionEntity == null)
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(506, permissionId.ToString(), loggedInUserVem));

                permissionEntity.Name = permission.Name;
                permissionEntity.IsSystemPermision = permission.IsSystemPermission;
                permissionEntity.UpdateDate = DateTime.Now;
                permissionEntity.UpdaterUserId = loggedUserEntity.Id;
                permissionEntity.CodeName = permission.CodeName;
                permissionEntity.Description = permission.Description;
                permissionEntity.FrName = permission.FrName;
                permissionEntity.PtName = permission.PtName;
                permissionEntity.EnName = permission.EnName;
                // All edits are made on the tracked entity and then saved with one repository
                // update.
                PermissionRepository.UpdatePermission();

                return permissionEntity.Id;
            }
            else
            {
                // Here the caller's own user id, not the permission id, is passed as the message
                // argument for code 505.
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(505, loggedUserEntity.Id.ToString(), loggedInUserVem));
            }
        }

        /// <summary>
        /// Builds a new view object and has GetPermissionByIdPrivate fill it, so rights checks and
        /// errors are the helper's.
        /// </summary>
        public PermissionVem GetPermissionById(long permissionId, LoggedInUserVem loggedInUserVem)
        {
            var permissionVem = new PermissionVem();

            GetPermissionByIdPrivate(permissionId, permissionVem, loggedInUserVem);

            return permissionVem;
        }

        /// <summary>
        /// Fills a view object supplied by the caller; fields the helper does not set keep whatever
        /// the caller put in them.
        /// </summary>
        public void GetPermissionById(long permissionId, PermissionVem permissionVem, LoggedInUserVem loggedInUserVem)
        {
            GetPermissionByIdPrivate(permissionId, permissionVem, loggedInUserVem);
        }

        /// <summary>
        /// Returns sub-permissions from the repository's ordered "in applications" list that are
        /// not among the given ones. An inactive or non-system caller gets an empty list instead of
        /// an exception.
        /// </summary>
        public List<SubPermissionVem> GetSubpermitionNoInApplication(List<SubPermissionVem> subPermissionsInApplication, LoggedInUserVem loggedInUserVem)
        {
            var list = new List<SubPermissionVem>();
            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                var subPermissionInOthers = SubpermissionRepository.GetOrderedSubPermissionsInApplications();

                List<SubPermission> subPermissions = new List<SubPermission>();

                // Each incoming view is resolved by Id only, so the exclusion list holds entities
                // from the shared context that can be compared with the repository list below.
                foreach(var subPemissionVem in subPermissionsInApplication)
                {
                    var subPermissionEntity = SubpermissionRepository.GetSubPermissionsBySubpermissionId(subPemissionVem.Id);

                    subPermissions.Add(subPermissionEntity);   
                }

                foreach (var subPermissionInOther in subPermissionInOthers)
                {
                    // A sub-permission is skipped when an equal entity is in the given list.
                    // Example: repository list S1, S2, S3 and given S3 gives S1, S2.
                    if (!subPermissions.Contains(subPermissionInOther))
                    {
                            var subpermissionVem = new SubPermissionVem()
                                                       {
                                                           CodeName = subPermissionInOther.CodeName,
                                                           Description = subPermissionInOther.Description,
                                                           Id = subPermissionInOther.Id,
                                                           IsActive = subPermissionInOther.IsActive,
                                                           Name = subPermissionInOther.Name,
                                                           IsSubpermissionSystem = subPermissionInOther.IsSystemPermission
                                                       };

                            list.Add(subpermissionVem);
                    }

                    
                }

            }

            // Reached on both paths; for a caller without rights the list is still empty here.
            return list;
        }

        /// <summary>
        /// Turns a permission off by setting IsActive to false and stamping the update; its role,
        /// category and sub-permission links are left in place. A missing permission throws 506, a
        /// caller without rights 507.
        /// </summary>
        public void DeactivatePermissionById(long permissionId, LoggedInUserVem loggedInUserVem)
        {
            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                Permission permissionEntity = PermissionRepository.GetPermissionsById(permissionId);

                if (permissionEntity != null)
                {
                    permissionEntity.IsActive = false;
                    permissionEntity.UpdateDate = DateTime.Now;
                    permissionEntity.UpdaterUserId = loggedUserEntity.Id;

                    // Saves through the permission repository after the flag and stamps are set on
                    // the tracked entity.
                    PermissionRepository.UpdatePermission();
                }
                else
                {
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(506, permissionId.ToString(), loggedInUserVem));
                }
                
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(507, loggedInUserVem));
            }
        }

        /// <summary>
        /// Mirror of DeactivatePermissionById: sets IsActive to true and stamps the update; a
        /// missing permission throws 506, a caller without rights 508.
        /// </summary>
        public void ActivatePermissionById(long permissionId, LoggedInUserVem loggedInUserVem)
        {
            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                Permission permissionEntity = PermissionRepository.GetPermissionsById(permissionId);

                if (permissionEntity != null)
                {
                    permissionEntity.IsActive = true;
                    permissionEntity.UpdateDate = DateTime.Now;
                    permissionEntity.UpdaterUserId = loggedUserEntity.Id;

                    // Same single update as in the deactivation path; links were never removed, so
                    // they are in effect again as soon as the flag is saved.
                    PermissionRepository.UpdatePermission();
                }
                else
                {
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(506, permissionId.ToString(), loggedInUserVem));
                }

            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(508, loggedInUserVem));
            }
        }

        /// <summary>
        /// Overload that also passes a name filter and a state flag to the repository, mapping
        /// results with the same six fields as the other role listings.
        /// </summary>
        public List<PermissionVem> GetPermissionsInRoleByRoleId(string name, long appId, long roleId, bool state, long partnerId, LoggedInUserVem loggedInUserVem)
        {
            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                var permissionVemList = new List<PermissionVem>();
                List<Permission> permissionEntityList = PermissionRepository.GetOrderedPermissionsInRoleByRoleId(name, appId, roleId, state, partnerId);

                foreach (var permissionEntity in permissionEntityList)
                {
                    var permissionVem = new PermissionVem()
                    {
                        CodeName = permissionEntity.CodeName,
                        Description = permissionEntity.Description,
                        Id = permissionEntity.Id,
                        IsActive = permissionEntity.IsActive,
                        IsSystemPermission = permissionEntity.IsSystemPermision,
                        Name = permissionEntity.Name
                    };


                    permissionVemList.Add(permissionVem);
                }
                return permissionVemList;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(503, loggedInUserVem));
            }
        }

        /// <summary>
        /// Does not require a system user; the session is checked only by
        /// UserBc.ReturnUserBasicsIfValid, whose return value is ignored, so only what that call
        /// does itself counts as the check.
        /// </summary>
        public List<PermissionLiteVem> GetPermissonListByCategoryIdAndRolId(long roleId,long permissionCategoryId, long partnerId, bool permissionIsActive, LoggedInUserVem loggedInUserVem)
        {
            //Verifica que el usuario quien llama al metodo exista una sesión válida
            var userBc = new UserBc();
            // The check runs before any query, so any exception it raises leaves nothing read.
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            var permissionLiteVemList = new List<PermissionLiteVem>();

            // The repository returns permissions that belong to the given category and role and
            // match the active filter; they are mapped with the same six fields as
            // GetPermissionLiteVem.
            List<Permission> searchedPermissions = PermissionRepository.GetPermissionsByPermissionCategoriesAndRoleId(roleId,permissionCategoryId, permissionIsActive);
            foreach (var permissionEntity in searchedPermissions)
            {
                var permissionLiteVem = new PermissionLiteVem();
                permissionLiteVem.Name = permissionEntity.Name;
                permissionLiteVem.Id = permissionEntity.Id;
                permissionLiteVem.IsActive = permissionEntity.IsActive;
                permissionLiteVem.Description = permissionEntity.Description;
                permissionLiteVem.CodeName = permissionEntity.CodeName;
                permissionLiteVem.IsSystemPermission = permissionEntity.IsSystemPermision;
                permissionLiteVemList.Add(permissionLiteVem);
            }

            return permissionLiteVemList;
        }

        /// <summary>
        /// Same session check as GetPermissonListByCategoryIdAndRolId, then returns the
        /// repository's long-keyed dictionary for the category.
        /// </summary>
        public Dictionary<long, string> GetPermissonNamesByCategoryId(long permissionCategoryId, long partnerId, bool permissionIsActive, LoggedInUserVem loggedInUserVem)
        {
            //Verifica que el usuario quien llama al metodo exista una sesión válida
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);            

            var permissionDictionary = PermissionRepository.GetPermissionNamesByPermissionCategories(permissionCategoryId, permissionIsActive);
            // A null from the repository is turned into an empty dictionary, so callers never
            // receive null from this method.
            if (permissionDictionary == null)
            {
                permissionDictionary = new Dictionary<long, string>();
            }
            return permissionDictionary;
        }

        /// <summary>
        /// Creates a new permission from an existing one. Text fields come from permissionVem, the
        /// system flag from the source entity, the application from appId; sub-permission links are
        /// copied from the source only when includeSubPremissions is true. After the add, the new
        /// permission is linked to the target category and role when they exist, and one
        /// role-repository update is requested.
        /// </summary>
        public long ClonePermission(long permissionId, PermissionVem permissionVem, long appId ,bool includeSubPremissions,long targetCategory, long targetRole, LoggedInUserVem loggedInUserVem)
        {

            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            // The source is loaded before the rights test, so a missing source ends in the same
            // 501 exception as a caller without rights.
            Permission entityPermission = PermissionRepository.GetPermissionsById(permissionId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive && entityPermission != null)
            {
                
                var newPermission = new Permission();

                newPermission.CodeName = permissionVem.CodeName;
                newPermission.Description = permissionVem.Description;
                newPermission.ApplicationId = appId;
                newPermission.IsActive = true;
                // The system flag is the only value copied from the source entity itself; name,
                // code name, description and translated names all come from the view object.
                newPermission.IsSystemPermision = entityPermission.IsSystemPermision;
                newPermission.Name = permissionVem.Name;
                newPermission.FrName = permissionVem.FrName;
                newPermission.PtName = permissionVem.PtName;
                newPermission.EnName = permissionVem.EnName;


                if (includeSubPremissions)
                {
                    foreach (var subPermission in entityPermission.SubPermissions)
                    {
                        // Each source link is reloaded by id and added to the new entity; the
                        // source permission's own collection is not changed.
                        var subpermissionEntity = SubpermissionRepository.GetSubPermissionsBySubpermissionId(subPermission.Id);
                        newPermission.SubPermissions.Add(subpermissionEntity);
                    }
                }

                newPermission.CreationDate = DateTime.Now;
                newPermission.UpdateDate = DateTime.Now;
                newPermission.CreationUserId = loggedUserEntity.Id;
                newPermission.UpdaterUserId = loggedUserEntity.Id;

                //Llamada al dominio
                PermissionRepository.AddNewPermission(newPermission);

                // Linking happens after AddNewPermission. A missing target category or role is
                // skipped without error, unlike CreateNewPermissionWithCategory, which throws 604.
                PermissionCategory targetCategoryPermissionCategory = _categoryRepository.GetPermissionCategoriesById(targetCategory);
                if(targetCategoryPermissionCategory !=null)
                {
                    newPermission.PermissionCategories.Add(targetCategoryPermissionCategory);          
                }        
                Role targetRoleEntity = _roleRepository.GetRoleById(targetRole);
                if(targetRoleEntity != null)
                {
                    newPermission.Roles.Add(targetRoleEntity);
                }
                // One update through the role repository covers both new links, since it shares
                // the context in which they were made.
                _roleRepository.UpdateRole();
                return newPermission.Id;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(501,  loggedInUserVem));
            }
        }

        /// <summary>
        /// Removes the link between a permission and a category. A missing permission or category,
        /// or no existing link, makes the call do nothing; an update is requested only when a link
        /// was removed.
        /// </summary>
        public void DeassignatePermisionFromCategory(long permissionId, long categoryId, LoggedInUserVem loggedInUserVem)
        {
            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                Permission permissionEntity = PermissionRepository.GetPermissionsById(permissionId);
                PermissionCategory permissionCategoryEntity = _categoryRepository.GetPermissionCategoriesById(categoryId);

                if (permissionEntity != null)
                {
                    if (permissionCategoryEntity != null)
                    {
                        if (permissionEntity.PermissionCategories.Contains(permissionCategoryEntity))
                        {
                            permissionEntity.PermissionCategories.Remove(permissionCategoryEntity);
                            // Removing from the permission's collection and saving via the
                            // permission repository keeps the change and the save on the same
                            // entity's repository.
                            PermissionRepository.UpdatePermission();
                        }
                    }
                }
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(504, loggedInUserVem));
            }
        }

        /// <summary>
        /// Detaches a permission from a role in two steps: first from every category the repository
        /// returns for the role, then from the role's own Permissions. Example: role 3 in
        /// categories X and Y with the permission in X only removes it from X, then from role 3.
        /// </summary>
        public void DeassignatePermisionFromRole(long permissionId, long roleId, LoggedInUserVem loggedInUserVem)
        {
            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                Permission permissionEntity = PermissionRepository.GetPermissionsById(permissionId);
                // The category list is read before the permission null test, so it is loaded even
                // when the permission does not exist.
                var categoryList = _categoryRepository.GetPermissionCategoriesByRolId(roleId);
                if(permissionEntity != null)
                {
                    foreach(var category in categoryList)
                    {
                        if (category.Permissions.Contains(permissionEntity))
                        {  
                            category.Permissions.Remove(permissionEntity);
                            // An update is requested after each category removal, so with two
                            // matching categories two updates run.
                            PermissionRepository.UpdatePermission();
                        }

                    }
                }
              

                // The role part runs whether or not the permission was found in any category.
                Role roleEntity = _roleRepository.GetRoleById(roleId);

                if (roleEntity != null)
                {
                    if (roleEntity.Permissions.Contains(permissionEntity))
                    {                       
                        roleEntity.Permissions.Remove(permissionEntity);
                        _roleRepository.UpdateRole();                        
                    }
                }
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(504, loggedInUserVem));
            }
        }

        /// <summary>
        /// Lists, as PermissionLiteVem, the permissions in the given role that contain the given
        /// sub-permission, in the order the repository returns them.
        /// </summary>
        public List<PermissionLiteVem> GetPermissionsInRoleWithSubpermissionId(long subpermissionId, long roleId, LoggedInUserVem loggedInUserVem)
        {

            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                var permissionVemList = new List<PermissionLiteVem>();
                List<Permission> permissionEntityList = PermissionRepository.GetPermissionsInRoleByWithSubpermissionId(subpermissionId, roleId);

                foreach (var permissionEntity in permissionEntityList)
                {
                    var permissionVem = new PermissionLiteVem();

                    GetPermissionLiteVem(permissionVem, permissionEntity);

                    permissionVemList.Add(permissionVem);
                }
                return permissionVemList;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(503, loggedInUserVem));
            }
        }


        /// <summary>
        /// Returns the same list as GetPermissionsInRoleWithSubpermissionId (note roleId comes
        /// first here) and also fills the caller's anotherRoles with the roles returned for each
        /// permission and sub-permission pair. The dictionary is changed in place and also works as
        /// the record of roles already added.
        /// </summary>
        public List<PermissionLiteVem> GetPermissionsInRoleBySubPermissionId( long roleId, long subPermissionId, Dictionary<long, string> anotherRoles, LoggedInUserVem loggedInUserVem)
        {

            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                var permissionVemList = new List<PermissionLiteVem>();
                List<Permission> permissionEntityList = PermissionRepository.GetPermissionsInRoleByWithSubpermissionId(subPermissionId, roleId);

                foreach (var permissionEntity in permissionEntityList)
                {
                    var permissionVem = new PermissionLiteVem();

                    GetPermissionLiteVem(permissionVem, permissionEntity);

                    permissionVemList.Add(permissionVem);


                    // Roles are fetched once per matching permission, so n permissions mean n role
                    // queries.
                    var rolesEntity =  _roleRepository.GetRoleBySubpermissionId(permissionEntity.Id,subPermissionId);


                    // Roles whose id is already a key are skipped, so a role shared by several
                    // permissions appears once, and entries the caller put in beforehand are kept
                    // as they are.
                    foreach (Role roleEntity in rolesEntity.Where(role => !anotherRoles.ContainsKey(role.Id)))
                    {
                        // Inactive roles are still listed, with " (Inactivo)" appended to the name
                        // as shown to the user.
                        if (!roleEntity.IsActive)
                            anotherRoles.Add(roleEntity.Id, roleEntity.Name + " (Inactivo)");
                        else
                            anotherRoles.Add(roleEntity.Id, roleEntity.Name);
                    }
                }
                return permissionVemList;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(503, loggedInUserVem));
            }
        }


        /// <summary>
        /// Adds or removes one sub-permission on each listed permission, depending on assignate.
        /// Contains tests make both directions repeatable without duplicates. The sub-permission is
        /// loaded with the lookup that also finds deactivated ones, so links to a deactivated
        /// sub-permission can still be removed.
        /// </summary>
        public void UpdateSubPermisionsAssignationByPermissionId(List<long> permissionsId, long subpermissionId, bool assignate, LoggedInUserVem loggedInUserVem)
        {
    
            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                var subpermissionEntity = SubpermissionRepository.GetSubPermissionOrDeactivatedSubpermissionById(subpermissionId);

                Permission permissionEntity;

                foreach (long permissionId in permissionsId)
                {
                    permissionEntity = PermissionRepository.GetPermissionsById(permissionId);
                    // A missing id throws 506 inside the loop, before the single update at the
                    // end. Example: ids 4 and 9 with 9 missing leave the change on 4 pending in
                    // this instance's context and not saved by this method.
                    if (permissionEntity == null)
                        throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(506, permissionId.ToString(), loggedInUserVem));
                    if (!assignate)
                    {
                        if (permissionEntity.SubPermissions.Contains(subpermissionEntity))
                            permissionEntity.SubPermissions.Remove(subpermissionEntity);
                    }
                    else
                    {
                        if (!permissionEntity.SubPermissions.Contains(subpermissionEntity))
                            permissionEntity.SubPermissions.Add(subpermissionEntity);
                    }
                }
                // One update after the loop saves every add or remove made above.
                PermissionRepository.UpdatePermission();
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(504, loggedInUserVem));
            }
        }

        /// <summary>
        /// Replaces all sub-permission links of a permission with the given list: the collection is
        /// cleared and each listed id is resolved and added, then one update is requested. An empty
        /// list leaves the permission with no sub-permissions.
        /// </summary>
        public void UpdateSubPermisionsToPermissionForSubPermissionId(long permissionId, List<SubPermissionVem> subpermissionVems, LoggedInUserVem loggedInUserVem)
        {

            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                var permissionEntity = PermissionRepository.GetPermissionsById(permissionId);
                if (permissionEntity == null)
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(506, permissionId.ToString(), loggedInUserVem));
                // Clearing first is what makes this a full replacement; ids present both before
                // and after are removed and added again within the same pending change set.
                permissionEntity.SubPermissions.Clear();
                SubPermission subpermissionEntity;
                foreach( var subpermissionVem in subpermissionVems)
                {
                    // Only Id of each view is used; the entity comes from the sub-permission
                    // repository.
                    subpermissionEntity = SubpermissionRepository.GetSubPermissionsBySubpermissionId(subpermissionVem.Id);
                    permissionEntity.SubPermissions.Add(subpermissionEntity);
                }
        
                PermissionRepository.UpdatePermission();
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(504, loggedInUserVem));
            }
        }


        #endregion

        #region Private methods

        /// <summary>
        /// Fills a view with the full detail of one permission: basic fields, translated names,
        /// dates, creator and updater display names and every linked sub-permission. Throws 503 for
        /// a caller without rights and 506 when the permission does not exist.
        /// </summary>
        private void GetPermissionByIdPrivate(long permissionId, PermissionVem permissionVem, LoggedInUserVem loggedInUserVem)
        {
            User loggedUserEntity = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedUserEntity.IsSystemUser && loggedUserEntity.IsActive)
            {
                Permission permissionEntity = PermissionRepository.GetPermissionsById(permissionId);

                if (permissionEntity != null)
                {

                    // Two extra user lookups turn the stored creator and updater ids into names;
                    // when both ids are the same user, the same record is fetched twice.
                    User updaterEntity = UserRepository.GetUserById(permissionEntity.UpdaterUserId);
                    User creatorEntity = UserRepository.GetUserById(permissionEntity.CreationUserId);


                    permissionVem.CodeName = permissionEntity.CodeName;
                    permissionVem.Description = permissionEntity.Description;
                    permissionVem.Id = permissionEntity.Id;
                    permissionVem.IsActive = permissionEntity.IsActive;
                    permissionVem.IsSystemPermission = permissionEntity.IsSystemPermision;
                    permissionVem.Name = permissionEntity.Name;
                    permissionVem.EnName = permissionEntity.EnName;
                    permissionVem.FrName = permissionEntity.FrName;
                    permissionVem.PtName = permissionEntity.PtName;
                    permissionVem.CreationDate = permissionEntity.CreationDate;
                    permissionVem.UpdateDate = permissionEntity.UpdateDate;

                    // Display names are first name, one space, last name: FirstName "A" and
                    // LastName "B" give "A B".
                    permissionVem.CreatorName = creatorEntity.FirstName + " " + creatorEntity.LastName;
                    permissionVem.UpdaterName = updaterEntity.FirstName + " " + updaterEntity.LastName;


                    var subPermissionVem = new List<SubPermissionVem>();

                    // Unlike the list methods, the detail view maps six fields for each linked
                    // sub-permission, including IsSubpermissionSystem.
                    foreach (SubPermission subPermission in permissionEntity.SubPermissions)
                    {
                        var subPermissionItem = new SubPermissionVem()
                        {
                            CodeName = subPermission.CodeName,
                            Description = subPermission.Description,
                            Id = subPermission.Id,
                            IsActive = subPermission.IsActive,
                            IsSubpermissionSystem = subPermission.IsSystemPermission,
                            Name = subPermission.Name
                        };

                        subPermissionVem.Add(subPermissionItem);
                    }
                    // The list is always assigned, so a permission with no links yields an empty
                    // list rather than null.
                    permissionVem.SubPermissions = subPermissionVem;

                    
                }
                else
                {
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(506, permissionId.ToString(), loggedInUserVem));
                }

            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(503, loggedInUserVem));
            }
        }
        #endregion


    }
}
