/*
 * Plain data holder for a token record tied to a partner and application, with an active flag and
 * creation and update dates and names.
 */
using System;

namespace Melrinex.Security.VEM
{
    public class WsTokenVem
    {
        public long Id { get; set; }
        public long PartnerId { get; set; }
        public long AplicationId { get; set; }
        public string Token { get; set; }
        public bool IsActive { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime UpdateDate { get; set; }
        public string CreatorName { get; set; }
        public string UpdaterName { get; set; }
    }
}
