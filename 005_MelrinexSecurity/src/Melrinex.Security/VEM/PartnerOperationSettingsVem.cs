/*
 * A plain property bag for a partner's operation settings in one application, with filter dates,
 * month count, audit users, dates and an active flag; it holds no logic of its own.
 */
using System;

namespace Melrinex.Security.VEM
{
    public class PartnerOperationSettingsVem
    {
        public long Id { get; set; }
        public long PartnerId { get; set; }
        public long ApplicationId { get; set; }
        public DateTime InitialOperationDate { get; set; }
        public DateTime LastDateToFilter { get; set; }
        public long FilterMonths { get; set; }
        public long CreationUserId { get; set; }
        public long UpdateUserId { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime UpdateDate { get; set; }
        public bool IsActive { get; set; }

    }
}
