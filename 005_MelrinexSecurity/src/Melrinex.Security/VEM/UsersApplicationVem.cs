/*
 * Carries one partner's assignment to an application, with a user count and audit fields.
 */
using System;

namespace Melrinex.Security.VEM
{
    public class UsersApplicationVem
    {
        #region Public Variables
        public long Id { get; set; }
        public long PartnerId { get; set; }
        public long ApplicationId { get; set; }
        /// <summary>
        /// A plain count stored with the assignment; nothing here checks it against actual users.
        /// </summary>
        public long NumberOfUsers { get; set; }
        public string UpdaterName { get; set; }
        public string CreatorName { get; set; }
        public DateTime UpdateDate { get; set; }
        public DateTime CreationDate { get; set; }
        public bool IsActive { get; set; }
        #endregion
    }
}
