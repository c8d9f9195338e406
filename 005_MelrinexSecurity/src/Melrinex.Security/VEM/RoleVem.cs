/*
 * Carries role data, including permissions, level, branch and partner ids and per-language names,
 * as plain settable properties with no behavior of its own.
 */
using System;
using System.Collections.Generic;

namespace Melrinex.Security.VEM
{
    public class RoleVem
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// No constructor creates this list, so it is null on a new instance until a caller assigns
        /// one.
        /// </summary>
        public List<PermissionVem> Permissions { get; set; }
        public string CodeName { get; set; }
        public bool IsSystemRole { get; set; }
        public long RoleLevel { get; set; }
        public long BranchId { get; set; }
        public long PartnerId { get; set; }
        public string UpdaterName { get; set; }
        public string CreatorName { get; set; }
        public DateTime UpdateDate { get; set; }
        public DateTime CreationDate { get; set; }
        public bool IsActive { get; set; }
        public string EnName { get; set; }
        public string FrName { get; set; }
        public string PtName { get; set; }

    }
}
