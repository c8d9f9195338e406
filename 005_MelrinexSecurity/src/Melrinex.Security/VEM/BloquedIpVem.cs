/*
 * View model for a blocked IP address; AttackHitBc sets only Ip when requesting a block.
 */
using System;

namespace Melrinex.Security.VEM
{
    public class BloquedIpVem
    {
        public long Id { get; set; }

        public string Ip { get; set; }

        public bool IsActive { get; set; }

        public bool IsBloqued { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime UpdateDate { get; set; }
    }
}
