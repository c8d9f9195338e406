/*
 * Carries one permission for display: its names in several languages, audit names and dates, flags
 * and its sub-permissions.
 */
using System;
using System.Collections.Generic;

namespace Melrinex.Security.VEM
{
    public class PermissionVem
    {
        #region Public Variables
        public long Id { get; set; }
        public long AppId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Holds the permission's children; it stays null unless something fills it.
        /// </summary>
        public List<SubPermissionVem> SubPermissions { get; set; }
        public string CodeName { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime UpdateDate { get; set; }
        public string CreatorName { get; set; }
        public string UpdaterName { get; set; }
        public bool IsActive { get; set; }
        public bool IsSystemPermission { get; set; }
        /// <summary>
        /// Alternate names kept beside Name, which is a separate field.
        /// </summary>
        public string EnName { get; set; }
        public string FrName { get; set; }
        public string PtName { get; set; }
        #endregion
    }
}
