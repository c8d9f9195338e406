/*
 * Reads and writes permission categories, and the permissions under them, through an Entity
 * Framework object context supplied by the caller, filtering by application, role, permission and
 * active flag. Every method uses the one shared SecurityContext. Only AddNewPermissionCategory and
 * UpdatePermissionCategory call SaveChanges, so edits a caller makes to entities returned here are
 * stored only when one of them runs. Role and permission lookups join each entity with the members
 * of its navigation collection and filter those pairs, so a result appears once per matching link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrinex.Security.EDM;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Data.Objects;

namespace Melrinex.Security.Repositories
{
    public class PermissionCategoryRepository
    {
        /// <summary>
        /// Shared with whoever created it, so entities returned here stay tracked by that context
        /// and are saved by any later SaveChanges on it.
        /// </summary>
        private readonly SecurityEntities SecurityContext;

        internal PermissionCategoryRepository(SecurityEntities context)
        {
            SecurityContext = context;
            // Lets callers read navigation collections such as Roles on returned categories after
            // the query. The setting applies to the whole shared context, not only to this
            // repository.
            SecurityContext.ContextOptions.LazyLoadingEnabled = true;
        }

        internal void AddNewPermissionCategory(PermissionCategory permissionCategory) {
            SecurityContext.PermissionCategories.AddObject(permissionCategory);
            // SaveChanges also commits any other pending changes on the shared context, not only
            // the new category.
            SecurityContext.SaveChanges();
        }

        internal PermissionCategory GetPermissionCategoriesById(long permissionCategoryId) {
            // Returns null when no category has the id.
            return SecurityContext.PermissionCategories.Where(p => p.Id == permissionCategoryId).FirstOrDefault();
        }

        internal List<PermissionCategory> GetPermissionCategoriesByFilters(string name, bool state, long appId)
        {
            // Name is a substring match, while IsActive must equal state exactly, so inactive
            // categories come back only when state is false.
            return SecurityContext.PermissionCategories.Where(p => p.Name.Contains(name) && p.IsActive == state && p.ApplicationId == appId).ToList();             
        }

        internal List<PermissionCategory> GetPermissionCategoriesByPermissionId(long permissionId) {
            // Keeps only active categories linked to the given permission. An unknown permission
            // id yields an empty list.
            return (from p in SecurityContext.Permissions from pc in p.PermissionCategories select new { p, pc }).
                Where(h => h.p.Id == permissionId && h.pc.IsActive).Select(h => h.pc).ToList();
        }

        internal List<PermissionCategory> GetPermissionCategoriesByAppId(long appId) {
            return SecurityContext.PermissionCategories.Where(p => p.ApplicationId == appId && p.IsActive).ToList();
        }

        internal List<PermissionCategory> GetPermissionCategoriesByRolId(long rolId) {

            return (from r in SecurityContext.Roles from p in
                        r.PermissionCategories select new {r,p}).
                Where(h => h.r.Id == rolId && h.p.IsActive).
                Select(h=>h.p).ToList();
        }

        /// <summary>
        /// Builds the application's active categories not linked to the role. It unions categories
        /// linked to some other role with categories linked to none, then drops any whose id is
        /// linked to the role. For example, with category 5 linked to roles 1 and 2 and rolId 1,
        /// the first query picks 5 up through role 2, but 5 is in roleCategoryIds, so it is left
        /// out. Distinct keeps a category linked to several other roles from repeating. The two
        /// parts cannot overlap, because one needs at least one role and the other none.
        /// </summary>
        internal List<PermissionCategory> GetPermissionCategoriesNotInRolId(long rolId, long applicationId) {
            // Active categories of the application assigned to other roles
            var ret = (from p in SecurityContext.PermissionCategories from r in p.Roles select new { p, r }).
                Where(h => h.r.Id != rolId && h.p.IsActive && h.p.ApplicationId == applicationId).
                Select(h => h.p).Distinct().ToList();

            // Active categories of the application assigned to no role
            ret.AddRange(SecurityContext.PermissionCategories.Where(p => p.Roles.Count == 0 && p.IsActive && p.ApplicationId == applicationId).Distinct().ToList());
    
            // Ids of the application's categories assigned to the role
            var roleCategoryIds = (from r in SecurityContext.Roles from p in
                        r.PermissionCategories select new { r, p }).
                Where(h => h.r.Id == rolId && h.p.ApplicationId == applicationId).
                            Select(h => h.p.Id).ToList();

            var categoriesNotInRole = new List<PermissionCategory>();
            // Subtract from the total list the categories assigned to the role
            foreach (var p in ret) {
                if (!roleCategoryIds.Contains(p.Id))
                    categoriesNotInRole.Add(p);
            }
            
            return categoriesNotInRole;
        }

        internal List<PermissionCategory> GetPermissionCategoriesByRolIdAndAppId(long rolId, long appId) {

            return (from r in SecurityContext.Roles from p in
                        r.PermissionCategories select new {r,p}).
                Where(h => h.r.Id == rolId && h.p.IsActive && h.p.ApplicationId == appId).
                Select(h=>h.p).ToList();
        }

        /// <summary>
        /// Unlike the overload above, the caller chooses whether active or inactive categories are
        /// returned.
        /// </summary>
        internal List<PermissionCategory> GetPermissionCategoriesByRolIdAndAppId(long rolId, long appId, bool isActive) {

            return (from r in SecurityContext.Roles from p in
                        r.PermissionCategories select new {r,p}).
                Where(h => h.r.Id == rolId && h.p.ApplicationId == appId && h.p.IsActive == isActive).
                Select(h=>h.p).ToList();
        }

        /// <summary>
        /// Same filter as the overload above, but returns only a map from category Id to Name.
        /// </summary>
        internal Dictionary<long, string> GetPermissionCategoriesNamesByRolIdAndAppId(long rolId, long appId, bool isActive)
        {
            return (from r in SecurityContext.Roles
                    from p in r.PermissionCategories
                    select new { r, p }).
                Where(h => h.r.Id == rolId && h.p.ApplicationId == appId && h.p.IsActive == isActive).
                Select(h => h.p).ToDictionary(p => p.Id, p => p.Name);
        }

        internal void UpdatePermissionCategory() {
            // Persists whatever changes the caller made to tracked entities, including categories
            // fetched by the methods above.
            SecurityContext.SaveChanges();
        }

        internal List<Permission> GetPermissionListByPermissionCategory(long permissionCategoryId)
        {
            // Returns permissions of the category whatever their IsActive value.
            return (from p in SecurityContext.Permissions from pC in p.PermissionCategories select new { p, pC }).
                Where(h => h.pC.Id == permissionCategoryId).
                Select(h => h.p).
                ToList();
        }

        internal List<Permission> GetPermissionListByPermissionCategoryAndRole(long permissionCategoryId, long roleId)
        {
            // Delegates unchanged, so both names give the same result.
            return GetPermissionListByPermissionCategoryAndRoleId(permissionCategoryId, roleId);
        }

        internal List<Permission> GetPermissionListByPermissionCategoryAndRoleId(long permissionCategoryId, long roleId)
        {
            // A permission must be in the category, be linked to the role and be active.
            return (from p in SecurityContext.Permissions from pC in p.PermissionCategories from r in p.Roles select new { p, pC, r }).
                Where(h => h.pC.Id == permissionCategoryId && h.r.Id == roleId && h.p.IsActive).
                Select(h => h.p).
                ToList();
        }

        /// <summary>
        /// Same join as the method above but keeps inactive permissions too.
        /// </summary>
        internal List<Permission> GetPermissionListByPermissionCategoryAndRoleIdWithoutIsActiveValidation(long permissionCategoryId, long roleId)
        {
            return (from p in SecurityContext.Permissions from pC in p.PermissionCategories from r in p.Roles select new { p, pC, r }).
                Where(h => h.pC.Id == permissionCategoryId && h.r.Id == roleId).
                Select(h => h.p).
                ToList();
        }

        internal List<Permission> GetPermissionListNotInPermissionCategoryAndRoleId(long permissionCategoryId, long roleId)
        {
            // Active permissions of the category that have no link at all to the given role.
            return (from p in SecurityContext.Permissions from pC in p.PermissionCategories select new { p, pC }).
                Where(h => h.pC.Id == permissionCategoryId && h.p.IsActive && !h.p.Roles.Any(r => r.Id == roleId)).
                Select(h => h.p).
                ToList();
        }
    }
}
