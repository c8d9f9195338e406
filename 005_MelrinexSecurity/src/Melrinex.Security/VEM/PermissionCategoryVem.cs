/*
 * Carries a permission category, its application id, per-language name strings and the permissions
 * it contains, as plain settable properties with no logic.
 */
using System;
using System.Collections.Generic;

namespace Melrinex.Security.VEM
{
    public class PermissionCategoryVem
    {
        public PermissionCategoryVem()
        {
            
        }
        
        public long Id { get; set; }
        public string Name { get; set; }
        public string CodeName { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime UpdateDate { get; set; }
        public string CreatorName { get; set; }
        public string UpdaterName { get; set; }
        public bool IsActive { get; set; }
        public long ApplicationId { get; set; }
        public bool DefaultCategory { get; set; }
        /// <summary>
        /// Starts null because the constructor creates no list, so code that reads it must check
        /// for null first.
        /// </summary>
        public List<PermissionVem> PermissionList { get; set; }
        public string EnName { get; set; }
        public string FrName { get; set; }
        public string PtName { get; set; }
    }
}
