/*
 * Holds a lightweight view of a permission category: its id, name, code name, active and default
 * flags, and its lightweight permissions.
 */
using System;
using System.Collections.Generic;

namespace Melrinex.Security.VEM
{
    public class PermissionCategoryLiteVem
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public Boolean IsActive { get; set; }
        public List<PermissionLiteVem> PermissionLiteVems { get; set; }
        public string CodeName { get; set; }
        public bool DefaultCategory { get; set;}
    }
}
