#region

using System;
using System.Collections.Generic;
using System.Linq;
using Melrinex.Security.EDM;

#endregion

namespace Melrinex.Security.Repositories
{
    /// <summary>
    /// Query helper over a SecurityEntities context supplied by the caller. Every list query calls
    /// ToList, so it runs once at the call and the results stay tracked by that context. The
    /// context must stay alive while callers walk navigation properties.
    /// </summary>
    public class PermissionRepository
    {
        #region Properties

        private readonly SecurityEntities SecurityContext;

        #endregion

        #region Constructors

        internal PermissionRepository(SecurityEntities context)
        {
            SecurityContext = context;
            // This switches lazy loading on for the whole shared context, not just this
            // repository. Permission.Roles, SubPermissions and similar properties then load on
            // first access, which needs an open context.
            SecurityContext.ContextOptions.LazyLoadingEnabled = true;
        }

        #endregion

        #region Methods

        internal void AddNewPermission(Permission permission)
        {
            SecurityContext.Permissions.AddObject(permission);
            // SaveChanges commits every pending change tracked by the context, not only this new
            // permission.
            SecurityContext.SaveChanges();
        }

        internal Permission GetPermissionsById(long permissionId)
        {
            // Returns null when no permission has this Id.
            var permission = (from p in SecurityContext.Permissions where p.Id == permissionId select p).FirstOrDefault();
            return permission;
        }

        /// <summary>
        /// Returns a List of the active, non-system permissions of the specified active role.
        /// </summary>
        /// <returns>A List of the permissions of the role.</returns>
        internal List<Permission> GetPermissionsByRoleId(long roleId)
        {
            // The second from clause walks the many-to-many link to roles. The role's IsActive
            // flag must hold as well as the permission's, so a permission on an inactive role is
            // not returned.
            var permissions = (from p in SecurityContext.Permissions
                               from r in p.Roles
                               where r.Id == roleId && p.IsSystemPermision == false && p.IsActive && r.IsActive
                               select p).ToList();

            return permissions;
        }

        internal List<Permission> GetPermissionsByPermissionCategories(long permissionCategoryId, bool isActive)
        {
            // The isActive filter applies only to the permission; the category's own state is not
            // checked.
            var permissions = (from p in SecurityContext.Permissions
                               from pc in p.PermissionCategories
                               where pc.Id == permissionCategoryId && p.IsActive == isActive
                               select p).ToList();

            return permissions;
        }

        internal Dictionary<long, string> GetPermissionNamesByPermissionCategories(long permissionCategoryId, bool isActive)
        {
            // ToDictionary throws ArgumentException if the same permission Id comes out of the
            // join twice. The result maps permission Id to Name.
            var permissionNames = (from p in SecurityContext.Permissions
                                   from pc in p.PermissionCategories
                                   where pc.Id == permissionCategoryId && p.IsActive == isActive
                                   select p
                                       ).ToDictionary(p => p.Id, p => p.Name);

            return permissionNames;
        }

        /// <summary>
        /// Returns a List of the active permissions, system permissions included, of the specified active role.
        /// </summary>
        /// <returns>A List of the permissions of the role.</returns>
        internal List<Permission> GetPermissionsByRoleIdWithSystemRoles(long roleId)
        {
            var permissions = (from p in SecurityContext.Permissions
                               from r in p.Roles
                               where r.Id == roleId && p.IsActive && r.IsActive
                               select p).ToList();

            return permissions;
        }

        /// <summary>
        /// Returns a List of the non-system permissions of the specified role filtered by state and name.
        /// </summary>
        /// <returns>A List of the permissions of the role filtered by state and name.</returns>
        internal List<Permission> GetPermissionsByRoleIdByFilters(long roleId, bool status, string name)
        {
            // Unlike GetPermissionsByRoleId, the role's IsActive flag is not checked here.
            // Contains runs in the database, so case sensitivity follows its collation.
            var permissions = (from p in SecurityContext.Permissions
                               from r in p.Roles
                               where r.Id == roleId
                               && p.IsSystemPermision == false
                               && p.IsActive == status
                               && p.Name.Contains(name)
                               select p).ToList();

            return permissions;
        }

        /// <summary>
        /// Returns a List of the permissions, system permissions included, of the specified role filtered by state and name.
        /// </summary>
        /// <returns>A List of the permissions of the role filtered by state and name.</returns>
        internal List<Permission> GetPermissionsByRoleIdWithSystemRolesByFilters(long roleId, bool status, string name)
        {
            var permissions = (from p in SecurityContext.Permissions
                               from r in p.Roles
                               where r.Id == roleId
                               && p.IsActive == status
                               && p.Name.Contains(name)
                               select p).ToList();

            return permissions;
        }

        /// <summary>
        /// Returns a List of the active permissions of the application in the specified partner role.
        /// </summary>
        /// <param name="appId">Application ID.</param>
        /// <param name="roleId">Role ID.</param>
        /// <param name="partnerId">Partner ID.</param>
        /// <returns>A List of the permissions in the role.</returns>
        internal List<Permission> GetPermissionsInRoleByRoleId(long appId, long roleId, long partnerId)
        {
            // Matching on PartnerId as well as role Id means a role Id from another partner yields
            // an empty list. No Distinct is applied, unlike the ordered overloads below.
            var permissions = (from p in SecurityContext.Permissions
                                from r in p.Roles
                                where
                                    p.ApplicationId == appId &&
                                    p.IsActive &&
                                    r.Id == roleId &&
                                    r.PartnerId == partnerId
                                select p).ToList();
            return permissions;
        }

        /// <summary>
        /// Retrieves all the permissions in a role by roleId sorted and grouped by permissionId
        /// </summary>
        internal List<Permission> GetOrderedPermissionsInRoleByRoleId(long appId, long roleId, long partnerId, bool isActive)
        {
            // Distinct runs before the sort. An ordering placed before Distinct is not kept in the
            // result, so the sort must come last. Results come highest Id first.
            var permissions = (from p in SecurityContext.Permissions
                                from r in p.Roles
                                where
                                    p.ApplicationId == appId &&
                                    p.IsActive == isActive &&
                                    r.Id == roleId &&
                                    r.PartnerId == partnerId
                                select p).Distinct().OrderByDescending(p => p.Id).ToList();
            return permissions;

        }

        internal List<Permission> GetOrderedPermissionsInRoleByRoleId(long appId, long roleId, long partnerId)
        {
            // Same as the overload above with isActive fixed to true.
            var permissions = (from p in SecurityContext.Permissions
                                from r in p.Roles
                                where
                                    p.ApplicationId == appId &&
                                    p.IsActive &&
                                    r.Id == roleId &&
                                    r.PartnerId == partnerId
                                select p).Distinct().OrderByDescending(p => p.Id).ToList();
            return permissions;

        }

        /// <summary>
        /// Returns a List of the active permissions of the application.
        /// </summary>
        /// <param name="appId">Application ID.</param>
        /// <returns>A List of the active permissions of the application.</returns>
        internal List<Permission> GetPermissionsNotInRoleByRoleId(long appId, long roleId, long partnerId)
        {
            var permissions = (from p in SecurityContext.Permissions
                                where
                                    p.ApplicationId == appId &&
                                    p.IsActive
                                select p).ToList();
            return permissions;
        }

        internal List<Permission> GetPermissionsByAppId(long appId, long partnerId)
        {
            var permissions = (from p in SecurityContext.Permissions
                                where p.ApplicationId == appId
                                && p.IsActive
                                select p).ToList();
            return permissions;
        }

        internal List<Permission> GetOrderedPermissionsNotInRoleByRoleId(long appId, long roleId, long partnerId)
        {
            // Sorted ascending by Id, unlike the in-role queries, which sort descending.
            var permissions = (from p in SecurityContext.Permissions
                                where
                                    p.ApplicationId == appId &&
                                    p.IsActive
                                orderby p.Id
                                select p).ToList();
            return permissions;
        }

        /// <summary>
        /// Returns a List of the active permissions of the application.
        /// </summary>
        /// <param name="appId">Application ID.</param>
        /// <returns>A List of the active permissions of the application.</returns>
        internal List<Permission> GetPermissionsForAppByAppId(long appId)
        {
            var permissions = (from p in SecurityContext.Permissions
                                where p.ApplicationId == appId && p.IsActive
                                select p).ToList();
            return permissions;
        }

        /// <summary>
        /// Returns a List of the non-system sub-permissions of the specified permission filtered by state and name.
        /// </summary>
        /// <returns>A List of the sub-permissions of the permission.</returns>
        internal List<SubPermission> GetSubpermissionsByFiltersFromPermission(long permisionId, bool state, string name)
        {
            // SubPermission links to Permission many-to-many, so the join keeps the
            // sub-permissions attached to this one permission.
            var subpermissions = (from sp in SecurityContext.SubPermissions
                                  from p in sp.Permissions
                                  where p.Id == permisionId
                                  && sp.IsActive == state
                                  && sp.Name.Contains(name)
                                  && sp.IsSystemPermission == false
                                  select sp).ToList();

            return subpermissions;
        }
        /// <summary>
        /// Returns a List of the sub-permissions, system sub-permissions included, of the specified permission filtered by state and name.
        /// </summary>
        /// <returns>A List of the sub-permissions of the permission.</returns>
        internal List<SubPermission> GetSubpermissionsWithSystemSubPermissionByFiltersFromPermission(long permisionId, bool state, string name)
        {
            var subpermissions = (from sp in SecurityContext.SubPermissions
                                  from p in sp.Permissions
                                  where p.Id == permisionId
                                  && sp.IsActive == state
                                  && sp.Name.Contains(name)
                                  select sp).ToList();

            return subpermissions;
        }

        internal void UpdatePermission()
        {
            // Persists whatever changes the caller already made to entities tracked by this
            // context. Nothing is saved unless they were loaded through it.
            SecurityContext.SaveChanges();
        }

        internal List<SubPermission> GetSubpermissionsToPermission(long permisionId)
        {
            var subpermissions = (from sp in SecurityContext.SubPermissions
                                  from p in sp.Permissions
                                  where p.Id == permisionId
                                  select sp).ToList();

            return subpermissions;

        }

        internal List<SubPermission> GetOrderedSubpermissionsToPermission(long permisionId)
        {
            // Only active sub-permissions are returned here, in ascending Id order.
            // GetSubpermissionsToPermission above returns all states unsorted.
            var subpermissions = (from sp in SecurityContext.SubPermissions
                                  from p in sp.Permissions
                                  where p.Id == permisionId
                                  && sp.IsActive
                                  orderby sp.Id
                                  select sp).ToList();

            return subpermissions;

        }

        internal List<Permission> GetOrderedPermissionsInRoleByRoleId(String name, long appId, long roleId, bool state, long partnerId)
        {
            // Sorts highest Id first but applies no Distinct, unlike the two other overloads of
            // this name.
            var permissions = (from p in SecurityContext.Permissions
                                from r in p.Roles
                                where
                                    p.ApplicationId == appId &&
                                    r.Id == roleId &&
                                    r.PartnerId == partnerId &&
                                    p.IsActive == state &&
                                    p.Name.Contains(name)
                                orderby p.Id descending
                                select p).ToList();
            return permissions;

        }

        internal List<Permission> GetPermissionsByPermissionCategoriesAndRoleId(long roleId, long permissionCategoryId, bool isActive)
        {
            // Both joins must match, so a permission appears only if it is in the category and
            // attached to the role. It appears once for each matching category–role pair.
            var permissions = (from p in SecurityContext.Permissions
                               from pc in p.PermissionCategories
                               from r in p.Roles
                               where pc.Id == permissionCategoryId && r.Id == roleId && p.IsActive == isActive
                               select p).ToList();

            return permissions;
        }

        internal List<Permission> GetPermissionsInRoleByWithSubpermissionId(long subPermissionId, long roleId)
        {
            // Returns the permissions of the role that contain the given sub-permission. Neither
            // permission nor role state is filtered.
            var permissions = (from p in SecurityContext.Permissions
                               from r in p.Roles
                               from sp in p.SubPermissions
                               where r.Id == roleId && sp.Id == subPermissionId
                               select p).ToList();

            return permissions;
        }

        #endregion
    }
}
