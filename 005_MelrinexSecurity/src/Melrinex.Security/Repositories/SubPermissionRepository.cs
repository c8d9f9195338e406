/*
 * Data access for sub-permissions over a SecurityEntities context supplied by the caller. Queries
 * filter by substring matches on name and code name, by exact code name, by id, or by linked
 * permission. Some queries return only active rows, others take the active flag as a parameter or
 * ignore it. Writes call SaveChanges on the shared context, so the caller's changes to entities
 * loaded through it are persisted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrinex.Security.EDM;
using Melrinex.Security.VEM;

namespace Melrinex.Security.Repositories
{
    public class SubPermissionRepository
    {
        private readonly SecurityEntities _securityContext;

        internal SubPermissionRepository(SecurityEntities context)
        {
            _securityContext = context;
            // The option is set on the caller's context, so it also applies to any other
            // repository sharing that context.
            _securityContext.ContextOptions.LazyLoadingEnabled = true;
        }

        internal void AddNewSubPermission(SubPermission subpermision)
        {
            _securityContext.SubPermissions.AddObject(subpermision);
            _securityContext.SaveChanges();
        }

        internal List<SubPermission> GetSubPermissionsByFilters(string name, string codeName, bool isActive)
        {

            // Contains gives substring matching, so a codeName of "Edit" also matches "EditUser".
            // All three conditions must hold.
            var subpermissions = _securityContext.SubPermissions.Where(ps => (ps.Name.Contains(name) && ps.CodeName.Contains(codeName) && ps.IsActive == isActive)).ToList();

            return subpermissions;
        }

        internal List<SubPermission> GetOrderedSubPermissionsByFilters(string name, string codeName, bool isActive)
        {
            var subpermissions = _securityContext.SubPermissions.Where(ps => (ps.Name.Contains(name) && ps.CodeName.Contains(codeName) && ps.IsActive == isActive)).OrderBy(ps => ps.Id).ToList();

            return subpermissions;
        }

        internal SubPermission GetSubPermissionsByCodeName( string codeName)
        {
            // Returns null when no active row matches. Without an ordering, duplicates yield an
            // unspecified one of them.
            var subPermission = _securityContext.SubPermissions.Where(ps => (ps.CodeName == codeName && ps.IsActive)).FirstOrDefault();

            return subPermission;
        }
        internal SubPermission GetSubPermissionsBySubpermissionId( long id)
        {
            var subPermission = _securityContext.SubPermissions.Where(ps => (ps.Id == id && ps.IsActive)).FirstOrDefault();

            return subPermission;
        }

        internal List<SubPermission> GetSubPermissionsByPermissionId(long permissionId,  bool isActive)
        {
            // Expands each sub-permission's Permissions collection into pairs, so a sub-permission
            // is kept when any of its linked permissions has the requested id.
            var anon = from ps in _securityContext.SubPermissions
                       from p in ps.Permissions
                       select new { ps, p };

            var filterAnon = anon.Where(h => (h.p.Id == permissionId && h.ps.IsActive == isActive)).Select(h => h.ps);

            var subPermissions = filterAnon.ToList();

            return subPermissions;
        }

        internal List<SubPermission> GetSubPermissionsInApplicayions()
        {
            // Returns every row, active or not, in unspecified order.
            var subPermissions = _securityContext.SubPermissions.ToList();
            
            return subPermissions;
        }

        internal List<SubPermission> GetOrderedSubPermissionsInApplications()
        {
            var subPermissions = _securityContext.SubPermissions.Where(ps=>ps.IsActive).OrderBy(ps => ps.Id).ToList();
            return subPermissions;
        }

        internal SubPermission GetSubPermissionOrDeactivatedSubpermissionById(long id)
        {
            // Has no IsActive filter, unlike GetSubPermissionsBySubpermissionId, so deactivated
            // rows are returned too.
            var subPermission = _securityContext.SubPermissions.Where(ps => ps.Id==id).FirstOrDefault();
            return subPermission;
        }

        /// <summary>
        /// Saves whatever changes are pending on the shared context, not just sub-permissions.
        /// </summary>
        internal void UpdateSubpermission()
        {
            _securityContext.SaveChanges();
        }
    }
}
