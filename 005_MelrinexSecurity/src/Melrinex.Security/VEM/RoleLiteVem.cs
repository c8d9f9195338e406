/*
 * Carries a role's identity, status and descriptive fields together with lists of its permission
 * categories and sub-permissions, as a plain data object with no behavior.
 */
using System.Collections.Generic;

namespace Melrinex.Security.VEM
{
    public class RoleLiteVem
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public bool IsActive { get; set; }

        public List<PermissionCategoryLiteVem> PermissionCathegoryLiteVems { get; set; }

        public string Description { get; set; }

        public string CodeName { get; set; }

        public bool IsSystemRole { get; set; }

        public List<SubPermissionLiteVem> SubpermissionLiteVems { get; set; }
    }
}
