/*
 * Issues and looks up access tokens for users and handles logins, counting failed password
 * attempts and deactivating a user once a configured limit is reached. The constructor builds one
 * SecurityEntities context and hands it to both repositories. Changes to users loaded through
 * _userRepository are then written by a later UpdateUser call that takes no arguments. A
 * successful login and a token lookup both end in GetOrCreateTokenByUser, which reuses the user's
 * token current at this moment or stores a new one due a month later.
 */
using Melrinex.Security.EDM;
using Melrinex.Security.Repositories;
using System;
using System.Collections.Generic;
using System.Configuration;
using Melrinex.Security.Type;
using Melrinex.Security.Exception;
using Melrinex.Security.Utilities;
using Melrinex.Security.VEM;
using Melrinex.Common.State;

namespace Melrinex.Security.BC
{
    public class UserTokenBc
    {
        #region Global Variables
        /// <summary>
        /// Shared by both repositories so that user and token changes go through the same context;
        /// UpdateUser is called only after fields of an already loaded User are changed.
        /// </summary>
        private readonly SecurityEntities _securityContext;
        private UserTokenRepository _userTokenRepository;
        private UserRepository _userRepository;
        #endregion

        #region Constructor

        public UserTokenBc()
        {
            _securityContext = new SecurityEntities();
            _userTokenRepository = new UserTokenRepository(_securityContext);
            _userRepository = new UserRepository(_securityContext);
        }
        #endregion
        /// <summary>
        /// The caller is checked through UserBc.ReturnUserBasicsIfValid and its Id is recorded as
        /// creator and updater, while the token itself belongs to userId and is due one month from
        /// now.
        /// </summary>
        public long CreateNewUserToken(long userId, long appId, string token, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            var userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var userToken = new UserToken
                {
                    CreationDate = DateTime.Now,
                    CreationUserId = userVem.Id,
                    IsActive = true,
                    UserId = userId,
                    Token = token,
                    DueDate = DateTime.Now.AddMonths(1),
                    UpdateDate = DateTime.Now,
                    UpdaterUserId = userVem.Id
                };
            _userTokenRepository.AddNewtoken(userToken);
            // Read after AddNewtoken, so it holds whatever Id the insert leaves on the entity.
            return userToken.Id;
        }

        /// <summary>
        /// Validates the user's credentials and returns the user's data with a token.
        /// Failed attempts are counted and may deactivate the user.
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        public Dictionary<string, string> GetUserByUserLogin(string userName, string password)
        {
            // The lookup uses only the user name; the password is compared on the next line.
            var logInUser = _userRepository.GetUserByCredentials(userName);
            if (logInUser == null || logInUser.Password != password)
            {
                var appSettings = ConfigurationManager.AppSettings;
                // Read only on a failed attempt; an empty or missing value leaves counting on but
                // never deactivates the user.
                var maxAttemtsAllowed = appSettings["MaxAttemptsToDeactiveUser"];                
                if(logInUser == null)
                {                     
                    // When the credentials lookup finds nobody, this second lookup by name still
                    // lets the failed attempt be counted against a matching user.
                    logInUser = _userRepository.GetAnyUsersByUserName(userName);
                }
                // System users and users who are already inactive are not counted and fall through
                // to return null.
                if (logInUser != null && !logInUser.IsSystemUser && logInUser.IsActive == true)
                {
                    if(logInUser.FailedPasswordAttempts != null)
                    {
                        logInUser.FailedPasswordAttempts = logInUser.FailedPasswordAttempts + 1;
                    }
                    else
                    {
                        logInUser.FailedPasswordAttempts = 1;
                    }
                    if (!string.IsNullOrEmpty(maxAttemtsAllowed))
                    {
                        // Example: with the setting "3" and a stored count of 2, the count becomes
                        // 3, 3 >= 3 holds, and the user is deactivated with reason
                        // MaxFailedLoginAttempts. A non-numeric setting makes Convert.ToInt64
                        // throw.
                        if(logInUser.FailedPasswordAttempts >= Convert.ToInt64(maxAttemtsAllowed))
                        {
                            logInUser.IsActive = false;
                            logInUser.ResetPasswordReason = (long)EResetPasswordReason.MaxFailedLoginAttempts;
                        }
                    }                  
                    logInUser.UdateDate = DateTime.Now;
                    logInUser.UdaterUserId = 1;
                    // Saved before any exception below, so the new count and the deactivation are
                    // stored even though the call fails.
                    _userRepository.UpdateUser();
                    if(logInUser.IsActive != true)
                    {
                        if (logInUser.ResetPasswordReason != null)
                        {
                            // The message is chosen from the stored reason, in Spanish.
                            throw new SecurityFriendlyException(ConvertEnumToReadableString.GetSpanishResetPasswordReasonExceptions(logInUser.ResetPasswordReason ?? default(long), (long)ELANG.Spanish));
                        }
                        else
                        {
                            throw new SecurityFriendlyException(ConvertEnumToReadableString.GetSpanishResetPasswordReasonExceptions(default(long), (long)ELANG.Spanish));
                        }
                    }
                }
                // Every failed login returns null, whether or not the attempt was counted.
                return null;
            }
            // The reset is written by the UpdateUser call inside GetOrCreateTokenByUser, which is
            // skipped when Partners is null.
            logInUser.FailedPasswordAttempts = 0;
            return GetOrCreateTokenByUser(logInUser);
        }

        /// <summary>
        /// Returns the data of the user that owns the given token.
        /// </summary>
        /// <param name="userToken"></param>
        public Dictionary<string, string> GetUserByToken(string userToken)
        {
            // The returned Token is the one GetUserTokenByDate finds current, which need not be
            // the string passed in.
            var user = _userRepository.GetUserByToken(userToken);
            if (user != null)
                return GetOrCreateTokenByUser(user);
            return null;
        }

        /// <summary>
        /// Returns the user's basic data with a current token, creating a new token if none is valid.
        /// </summary>
        /// <param name="logInUser"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetOrCreateTokenByUser(User logInUser)
        {
            // A user whose Partners is null gets no data and no token, and nothing is saved.
            if (logInUser.Partners == null)
            {
                return null;
            }
            var returnVar = new Dictionary<string, string>
                {
                    {"Id", logInUser.Id.ToString()},
                    {"FirstName", logInUser.FirstName},
                    {"LastName", logInUser.LastName},
                    {"UserName", logInUser.UserName}
                };
            // Returns the token string valid at this moment, or null when the user has none.
            var userTokenStr = _userTokenRepository.GetUserTokenByDate(logInUser.Id, DateTime.Now);
            string nToken;
            if (userTokenStr == null)
            {
                // The user is recorded as its own creator and updater. AddMonths(1) clamps to the
                // last day of a shorter month.
                var userToken = new UserToken
                {
                    Token = Guid.NewGuid().ToString(),
                    IsActive = true,
                    UpdateDate = DateTime.Now,
                    CreationDate = DateTime.Now,
                    UserId = logInUser.Id,
                    CreationUserId = logInUser.Id,
                    UpdaterUserId = logInUser.Id,
                    DueDate = DateTime.Now.AddMonths(1)
                };

                _userTokenRepository.AddNewtoken(userToken);
                nToken = userToken.Token;
            }
            else
            {
                nToken = userTokenStr;
            }
            returnVar.Add("Token", nToken);
            // Saves changes pending on the context, such as the failed-attempt reset from a
            // successful login.
            _userRepository.UpdateUser();
            return returnVar;
        }
    }
}
