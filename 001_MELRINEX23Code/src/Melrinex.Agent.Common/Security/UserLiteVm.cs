/*
 * Carries five integer ids: application, partner, user, role and branch. AppConfiguration fills
 * them from appSettings, and each property simply wraps its backing field without validation.
 */
namespace Melrinex.Agent.Common.Security
{
    /// <summary>
    /// Every id defaults to 0, the same value a missing setting converts to, so an unset id cannot
    /// be told apart from a missing one.
    /// </summary>
    public class UserLiteVm
    {
        private int _appId;
        public int AppId
        {
            get { return _appId; }
            set { _appId = value; }
        }

        private int _partnerId;
        public int PartnerId
        {
            get { return _partnerId; }
            set { _partnerId = value; }
        }

        private int _userId;
        public int UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        private int _roleId;
        public int RoleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private int _branchId;
        public int BranchId
        {
            get { return _branchId; }
            set { _branchId = value; }
        }
    }
}
