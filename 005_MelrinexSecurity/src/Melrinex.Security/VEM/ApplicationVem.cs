/*
 * Carries application data as plain settable properties with no validation or behavior of its own;
 * a new instance holds defaults such as 0, null and false.
 */
using System;

namespace Melrinex.Security.VEM
{
    public class ApplicationVem
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime UpdateDate { get; set; }
        public string CreatorName { get; set; }
        public string UpdaterName { get; set; }
        public bool IsActive { get; set; }
        public long MainPartnerId { get; set; }
        public long MaxHits{ get; set; }
        public long EmailHits { get; set; }
    }
}
