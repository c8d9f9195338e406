using Melrinex.Security.BC;
using Melrinex.Security.Dictionary;
using Melrinex.Security.Exception;
using Melrinex.Security.VEM;

namespace Melrinex.AgentsPoolApplication.BC
{
    public static class ApplicationBcExtensions
    {
        /// <summary>
        /// Verifies that the application exists in the security module
        /// </summary>
        /// <param name="applicationBc">The security application business component</param>
        /// <param name="applicationId">The Id of the application</param>
        /// <param name="loggedInUserVem">The logged in user</param>
        public static void VerifyappInModule(this ApplicationBc applicationBc, long applicationId, LoggedInUserVem loggedInUserVem)
        {
            // A null or empty name means the application is missing; the friendly exception uses
            // message code 304 in the logged-in user's language.
            if (string.IsNullOrEmpty(applicationBc.GetApplicationNameById(applicationId)))
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(304, loggedInUserVem.ELanguageId));
        }
    }
}
