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
    public class PermissionCategoryBc
    {
        private readonly SecurityEntities _securityContext;
        private readonly PermissionCategoryRepository _permissionCategoryRepository;
        private readonly UserRepository _userRepository;
        private readonly PermissionRepository _permissionRepository;
        private readonly RoleRepository _rolRepository;

        public PermissionCategoryBc()
        {
            _securityContext = new SecurityEntities();
            _permissionCategoryRepository = new PermissionCategoryRepository(_securityContext);
            _userRepository = new UserRepository(_securityContext);
            _permissionRepository = new PermissionRepository(_securityContext);
            _rolRepository = new RoleRepository(_securityContext);
        }

        public long CreateNewPermissionCategory(PermissionCategoryVem permissionVem, long appId, LoggedInUserVem loggedInUserVem)
        {
            User systemUser = _userRepository.GetUserById(loggedInUserVem.UserId);
            if (systemUser.IsSystemUser && systemUser.IsActive)
            {
                var newPermission = new PermissionCategory();
                newPermission.CodeName = permissionVem.CodeName;
                newPermission.Id = permissionVem.Id;
                newPermission.IsActive = true;
                newPermission.Name = permissionVem.Name;
                newPermission.ApplicationId = appId;
                newPermission.CreationDate = DateTime.Now;
                newPermission.UpdateDate = DateTime.Now;
                newPermission.CreationUserId = systemUser.Id;
                newPermission.UpdaterUserId = systemUser.Id;
                newPermission.FrName = permissionVem.FrName;
                newPermission.PtName = permissionVem.PtName;
                newPermission.EnName = permissionVem.EnName;
                newPermission.DefaultCategory = permissionVem.DefaultCategory;
                _permissionCategoryRepository.AddNewPermissionCategory(newPermission);
                return newPermission.Id;
            }
            throw new Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(501, loggedInUserVem));
        }

        public long CreateNewPermissionCategoryWithRoleId(PermissionCategoryVem permissionVem, long appId, long roleId,
                                                          LoggedInUserVem loggedInUserVem)
        {
            Role rol = _rolRepository.GetRoleById(roleId);
            if (rol == null)
                throw new Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604, loggedInUserVem));
            long newPermissionId = CreateNewPermissionCategory(permissionVem, appId, loggedInUserVem);
            PermissionCategory permission = _permissionCategoryRepository.GetPermissionCategoriesById(newPermissionId);
            if (rol != null)
            {
                permission.Roles.Add(rol);
                _permissionCategoryRepository.UpdatePermissionCategory();
            }
            else
                throw new Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(604, loggedInUserVem));
            return newPermissionId;
        }

        public long UpdatePermissionCategoryInfo(long permissionId, PermissionCategoryVem permission, LoggedInUserVem loggedInUserVem)
        {
            User systemUser = _userRepository.GetUserById(loggedInUserVem.UserId);
            if (systemUser.IsSystemUser && systemUser.IsActive)
            {
                PermissionCategory permit = _permissionCategoryRepository.GetPermissionCategoriesById(permissionId);
                if (permit == null)
                    throw new
                        Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(506, permissionId.ToString(), loggedInUserVem));
                permit.Name = permission.Name;
                permit.UpdateDate = DateTime.Now;
                permit.UpdaterUserId = systemUser.Id;
                permit.CodeName = permission.CodeName;
                permit.DefaultCategory = permission.DefaultCategory;
                permit.FrName = permission.FrName;
                permit.PtName = permission.PtName;
                permit.EnName = permission.EnName;
                _permissionCategoryRepository.UpdatePermissionCategory();
                return permit.Id;
            }
            throw new
                Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(505, systemUser.Id.ToString(),loggedInUserVem));
        }

        public PermissionCategoryVem GetPermissionCategoryById(long permissionId, LoggedInUserVem loggedInUserVem)
        {
            var permissionVem = new PermissionCategoryVem();
            PrivateGetPermissionCategoryById(permissionId, permissionVem, loggedInUserVem);
            return permissionVem;
        }

        public void GetPermissionCategoryById(long permissionId, PermissionCategoryVem permissionVem, LoggedInUserVem loggedInUserVem)
        {
            PrivateGetPermissionCategoryById(permissionId, permissionVem, loggedInUserVem);
        }

        public void DeactivatePermissionCategoryById(long permissionId, LoggedInUserVem loggedInUserVem)
        {
            User systemUser = _userRepository.GetUserById(loggedInUserVem.UserId);
            if (systemUser.IsSystemUser && systemUser.IsActive)
            {
                PermissionCategory routine = _permissionCategoryRepository.GetPermissionCategoriesById(permissionId);

                if (routine != null)
                {
                    routine.IsActive = false;
                    routine.UpdateDate = DateTime.Now;
                    routine.UpdaterUserId = systemUser.Id;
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

        public void ActivatePermissionCategoryById(long permissionId, LoggedInUserVem loggedInUserVem)
        {
            User systemUser = _userRepository.GetUserById(loggedInUserVem.UserId);
            if (systemUser.IsSystemUser && systemUser.IsActive)
            {
                PermissionCategory routine = _permissionCategoryRepository.GetPermissionCategoriesById(permissionId);
                if (routine != null)
                {
                    routine.IsActive = true;
                    routine.UpdateDate = DateTime.Now;
                    routine.UpdaterUserId = systemUser.Id;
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

        public void GetPermissionsByPermissionCategoryId(long permissionCategoryId,
                                                         List<PermissionVem> permissionlist, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);
            InternalGetPermissionsByPermissionCategoryId(permissionCategoryId, permissionlist, loggedInUserVem);
        }

        internal void InternalGetPermissionsByPermissionCategoryId(long permissionCategoryId,
                                                         List<PermissionVem> permissionlist, LoggedInUserVem loggedInUserVem)
        {
            List<Permission> permissions =
                _permissionCategoryRepository.GetPermissionListByPermissionCategoryAndRole(permissionCategoryId, loggedInUserVem.RoleId);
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
                permissionCategory.Permissions.Clear();
                foreach (PermissionVem permitVemTemp in permissionlist)
                {
                    Permission permit = _permissionRepository.GetPermissionsById(permitVemTemp.Id);
                    permissionCategory.Permissions.Add(permit);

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
                if (permissionlist.Count == 0)
                {
                    Role roleToRemove = _rolRepository.GetRoleById(roleId);
                    if (roleToRemove != null)
                        permissionCategory.Roles.Remove(roleToRemove);
                }
                _permissionCategoryRepository.UpdatePermissionCategory();
            }
        }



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
                _permissionCategoryRepository.UpdatePermissionCategory();
            }
        }


        public void UpdatePermissionsFromPermissionCategory(long permissionCategoryId, List<PermissionVem> permissionlist,
                                                          LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            UserVem systemUser = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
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

        public void GetPermissionsNotInPermissionCategory(long roleId, long permissionCategoryId, long appId, long partnerId,
                                                          List<PermissionLiteVem> permissionsToReturn, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            PermissionCategory permitCategory = _permissionCategoryRepository.GetPermissionCategoriesById(permissionCategoryId);
            if (permitCategory == null)
                throw new Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(509, loggedInUserVem));

            List<Permission> permissions = _permissionRepository.GetPermissionsByAppId(appId, partnerId);
            foreach (Permission permit in permitCategory.Permissions)
            {
                Permission permition = permit;
                if (permissions.Contains(permition))
                    permissions.Remove(permition);
            }
            
            var permissionIds = new List<long>();
            foreach (Permission permit in permissions)
            {
                Permission permition = permit;
                var permitVemTemp = new PermissionLiteVem();
                permitVemTemp.CodeName = permition.CodeName;
                permitVemTemp.Description = permition.Description;
                permitVemTemp.Id = permition.Id;
                permitVemTemp.IsActive = permition.IsActive;
                permitVemTemp.IsSystemPermission = permition.IsSystemPermision;
                permitVemTemp.Name = permition.Name;
                permissionsToReturn.Add(permitVemTemp);
                permissionIds.Add(permition.Id);
            }
            
        }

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
                Permission permition = permit;
                if (permissions.Contains(permition))
                    permissions.Remove(permition);
            }
                
            foreach (Permission permit in permissions)
            {
                Permission permition = permit;
                var permitVemTemp = new PermissionVem();
                permitVemTemp.CodeName = permition.CodeName;
                permitVemTemp.Description = permition.Description;
                permitVemTemp.Id = permition.Id;
                permitVemTemp.IsActive = permition.IsActive;
                permitVemTemp.IsSystemPermission = permition.IsSystemPermision;
                permitVemTemp.Name = permition.Name;
                permissionsToReturn.Add(permitVemTemp);
            }
            

        }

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

        public void GetPermissionCategoryByAppId(long appId, List<PermissionCategoryVem> permissionCategoryVems,
                                                 LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            UserVem systemUser = userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);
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
                    if (permissionCategory.DefaultCategory.HasValue)
                        newPermissionCategory.DefaultCategory = permissionCategory.DefaultCategory.Value;
                    permissionCategoryVems.Add(newPermissionCategory);
                }
            }
        }

        public void GetPermissionsAndCategoriesByAppId(long appId, List<PermissionCategoryVem> permissionCategoryVems,
                                                 LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            UserVem systemUser = userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);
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

        public void GetPermissionCategoryByRolId(long rolId, long appId,
                                                 List<PermissionCategoryVem> permissionCategoryVems,
                                                 LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            UserVem systemUser = userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);
            List<PermissionCategory> permissionCategories =
                _permissionCategoryRepository.GetPermissionCategoriesByRolIdAndAppId(rolId, appId);

            foreach (PermissionCategory permissionCategory in permissionCategories)
            {
                List<Permission> permissions =
                    _permissionCategoryRepository.GetPermissionListByPermissionCategoryAndRoleIdWithoutIsActiveValidation(permissionCategory.Id, rolId);
                if (permissions.Count > 0)
                {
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
                else
                {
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



        public void GetPermissionCategoryByRolId(long rolId,
                                                 List<PermissionCategoryVem> permissionCategoryVems,
                                                 LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            UserVem systemUser = userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);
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

        public void GetPermissionCategoryByRolIdWithDictionary(long rolId,
                                                 List<PermissionCategoryVem> permissionCategoryVems, Dictionary<string, List<PermissionVem>> dictionaryVem,
                                                 LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            UserVem systemUser = userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);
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
                    if (dictionaryVem.ContainsKey(newPermissionCategory.Name))
                        dictionaryVem[newPermissionCategory.Name] = dictionaryVem[newPermissionCategory.Name].Concat(newPermissionCategory.PermissionList).ToList();
                    else
                        dictionaryVem.Add(newPermissionCategory.Name, newPermissionCategory.PermissionList);
                }
            }
        }



        public void GetPermissionCategoryNotInRolId(long rolId, List<PermissionCategoryVem> permissionCategoryVems, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            UserVem systemUser = userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);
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


        public void GetPermissionCategoryNotInRolId(long rolId, long applicationId, List<PermissionCategoryLiteVem> permissionCategoryVems, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            UserVem systemUser = userBc.ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);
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



        public void AssignRolListToPermissionCategory(long permissionCategoryId, List<long> rolIdList, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            

            PermissionCategory permissionCategory = _permissionCategoryRepository.GetPermissionCategoriesById(permissionCategoryId);
            if (permissionCategory != null)
            {
                permissionCategory.Roles.Clear();
                _permissionCategoryRepository.UpdatePermissionCategory();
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
                    PermissionCategory permission = _permissionCategoryRepository.GetPermissionCategoriesById(permissionCatId);
                    rol.PermissionCategories.Add(permission);
                }
                _permissionCategoryRepository.UpdatePermissionCategory();
            }
            else
                throw new Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(509, loggedInUserVem)); 
        }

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


        public void GetPermissionsInPermissionCategory(long permissionCategoryId, List<PermissionVem> permissionlist, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            UserVem systemUser = userBc.ReturnUserBasicsIfValid(loggedInUserVem);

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

        public List<PermissionCategoryVem> GetPermissionCategoryByPermissionId(long permissionId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var permissVemTemp = new List<PermissionCategoryVem>();
            List<PermissionCategory> permissionCategory = _permissionCategoryRepository.GetPermissionCategoriesByPermissionId(permissionId);
            foreach (PermissionCategory permit in permissionCategory)
            {
                var newPermissionCategory = new PermissionCategoryVem();
                newPermissionCategory.Id = permit.Id;
                newPermissionCategory.Name = permit.Name;
                permissVemTemp.Add(newPermissionCategory);
            }
            return permissVemTemp;

        }

        public void CloneRelationshipByRolId(long rolId, long newrolId)
        {
            Role rol = _rolRepository.GetRoleById(newrolId);
            rol.PermissionCategories.Clear();
            _rolRepository.UpdateRole();
            List<PermissionCategory> permissionCategory = _permissionCategoryRepository.GetPermissionCategoriesByRolId(rolId);
            foreach (PermissionCategory pCategoryTemp in permissionCategory)
            {
                var roleids = pCategoryTemp.Roles.Select(r => r.Id).ToList();
                if (!roleids.Contains(newrolId))
                {
                    pCategoryTemp.Roles.Add(rol);
                }
            }
            _permissionCategoryRepository.UpdatePermissionCategory();
        }

        public List<PermissionCategoryLiteVem> GetPermissionCategoryListByAppId(long appId, long roleId, bool permissionCategoryIsActive, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var returnValue = new List<PermissionCategoryLiteVem>();
            List<PermissionCategory> permissionCategory = _permissionCategoryRepository.GetPermissionCategoriesByRolIdAndAppId(roleId, appId, permissionCategoryIsActive);
            foreach (PermissionCategory pCategoryTemp in permissionCategory)
            {
                var permitTemp = new PermissionCategoryLiteVem();
                permitTemp.Name = pCategoryTemp.Name;
                permitTemp.Id = pCategoryTemp.Id;
                permitTemp.IsActive = pCategoryTemp.IsActive;
                permitTemp.CodeName = pCategoryTemp.CodeName;
                if (pCategoryTemp.DefaultCategory.HasValue)
                    permitTemp.DefaultCategory = pCategoryTemp.DefaultCategory.Value;
                returnValue.Add(permitTemp);
            }
            return returnValue;
        }

        public Dictionary<long,string> GetPermissionCategoryNamesByAppId(long appId, long roleId, bool permissionCategoryIsActive, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            Dictionary<long,string> rerurnValue = _permissionCategoryRepository.GetPermissionCategoriesNamesByRolIdAndAppId(roleId, appId, permissionCategoryIsActive);
            if (rerurnValue == null)
                rerurnValue = new Dictionary<long, string>();
            return rerurnValue;
            
        }

        public long ClonePermissionCategory(long permissionCategoryId, PermissionCategoryVem permissioncategoryVem, long targetRoleId, long targetAppId, LoggedInUserVem loggedInUserVem)
        {
            User systemUser = _userRepository.GetUserById(loggedInUserVem.UserId);
            PermissionCategory permissionCategory = _permissionCategoryRepository.GetPermissionCategoriesById(permissionCategoryId);
            if (systemUser.IsSystemUser && systemUser.IsActive && permissionCategory != null)
            {
                var newPermission = new PermissionCategory();
                newPermission.CodeName = permissioncategoryVem.CodeName;
                newPermission.IsActive = true;
                newPermission.Name = permissioncategoryVem.Name;
                newPermission.ApplicationId = targetAppId;
                newPermission.CreationDate = DateTime.Now;
                newPermission.UpdateDate = DateTime.Now;
                newPermission.CreationUserId = systemUser.Id;
                newPermission.UpdaterUserId = systemUser.Id;
                newPermission.FrName = permissioncategoryVem.FrName;
                newPermission.PtName = permissioncategoryVem.PtName;
                newPermission.EnName = permissioncategoryVem.EnName;
                _permissionCategoryRepository.AddNewPermissionCategory(newPermission);

                Role rol = _rolRepository.GetRoleById(targetRoleId);
                if (rol != null)
                {
                    newPermission.Roles.Add(rol);
                }

                foreach(Permission permit in permissionCategory.Permissions)
                {
                    Permission permition = permit;
                    newPermission.Permissions.Add(permition);
                }
                foreach (Permission permit in permissionCategory.Permissions)
                {
                    Permission permition = permit;
                    Role rolToDelete = permition.Roles.Where(pr => pr.Id == targetRoleId).FirstOrDefault();
                    if (rolToDelete == null && rol != null)
                        permition.Roles.Add(rol);
                }
                _permissionCategoryRepository.UpdatePermissionCategory();
                return newPermission.Id;
            }
            throw new Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(501, loggedInUserVem));
        }

        #region private methods
        private void PrivateGetPermissionCategoryById(long permissionId, PermissionCategoryVem permissionVem, LoggedInUserVem loggedInUserVem)
        {
            User systemUser = _userRepository.GetUserById(loggedInUserVem.UserId);
            if (systemUser.IsSystemUser && systemUser.IsActive)
            {
                PermissionCategory permit = _permissionCategoryRepository.GetPermissionCategoriesById(permissionId);

                if (permit != null)
                {
                    User updaterUser = _userRepository.GetUserById(permit.UpdaterUserId);
                    User createUser = _userRepository.GetUserById(permit.CreationUserId);

                    permissionVem.CodeName = permit.CodeName;
                    permissionVem.Id = permit.Id;
                    permissionVem.IsActive = permit.IsActive;
                    permissionVem.Name = permit.Name;
                    permissionVem.EnName = permit.EnName;
                    permissionVem.FrName = permit.FrName;
                    permissionVem.PtName = permit.PtName;
                    permissionVem.CreationDate = permit.CreationDate;
                    if(permit.DefaultCategory.HasValue)
                        permissionVem.DefaultCategory = permit.DefaultCategory.Value;
                    permissionVem.UpdateDate = permit.UpdateDate;
                    permissionVem.CreatorName = createUser.FirstName + " " + createUser.LastName;
                    permissionVem.UpdaterName = updaterUser.FirstName + " " + updaterUser.LastName;
                    return;
                }
                throw new Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(506, permissionId.ToString(), loggedInUserVem));
            }
            throw new Melrinex.Security.Exception.SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(503, loggedInUserVem));

        } 
        #endregion
    }
}
