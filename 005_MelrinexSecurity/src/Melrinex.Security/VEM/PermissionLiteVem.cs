/*
 * Holds a permission's identity, naming, status and flags with its sub-permission list; the list
 * is not created here, so it stays null until assigned.
 */
using System.Collections.Generic;

namespace Melrinex.Security.VEM
{
    public class PermissionLiteVem
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public List<SubPermissionLiteVem> SubPermissionLiteVems { get; set; }
        public string Description { get; set; }
        public string CodeName { get; set; }
        public bool IsSystemPermission { get; set; }
    }
}
