/*
 * Reads and writes role records through one Entity Framework object context passed in by the
 * caller, and answers role, permission and sub-permission lookups filtered by application,
 * partner, user and active flag. Every method shares that context, so entities returned here stay
 * tracked by it. Changes made to those entities are persisted only when a later call on the same
 * context runs SaveChanges, as UpdateRole does. Lookups that walk navigation properties such as
 * Permissions or Partner rely on the lazy loading the constructor switches on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrinex.Security.EDM;
using Melrinex.Security.VEM;
using Melrinex.Common.Exception;
using Melrinex.Common.Utilities;
using Melrinex.Logging;

namespace Melrinex.Security.Repositories
{
    public class RoleRepository
    {
        /// <summary>
        /// Owned by the caller; SaveChanges here commits every pending change in this context, not
        /// only role changes.
        /// </summary>
        private readonly SecurityEntities _securityContext;

        internal RoleRepository(SecurityEntities context)
        {
            _securityContext = context;
            // Lets navigation properties load on first access, which GetPermissionsByRoleId needs
            // when it enumerates role.Permissions after fetching the role.
            _securityContext.ContextOptions.LazyLoadingEnabled = true;
        }

        internal void AddNewUser(Role newRole)
        {
            _securityContext.Roles.AddObject(newRole);
            _securityContext.SaveChanges();
        }

        internal Role GetRoleById(long id)
        {
            return _securityContext.Roles.Where(r => r.Id == id).FirstOrDefault();
        }

        internal Role GetRoleByCodename(string codeName, long partnerId, long applicationId)
        {
            return (from r in _securityContext.Roles 
                   where r.CodeName == codeName &&
                   r.PartnerId == partnerId &&
                   r.ApplicationId == applicationId &&
                   r.IsActive
                   select r).FirstOrDefault();
        }

        /// <summary>
        /// A missing role and a role with no level both give 0.
        /// </summary>
        internal long GetRoleLevelByRoleId(long id)
        {
            long? level = _securityContext.Roles.Where(r => r.Id == id)
                .Select(r => r.RoleLevel).FirstOrDefault();
            return level.HasValue ? level.Value : 0 ;
        }
        internal bool IsUniqueRoleName(string name)
        {
            var existingRole = _securityContext.Roles.Where(n => n.Name == name).FirstOrDefault();
            if (existingRole != null) { return true; }
            return false;
        }

        /// <summary>
        /// Returns false when no role has the name or when the only match found is the role itself,
        /// so renaming a role to its current name passes.
        /// </summary>
        internal bool IsUniqueRoleNameOnUpdate(Role role)
        {
            var existingRole = _securityContext.Roles.Where(r => r.Name == role.Name).FirstOrDefault();
            if (existingRole == null || role.Id == existingRole.Id) { return false; }
            return true;
        }

        internal void AddNewRole(Role newRole)
        {
            _securityContext.Roles.AddObject(newRole);
            _securityContext.SaveChanges();
        }

        /// <summary>
        /// Commits whatever was changed on entities already tracked by the shared context, so the
        /// role must have been fetched through this repository and edited first.
        /// </summary>
        internal void UpdateRole()
        {
            _securityContext.SaveChanges();
        }

        internal List<Permission> GetPermissionsByRoleId(long roleId)
        {
            var role = _securityContext.Roles.Where(r => r.Id == roleId).FirstOrDefault();
            // Returns an empty list instead of null for an unknown id.
            return role == null ? new List<Permission>() : role.Permissions.ToList();
        }

        internal List<Role> GetRolesFromAppIdAndUserId(long appId, long userId)
        {
            // Pairs each role with each of its users and keeps the pairs for the given user and
            // application, giving the roles that user holds there.
            var roles = _securityContext.Roles
                .SelectMany(r => r.Users, (r, u) => new { r = r, u = u })
                .Where(h => h.r.ApplicationId == appId && h.u.Id == userId)
                .Select(h => h.r)
                .ToList();

            return roles;
        }

        internal List<Role> GetRolesFromAppByFilters(long appId, bool state, string name, string codeName)
        {
            var roles = _securityContext.Roles.Where(r => r.ApplicationId == appId && 
                                                       r.IsActive == state &&
                                                       r.Name.Contains(name) &&
                                                       r.CodeName.Contains(codeName)).ToList();
            return roles;
        }

        internal List<Role> GetRolesFromStatusAppAndPartner(long appId, bool state, long partnerId)
        {

            var roles = _securityContext.Roles.Where(r => r.ApplicationId == appId &&
                                                       r.IsActive == state &&
                                                       r.PartnerId == partnerId).ToList();
            return roles;
        }

        /// <summary>
        /// A partnerId of 0 matches roles of every partner; both branches also require the role and
        /// its partner to be active, and the else branch also drops system roles.
        /// </summary>
        internal List<Role> GetRolesByAppAndPartner(Boolean includeSystem, long appId, long partnerId)
        {
            List<Role> roles = new List<Role>();
            if (includeSystem)
                roles = _securityContext.Roles.Where(r => r.ApplicationId == appId && 
                                                          (r.PartnerId == partnerId || partnerId == 0) &&
                                                          r.IsActive &&
                                                          r.Partner.IsActive).ToList();
            else
                roles = _securityContext.Roles.Where(r => r.ApplicationId == appId && 
                                                          (r.PartnerId == partnerId || partnerId == 0) &&
                                                          !r.IsSystemRole &&
                                                          r.IsActive &&
                                                          r.Partner.IsActive).ToList();
            return roles;
        }

        internal List<Role> GetRolesByAppAndPartner(long appId, long partnerId)
        {
            var roles = _securityContext.Roles.Where(r => r.ApplicationId == appId && r.PartnerId == partnerId)
                    .ToList();
            return roles;
        }

        internal List<Role> GetRolesByAppAndPartner(long appId, long partnerId, Boolean isActive)
        {
            var roles = _securityContext.Roles.Where(r => r.ApplicationId == appId && r.PartnerId == partnerId && r.IsActive == isActive).ToList();
            return roles;
        }

        internal Dictionary<long, string> GetRoleNamesByAppAndPartner(long appId, long partnerId, Boolean isActive)
        {
            // Keyed by role Id, giving an id-to-name map for lists of choices.
            return _securityContext.Roles
                                    .Where(r => r.ApplicationId == appId && r.PartnerId == partnerId && r.IsActive == isActive)
                                    .ToDictionary(r => r.Id, r => r.Name);
        }


        internal List<Role> GetRolesByPemissionCategoryId(long categoryId)
        {
            // Starts from the category side, so only roles linked to that category are paired,
            // then keeps active ones.
            var roles = _securityContext.PermissionCategories
                .SelectMany(p => p.Roles, (p, r) => new { p = p, r = r })
                .Where(h => h.p.Id == categoryId && h.r.IsActive)
                .Select(h => h.r).ToList();

            return roles;
        }

        internal Role GetRoleByAppAndPartnerAndName(long appId, long partnerId, string name, string codeName)
        {
            return _securityContext.Roles.Where(r => r.ApplicationId == appId && r.PartnerId == partnerId &&
                                                     r.Name == name && r.CodeName == codeName).FirstOrDefault();
        }

        internal List<Role> GetRolesByPemissionId(long permissionId)
        {
            var roles = _securityContext.Roles
                .SelectMany(r => r.Permissions, (r, p) => new { r = r, p = p })
                .Where(h => h.p.Id == permissionId && h.r.IsActive  )
                .Select(h => h.r).ToList();

            return roles;
        }

        internal List<RoleVem> GetLiteRolesByAppAndPartner(long appId, long partnerId)
        {
            // Projects to the light view model inside the query, so only level, name and id are
            // read; a null level becomes 0.
            var roles = _securityContext.Roles
                    .Where(r => r.ApplicationId == appId && r.PartnerId == partnerId && r.IsActive)
                    .Select(r => new RoleVem
                    {
                        RoleLevel = r.RoleLevel ?? 0,
                        Name = r.Name,
                        Id = r.Id
                    }).ToList();

            return roles;
        } 

        internal IEnumerable<Role> GetRoleBySubpermissionId(long permissionId, long subPermissionId)
        {
            // Keeps roles that hold the given permission when that permission contains the given
            // sub-permission; Distinct drops repeats of a role.
            var roles = _securityContext.Roles
                .SelectMany(r => r.Permissions, (r, p) => new { r = r, p = p })
                .Where(h => h.p.Id == permissionId && h.p.SubPermissions.Any(sp => sp.Id == subPermissionId))
                .Select(h => h.r).Distinct().ToList();

            return roles;
        }

        /// <summary>
        /// Uses status 1, so only active sub-permissions are matched.
        /// </summary>
        internal SubPermission GetSubPermissionFromRoleUserApp(long roleId, long subPermissionId, long userId, long appId)
        {
            return GetSubPermissionFromRoleUserApp(roleId, subPermissionId, userId, appId, 1);
        }

        internal SubPermission GetSubPermissionFromRoleUserApp(long roleId, long subPermissionId, long userId, long appId, long status)
        {
            // Any nonzero status means active; for example status 1 looks for an active
            // sub-permission and status 0 for an inactive one.
            bool isActive = status != 0;
            // Walks role to user, permission and sub-permission in one query; the role and
            // permission must be active whatever the status, and null is returned when the user
            // does not hold the role in that application.
            return (from r in _securityContext.Roles
                    from u in r.Users
                    from p in r.Permissions
                    from sp in p.SubPermissions
                    where r.Id == roleId && u.Id == userId && r.ApplicationId == appId && sp.Id == subPermissionId
                    && r.IsActive && p.IsActive && sp.IsActive == isActive
                    select sp).FirstOrDefault();
        }
    }
}
