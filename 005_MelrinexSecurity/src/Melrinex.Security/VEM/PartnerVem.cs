/*
 * Plain data holder for a partner, carrying the creator and updater as display names rather than
 * user ids.
 */
using System;

namespace Melrinex.Security.VEM
{
    public class PartnerVem
    {
        public long Id { get; set; }

        public string Name { get; set; }
        public bool IsActive { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime UpdateDate { get; set; }

        public string CreatorName { get; set; }

        public string UpdaterName { get; set; }
        
    }
}
