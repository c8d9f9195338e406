/*
 * Holds the caller's context as ids plus a branch name. CreateNewUserToken passes it to
 * UserBc.ReturnUserBasicsIfValid to find the acting user.
 */
namespace Melrinex.Security.VEM
{
    public class LoggedInUserVem
    {
        #region Public Variables
        public long AppId { get; set; }
        public long PartnerId { get; set; }
        public long UserId { get; set; }
        public long RoleId { get; set; }
        public long BranchId { get; set; }
        public long ProspectId { get; set; }
        public string BranchName { get; set; }
        public long ProviderId { get; set; }
        public long ELanguageId { get; set; }
        #endregion
    }
}
