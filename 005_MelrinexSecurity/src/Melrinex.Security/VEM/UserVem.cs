/*
 * Carries a user's profile, current role and partner, audit data and account flags.
 * ResetPasswordReason mirrors the value UserTokenBc sets from EResetPasswordReason when it
 * deactivates a user.
 */
using Melrinex.Security.BC;
using System;

namespace Melrinex.Security.VEM
{
    public class UserVem
    {
        #region Public Variables
        public long Id { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string SecondLastName { get; set; }
        /// <summary>
        /// Carried with the rest of the profile, so any copy of this object includes the password
        /// value.
        /// </summary>
        public string Password { get; set; }
        public bool IsActive { get; set; }
        public long CurrentRoleId { get; set; }
        public long CurrentRoleLevel { get; set; }
        public string CurrentRoleName { get; set; }
        public long CurrentPartnerId { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Nullable, unlike the other dates, so a user with no recorded access has no value here.
        /// </summary>
        public DateTime? LastAccessDate { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime UpdateDate { get; set; }
        public string CreatorName { get; set; }
        public string UpdaterName { get; set; }
        public bool IsPublic { get; set; }
        public long BranchId { get; set; }
        public bool IsAdmin { get; set; }
        /// <summary>
        /// Holds the long form of the reason stored on the User entity; UserTokenBc writes
        /// MaxFailedLoginAttempts there.
        /// </summary>
        public long ResetPasswordReason { get; set; }
        public bool IsPasswordGenerationRequired { get; set; }
        public bool IsEmailConfirmationRequired { get; set; }
        public bool BlockedByBillingServices { get; set; }
        public string ConfirmationCode { get; set; }
        /// <summary>
        /// Typed as long, unlike the bool flags around it.
        /// </summary>
        public long SkipEmailConfirmation { get; set; }
        public Boolean AffiliationComplete { get; set; }
        #endregion
    }
}
