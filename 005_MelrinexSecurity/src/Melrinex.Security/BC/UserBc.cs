/*
 * Implements the business rules for user accounts on top of the security data model. These cover
 * sign-in with a failed-attempt lockout, session validation, email-confirmation and
 * forced-password-change flags, activation and deactivation, user creation, profile, role, branch
 * and partner edits, and lookups that map User entities onto UserVem and related view objects. The
 * constructor opens one SecurityEntities context and hands it to four repositories, so entities
 * loaded through any of them are edited in place and then followed by a parameterless
 * UserRepository.UpdateUser call. Many session-bound methods first call ReturnUserBasicsIfValid,
 * which rejects unknown users and users who must regenerate their password, and deactivates the
 * account when the session's role no longer matches the stored one. Writes aimed at another
 * account also pass through IsUpdateAllowed, which lets only system users modify system users, and
 * many writes finish with an audit entry from LogCreatorBc.
 */
using System;
using System.Collections.Generic;
using Melrinex.Security.EDM;
using Melrinex.Security.VEM;
using Melrinex.Security.Repositories;
using Melrinex.Cryptography.PasswordGen;
using System.Collections.Specialized;
using System.Configuration;
using Melrinex.Security.Exception;
using System.Linq;
using Melrinex.Security.Utilities;
using Melrinex.Security.Type;

namespace Melrinex.Security.BC
{
    /// <summary>
    /// Each UserBc owns its own context, so the several methods below that call new UserBc() only
    /// to validate the session run that validation against a second, separate context.
    /// </summary>
    public class UserBc
    {
        /// <summary>
        /// All four repositories are built on SecurityContext in the constructor. Methods here load
        /// an entity through one repository, change its properties or collections, and then call
        /// UserRepository.UpdateUser without passing the entity, so they depend on all repositories
        /// sharing this one context.
        /// </summary>
        private UserRepository UserRepository;
        private PartnerRepository PartnerRepository;
        /// <summary>
        /// Assigned only in the constructor; it lives as long as this UserBc instance.
        /// </summary>
        private SecurityEntities SecurityContext;
        private RoleRepository RoleRepository;
        private BranchRepository BranchRepository;

        /// <summary>
        /// The context is created first because every repository constructor below receives it.
        /// </summary>
        public UserBc()
        {
            SecurityContext = new SecurityEntities();
            UserRepository = new UserRepository(SecurityContext);
            PartnerRepository = new PartnerRepository(SecurityContext);
            RoleRepository = new RoleRepository(SecurityContext);
            BranchRepository = new BranchRepository(SecurityContext);
        }

        /// <summary>
        /// Basic sign-in with no failed-attempt counting. It returns null for an unknown name, a
        /// wrong password (exact, case-sensitive string comparison) or a null Partners collection.
        /// A non-system user linked to more than one partner is deactivated and rejected. Example:
        /// a non-system user linked to partners 3 and 8 who gives the right password has IsActive
        /// saved as false and gets NonSystemUserAccessException, while a system user with the same
        /// two partners receives a UserVem.
        /// </summary>
        public UserVem AutenticateUser(string userName, string password)
        {
            // The lookup uses only the name; the password is compared in memory on the next line.
            User user = UserRepository.GetUserByCredentials(userName);

            if (user == null || user.Password != password)
            {
                return null;
            }

            if (user.Partners == null)
            {
                return null;
            }

            // The deactivation is saved before the throw, so it persists even though the caller
            // only sees the exception.
            if (user.Partners.Count > 1 && !user.IsSystemUser)
            {
                user.IsActive = false;
                UserRepository.UpdateUser();
                throw new NonSystemUserAccessException("This user is not authorized to have multiple Partners please contact the Administrator for further information");
            }

            // Only identity fields and IsPublic are returned; role, partner and confirmation flags
            // are not part of this result.
            return new UserVem
            {
                Id = user.Id,
                FirstName = user.FirstName,
                LastName = user.LastName,
                UserName = user.UserName,
                IsPublic = user.IsPublic
            };
        }

        /// <summary>
        /// Sign-in that counts consecutive failures and deactivates an account once the configured
        /// maximum is reached. A successful sign-in resets the counter. Wrong credentials return
        /// null, or throw SecurityFriendlyException on the attempt that deactivates the account.
        /// </summary>
        public UserVem AutenticateUserAdvanceSecurity(string userName, string password)
        {
            User user = UserRepository.GetUserByCredentials(userName);

            if (user == null || user.Password != password)
            {
                // The setting is read on every failure. If it is missing or empty, attempts are
                // still counted but never deactivate anyone. A non-numeric value makes
                // Convert.ToInt64 throw FormatException.
                NameValueCollection appSettings = ConfigurationManager.AppSettings;
                string maxAttemptsToDeactiveUserString = appSettings["MaxAttemptsToDeactiveUser"];

                // When the credential lookup finds nothing, the name is tried again through
                // GetAnyUsersByUserName, and the user it returns is the one whose attempts are
                // counted below.
                if (user == null)
                    user = UserRepository.GetAnyUsersByUserName(userName);

                // Only active, non-system accounts are counted. System users and accounts that are
                // already inactive fall straight through to return null, with nothing written.
                if (user != null && !user.IsSystemUser && user.IsActive)
                {
                    // A null counter starts at 1 because adding 1 to a null nullable long would
                    // leave it null.
                    user.FailedPasswordAttempts = (user.FailedPasswordAttempts != null) ? user.FailedPasswordAttempts + 1 : 1;

                    if (!string.IsNullOrEmpty(maxAttemptsToDeactiveUserString)) 
                    {
                        // Example: the setting is "3" and the counter was 2. It becomes 3, and 3
                        // >= 3, so the account is deactivated with reason MaxFailedLoginAttempts.
                        // With a stored counter of 1 it would become 2 and the account would stay
                        // active.
                        long maxAttemptsToDeactiveUser = Convert.ToInt64(maxAttemptsToDeactiveUserString);
                        if (user.FailedPasswordAttempts >= maxAttemptsToDeactiveUser)
                        {
                            user.IsActive = false;
                            user.ResetPasswordReason = (long)EResetPasswordReason.MaxFailedLoginAttempts;
                        }
                    }

                    // Every counted failure stamps the current local time and a fixed updater id
                    // of 1.
                    user.UdateDate = System.DateTime.Now;
                    user.UdaterUserId = 1;

                    // Saved before the possible throw below, so the raised counter and any
                    // deactivation persist.
                    UserRepository.UpdateUser();

                    // Because the account was active at the top of this branch, this throws
                    // exactly on the attempt that reached the limit. The Spanish message is chosen
                    // from the stored reset reason, and a null reason maps to 0.
                    if (!user.IsActive) 
                    { 
                        if(user.ResetPasswordReason != null)
                            throw new SecurityFriendlyException(ConvertEnumToReadableString.GetSpanishResetPasswordReasonExceptions((long)user.ResetPasswordReason,(long)Language.Español));
                        else
                            throw new SecurityFriendlyException(ConvertEnumToReadableString.GetSpanishResetPasswordReasonExceptions(0, (long)Language.Español));
                    }
                }

                // A counted failure that did not deactivate the account looks the same to the
                // caller as an unknown name: null.
                return null;
            }

            if (user.Partners == null)
            {
                return null;
            }

            // Same multi-partner rule as AutenticateUser, but this one also stamps the audit
            // fields and raises PasswordException instead.
            if (user.Partners.Count > 1 && !user.IsSystemUser)
            {
                user.IsActive = false;
                user.UdateDate = System.DateTime.Now;
                user.UdaterUserId = 1;
                UserRepository.UpdateUser();
                throw new PasswordException("This user is not authorized to have multiple Partners please contact the Administrator for further information");
            }


            // The view is built before the counter reset; it does not carry the counter, so the
            // order of these two steps does not change the result.
            UserVem userVem = new UserVem
            {
                Id = user.Id,
                FirstName = user.FirstName,
                LastName = user.LastName,
                UserName = user.UserName,
                IsPublic = user.IsPublic
            };

            // Resetting on success means only consecutive failures reach the limit. Example: two
            // failures, one success and two more failures leave the counter at 2, not 4.
            user.FailedPasswordAttempts = 0;
            UserRepository.UpdateUser();

            return userVem;
        }

        /// <summary>
        /// Same lockout flow as AutenticateUserAdvanceSecurity. On success it also returns the
        /// password-generation and email-confirmation flags and the confirmation code, and it sets
        /// the per-session email-skip flag that EmailValidationSkipped reads.
        /// </summary>
        public UserVem AutenticateAndValidateUserAdvanceSecurity(string userName, string password)
        {
            User user = UserRepository.GetUserByCredentials(userName);

            if (user == null || user.Password != password)
            {
                NameValueCollection appSettings = ConfigurationManager.AppSettings;
                string maxAttemptsToDeactiveUserString = appSettings["MaxAttemptsToDeactiveUser"];

                if (user == null)
                    user = UserRepository.GetAnyUsersByUserName(userName);

                // Unlike AutenticateUserAdvanceSecurity, IsActive is not required here. An already
                // inactive non-system account still has its counter raised, and because it stays
                // inactive, every such failed attempt ends in the SecurityFriendlyException below
                // with its stored reset reason.
                if (user != null && !user.IsSystemUser)
                {
                    user.FailedPasswordAttempts = (user.FailedPasswordAttempts != null) ? user.FailedPasswordAttempts + 1 : 1;

                    if (!string.IsNullOrEmpty(maxAttemptsToDeactiveUserString))
                    {
                        long maxAttemptsToDeactiveUser = Convert.ToInt64(maxAttemptsToDeactiveUserString);
                        if (user.FailedPasswordAttempts >= maxAttemptsToDeactiveUser)
                        {
                            user.IsActive = false;
                            user.ResetPasswordReason = (long)EResetPasswordReason.MaxFailedLoginAttempts;
                        }
                    }

                    user.UdateDate = System.DateTime.Now;
                    user.UdaterUserId = 1;

                    UserRepository.UpdateUser();

                    if (!user.IsActive)
                    {
                        if (user.ResetPasswordReason != null)
                            throw new SecurityFriendlyException(ConvertEnumToReadableString.GetSpanishResetPasswordReasonExceptions((long)user.ResetPasswordReason, (long)Language.Español));
                        else
                            throw new SecurityFriendlyException(ConvertEnumToReadableString.GetSpanishResetPasswordReasonExceptions(0, (long)Language.Español));
                    }
                }

                return null;
            }

            if (user.Partners == null)
            {
                return null;
            }

            if (user.Partners.Count > 1 && !user.IsSystemUser)
            {
                user.IsActive = false;
                user.UdateDate = System.DateTime.Now;
                user.UdaterUserId = 1;
                UserRepository.UpdateUser();
                throw new PasswordException("This user is not authorized to have multiple Partners please contact the Administrator for further information");
            }

            UserVem userVem = new UserVem
            {
                Id = user.Id,
                FirstName = user.FirstName,
                LastName = user.LastName,
                UserName = user.UserName,
                IsPublic = user.IsPublic,
            };

            // Counter reset on success, saved together with the session flag by the single
            // UpdateUser call further down.
            user.FailedPasswordAttempts = 0;
            // The nullable flags are copied only when set; otherwise the view keeps its default of
            // false.
            if (user.IsPasswordGenerationRequired != null)
                userVem.IsPasswordGenerationRequired = (bool)user.IsPasswordGenerationRequired;
            // SkipedOnCurrentSession becomes false only when confirmation is required. It becomes
            // true when confirmation is not required or the flag is unset, so
            // EmailValidationSkipped then lets the session through.
            if (user.IsEmailConfirmationRequired != null)
            {
                userVem.IsEmailConfirmationRequired = (bool)user.IsEmailConfirmationRequired;
                user.SkipedOnCurrentSession = !userVem.IsEmailConfirmationRequired;
            }
            else
                user.SkipedOnCurrentSession = true;
            // The stored confirmation code is handed back to the caller together with the flags.
            userVem.ConfirmationCode = user.ConfirmationCode;
            // This one save persists both the counter reset and the session flag set above.
            UserRepository.UpdateUser();

            return userVem;
        }

        /// <summary>
        /// After session validation, turns email confirmation on with a fresh 5-character random
        /// code, or off with the code cleared. Marking again replaces the code, so an earlier code
        /// no longer matches in ConfirmEmail. An unknown user id raises code 810.
        /// </summary>
        public void MarkEmailConfirmationRequired(long userId,bool marked, LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);

            User user = UserRepository.GetUserById(userId);
            if (user != null)
            {
                if (marked)
                {
                    user.IsEmailConfirmationRequired = true;
                    user.ConfirmationCode = PasswordGenerator.CreateRandomPassword(5);
                }
                else
                {
                    user.IsEmailConfirmationRequired = false;
                    user.ConfirmationCode = null;
                }
                UserRepository.UpdateUser();
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(810, loggedInUserVem));
        }

        /// <summary>
        /// Sets or clears only IsPasswordGenerationRequired. While it is true,
        /// ReturnUserBasicsIfValid rejects that user's sessions with PasswordException until a
        /// password change clears the flag.
        /// </summary>
        public void MarkPasswordConfirmationRequired(long userId, bool marked, LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);

            User user = UserRepository.GetUserById(userId);
            if (user != null)
            {
                if (marked)
                {
                    user.IsPasswordGenerationRequired = true;
                }
                else
                {
                    user.IsPasswordGenerationRequired = false;
                }
                UserRepository.UpdateUser();
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(810, loggedInUserVem));
        }

        /// <summary>
        /// The body matches MarkEmailConfirmationRequired: it sets or clears the email-confirmation
        /// flag and code, and leaves IsPasswordGenerationRequired untouched.
        /// </summary>
        public void MarkEmployeePasswordConfirmationRequired(long userId, bool marked, LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);

            User user = UserRepository.GetUserById(userId);
            if (user != null)
            {
                if (marked)
                {
                    user.IsEmailConfirmationRequired = true;
                    user.ConfirmationCode = PasswordGenerator.CreateRandomPassword(5);
                }
                else
                {
                    user.IsEmailConfirmationRequired = false;
                    user.ConfirmationCode = null;
                }
                UserRepository.UpdateUser();
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(810, loggedInUserVem));
        }

        /// <summary>
        /// Sets both flags in one save. The number of deferrals, skips, is stored only when email
        /// confirmation is turned on and is cleared to null otherwise. Example: email true with
        /// skips 2 allows two calls to SkipEmailValidationRequired; a third raises 817.
        /// </summary>
        public void MarkPasswordAndMailConfirmationRequired(long userId, bool password, bool email, long skips, LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);

            User user = UserRepository.GetUserById(userId);
            if (user != null)
            {
                if (password)
                {
                    user.IsPasswordGenerationRequired = true;
                }
                else
                {
                    user.IsPasswordGenerationRequired = false;
                }

                if (email)
                {
                    user.IsEmailConfirmationRequired = true;
                    user.ConfirmationCode = PasswordGenerator.CreateRandomPassword(5);
                    user.SkipEmailConfirmation = skips;
                }
                else
                { 
                    user.IsEmailConfirmationRequired = false;
                    user.ConfirmationCode = null;
                    user.SkipEmailConfirmation = null;
                }
                UserRepository.UpdateUser();
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(810, loggedInUserVem));
        }

        /// <summary>
        /// Compares the supplied code with the stored one using exact, case-sensitive equality. On
        /// a match it clears the flag, the code and the remaining skips in one save. A mismatch
        /// raises 801, and an unknown user raises 810.
        /// </summary>
        public void ConfirmEmail(long userId, string confirmationCode, LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);

            User user = UserRepository.GetUserById(userId);
            if (user != null)
            {
                if (user.ConfirmationCode == confirmationCode)
                {
                    user.IsEmailConfirmationRequired = false;
                    user.ConfirmationCode = null;
                    user.SkipEmailConfirmation = null;
                    UserRepository.UpdateUser();
                }
                else
                {
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(801, loggedInUserVem));
                }
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(810, loggedInUserVem));
        }

        /// <summary>
        /// Spends one email-confirmation deferral and marks the current session as skipped.
        /// Example: 2 stored skips become 1. A stored 0 or null raises 817, and because the throw
        /// comes before UpdateUser nothing is written.
        /// </summary>
        public void SkipEmailValidationRequired(long userId, LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);

            User user = UserRepository.GetUserById(userId);
            if (user != null)
            {
                if (user.SkipEmailConfirmation != null && user.SkipEmailConfirmation > 0)
                {
                    user.SkipEmailConfirmation = user.SkipEmailConfirmation - 1;
                    user.SkipedOnCurrentSession = true;
                }
                else
                {
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(817, loggedInUserVem));
                }
                UserRepository.UpdateUser();
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(810, loggedInUserVem));
        }

        /// <summary>
        /// Never returns false. It returns true when confirmation is not required (flag false or
        /// null). When confirmation is required, it returns true only if this session was marked
        /// skipped, and otherwise raises EmailException 101, whether the session flag is false or
        /// unset.
        /// </summary>
        public bool EmailValidationSkipped(long userId, LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);

            User user = UserRepository.GetUserById(userId);

            if (user != null)
            {
                if (user.IsEmailConfirmationRequired != null && (bool)user.IsEmailConfirmationRequired)
                {
                    if (user.SkipedOnCurrentSession != null)
                    {
                        if ((bool)user.SkipedOnCurrentSession)
                            return true;
                        else
                            throw new EmailException(Dictionary.EmailDictionary.GetExceptionByCode(101, loggedInUserVem));
                    }
                    else
                        throw new EmailException(Dictionary.EmailDictionary.GetExceptionByCode(101, loggedInUserVem));
                }
                else
                    return true;
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(810, loggedInUserVem));
        }

        /// <summary>
        /// Replaces the email and records the session user as updater, then writes an audit entry.
        /// There is no uniqueness or format check, and a missing user raises 801 here rather than
        /// 810.
        /// </summary>
        public void UpdateUserEmail(long userId, string email , LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);

            User updateUser = UserRepository.GetUserById(userId);
            if (updateUser != null)
            {
                updateUser.Email = email;
                updateUser.UdaterUserId = loggedInUserVem.UserId;
                updateUser.UdateDate = System.DateTime.Now;
                UserRepository.UpdateUser();

                // The audit entry is written only after the save, using the already updated
                // entity.
                LogCreatorBc logCreator = new LogCreatorBc();

                logCreator.CreateNewUserLog(updateUser, loggedInUserVem.UserId, "User email updated",loggedInUserVem);
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(801, loggedInUserVem));
        }

        /// <summary>
        /// Filters users by application, partner and the optional name fields, then copies each
        /// nullable flag and the skip count only when it has a value.
        /// </summary>
        public List<UserVem> GetAllUsersByApplicationAndPartnerId(long partnerId,long applicationId,string firstName, string lastName, string userName, LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);

            // The repository takes applicationId before partnerId, the reverse of this method's
            // parameter order.
            List<User> users = UserRepository.GetUsersByApplicationAndPartner(applicationId,partnerId, firstName, lastName, userName);
            List<UserVem> result = new List<UserVem>();
            foreach (var user in users)
            {
                var newuser = new UserVem();
                if (user.IsEmailConfirmationRequired != null)
                    newuser.IsEmailConfirmationRequired = (bool)user.IsEmailConfirmationRequired;

                if (user.IsPasswordGenerationRequired != null)
                    newuser.IsPasswordGenerationRequired = (bool)user.IsPasswordGenerationRequired;

                if (user.SkipEmailConfirmation != null)
                    newuser.SkipEmailConfirmation = (long)user.SkipEmailConfirmation;

                newuser.UserName = user.UserName;
                newuser.Email = user.Email;
                newuser.FirstName = user.FirstName;
                newuser.LastName = user.LastName;
                newuser.Id = user.Id;
                newuser.LastAccessDate = user.LastAccessDate;
                UserRepository.UpdateUser();
                result.Add(newuser);
            }
            return result;
        }
        

        /// <summary>
        /// Lists users of the session's partner and application. A system-user caller sees system
        /// users too; anyone else gets the list without them. The repository receives the fixed
        /// filter arguments true, empty and empty.
        /// </summary>
        public List<UserVem> GetUsersFromPartnerinApp(LoggedInUserVem loggedInUserVem)
        {
            // Validation runs on a separate UserBc with its own context; the caller is then
            // reloaded through this instance's repository to read IsSystemUser.
            UserBc userBc = new UserBc();
            UserVem loggerUserVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            User logger = UserRepository.GetUserById(loggerUserVem.Id);
            List<User> usersList;
            List<UserVem> usersvem = new List<UserVem>();
            if (logger.IsSystemUser)
            {
                usersList = PartnerRepository.GetUsersByFiltersWithSystemUsers(true, string.Empty, string.Empty, loggedInUserVem.PartnerId, loggedInUserVem.AppId);
            }
            else
            {
                usersList = PartnerRepository.GetUsersByFiltersWithoutSystemUsers(true, string.Empty, string.Empty, loggedInUserVem.PartnerId, loggedInUserVem.AppId);
            }

            foreach (User user in usersList)
            {
                UserVem userVem = new UserVem();
                userVem.Id = user.Id;
                userVem.UserName = user.UserName;
                userVem.FirstName = user.FirstName;
                userVem.LastName = user.LastName;
                userVem.Email = user.Email;
                userVem.IsActive = user.IsActive;
                userVem.LastAccessDate = user.LastAccessDate;
                userVem.IsPublic = user.IsPublic;
                usersvem.Add(userVem);
            }
            return usersvem;
        }

        /// <summary>
        /// Maps every user holding the given role into a summary view; beyond session validation
        /// there is no permission check on the role.
        /// </summary>
        public List<UserVem> GetUserListByRoleId(long roleId, LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);

            List<UserVem> usersvem = new List<UserVem>();
            List<User> list = UserRepository.GetUserListByRoleId(roleId);

            foreach (User user in list)
            {
                UserVem userVem = new UserVem();
                userVem.Id = user.Id;
                userVem.UserName = user.UserName;
                userVem.FirstName = user.FirstName;
                userVem.LastName = user.LastName;
                userVem.Email = user.Email;
                userVem.IsActive = user.IsActive;
                userVem.LastAccessDate = user.LastAccessDate;
                userVem.IsPublic = user.IsPublic;
                usersvem.Add(userVem);
            }
            return usersvem;
        }

        /// <summary>
        /// Same mapping for an explicit partner and application, using the agent-specific
        /// repository queries, and it also copies BlockedByBillingServices when it is set.
        /// </summary>
        public List<UserVem> GetUsersFromPartnerinApp(long partnerId, long appId, LoggedInUserVem loggedInUserVem)
        {
            UserBc userBc = new UserBc();
            UserVem loggerUserVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            User logger = UserRepository.GetUserById(loggerUserVem.Id);
            List<User> usersList;
            List<UserVem> usersvem = new List<UserVem>();
            if (logger.IsSystemUser)
            {
                usersList = PartnerRepository.GetUsersByFiltersWithSystemUsersForAgent(partnerId, appId);
            }
            else
            {
                usersList = PartnerRepository.GetUsersByFiltersWithoutSystemUsersForAgent(partnerId, appId);
            }

            foreach (User user in usersList)
            {
                UserVem userVem = new UserVem();
                userVem.Id = user.Id;
                userVem.UserName = user.UserName;
                userVem.FirstName = user.FirstName;
                userVem.LastName = user.LastName;
                userVem.Email = user.Email;
                userVem.IsActive = user.IsActive;
                userVem.LastAccessDate = user.LastAccessDate;
                userVem.IsPublic = user.IsPublic;
                if (user.BlockedByBillingServices != null)
                    userVem.BlockedByBillingServices = (bool)user.BlockedByBillingServices;
                usersvem.Add(userVem);
            }
            return usersvem;
        }

        /// <summary>
        /// Returns the repository's pre-mapped list as is. System users are excluded whatever kind
        /// of user the caller is.
        /// </summary>
        public List<UserVem> GetLiteUsersFromPartnerinApp(long partnerId, long appId, LoggedInUserVem loggedInUserVem)
        {
            UserBc userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            return PartnerRepository.GetUsersByFiltersWithoutSystemUsers(partnerId, appId);
        }

        /// <summary>
        /// Variant without session validation: the given userId decides whether system users are
        /// included.
        /// </summary>
        public List<UserVem> GetUsersFromPartnerinApp(long partnerId, long appId, long userId)
        {
            User logger = UserRepository.GetUserById(userId);
            List<User> usersList;
            List<UserVem> usersvem = new List<UserVem>();
            if (logger.IsSystemUser)
            {
                usersList = PartnerRepository.GetUsersByFiltersWithSystemUsers(true,string.Empty,string.Empty, partnerId, appId);
            }
            else
            {
                usersList = PartnerRepository.GetUsersByFiltersWithoutSystemUsers(true, string.Empty, string.Empty, partnerId, appId);
            }

            foreach (User user in usersList)
            {
                UserVem userVem = new UserVem();
                userVem.Id = user.Id;
                userVem.UserName = user.UserName;
                userVem.FirstName = user.FirstName;
                userVem.LastName = user.LastName;
                userVem.Email = user.Email;
                userVem.IsActive = user.IsActive;
                userVem.LastAccessDate = user.LastAccessDate;
                userVem.IsPublic = user.IsPublic;
                usersvem.Add(userVem);
            }
            return usersvem;
        }

        /// <summary>
        /// Does something only for a system-user caller; for anyone else usersList stays null and
        /// the method returns without changes. Each non-system user of the partner and application
        /// is deactivated, stamped with the session user as updater, unlinked from the partner and
        /// saved one by one.
        /// </summary>
        public void DeactivateUserIsNotSystemFromPartnerInApp(long partnerId, long appId, LoggedInUserVem loggedInUserVem)
        {
            UserBc userBc = new UserBc();
            UserVem loggerUserVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            User logger = UserRepository.GetUserById(loggerUserVem.Id);
            List<User> usersList = null;
            if (logger.IsSystemUser)
            {
                usersList = PartnerRepository.GetUsersIsNotSystemByPartnerAndApp(partnerId,appId);
            }

            if (usersList != null)
            {
                // The partner is loaded once, and Remove below relies on it being the same tracked
                // instance held in each user's Partners collection.
                Partner partner = PartnerRepository.GetPartnerById(partnerId);

                foreach (User user in usersList)
                {
                    // The repository result is filtered again here, so system users are never
                    // touched even if the query returns them.
                    if (!user.IsSystemUser)
                    {
                        user.IsActive = false;
                        user.UdateDate = System.DateTime.Now;
                        user.UdaterUserId = loggedInUserVem.UserId;

                        user.Partners.Remove(partner);

                        UserRepository.UpdateUser();
                    }
                }
            }
        }
        

        /// <summary>
        /// Like GetUsersFromPartnerinApp(LoggedInUserVem), but system users are never included,
        /// whoever calls.
        /// </summary>
        public List<UserVem> GetNoSystemUsersInApp(LoggedInUserVem loggedInUserVem)
        {
            UserBc userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            List<User> users;
            List<UserVem> usersvem = new List<UserVem>();
            users = PartnerRepository.GetUsersByFiltersWithoutSystemUsers(true, string.Empty, string.Empty, loggedInUserVem.PartnerId, loggedInUserVem.AppId);

            foreach (User user in users)
            {
                UserVem userVem = new UserVem();
                userVem.Id = user.Id;
                userVem.UserName = user.UserName;
                userVem.FirstName = user.FirstName;
                userVem.LastName = user.LastName;
                userVem.Email = user.Email;
                userVem.IsActive = user.IsActive;
                userVem.LastAccessDate = user.LastAccessDate;
                userVem.IsPublic = user.IsPublic;
                usersvem.Add(userVem);
            }
            return usersvem;
        }

        /// <summary>
        /// Replaces the target's password with a new random 8-character one after session
        /// validation and IsUpdateAllowed. It does not set the must-change flag or a reset reason,
        /// and it writes an audit entry.
        /// </summary>
        public void ResetPassword(long userId, LoggedInUserVem loggedInUserVem)
        {
            UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);
            User userToBeReset = UserRepository.GetUserById(userId);
            User loggerUser = UserRepository.GetUserById(loggerUserVem.Id);

            if (IsUpdateAllowed(loggerUser, userToBeReset, loggedInUserVem.ELanguageId))
            {
                userToBeReset.Password = PasswordGenerator.CreateRandomPassword(8);
                userToBeReset.UdateDate = DateTime.Now;
                userToBeReset.UdaterUserId = loggerUserVem.Id;
                UserRepository.UpdateUser();

                LogCreatorBc logCreator = new LogCreatorBc();

                logCreator.CreateNewUserLog(userToBeReset, loggedInUserVem.UserId, "Reset password",loggedInUserVem);
            }
        }

        /// <summary>
        /// Like ResetPassword, but it also forces a password change, stores the reason
        /// ResetPasswordRequest and zeroes the failure counter. IsActive is left as it is, so an
        /// account deactivated by failed attempts stays inactive.
        /// </summary>
        public void ResetPasswordAdvancedSecurity(long userId, LoggedInUserVem loggedInUserVem)
        {
            UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);
            User userToBeReset = UserRepository.GetUserById(userId);
            User loggerUser = UserRepository.GetUserById(loggerUserVem.Id);

            if (IsUpdateAllowed(loggerUser, userToBeReset, loggedInUserVem.ELanguageId))
            {
                userToBeReset.Password = PasswordGenerator.CreateRandomPassword(8);
                userToBeReset.UdateDate = DateTime.Now;
                userToBeReset.UdaterUserId = loggerUserVem.Id;
                userToBeReset.IsPasswordGenerationRequired = true;
                userToBeReset.ResetPasswordReason = (long)EResetPasswordReason.ResetPasswordRequest;
                userToBeReset.FailedPasswordAttempts = 0;

                UserRepository.UpdateUser();

                LogCreatorBc logCreator = new LogCreatorBc();

                logCreator.CreateNewUserLog(userToBeReset, loggedInUserVem.UserId, "Reset password with advanced security", loggedInUserVem);
            }
        }

        /// <summary>
        /// Forgot-password reset without a session. The user must hold at least one role whose
        /// ApplicationId equals appId, in any partner, or code 809 is raised in Spanish. The user
        /// is recorded as their own updater, and the audit entry uses the appId overload.
        /// </summary>
        public void ResetOnForgotPasswordAdvancedSecurity(long userId, long appId)
        {
            User user = UserRepository.GetUserById(userId);
            Role role = user.Roles.Where(r => r.ApplicationId == appId).FirstOrDefault();
            if (role == null)
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(809, (long)Language.Español));

            user.Password = PasswordGenerator.CreateRandomPassword(8);
            user.UdateDate = DateTime.Now;
            user.IsPasswordGenerationRequired = true;
            user.ResetPasswordReason = (long)EResetPasswordReason.ResetPasswordRequest;
            user.FailedPasswordAttempts = 0;
            user.UdaterUserId = userId;

            UserRepository.UpdateUser();
            LogCreatorBc logCreator = new LogCreatorBc();
            logCreator.CreateNewUserLog(user, userId, "Reset on forgot with advance security", appId);
        }

        /// <summary>
        /// Forgot-password reset that raises 821 while email confirmation is still pending, with
        /// messages in the caller's language. It sets neither the must-change flag nor a reset
        /// reason.
        /// </summary>
        public void ResetOnForgotPasswordValidateEmail(long userId, long appId, long eLang)
        {
            User user = UserRepository.GetUserById(userId);
            Role role = user.Roles.Where(r => r.ApplicationId == appId).FirstOrDefault();
            if (role == null)
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(809, eLang));

            if (user.IsEmailConfirmationRequired != null && (bool)user.IsEmailConfirmationRequired)
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(821, eLang));

            user.Password = PasswordGenerator.CreateRandomPassword(8);
            user.UdateDate = DateTime.Now;
            user.UdaterUserId = userId;
            UserRepository.UpdateUser();
            LogCreatorBc logCreator = new LogCreatorBc();
            logCreator.CreateNewUserLog(user, userId, "Reset on forgot", appId);
        }

        /// <summary>
        /// The plainest forgot-password reset: role check, new random 8-character password, audit
        /// entry, with no flags or counter changes.
        /// </summary>
        public void ResetOnForgotPassword(long userId, long appId)
        {
            User user = UserRepository.GetUserById(userId);
            Role role = user.Roles.Where(r => r.ApplicationId == appId).FirstOrDefault();
            if (role == null)
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(809, (long)Language.Español));


            user.Password = PasswordGenerator.CreateRandomPassword(8);
            user.UdateDate = DateTime.Now;
            user.UdaterUserId = userId;
            UserRepository.UpdateUser();
            LogCreatorBc logCreator = new LogCreatorBc();
            logCreator.CreateNewUserLog(user, userId, "Reset on forgot",appId);
        }

        /// <summary>
        /// Reactivates a user after validation and IsUpdateAllowed. The licensed-user limit is
        /// checked only when the target's role in the session's app and partner exists and is not a
        /// system role; with no such role there is no limit check. BlockedByBillingServices is
        /// cleared, which reverses the session-based ForcedDeactivateUser.
        /// </summary>
        public void ActivateUser(long userId, LoggedInUserVem loggedInUserVem)
        {
            UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);
            User userToActivate = UserRepository.GetUserById(userId);
            User userLoggerActivate = UserRepository.GetUserById(loggerUserVem.Id);
            
            if (IsUpdateAllowed(userLoggerActivate, userToActivate, loggedInUserVem.ELanguageId))
            {
                Role role = userToActivate.Roles.Where(r => r.ApplicationId == loggedInUserVem.AppId && r.PartnerId == loggedInUserVem.PartnerId).FirstOrDefault();
                if (role != null && !role.IsSystemRole)
                    VerifyNumberOfUsers(loggedInUserVem.AppId, loggedInUserVem.PartnerId, loggedInUserVem.ELanguageId);

                userToActivate.UdateDate = DateTime.Now;
                userToActivate.UdaterUserId = loggerUserVem.Id;
                userToActivate.IsActive = true;
                userToActivate.BlockedByBillingServices = false;
                UserRepository.UpdateUser();

                LogCreatorBc logCreator = new LogCreatorBc();

                logCreator.CreateNewUserLog(userToActivate, loggedInUserVem.UserId, "User Activated", loggedInUserVem);
            }
        }

        /// <summary>
        /// Spanish-language shortcut for the three-argument overload.
        /// </summary>
        public void ActivateUser(long userId, long updaterUserId)
        {
            ActivateUser(userId, updaterUserId, (long)Language.Español);
        }

        /// <summary>
        /// Reactivation by updater id; unlike the session overload, this path never checks the
        /// licensed-user limit, and the audit entry is written with 0 instead of an application id.
        /// </summary>
        public void ActivateUser(long userId, long updaterUserId, long eLang)
        {
            User userToActivate = UserRepository.GetUserById(userId);
            User userLoggerActivate = UserRepository.GetUserById(updaterUserId);

            if (IsUpdateAllowed(userLoggerActivate, userToActivate, eLang))
            {
                userToActivate.UdateDate = DateTime.Now;
                userToActivate.UdaterUserId = updaterUserId;
                userToActivate.IsActive = true;
                userToActivate.BlockedByBillingServices = false;
                UserRepository.UpdateUser();

                LogCreatorBc logCreator = new LogCreatorBc();

                logCreator.CreateNewUserLog(userToActivate, updaterUserId, "User Activated", 0);
            }
        }

        /// <summary>
        /// Deactivates a user only when the caller's role outranks or equals the target's in the
        /// session's app and partner. Self-deactivation raises 816 before any validation. No audit
        /// entry is written.
        /// </summary>
        public void DeactivateUserWithRoleLevel(long userId, LoggedInUserVem loggedInUserVem)
        {
            if (userId == loggedInUserVem.UserId)
            {
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(816, loggedInUserVem));
            }

            UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);
            User userToDeactivate = UserRepository.GetUserById(userId);
            User userLoggerDeactivate = UserRepository.GetUserById(loggerUserVem.Id);
            Role userLoggerRole = UserRepository.GetUserRoleInApp(loggerUserVem.Id, loggedInUserVem.AppId, loggedInUserVem.PartnerId);
            Role userToDeactivateRole = UserRepository.GetUserRoleInApp(userToDeactivate.Id, loggedInUserVem.AppId, loggedInUserVem.PartnerId);
            // A smaller RoleLevel is treated as the higher rank. Example: caller 2 against target
            // 3 or 2 proceeds; caller 4 against target 2 does nothing and raises nothing.
            // RoleLevel is nullable, so if either level is null the comparison is false and
            // nothing happens.
            if (userLoggerRole.RoleLevel <= userToDeactivateRole.RoleLevel)
            {
                if (IsUpdateAllowed(userLoggerDeactivate, userToDeactivate, loggedInUserVem.ELanguageId))
                {
                    userToDeactivate.UdateDate = DateTime.Now;
                    userToDeactivate.UdaterUserId = loggerUserVem.Id;
                    userToDeactivate.IsActive = false;
                    UserRepository.UpdateUser();
                }
            }
        }

        /// <summary>
        /// Deactivation without a role-level check. Self-deactivation raises 816,
        /// BlockedByBillingServices is left alone, and an audit entry is written.
        /// </summary>
        public void DeactivateUser(long userId, LoggedInUserVem loggedInUserVem)
        {
            if (userId == loggedInUserVem.UserId)
            {
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(816, loggedInUserVem));
            }

            UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);
            User userToDeactivate = UserRepository.GetUserById(userId);
            User userLoggerDeactivate = UserRepository.GetUserById(loggerUserVem.Id);
            if (IsUpdateAllowed(userLoggerDeactivate, userToDeactivate, loggedInUserVem.ELanguageId))
            {
                userToDeactivate.UdateDate = DateTime.Now;
                userToDeactivate.UdaterUserId = loggerUserVem.Id;
                userToDeactivate.IsActive = false;
                UserRepository.UpdateUser();

                LogCreatorBc logCreator = new LogCreatorBc();

                logCreator.CreateNewUserLog(userToDeactivate, loggedInUserVem.UserId, "User Deactivated",loggedInUserVem);
            }
        }

        /// <summary>
        /// Deactivation that also sets BlockedByBillingServices; only ActivateUser clears it again.
        /// It has no self-deactivation guard and writes no audit entry.
        /// </summary>
        public void ForcedDeactivateUser(long userId, LoggedInUserVem loggedInUserVem)
        {
            UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);
            User userToDeactivate = UserRepository.GetUserById(userId);
            User userLoggerDeactivate = UserRepository.GetUserById(loggerUserVem.Id);
            if (IsUpdateAllowed(userLoggerDeactivate, userToDeactivate, loggedInUserVem.ELanguageId))
            {
                userToDeactivate.UdateDate = DateTime.Now;
                userToDeactivate.UdaterUserId = loggerUserVem.Id;
                userToDeactivate.IsActive = false;
                userToDeactivate.BlockedByBillingServices = true;
                UserRepository.UpdateUser();
            }
        }

        /// <summary>
        /// Spanish-language shortcut for the three-argument overload.
        /// </summary>
        public void ForcedDeactivateUser(long userId, long deactivatorUserId)
        {
            ForcedDeactivateUser(userId, deactivatorUserId, (long)Language.Español);
        }

        /// <summary>
        /// Id-based deactivation; unlike the session overload it does not set
        /// BlockedByBillingServices.
        /// </summary>
        public void ForcedDeactivateUser(long userId, long deactivatorUserId, long eLang)
        {
            User userToDeactivate = UserRepository.GetUserById(userId);
            User userLoggerDeactivate = UserRepository.GetUserById(deactivatorUserId);

            if (IsUpdateAllowed(userLoggerDeactivate, userToDeactivate, eLang))
            {
                userToDeactivate.UdateDate = DateTime.Now;
                userToDeactivate.UdaterUserId = deactivatorUserId;
                userToDeactivate.IsActive = false;
                UserRepository.UpdateUser();
            }
        }

        /// <summary>
        /// Lists every partner the user has for the application, inactive ones included, with their
        /// IsActive value passed along.
        /// </summary>
        public List<PartnerVem> GetPartnersFromUserId(long userId, long appId)
        {
            List<Partner> partnerList = UserRepository.GetUserPartnersForAppId(userId,appId);
            List<PartnerVem> result = new List<PartnerVem>();
            foreach (Partner partner in partnerList)
            {
                PartnerVem partnerVem = new PartnerVem();
                partnerVem.Id = partner.Id;
                partnerVem.Name = partner.Name;
                partnerVem.IsActive = partner.IsActive;
                result.Add(partnerVem);
            }
            return result;
        }

        /// <summary>
        /// Lists the user's own branches in one partner. A non-system user sees only active
        /// branches, while a system user sees all of that partner's branches linked to them, active
        /// or not. A missing user raises 810 in Spanish.
        /// </summary>
        public List<BranchVem> GetBranchFromUserId(long userId, long appId, long partnerId)
        {
            List<BranchVem> result = new List<BranchVem>();
            User user = UserRepository.GetUserById(userId);

            if (user != null)
            {
                if (!user.IsSystemUser)
                {
                    foreach (Branch branch in user.Branches)
                    {
                            if (branch.IsActive && branch.PartnerId == partnerId)
                            {
                                BranchVem branchVem = new BranchVem();
                                branchVem.Id = branch.Id;
                                branchVem.Name = branch.Name;
                                branchVem.IsActive = branch.IsActive;
                                branchVem.PartnerId = branch.PartnerId;
                                result.Add(branchVem);
                            }
                    }
                }
                else
                {
                    foreach (Branch branch in user.Branches)
                    {
                        if (branch.PartnerId == partnerId)
                        {
                            BranchVem branchVem = new BranchVem();
                            branchVem.Id = branch.Id;
                            branchVem.Name = branch.Name;
                            branchVem.IsActive = branch.IsActive;
                            branchVem.PartnerId = branch.PartnerId;
                            result.Add(branchVem);
                        }
                    }
                }
                return result;
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(810, (long)Language.Español));
        }

        /// <summary>
        /// Same filtering as GetBranchFromUserId, with the partner taken from the session. It does
        /// not validate the session and does not copy IsActive into the result.
        /// </summary>
        public List<BranchVem> GetBranchByUserId(long userId, LoggedInUserVem loggedInUserVem)
        {
            List<BranchVem> result = new List<BranchVem>();
            User user = UserRepository.GetUserById(userId);

            if (user != null)
            {
                if (!user.IsSystemUser)
                {
                    foreach (Branch branch in user.Branches)
                    {
                            if (branch.IsActive && branch.PartnerId == loggedInUserVem.PartnerId)
                            {
                                BranchVem branchVem = new BranchVem();
                                branchVem.Id = branch.Id;
                                branchVem.Name = branch.Name;
                                branchVem.PartnerId = branch.PartnerId;
                                result.Add(branchVem);
                            }
                    }
                }
                else
                {
                    foreach (Branch branch in user.Branches)
                    {
                        if (branch.PartnerId == loggedInUserVem.PartnerId)
                        {
                            BranchVem branchVem = new BranchVem();
                            branchVem.Id = branch.Id;
                            branchVem.Name = branch.Name;
                            branchVem.PartnerId = branch.PartnerId;
                            result.Add(branchVem);
                        }
                    }
                }
              
                return result;
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(810, loggedInUserVem));
        }

        public List<Application> GetApplicationForPartner(long partnerId)
        {
            return PartnerRepository.GetPartnerApplications(partnerId);
        }

        /// <summary>
        /// A non-system user may create a partner only while holding no partner in the application;
        /// a system user always may. Example: a non-system user with one partner in the app gets
        /// false, and with none gets true.
        /// </summary>
        public bool IsUserAllowedToCreatePartner(long userId, long appId)
        {
            User user = UserRepository.GetUserById(userId);
            List<Partner> partnerList = UserRepository.GetUserPartnersForAppId(userId, appId);

            if (!user.IsSystemUser)
            {
                if(partnerList.Count > 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Public users get a synthetic role with Id 0 named "Public Role", and their last access
        /// is not touched. Other users get their role in the given app and partner. Finding that
        /// role also stamps LastAccessDate, so this lookup doubles as the access record. No role
        /// raises 811.
        /// </summary>
        public RoleVem GetRole(long userId, long appId, long partnerId)
        {
            User user = UserRepository.GetUserById(userId);

            if (user.IsPublic)
            {
                RoleVem roleUser = new RoleVem();
                roleUser.Id = 0;
                roleUser.Name ="Public Role";
                return roleUser;
            }
            else
            {
                Role role = UserRepository.GetUserRoleInApp(userId, appId, partnerId);
                if (role != null)
                {
                    // UpdateUserLastAccess reloads the user by id and saves; this happens before
                    // the view is built.
                    UpdateUserLastAccess(userId);
                    RoleVem roleUser = new RoleVem();
                    roleUser.Id = role.Id;
                    roleUser.Name = role.Name;
                    return roleUser;
                }
                else
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(811, (long)Language.Español));
            }
        }

        /// <summary>
        /// Returns the ids of every role the user holds in the app and partner, or an empty list
        /// when there are none. Code 811 is raised only when the repository returns null.
        /// </summary>
        public List<long> GetRoles(long userId, long appId, long partnerId)
        {
            List<long> roleIds = new List<long>();
            User user = UserRepository.GetUserById(userId);

            List<Role> roles = UserRepository.GetUserRolesInApp(userId, appId, partnerId);
            if (roles != null)
            {
                foreach (Role r in roles)
                {
                    roleIds.Add(r.Id);
                }
                return roleIds;
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(811, (long)Language.Español));
        }

        /// <summary>
        /// Full detail view for editing another user. It is gated by IsUpdateAllowed, resolves the
        /// creator and last-updater display names with two extra lookups, and requires a role in
        /// the session's app and partner, otherwise raising 818 with the user's names and id.
        /// </summary>
        public UserVem GetUserById(long userId, LoggedInUserVem loggedInUserVem)
        {
            UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);
            User userToBeRead = UserRepository.GetUserById(userId);
            User loggerUser = UserRepository.GetUserById(loggerUserVem.Id);
            if (IsUpdateAllowed(loggerUser, userToBeRead, loggedInUserVem.ELanguageId))
            {
                UserVem user = new UserVem();
                user.FirstName = userToBeRead.FirstName;
                user.LastName = userToBeRead.LastName;

                if (userToBeRead.SecondLastName != null)
                    user.SecondLastName = userToBeRead.SecondLastName;

                user.UserName = userToBeRead.UserName;
                user.Id = userToBeRead.Id;
                user.Email = userToBeRead.Email;
                user.IsActive = userToBeRead.IsActive;
                user.CreationDate = userToBeRead.CreationDate;
                user.LastAccessDate = userToBeRead.LastAccessDate;
                User creator = UserRepository.GetUserById(userToBeRead.CreationUserId);
                user.Password = userToBeRead.Password;
                user.CreatorName = creator.FirstName + " " + creator.LastName;
                user.UpdateDate = userToBeRead.UdateDate;
                User updater = UserRepository.GetUserById(userToBeRead.UdaterUserId);
                user.UpdaterName = updater.FirstName + " " + updater.LastName;

                if (userToBeRead.IsPasswordGenerationRequired != null)
                    user.IsPasswordGenerationRequired = (bool)userToBeRead.IsPasswordGenerationRequired;

                if (userToBeRead.IsEmailConfirmationRequired != null)
                    user.IsEmailConfirmationRequired = (bool)userToBeRead.IsEmailConfirmationRequired;

                user.ConfirmationCode = userToBeRead.ConfirmationCode;

                // The role is read after the view is filled so that the 818 message can include
                // the names and id already copied.
                Role role = UserRepository.GetUserRoleInApp(userId, loggedInUserVem.AppId, loggedInUserVem.PartnerId);

                if (role == null)
                {
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(818,user.FirstName,user.LastName,user.Id.ToString(),loggedInUserVem));
                }

                user.CurrentRoleId = role.Id;
                user.IsPublic = userToBeRead.IsPublic;
                return user;
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(811, loggedInUserVem));
        }

        /// <summary>
        /// No session check; it fills only the name fields and UserName, and leaves Id unset.
        /// </summary>
        public UserVem GetUserAndUserNameById(long userId)
        {
            User userToBeRead = UserRepository.GetUserById(userId);

            UserVem user = new UserVem();
            user.FirstName = userToBeRead.FirstName;
            user.LastName = userToBeRead.LastName;

            if (userToBeRead.SecondLastName != null)
                user.SecondLastName = userToBeRead.SecondLastName;

            user.UserName = userToBeRead.UserName;


            return user;
        }

        /// <summary>
        /// Returns an empty string when the user is missing or has no email.
        /// </summary>
        public string PublicGetUserEmailByUserId(long userId)
        {

            User userToBeRead = UserRepository.GetUserById(userId);
            if(userToBeRead != null && userToBeRead.Email != null)
                return userToBeRead.Email;

            return "";
        }

        /// <summary>
        /// Builds a new session object for the same user and app but another partner. The branch is
        /// the first of the user's branches in that partner, active or not, and is optional. The
        /// role must be an active role for that partner and app, otherwise null is returned.
        /// ELanguageId and other session fields are not copied.
        /// </summary>
        public LoggedInUserVem GetUserLoggedByIdWithPartner(long partnerId, long userId, LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);

            User userToBeRead = UserRepository.GetUserById(userId);
            LoggedInUserVem user;
            if (userToBeRead != null)
            {
                user = new LoggedInUserVem();
                user.PartnerId = partnerId;
                user.UserId = userId;
                user.AppId = loggedInUserVem.AppId;

                Branch branch = userToBeRead.Branches.Where(branch2 => branch2.PartnerId == partnerId).FirstOrDefault();
                if (branch != null)
                {
                    user.BranchId = branch.Id;
                    user.BranchName = branch.Name;
                }
                Role role = userToBeRead.Roles.Where(role2 => role2.PartnerId == partnerId && role2.ApplicationId == loggedInUserVem.AppId && role2.IsActive).FirstOrDefault();
                if (role != null)
                {
                    user.RoleId = role.Id;
                }
                else
                    return null;

                return user;
            }
            else
                return null;
        }

        /// <summary>
        /// Like GetUserById but lighter: it returns null instead of raising when the user has no
        /// role in the session's app and partner, and it omits the flags and confirmation code.
        /// </summary>
        public UserVem GetUserByIdIfHasAppRole(long userId, LoggedInUserVem loggedInUserVem)
        {
            UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);
            User userToBeRead = UserRepository.GetUserById(userId);
            User loggerUser = UserRepository.GetUserById(loggerUserVem.Id);
            if (IsUpdateAllowed(loggerUser, userToBeRead, loggedInUserVem.ELanguageId))
            {
                Role role = UserRepository.GetUserRoleInApp(userId, loggedInUserVem.AppId, loggedInUserVem.PartnerId );
                if (role == null)
                {
                    return null;
                }

                UserVem user = new UserVem();
                user.FirstName = userToBeRead.FirstName;
                user.LastName = userToBeRead.LastName;
                user.UserName = userToBeRead.UserName;
                user.Id = userToBeRead.Id;
                user.Email = userToBeRead.Email;
                user.IsActive = userToBeRead.IsActive;
                user.CreationDate = userToBeRead.CreationDate;
                user.LastAccessDate = userToBeRead.LastAccessDate;
                User creator = UserRepository.GetUserById(userToBeRead.CreationUserId);
                user.Password = userToBeRead.Password;
                user.CreatorName = creator.FirstName + " " + creator.LastName;
                user.UpdateDate = userToBeRead.UdateDate;
                User updater = UserRepository.GetUserById(userToBeRead.UdaterUserId);
                user.UpdaterName = updater.FirstName + " " + updater.LastName;
                user.CurrentRoleId = role.Id;
                user.IsPublic = userToBeRead.IsPublic;
                return user;
            }

            return null;
        }

        /// <summary>
        /// Returns an empty UserVem, not null, when the user is missing. IsAdmin becomes true when
        /// any of the user's roles has a RoleLevel at or below that of the role configured under
        /// SystemAdminRoleID. Example: the configured role has level 2; roles with levels 5 and 1
        /// give true, and roles 5 and 3 give false.
        /// </summary>
        public UserVem GetBasicInformationToUserById(long userId)
        {
            UserVem user = new UserVem();
            User userToBeRead = UserRepository.GetUserById(userId);

            if (userToBeRead != null)
            {
                user.FirstName = userToBeRead.FirstName;
                user.LastName = userToBeRead.LastName;
                user.UserName = userToBeRead.UserName;
                user.Password = userToBeRead.Password;
                user.Email = userToBeRead.Email;
                user.Id = userToBeRead.Id;
                user.IsAdmin = false;
                NameValueCollection appSettings = ConfigurationManager.AppSettings;
                string adminRoleId = appSettings["SystemAdminRoleID"];
                // A missing setting converts to 0 through Convert.ToInt64. If no role is found for
                // the id, IsAdmin stays false, and a null level on either side also compares
                // false.
                Role systemRole = RoleRepository.GetRoleById(Convert.ToInt64(adminRoleId));
                foreach (Role role in userToBeRead.Roles)
                {
                    if (systemRole != null)
                    {
                        if (role.RoleLevel <= systemRole.RoleLevel)
                            user.IsAdmin = true;
                    }
                }
                user.IsActive = userToBeRead.IsActive;
            }

            return user;
        }

        /// <summary>
        /// Summary lookup for search results; beyond session validation it applies no permission or
        /// role check.
        /// </summary>
        public UserVem GetUserBasicInformationForSearchByFiltersByUserId(long userId, LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);
            User userToBeRead = UserRepository.GetUserById(userId);
                UserVem user = new UserVem();
                user.Id = userToBeRead.Id;
                user.UserName = userToBeRead.UserName;
                user.FirstName = userToBeRead.FirstName;
                user.LastName = userToBeRead.LastName;
                user.Email = userToBeRead.Email;
                user.IsActive = userToBeRead.IsActive;
                user.LastAccessDate = userToBeRead.LastAccessDate;
                user.IsPublic = userToBeRead.IsPublic;
                user.Password = userToBeRead.Password;
                return user;
        }

        /// <summary>
        /// Same as the search summary plus creation date and creator and updater display names,
        /// resolved by two extra lookups.
        /// </summary>
        public UserVem GetUserDataInformationByUserId(long userId, LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);
            User userToBeRead = UserRepository.GetUserById(userId);
            UserVem user = new UserVem();
            user.Id = userToBeRead.Id;
            user.UserName = userToBeRead.UserName;
            user.FirstName = userToBeRead.FirstName;
            user.LastName = userToBeRead.LastName;
            user.Email = userToBeRead.Email;
            user.IsActive = userToBeRead.IsActive;
            user.LastAccessDate = userToBeRead.LastAccessDate;
            user.IsPublic = userToBeRead.IsPublic;
            user.Password = userToBeRead.Password;
            User creator = UserRepository.GetUserById(userToBeRead.CreationUserId);
            user.CreationDate = userToBeRead.CreationDate;
            user.CreatorName = creator.FirstName + " " + creator.LastName;
            user.UpdateDate = userToBeRead.UdateDate;
            User updater = UserRepository.GetUserById(userToBeRead.UdaterUserId);
            user.UpdaterName = updater.FirstName + " " + updater.LastName;
            return user;
        }

        /// <summary>
        /// No session validation; the results are mapped in the order the repository returns them.
        /// </summary>
        public List<UserVem> GetUserListByIdList(List<long> userList)
        {
            List<UserVem> usersvem = new List<UserVem>();
            List<User> list = UserRepository.GetUserListByIdList( userList);

            foreach (User user in list)
            {
                UserVem userVem = new UserVem();
                userVem.Id = user.Id;
                userVem.UserName = user.UserName;
                userVem.FirstName = user.FirstName;
                userVem.LastName = user.LastName;
                userVem.Email = user.Email;
                userVem.IsActive = user.IsActive;
                userVem.LastAccessDate = user.LastAccessDate;
                userVem.IsPublic = user.IsPublic;
                userVem.Password = user.Password;
                usersvem.Add(userVem);
            }
            return usersvem;
        }

        
        /// <summary>
        /// Detail view limited by rank. When the caller's RoleLevel is greater than the target's,
        /// the caller is deactivated and NonSystemUserAccessException is raised. Example: caller 3
        /// reading target 2 loses access, while caller 2 reading target 3 gets the view. A null
        /// level on either side makes the comparison false and so takes the deactivation path too.
        /// </summary>
        public UserVem GetUserByIdWithRoleLevel(long userId, LoggedInUserVem loggedInUserVem)
        {
            UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);
            User userToBeRead = UserRepository.GetUserById(userId);
            User loggerUser = UserRepository.GetUserById(loggerUserVem.Id);

            Role userLoggerRole = UserRepository.GetUserRoleInApp(loggerUserVem.Id, loggedInUserVem.AppId, loggedInUserVem.PartnerId);
            Role userToBeReadRole = UserRepository.GetUserRoleInApp(userToBeRead.Id, loggedInUserVem.AppId, loggedInUserVem.PartnerId);
           
            
            if (userLoggerRole.RoleLevel <= userToBeReadRole.RoleLevel)
            {
                if (IsUpdateAllowed(loggerUser, userToBeRead, loggedInUserVem.ELanguageId))
                {
                    UserVem user = new UserVem();
                    user.FirstName = userToBeRead.FirstName;
                    user.LastName = userToBeRead.LastName;
                    user.UserName = userToBeRead.UserName;
                    user.Id = userToBeRead.Id;
                    user.Email = userToBeRead.Email;
                    user.IsActive = userToBeRead.IsActive;
                    user.CreationDate = userToBeRead.CreationDate;
                    user.LastAccessDate = userToBeRead.LastAccessDate;
                    User creator = UserRepository.GetUserById(userToBeRead.CreationUserId);
                    user.Password = userToBeRead.Password;
                    user.CreatorName = creator.FirstName + " " + creator.LastName;
                    user.UpdateDate = userToBeRead.UdateDate;
                    User updater = UserRepository.GetUserById(userToBeRead.UdaterUserId);
                    user.UpdaterName = updater.FirstName + " " + updater.LastName;
                    user.CurrentRoleId = UserRepository.GetUserRoleInApp(userId, loggedInUserVem.AppId, loggedInUserVem.PartnerId).Id;
                    user.IsPublic = userToBeRead.IsPublic;
                    return user;
                }
                else
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(811, loggedInUserVem));
            }
            else
            {
                loggerUser.IsActive = false;
                UserRepository.UpdateUser();
                throw new NonSystemUserAccessException("This user is not authorized please contact the Administrator for further information");
            }
        }

        /// <summary>
        /// Lookup without a session; a missing user raises 811 in Spanish.
        /// </summary>
        public UserVem PublicGetUserById(long userId)
        {
            
            User userToBeRead = UserRepository.GetUserById(userId);
            
                if (userToBeRead != null)
                {
                    return new UserVem
                    {
                        FirstName = userToBeRead.FirstName,
                        LastName = userToBeRead.LastName,
                        UserName = userToBeRead.UserName,
                        Password = userToBeRead.Password,
                        Email=userToBeRead.Email

                    };
                }
                else
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(811, (long)Language.Español));
        }

        /// <summary>
        /// Picks the first active role for the application and partner whose branch matches
        /// branchId or is null, so a role without a branch applies to every branch. If none
        /// matches, CurrentRoleId keeps its default.
        /// </summary>
        public UserVem PublicGetUserForLogById(long userId, long applicationId, long branchId, long partnerId)
        {

            User userToBeRead = UserRepository.GetUserById(userId);

            if (userToBeRead != null)
            {
                UserVem user = new UserVem();
              user.FirstName = userToBeRead.FirstName;
              user.LastName = userToBeRead.LastName;
              user.UserName = userToBeRead.UserName;
              user.Password = userToBeRead.Password;
              user.Email = userToBeRead.Email;
              user.Id = userId;
                Role role = userToBeRead.Roles.Where(r => r.ApplicationId == applicationId
                    && r.IsActive && (r.BranchId == branchId || r.BranchId == null)
                    && r.PartnerId == partnerId).FirstOrDefault();
                   
              if (role != null)
                  user.CurrentRoleId = role.Id;
                return user;
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(811, (long)Language.Español));
        }

        /// <summary>
        /// Edits another user's profile and role. Editing oneself raises 819 before any validation.
        /// The user name must stay unique among other users (802), and the private overload then
        /// applies the change.
        /// </summary>
        public void UpdateUser(UserVem userToUpdate, LoggedInUserVem loggedInUserVem)
        {
            if (userToUpdate.Id != loggedInUserVem.UserId)
            {
                UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);

                bool isUniqueUserName = UserRepository.IsUniqueUserNameOnUpdate(userToUpdate);

                if (isUniqueUserName)
                {
                    UpdateUser(userToUpdate, loggedInUserVem, loggerUserVem);
                }
                else
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(802, loggedInUserVem));
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(819, loggedInUserVem));
        }

        /// <summary>
        /// Same guards as UpdateUser, but only the profile fields change; roles are left intact.
        /// </summary>
        public void UpdateUserWithoutRoles(UserVem userToUpdate, LoggedInUserVem loggedInUserVem)
        {
            if (userToUpdate.Id != loggedInUserVem.UserId)
            {
                UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);

                bool isUniqueUserName = UserRepository.IsUniqueUserNameOnUpdate(userToUpdate);

                if (isUniqueUserName)
                {
                    UpdateUserWithoutRoles(userToUpdate, loggedInUserVem, loggerUserVem);
                }
                else
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(802, loggedInUserVem));
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(819, loggedInUserVem)); 
        }

        /// <summary>
        /// Same guards as UpdateUser, but only the role in the session's application changes.
        /// </summary>
        public void UpdateRolesUser(UserVem userToUpdate, LoggedInUserVem loggedInUserVem)
        {
            if (userToUpdate.Id != loggedInUserVem.UserId)
            {
                UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);

                bool isUniqueUserName = UserRepository.IsUniqueUserNameOnUpdate(userToUpdate);

                if (isUniqueUserName)
                {
                    UpdateRolesUser(userToUpdate, loggedInUserVem, loggerUserVem);
                }
                else
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(802, loggedInUserVem));
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(819, loggedInUserVem));
        }

        /// <summary>
        /// Same guards and delegation as UpdateUser; the uniqueness check runs on the user name
        /// supplied in the view.
        /// </summary>
        public void UpdateUserIfEmailIsUserName(UserVem userToUpdate, LoggedInUserVem loggedInUserVem)
        {
            if (userToUpdate.Id != loggedInUserVem.UserId)
            {
                UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);

                bool isUniqueUserName = UserRepository.IsUniqueUserNameOnUpdate(userToUpdate);

                if (isUniqueUserName)
                {
                    UpdateUser(userToUpdate, loggedInUserVem, loggerUserVem);
                }
                else
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(802, loggedInUserVem));
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(819, loggedInUserVem));
        }

        /// <summary>
        /// Profile update in which the user name is forced to equal the email, so uniqueness is
        /// checked against the email. It does not validate the session; only IsUpdateAllowed is
        /// applied, using the session's UserId.
        /// </summary>
        public void UpdateUserBasicalInfo(long userId, string email, string firstName, string lastName, LoggedInUserVem loggedInUserVem)
        {
            User updateUser = UserRepository.GetUserById(userId);
            User userLoggerUpdater = UserRepository.GetUserById(loggedInUserVem.UserId);
            if (IsUpdateAllowed(userLoggerUpdater, updateUser, loggedInUserVem.ELanguageId))
            {
                bool isUniqueUserName = UserRepository.IsUniqueUserNameOnUpdate(userId, email);

                if (isUniqueUserName)
                {
                    // The change text is built before the assignments so it compares old and new
                    // values. Example: only FirstName changes from X to Y, giving "User Updated;
                    // prevFirstName X, new Y ;". Both the user name and the email are compared
                    // with the new email, so a new email adds two entries.
                    string changes = "User Updated;";
                    if (updateUser.UserName != email) changes += string.Format(" prevUserName {0}, new {1} ;", updateUser.UserName, email);
                    if (updateUser.FirstName != firstName) changes += string.Format(" prevFirstName {0}, new {1} ;", updateUser.FirstName, firstName);
                    if (updateUser.LastName != lastName) changes += string.Format(" prevLastName {0}, new {1} ;", updateUser.LastName, lastName);
                    if (updateUser.Email != email) changes += string.Format(" prevEmail {0}, new {1} ;", updateUser.Email, email);

                    updateUser.Email = email;
                    updateUser.FirstName = firstName;
                    updateUser.LastName = lastName;
                    updateUser.UserName = email; //UserName is same as email
                    updateUser.UdateDate = System.DateTime.Now;
                    updateUser.UdaterUserId = loggedInUserVem.UserId;
                    UserRepository.UpdateUser();

                    LogCreatorBc logCreator = new LogCreatorBc();

                    logCreator.CreateNewUserLog(updateUser, loggedInUserVem.UserId, changes, loggedInUserVem);
                }
                else
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(802, loggedInUserVem));
            }
        }

        /// <summary>
        /// Variant with a separate user name checked for uniqueness. SecondLastName is overwritten
        /// on every call, even with null, and its change is not recorded in the audit text.
        /// </summary>
        public void UpdateUserBasicalInfo(long userId, string email, string userName, string firstName, string lastName, string secondLastName, LoggedInUserVem loggedInUserVem)
        {
            User updateUser = UserRepository.GetUserById(userId);
            User userLoggerUpdater = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (IsUpdateAllowed(userLoggerUpdater, updateUser, loggedInUserVem.ELanguageId))
            {
                bool isUniqueUserName = UserRepository.IsUniqueUserNameOnUpdate(userId, userName);

                if (isUniqueUserName)
                {
                    string changes = "User Updated;";
                    if (updateUser.UserName != userName) changes += string.Format(" prevUserName {0}, new {1} ;", updateUser.UserName, userName);
                    if (updateUser.FirstName != firstName) changes += string.Format(" prevFirstName {0}, new {1} ;", updateUser.FirstName, firstName);
                    if (updateUser.LastName != lastName) changes += string.Format(" prevLastName {0}, new {1} ;", updateUser.LastName, lastName);
                    if (updateUser.Email != email) changes += string.Format(" prevEmail {0}, new {1} ;", updateUser.Email, email);

                    updateUser.Email = email;
                    updateUser.FirstName = firstName;
                    updateUser.LastName = lastName;
                    updateUser.SecondLastName = secondLastName;
                    updateUser.UserName = userName; 
                    updateUser.UdateDate = System.DateTime.Now;
                    updateUser.UdaterUserId = loggedInUserVem.UserId;
                    UserRepository.UpdateUser();

                    LogCreatorBc logCreator = new LogCreatorBc();

                    logCreator.CreateNewUserLog(updateUser, loggedInUserVem.UserId, changes, loggedInUserVem);
                }
                else
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(802, loggedInUserVem));
            }
        }

        /// <summary>
        /// Updates the email and names only after IsUpdateAllowed, with no uniqueness check and no
        /// audit entry; UserName is left unchanged.
        /// </summary>
        public void UpdateUserBasicalInfoWithoutUserName(long userId, string email, string firstName, string lastName, LoggedInUserVem loggedInUserVem)
        {
            User updateUser = UserRepository.GetUserById(userId);
            User userLoggerUpdater = UserRepository.GetUserById(loggedInUserVem.UserId);
            if (IsUpdateAllowed(userLoggerUpdater, updateUser, loggedInUserVem.ELanguageId))
            {

                updateUser.Email = email;
                updateUser.FirstName = firstName;
                updateUser.LastName = lastName;
                updateUser.UdateDate = System.DateTime.Now;
                updateUser.UdaterUserId = loggedInUserVem.UserId;
                UserRepository.UpdateUser();
            }
        }

        /// <summary>
        /// Applies a full edit. IsSystemUser follows the new role's IsSystemRole, so assigning a
        /// system role turns the user into a system user. SecondLastName is overwritten only when a
        /// non-empty value is supplied, so this path cannot clear it.
        /// </summary>
        private void UpdateUser(UserVem userToUpdate, LoggedInUserVem loggedInUserVem, UserVem loggedUser)
        {
            User updateUser = UserRepository.GetUserById(userToUpdate.Id);
            User userLoggerUpdater = UserRepository.GetUserById(loggedUser.Id);
            if (IsUpdateAllowed(userLoggerUpdater, updateUser, loggedInUserVem.ELanguageId))
            {
                // Computed before any assignment; afterwards the entity would already hold the new
                // values and report no changes.
                string changes = GetChangesFromUser(updateUser, userToUpdate);

                Role role = RoleRepository.GetRoleById(userToUpdate.CurrentRoleId);
                updateUser.UserName = userToUpdate.UserName;
                updateUser.FirstName = userToUpdate.FirstName;
                updateUser.LastName = userToUpdate.LastName;
                if(!string.IsNullOrEmpty(userToUpdate.SecondLastName))
                    updateUser.SecondLastName = userToUpdate.SecondLastName;
                updateUser.IsSystemUser = role.IsSystemRole;
                updateUser.Email = userToUpdate.Email;
                updateUser.IsPublic = userToUpdate.IsPublic;


                // Every role the user holds in the session's application is removed below, and
                // only the chosen role is added, so the user ends with one role in that app. The
                // previous ids are sorted so the later comparison ignores order.
                List<Role> roles = RoleRepository.GetRolesFromAppIdAndUserId(loggedInUserVem.AppId, userToUpdate.Id);
                List<long> previusRoles = roles.Select(r => r.Id).ToList().OrderBy(i => i).ToList();
                // Contains and Remove rely on the repository returning the same tracked Role
                // instances that sit in the user's collection.
                foreach (Role r in roles)
                {
                    if (updateUser.Roles.Contains(r))
                        updateUser.Roles.Remove(r);
                }

                if (!updateUser.Roles.Contains(role))
                {
                    updateUser.Roles.Add(role);
                }

                List<long> newRoles = updateUser.Roles.Select(r => r.Id).ToList().OrderBy(i => i).ToList();
                
                updateUser.UdateDate = System.DateTime.Now;
                updateUser.UdaterUserId = loggedUser.Id;
                UserRepository.UpdateUser();

                // Example: previous roles [4] and new role 7 append " prevRoles 4, new 7 ;" to the
                // change text before the audit entry is written.
                if (!previusRoles.SequenceEqual(newRoles))
                    changes += string.Format(" prevRoles {0}, new {1} ;", String.Join(",",previusRoles), String.Join(",", newRoles));

                LogCreatorBc logCreator = new LogCreatorBc();

                logCreator.CreateNewUserLog(updateUser, loggedInUserVem.UserId, changes, loggedInUserVem);
            }
        }

        /// <summary>
        /// Applies user name, names, email and IsPublic only. SecondLastName, IsSystemUser and
        /// roles are left as they are.
        /// </summary>
        private void UpdateUserWithoutRoles(UserVem userToUpdate, LoggedInUserVem loggedInUserVem, UserVem loggedUser)
        {
            User updateUser = UserRepository.GetUserById(userToUpdate.Id);
            User userLoggerUpdater = UserRepository.GetUserById(loggedUser.Id);
            if (IsUpdateAllowed(userLoggerUpdater, updateUser, loggedInUserVem.ELanguageId))
            {
                string changes = GetChangesFromUser(updateUser, userToUpdate);

                updateUser.UserName = userToUpdate.UserName;
                updateUser.FirstName = userToUpdate.FirstName;
                updateUser.LastName = userToUpdate.LastName;
                updateUser.Email = userToUpdate.Email;
                updateUser.IsPublic = userToUpdate.IsPublic;

                updateUser.UdateDate = System.DateTime.Now;
                updateUser.UdaterUserId = loggedUser.Id;
                UserRepository.UpdateUser();

                LogCreatorBc logCreator = new LogCreatorBc();

                logCreator.CreateNewUserLog(updateUser, loggedInUserVem.UserId, changes, loggedInUserVem);
            }
        }

        /// <summary>
        /// Swaps the user's roles in the session's application for the single role CurrentRoleId
        /// and logs a fixed message. Profile fields are untouched and IsSystemUser is not
        /// recalculated.
        /// </summary>
        private void UpdateRolesUser(UserVem userToUpdate, LoggedInUserVem loggedInUserVem, UserVem loggedUser)
        {
            User updateUser = UserRepository.GetUserById(userToUpdate.Id);
            User userLoggerUpdater = UserRepository.GetUserById(loggedUser.Id);
            if (IsUpdateAllowed(userLoggerUpdater, updateUser, loggedInUserVem.ELanguageId))
            {
                Role role = RoleRepository.GetRoleById(userToUpdate.CurrentRoleId);
                
                List<Role> roles = RoleRepository.GetRolesFromAppIdAndUserId(loggedInUserVem.AppId, userToUpdate.Id);
                foreach (Role r in roles)
                {
                    if (updateUser.Roles.Contains(r))
                        updateUser.Roles.Remove(r);
                }

                if (!updateUser.Roles.Contains(role))
                {
                    updateUser.Roles.Add(role);
                }

                updateUser.UdateDate = System.DateTime.Now;
                updateUser.UdaterUserId = loggedUser.Id;
                UserRepository.UpdateUser();

                LogCreatorBc logCreator = new LogCreatorBc();

                logCreator.CreateNewUserLog(updateUser, loggedInUserVem.UserId, "user roles were updated", loggedInUserVem);
            }
        }

        /// <summary>
        /// Gives the role to each system user who lacks it, with one save at the end. The Contains
        /// check relies on GetRoleById returning the tracked instance the collections hold.
        /// </summary>
        public void AddRolesToSystemUsers(long systemRoleId)
        {
            List<User> sysUsers = UserRepository.GetSystemUsers();

            foreach (User usr in sysUsers)
            {
                if (!usr.Roles.Contains(RoleRepository.GetRoleById(systemRoleId)))
                    usr.Roles.Add(RoleRepository.GetRoleById(systemRoleId));
            }

            UserRepository.UpdateUser();
        }

        /// <summary>
        /// An id of 0 does nothing. There is no session check and no duplicate check before the
        /// role is added.
        /// </summary>
        public void AddRolesToUser(long roleId, long userId)
        {
            if (userId != 0)
            {
                User user = UserRepository.GetUserById(userId);
                user.Roles.Add(RoleRepository.GetRoleById(roleId));
                UserRepository.UpdateUser();
            }
        }

        /// <summary>
        /// An empty list writes nothing. Each id is looked up and removed, and ids the user does
        /// not hold leave the collection unchanged.
        /// </summary>
        public void RemoveRolesToUserId( long userId, List<long> rolesId)
        {
            User user = UserRepository.GetUserById(userId);
            if (rolesId.Count > 0)
            {
                foreach (long item in rolesId)
                {
                    Role roleToRemove = RoleRepository.GetRoleById(item);
                    user.Roles.Remove(roleToRemove);
                }
                UserRepository.UpdateUser();
            }

        }

        /// <summary>
        /// Adds the branch to every system user without checking whether they already hold it, then
        /// saves once.
        /// </summary>
        public void AddBranchToSystemUsers(long branchId)
        {
            List<User> sysUsers = UserRepository.GetSystemUsers();

            foreach (User usr in sysUsers)
            {
                usr.Branches.Add(BranchRepository.GetBranchById(branchId));
            }

            UserRepository.UpdateUser();
        } 

        /// <summary>
        /// Uses the validation without the must-change check so that a user flagged for password
        /// regeneration can reach this method; ReturnUserBasicsIfValid would raise 102 for them.
        /// The old password must match exactly or 803 is raised. The flag is cleared only when it
        /// is not null.
        /// </summary>
        public void UpdateUserPassword(long userId, string oldPassword, string newPassword, LoggedInUserVem loggedInUserVem)
        {
            UserVem loggerUserVem = ReturnUserBasicsIfValidWithoutPasswordValidation(loggedInUserVem);
            User userUpdated = UserRepository.GetUserById(userId);
            User userLoggerUpdater = UserRepository.GetUserById(loggerUserVem.Id);
            if (IsUpdateAllowed(userLoggerUpdater,userUpdated, loggedInUserVem.ELanguageId))
            {
                if (userUpdated.Password == oldPassword)
                {
                    userUpdated.Password = newPassword;
                    userUpdated.UdateDate = System.DateTime.Now;
                    userUpdated.UdaterUserId = loggerUserVem.Id;
                    if (userUpdated.IsPasswordGenerationRequired != null)
                        userUpdated.IsPasswordGenerationRequired = false;
                    UserRepository.UpdateUser();

                    LogCreatorBc logCreator = new LogCreatorBc();

                    logCreator.CreateNewUserLog(userUpdated, loggedInUserVem.UserId, "User Update Password", loggedInUserVem);
                }
                else
                {
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(803, loggedInUserVem));
                }
            }
        }

        /// <summary>
        /// Returns the account to an onboarding state: password equal to the user name,
        /// reactivated, last access cleared, email overwritten with a fixed value, both
        /// confirmation flags on and reason NewUser with a fresh code. Zero skips means
        /// SkipEmailValidationRequired cannot defer confirmation. There is no session validation or
        /// IsUpdateAllowed check here.
        /// </summary>
        public void MarkPasswordAndMailConfirmationRequiredAndSetPaswordAsUserName(long userId, long updateUserId, long appId)
        {
            User userUpdated = UserRepository.GetUserById(userId);
            userUpdated.Password = userUpdated.UserName;
            userUpdated.IsActive = true;
            userUpdated.LastAccessDate = null;
            userUpdated.Email = "email@example.com";
            userUpdated.IsPasswordGenerationRequired = true;
            userUpdated.IsEmailConfirmationRequired = true;
            userUpdated.SkipEmailConfirmation = 0;
            userUpdated.ResetPasswordReason = (long)EResetPasswordReason.NewUser;
            userUpdated.ConfirmationCode = PasswordGenerator.CreateRandomPassword(5);
            userUpdated.UdateDate = System.DateTime.Now;
            userUpdated.UdaterUserId = updateUserId;
            UserRepository.UpdateUser();

            LogCreatorBc logCreator = new LogCreatorBc();

            logCreator.CreateNewUserLog(userUpdated, updateUserId, "User Update Password", appId);
        }

        /// <summary>
        /// Password change that clears the must-change flag, zeroes the counter and sets the reset
        /// reason to 0. The target is passed as both updater and target to IsUpdateAllowed, so that
        /// check fails only when the user does not exist. A wrong old password raises
        /// PasswordException 101, and no audit entry is written.
        /// </summary>
        public void UpdateUserPasswordAdvancedSecurity(long userId, string oldPassword, string newPassword, LoggedInUserVem loggedInUserVem)
        {
            UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);
            User userUpdated = UserRepository.GetUserById(userId);
            User userLoggerUpdater = UserRepository.GetUserById(userId);

            if (IsUpdateAllowed(userLoggerUpdater, userUpdated, loggedInUserVem.ELanguageId))
            {
                if (userUpdated.Password == oldPassword)
                {
                    userUpdated.Password = newPassword;
                    userUpdated.UdateDate = System.DateTime.Now;
                    userUpdated.UdaterUserId = userId;
                    userUpdated.FailedPasswordAttempts = 0;
                    userUpdated.IsPasswordGenerationRequired = false;
                    userUpdated.ResetPasswordReason = 0;
                    UserRepository.UpdateUser();
                }
                else
                {
                    throw new PasswordException(Dictionary.PasswordDictionary.GetExceptionByCode(101, loggedInUserVem));
                }
            }
        }

        /// <summary>
        /// Returns null when the repository finds no user, otherwise a detail view with creator and
        /// updater display names.
        /// </summary>
        public UserVem GetUserByUserName(string userName)
        {
            User user = UserRepository.GetUsersByUserName(userName);
            if (user != null)
            {
                UserVem userVem = new UserVem();
                userVem.FirstName = user.FirstName;
                userVem.LastName = user.LastName;
                userVem.UserName = user.UserName;
                userVem.Id = user.Id;
                userVem.Email = user.Email;
                userVem.IsActive = user.IsActive;
                userVem.CreationDate = user.CreationDate;
                userVem.LastAccessDate = user.LastAccessDate;
                User creator = UserRepository.GetUserById(user.CreationUserId);
                userVem.CreatorName = creator.FirstName + " " + creator.LastName;
                userVem.UpdateDate = user.UdateDate;
                User updater = UserRepository.GetUserById(user.UdaterUserId);
                userVem.UpdaterName = updater.FirstName + " " + updater.LastName;
                userVem.IsPublic = user.IsPublic;
                return userVem;
            }
            else
                return null;
        }

        /// <summary>
        /// Returns only names, user name and Id; a missing user raises 811 in Spanish.
        /// </summary>
        public UserVem ReturnUserBasicsById(long userId)
        {
            User user = UserRepository.GetUserById(userId);
            if (user != null)
            {
                return new UserVem
                {
                    FirstName = user.FirstName,
                    LastName = user.LastName,
                    UserName = user.UserName,
                    Id = user.Id
                };
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(811, (long)Language.Español));
        }

        /// <summary>
        /// Returns "First Last", or raises a fixed message when the user is missing.
        /// </summary>
        public string ReturnUserNameById(long userId)
        {
            User user = UserRepository.GetUserById(userId);

            if (user != null)
            {
                return user.FirstName + " " + user.LastName;
            }
            throw new SecurityFriendlyException("El usuario que necesita no está disponible para mayor información contacte a su Administrador");
        }

        /// <summary>
        /// The main session check used across this class. It raises for an unknown user (811) and
        /// for a user who must regenerate the password (102). Public users get a minimal view with
        /// no role check. For everyone else the session's RoleId must equal the user's stored role
        /// in the session's app and partner, and the session's branch, if set, must not be
        /// inactive.
        /// </summary>
        public UserVem ReturnUserBasicsIfValid(LoggedInUserVem loggedInUserVem)
        {
            User user = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (user != null)
            {
                // Checked before the public-user branch, so it applies to public users as well.
                if (user.IsPasswordGenerationRequired != null && (bool)user.IsPasswordGenerationRequired)
                    throw new PasswordException(Dictionary.PasswordDictionary.GetExceptionByCode(102, loggedInUserVem));

                if (user.IsPublic)
                {
                    return new UserVem
                    {
                        FirstName = user.FirstName,
                        LastName = user.LastName,
                        UserName = user.UserName,
                        Id = user.Id,
                        IsActive = user.IsActive,
                        IsPublic = user.IsPublic
                    };
                }
                else
                {
                    UserVem userVem = new UserVem();
                    userVem.FirstName = user.FirstName;
                    userVem.LastName = user.LastName;
                    userVem.UserName = user.UserName;
                    userVem.Id = user.Id;
                    userVem.IsActive = user.IsActive;
                    // The last updater is looked up only to fill UpdaterName.
                    User updater = UserRepository.GetUserById(user.UdaterUserId);
                    userVem.UpdaterName = updater.FirstName + " " + updater.LastName;
                    userVem.CurrentRoleId = UserRepository.GetUserRoleInApp(loggedInUserVem.UserId, loggedInUserVem.AppId, loggedInUserVem.PartnerId).Id;

                    // Only a positive BranchId is checked. Code 814 is raised only when the user
                    // holds that branch and it is inactive; a branch id not among the user's
                    // branches passes.
                    if (loggedInUserVem.BranchId > 0)
                    {
                        Branch branch = user.Branches.Where(b => b.Id == loggedInUserVem.BranchId).FirstOrDefault();
                        if (branch != null && !branch.IsActive)
                        {
                            throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(814, loggedInUserVem));
                        }
                    }

                    // Example: the session says RoleId 5 but the stored role is 7. The user is
                    // saved as inactive and the exception message carries both ids, so the next
                    // request fails at the role check again or wherever the inactive state is
                    // checked.
                    if (loggedInUserVem.RoleId == userVem.CurrentRoleId)
                        return userVem;
                    else
                    {
                        user.IsActive = false;
                        UserRepository.UpdateUser();
                        throw new NonSystemUserAccessException("This user is not authorized please contact the Administrator for further information " + "loggedInUSerRole: " + loggedInUserVem.RoleId + "user from DB role " + userVem.CurrentRoleId);
                    }
                }
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(811, loggedInUserVem));
        }

        /// <summary>
        /// Same checks as ReturnUserBasicsIfValid except the must-change-password test, so flagged
        /// users pass; UpdateUserPassword depends on this.
        /// </summary>
        public UserVem ReturnUserBasicsIfValidWithoutPasswordValidation(LoggedInUserVem loggedInUserVem)
        {
            User user = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (user != null)
            {

                if (user.IsPublic)
                {
                    return new UserVem
                    {
                        FirstName = user.FirstName,
                        LastName = user.LastName,
                        UserName = user.UserName,
                        Id = user.Id,
                        IsActive = user.IsActive,
                        IsPublic = user.IsPublic
                    };
                }
                else
                {
                    UserVem userVem = new UserVem();
                    userVem.FirstName = user.FirstName;
                    userVem.LastName = user.LastName;
                    userVem.UserName = user.UserName;
                    userVem.Id = user.Id;
                    userVem.IsActive = user.IsActive;
                    User updater = UserRepository.GetUserById(user.UdaterUserId);
                    userVem.UpdaterName = updater.FirstName + " " + updater.LastName;
                    userVem.CurrentRoleId = UserRepository.GetUserRoleInApp(loggedInUserVem.UserId, loggedInUserVem.AppId, loggedInUserVem.PartnerId).Id;

                    if (loggedInUserVem.BranchId > 0)
                    {
                        Branch branch = user.Branches.Where(b => b.Id == loggedInUserVem.BranchId).FirstOrDefault();
                        if (branch != null && !branch.IsActive)
                        {
                            throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(814, loggedInUserVem));
                        }
                    }

                    if (loggedInUserVem.RoleId == userVem.CurrentRoleId)
                        return userVem;
                    else
                    {
                        user.IsActive = false;
                        UserRepository.UpdateUser();
                        throw new NonSystemUserAccessException("This user is not authorized please contact the Administrator for further information " + "loggedInUSerRole: " + loggedInUserVem.RoleId + "user from DB role " + userVem.CurrentRoleId);
                    }
                }
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(811, loggedInUserVem));
        }

        /// <summary>
        /// Lean session check. Public users pass before the must-change test and get only Id,
        /// IsActive and IsPublic. Flagged non-public users get a PasswordException whose text
        /// depends on the reset reason and the session language, with a null reason mapped to 0.
        /// There is no branch check. A role mismatch deactivates the user, and every failure here
        /// is a PasswordException, including a missing user (103).
        /// </summary>
        public UserVem ReturnUserBasicsIfValidAdvancedSecurity(LoggedInUserVem loggedInUserVem)
        {
            User user = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (user != null)
            {

                if (user.IsPublic)
                {
                    return new UserVem
                    {
                        Id = user.Id,
                        IsActive = user.IsActive,
                        IsPublic = user.IsPublic
                    };
                }
                else
                {

                    if (user.IsPasswordGenerationRequired != null && (bool)user.IsPasswordGenerationRequired)
                    {
                        if (user.ResetPasswordReason != null)
                            throw new PasswordException(ConvertEnumToReadableString.GetSpanishResetPasswordReasonExceptions((long)user.ResetPasswordReason, loggedInUserVem.ELanguageId));
                        else
                            throw new PasswordException(ConvertEnumToReadableString.GetSpanishResetPasswordReasonExceptions(0, loggedInUserVem.ELanguageId));
                    }

                    UserVem userVem = new UserVem();
                    userVem.Id = user.Id;
                    userVem.IsActive = user.IsActive;
                    userVem.CurrentRoleId = UserRepository.GetUserRoleInApp(loggedInUserVem.UserId, loggedInUserVem.AppId, loggedInUserVem.PartnerId).Id;

                    if (loggedInUserVem.RoleId == userVem.CurrentRoleId)
                        return userVem;
                    else
                    {
                        user.IsActive = false;
                        UserRepository.UpdateUser();
                        throw new PasswordException("This user is not authorized please contact the Administrator for further information " + "loggedInUSerRole: " + loggedInUserVem.RoleId + "user from DB role " + userVem.CurrentRoleId);
                    }
                }
            }
            else
                throw new PasswordException(Dictionary.PasswordDictionary.GetExceptionByCode(103, loggedInUserVem));
        }

        /// <summary>
        /// Creates a user with a random password through CreateNewUser, after session validation
        /// and a user-name uniqueness check (802), then writes an audit entry and returns the new
        /// id.
        /// </summary>
        public long CreateUser(UserVem userToCreate, LoggedInUserVem loggedInUserVem) 
        {
            UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);

            bool isUniqueUserName = UserRepository.IsUniqueUserName(userToCreate.UserName);

            if (isUniqueUserName)
            {
                // CreateNewUser enforces the role-level rule (815) and the licensed-user limit
                // before anything is stored.
                User created = CreateNewUser(userToCreate, loggerUserVem, loggedInUserVem.ELanguageId);
                LogCreatorBc logCreator = new LogCreatorBc();

                logCreator.CreateNewUserLog(created,loggedInUserVem.UserId, "User created", loggedInUserVem);
                return created.Id;
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(802, loggedInUserVem));
        }

        /// <summary>
        /// Same flow as CreateNewUser but kept inline and using the caller-supplied password
        /// instead of a generated one. The new Id, password and IsActive are written back into
        /// userToCreate, and an audit entry is written.
        /// </summary>
        public long CreateNewUserWithPassword(UserVem userToCreate, LoggedInUserVem loggedInUserVem)
        {
            UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);

            bool isUniqueUserName = UserRepository.IsUniqueUserName(userToCreate.UserName);
            if (isUniqueUserName)
            {

                RoleBc roleBc = new RoleBc();
                // The new user's role must rank below the caller's current role as RoleBc decides;
                // otherwise 815.
                bool roleLevelIsLower = roleBc.RoleLevelIsLowerThanLoggedRoleLevel(userToCreate.CurrentRoleId, loggerUserVem.CurrentRoleId);
                if (roleLevelIsLower)
                {

                    long appId = 0;
                    long partnerId = 0;
                    bool isSystemUser = false;
                    // The role's app, partner and system flag come back through ref; a system role
                    // skips the licensed-user limit.
                    roleBc.GetAppIdAndPartnerByRoleId(userToCreate.CurrentRoleId, ref appId, ref partnerId, ref isSystemUser);
                    if (!isSystemUser)
                        VerifyNumberOfUsers(appId, partnerId,loggedInUserVem.ELanguageId);

                    User created = new User();
                    created.UserName = userToCreate.UserName;
                    created.FirstName = userToCreate.FirstName;
                    created.LastName = userToCreate.LastName;
                    if (!string.IsNullOrEmpty(userToCreate.SecondLastName))
                        created.SecondLastName = userToCreate.SecondLastName;
                    created.Password = userToCreate.Password;
                    created.Email = userToCreate.Email;
                    created.CreationDate = System.DateTime.Now;
                    created.UdateDate = System.DateTime.Now;
                    created.CreationUserId = loggerUserVem.Id;
                    created.UdaterUserId = loggerUserVem.Id;

                    Partner partner = PartnerRepository.GetPartnerById(userToCreate.CurrentPartnerId);
                    created.Partners.Add(partner);

                    Role role = RoleRepository.GetRoleById(userToCreate.CurrentRoleId);
                    created.Roles.Add(role);

                    created.IsActive = true;
                    created.IsPublic = false;

                    created.IsSystemUser = role.IsSystemRole;

                    // created.Id is read into userToCreate only after AddNewUser has run.
                    UserRepository.AddNewUser(created);

                    userToCreate.Id = created.Id;
                    userToCreate.Password = created.Password;
                    userToCreate.IsActive = created.IsActive;

                    LogCreatorBc logCreator = new LogCreatorBc();

                    logCreator.CreateNewUserLog(created, loggedInUserVem.UserId, "Creación exitosa", loggedInUserVem);

                    return created.Id;
                }
                else
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(815, loggedInUserVem));
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(802, loggedInUserVem));
        }

        /// <summary>
        /// Creates a user with a partner but no role: no role-level or licensed-user check and no
        /// audit entry.
        /// </summary>
        public long CreateUserWithoutRole(UserVem userToCreate, LoggedInUserVem loggedInUserVem)
        {
            UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);

            bool isUniqueUserName = UserRepository.IsUniqueUserName(userToCreate.UserName);

                if (isUniqueUserName)
                {
                    User created = CreateNewUserWithoutRole(userToCreate, loggerUserVem, loggedInUserVem.ELanguageId);
                    return created.Id;
                }
                else
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(802, loggedInUserVem));
        }

        /// <summary>
        /// Creates a user with partner, role and one branch. It checks only user-name uniqueness,
        /// with no role-level or user-limit check and no audit entry.
        /// </summary>
        public long CreateUserWithBranch(UserVem userToCreate, LoggedInUserVem loggedInUserVem)
        {
            UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);

            bool isUniqueUserName = UserRepository.IsUniqueUserName(userToCreate.UserName);

            if (isUniqueUserName)
            {
                User created = CreateNewUserWithBranch(userToCreate, loggerUserVem);
                return created.Id;
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(802, loggedInUserVem));
        }

        /// <summary>
        /// Same creation without a session; the creator id is given directly and messages are in
        /// Spanish. The new user is flagged to change the password on first use.
        /// </summary>
        public long CreateUserWithBranch(UserVem userToCreate, long appUserId)
        {
            bool isUniqueUserName = UserRepository.IsUniqueUserName(userToCreate.UserName);

            if (isUniqueUserName)
            {
                User created = CreateNewUserWithBranch(userToCreate,appUserId);
                return created.Id;
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(802, (long)Language.Español));
        }

        /// <summary>
        /// Same body as CreateUserWithBranch(UserVem, long).
        /// </summary>
        public long CreateUserIfEmailIsUserNameWithBranch(UserVem userToCreate, long appUserId)
        {
            bool isUniqueUserName = UserRepository.IsUniqueUserName(userToCreate.UserName);

            if (isUniqueUserName)
            {
                User created = CreateNewUserWithBranch(userToCreate, appUserId);
                return created.Id;
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(802, (long)Language.Español));
        }

        /// <summary>
        /// Creates the user through CreateNewUser with its role-level and limit checks, then
        /// attaches branches according to whether the new user is a system user.
        /// </summary>
        public long CreateUserWithBranchLogged(UserVem userToCreate, LoggedInUserVem loggedInUserVem)
        {
            UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);

            bool isUniqueUserName = UserRepository.IsUniqueUserName(userToCreate.UserName);

            if (isUniqueUserName)
            {
                User createdUser = CreateNewUser(userToCreate, loggerUserVem, loggedInUserVem.ELanguageId);
                if (createdUser != null)
                {
                    return CreateUserWithBranchLogged(loggedInUserVem, createdUser);                    
                }
            }

            throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(802, loggedInUserVem));
        }

        /// <summary>
        /// A configured limit of 0 means unlimited. Otherwise the active users of the partner in
        /// the app are counted. Example: limit 5 with 5 active raises 820 carrying "5", while 4
        /// active passes.
        /// </summary>
        private void VerifyNumberOfUsers(long appId, long partnerId, long eLang)
        {
            UsersApplicationBc usersApplications = new UsersApplicationBc();
            long numberOfUsersAllowed = usersApplications.GetUsersByApplicationByAppAndPartner(appId, partnerId);
            if (numberOfUsersAllowed != 0)
            {
                long usersInUse = UserRepository.GetNumberOfActiveUsersByPartnerInApp(appId, partnerId);
                if (usersInUse >= numberOfUsersAllowed)
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(820, numberOfUsersAllowed.ToString(), eLang));
            }
        }

        /// <summary>
        /// A new system user gets every branch of the session's partner, each re-read through
        /// GetBranchByIdWithoutStatus and saved one at a time. A non-system user gets only the
        /// session's branch, and nothing when the session's BranchId is 0.
        /// </summary>
        private long CreateUserWithBranchLogged(LoggedInUserVem loggedInUserVem, User user)
        {
            if (user.IsSystemUser)
            {
                List<Branch> branchList = BranchRepository.GetAllBranchesByPartnerId(loggedInUserVem.PartnerId);
                foreach (var br in branchList)
                {
                    Branch b = BranchRepository.GetBranchByIdWithoutStatus(br.Id);
                    user.Branches.Add(b);
                    UserRepository.UpdateUser();
                }

                return user.Id;
            }
            else
            {
                if (loggedInUserVem.BranchId != 0)
                {
                    Branch b = BranchRepository.GetBranchById(loggedInUserVem.BranchId);
                    user.Branches.Add(b);
                    UserRepository.UpdateUser();
                }
                return user.Id;
            }
        }

        /// <summary>
        /// Same body as CreateUserWithBranchLogged.
        /// </summary>
        public long CreateUserIfEmailIsUserNameWithBranchLogged(UserVem userToCreate, LoggedInUserVem loggedInUserVem)
        {
            UserVem loggerUserVem = ReturnUserBasicsIfValid(loggedInUserVem);

            bool isUniqueUserName = UserRepository.IsUniqueUserName(userToCreate.UserName);

            if (isUniqueUserName)
            {
                User createdUser = CreateNewUser(userToCreate, loggerUserVem, loggedInUserVem.ELanguageId);
                if (createdUser != null)
                {
                    return CreateUserWithBranchLogged(loggedInUserVem, createdUser);
                }
            }

            throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(802, loggedInUserVem));
        }

        /// <summary>
        /// Creates a public, non-system, active account with a random 8-character password and no
        /// partner, role or branch. The caller's object receives the new Id, password and IsActive.
        /// </summary>
        public long CreatePublicUser(UserVem userToCreate, long applicationUserId)
        {
            bool isUniqueUserName = UserRepository.IsUniqueUserName(userToCreate.UserName);

            if (isUniqueUserName)
            {
                User created = new User();
                created.UserName = userToCreate.UserName;
                created.FirstName = userToCreate.FirstName;
                created.LastName = userToCreate.LastName;
                created.Password = PasswordGenerator.CreateRandomPassword(8);
                created.Email = userToCreate.Email;
                created.CreationDate = System.DateTime.Now;
                created.UdateDate = System.DateTime.Now;
                created.CreationUserId = applicationUserId;
                created.UdaterUserId = applicationUserId;
                created.IsActive = true;
                created.IsSystemUser = false;
                created.IsPublic = true;
                UserRepository.AddNewUser(created);
                userToCreate.Id = created.Id;
                userToCreate.Password = created.Password;
                userToCreate.IsActive = created.IsActive;
                return created.Id;
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(802, (long)Language.Español));
        }

        /// <summary>
        /// Turns a user into a partner member: it adds the partner and role and clears IsPublic.
        /// IsSystemUser is not recalculated, and nothing checks for duplicates or validates a
        /// session.
        /// </summary>
        public void UpgradeUser(long userId, long roleId , long partnerId, long loggedInUserId)
        {
            User user = UserRepository.GetUserById(userId);
            Partner partner = PartnerRepository.GetPartnerById(partnerId);
            user.Partners.Add(partner);
            Role role = RoleRepository.GetRoleById(roleId);
            user.Roles.Add(role);
            user.UdateDate = System.DateTime.Now;
            user.UdaterUserId = loggedInUserId;
            user.IsPublic = false;
            UserRepository.UpdateUser();
        }

        /// <summary>
        /// An inactive user is refused without looking up permissions; otherwise authorization
        /// means the repository finds the sub-permission for this role, user and app.
        /// </summary>
        public bool IsUserAuthorized(long userId, long roleId, long subpermisionId, long appId)
        {
            User user = UserRepository.GetUserById(userId);

            if (!user.IsActive)
            {
                return false;
            }
            else
            {
                SubPermission subpermission = RoleRepository.GetSubPermissionFromRoleUserApp(roleId, subpermisionId, userId, appId);
                if (subpermission != null)
                    return true;
                else
                    return false;
            }
        }


        /// <summary>
        /// Same as the four-argument overload, with the status passed on to the sub-permission
        /// lookup.
        /// </summary>
        public bool IsUserAuthorized(long userId, long roleId, long subpermisionId, long appId,long status)
        {
            User user = UserRepository.GetUserById(userId);
            
            if (!user.IsActive)
            {
                return false;
            }
            else
            {
                SubPermission subpermission = RoleRepository.GetSubPermissionFromRoleUserApp(roleId, subpermisionId, userId, appId,status);
                if (subpermission != null)
                    return true;
                else
                    return false;
            }
        }

        public void AddSystemUserToPartner(long partnerId, long appId, LoggedInUserVem loggedInUserVem)
        {
        }

        /// <summary>
        /// Only an active system-user caller may list, otherwise 806. The result is the system
        /// users not yet members of the partner, found with the partner's Users collection.
        /// </summary>
        public List<UserVem> GetSystemUserNoInPartner(long partnerId, long appId, LoggedInUserVem loggedInUserVem)
        {
            UserBc userBc = new UserBc();
            UserVem loggerUserVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            User logger = UserRepository.GetUserById(loggerUserVem.Id);
            List<User> sysUsers = UserRepository.GetSystemUsers();
            List<UserVem> result = new List<UserVem>();
            Partner partner = PartnerRepository.GetPartnerById(partnerId);
            if (logger.IsSystemUser && logger.IsActive)
            {               
                foreach (User user in sysUsers)
                {
                    if (!partner.Users.Contains(user))
                    {
                        UserVem usuarioVem = new UserVem();
                        usuarioVem.Id = user.Id;
                        usuarioVem.FirstName = user.FirstName;
                        usuarioVem.LastName = user.LastName;
                        usuarioVem.UserName = user.UserName;
                        usuarioVem.CreationDate = user.CreationDate;
                        usuarioVem.IsActive = user.IsActive;
                        usuarioVem.CreationDate = user.CreationDate;
                        result.Add(usuarioVem);
                    }
                }
                return result;
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(806, loggedInUserVem));
        }

        /// <summary>
        /// Complement of GetSystemUserNoInPartner: the system users already members of the partner,
        /// under the same caller rule.
        /// </summary>
        public List<UserVem> GetSystemUserInPartner(long partnerId, long appId, LoggedInUserVem loggedInUserVem)
        {
            UserBc userBc = new UserBc();
            UserVem loggerUserVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            User logger = UserRepository.GetUserById(loggerUserVem.Id);
            List<User> sysUsers = UserRepository.GetSystemUsers();
            List<UserVem> result = new List<UserVem>();
            Partner partner = PartnerRepository.GetPartnerById(partnerId);
            if (logger.IsSystemUser && logger.IsActive)
            {
                foreach (User user in sysUsers)
                {
                    if (partner.Users.Contains(user))
                    {
                        UserVem usuarioVem = new UserVem();
                        usuarioVem.Id = user.Id;
                        usuarioVem.FirstName = user.FirstName;
                        usuarioVem.LastName = user.LastName;
                        usuarioVem.UserName = user.UserName;
                        usuarioVem.CreationDate = user.CreationDate;
                        usuarioVem.IsActive = user.IsActive;
                        usuarioVem.CreationDate = user.CreationDate;
                        result.Add(usuarioVem);
                    }
                }
                return result;
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(806, loggedInUserVem));
        }

        /// <summary>
        /// Lists every system user for an active system-user caller; anyone else gets 806.
        /// </summary>
        public List<UserVem> GetAllSystemUser(LoggedInUserVem loggedInUserVem)
        {
            UserBc userBc = new UserBc();
            UserVem loggerUserVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            User logger = UserRepository.GetUserById(loggerUserVem.Id);
            List<User> sysUsers = UserRepository.GetSystemUsers();
            List<UserVem> result = new List<UserVem>();

            if (logger.IsSystemUser && logger.IsActive)
            {
                foreach (User user in sysUsers)
                {
                    UserVem usuarioVem = new UserVem();
                    usuarioVem.Id = user.Id;
                    usuarioVem.FirstName = user.FirstName;
                    usuarioVem.LastName = user.LastName;
                    usuarioVem.UserName = user.UserName;
                    usuarioVem.CreationDate = user.CreationDate;
                    usuarioVem.IsActive = user.IsActive;
                    usuarioVem.CreationDate = user.CreationDate;
                    result.Add(usuarioVem);
                }
                return result;
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(806, loggedInUserVem));
        }

        /// <summary>
        /// Replaces the user's branches in the session's partner with the given list. Missing and
        /// system users raise 807. Editing oneself is allowed only when the list still contains the
        /// session's branch, otherwise 812. Example: a user logged in at branch 4 may submit [4, 6]
        /// for themselves but not [6].
        /// </summary>
        public long AddBrachToUser(List<BranchVem> brachIdList, long userId, LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);
            User user = UserRepository.GetUserById(userId);
            BranchBc branchBc = new BranchBc();
            bool isChangeAllowed = false;


            if (user != null && !user.IsSystemUser) 
            {
                if (loggedInUserVem.UserId != userId)
                {
                    isChangeAllowed = true;
                }
                else
                {
                    foreach (BranchVem brch in brachIdList)
                    {
                        if (brch.Id == loggedInUserVem.BranchId)
                            isChangeAllowed = true;
                    }
                }

                if (isChangeAllowed)
                {
                    foreach (BranchVem brch in brachIdList)
                    {
                        try
                        {
                            // Every branch is checked first, so an inactive branch (814) stops the
                            // call before any membership is removed.
                            BranchVem branchExists = branchBc.GetBranchById(brch.Id, loggedInUserVem);
                            if (!branchExists.IsActive)
                                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(814, loggedInUserVem));
                        }
                        catch (System.Exception e)
                        {
                            throw e;
                        }
                    }

                    // GetBranchByUserId returns only active branches for a non-system user, so
                    // inactive branches the user already holds in this partner are not removed.
                    List<BranchVem> userBranches = GetBranchByUserId(user.Id, loggedInUserVem);

                    foreach (BranchVem brch in userBranches)
                    {
                        if (brch.PartnerId == loggedInUserVem.PartnerId)
                        {
                            Branch branch = BranchRepository.GetBranchById(brch.Id);
                            user.Branches.Remove(branch);
                            UserRepository.UpdateUser();
                        }
                    }                    

                    // Each branch in the list is added and saved one by one, including branches
                    // from other partners.
                    foreach (BranchVem branchVem in brachIdList)
                    {
                        Branch branch = BranchRepository.GetBranchById(branchVem.Id);
                        user.Branches.Add(branch);
                        UserRepository.UpdateUser();
                    }

                    return user.Id;
                }
                else
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(812, loggedInUserVem));
                
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(807, loggedInUserVem));
        }

        /// <summary>
        /// Always ends in NonSystemUserAccessException, after deactivating the session's user and
        /// writing an audit entry.
        /// </summary>
        public void DeactivatedUserByAccessNotAuthorized(LoggedInUserVem loggedInUserVem)
        {
            User logger = UserRepository.GetUserById(loggedInUserVem.UserId);
            logger.IsActive = false;
            UserRepository.UpdateUser();

            LogCreatorBc logCreator = new LogCreatorBc();

            logCreator.CreateNewUserLog(logger, loggedInUserVem.UserId, "user deactivated by access not authorized", loggedInUserVem);
            throw new NonSystemUserAccessException("This user is not authorized please contact the Administrator for further information " + "loogedInUSerRole: " + loggedInUserVem.RoleId);
        }

        /// <summary>
        /// Deactivates by id and always throws, without writing an audit entry.
        /// </summary>
        public void DeactivatedUserByAccessNotAuthorizedByUsuserId(long userId)
        {
            User logger = UserRepository.GetUserById(userId);
            logger.IsActive = false;
            UserRepository.UpdateUser();

            throw new NonSystemUserAccessException("This user is not authorized please contact the Administrator");
        }

        /// <summary>
        /// FirstName carries the full "First Last" name and only Id is set besides it, for display
        /// lists.
        /// </summary>
        public List<UserVem> GetNoSystemUserFromPartnerinApp(LoggedInUserVem loggedInUserVem)
        {
            UserBc userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            List<User> usersList;
            List<UserVem> usersvem = new List<UserVem>();
            usersList = PartnerRepository.GetNoSystemUserFromPartnerinApp(loggedInUserVem.PartnerId, loggedInUserVem.AppId);
            foreach (User user in usersList)
            {
                UserVem userVem = new UserVem();
                userVem.Id = user.Id;
                userVem.FirstName = user.FirstName + " " + user.LastName;
                usersvem.Add(userVem);
            }
            return usersvem;
        }

        /// <summary>
        /// Returns the repository's uniqueness answer after session validation.
        /// </summary>
        public bool CheckIfUserIsUnique(string userName, LoggedInUserVem loggedInUserVem)
        {
            UserBc userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            return UserRepository.IsUniqueUserName(userName);
        }

        /// <summary>
        /// Empty string when the user is missing, otherwise "First Last".
        /// </summary>
        public string GetNameUserById(long userId)
        {
            User user = UserRepository.GetUserById(userId);
            string userName = string.Empty;
            if (user != null){
                userName = user.FirstName + " " + user.LastName;
                return userName;
            }
            return userName;
        }

        /// <summary>
        /// A single entry keyed by user name with "First Last" as value, or an empty dictionary
        /// when the user is missing.
        /// </summary>
        public Dictionary<string,string> GetNameUserAndUserNameById(long userId)
        {
            User user = UserRepository.GetUserById(userId);
            Dictionary<string, string> userName = new Dictionary<string, string>();
            if (user != null)
            {
                userName.Add(user.UserName,user.FirstName + " " + user.LastName);
                return userName;
            }
            return userName;
        }

        /// <summary>
        /// Empty string when the user is missing.
        /// </summary>
        public string GetUserNameById(long userId)
        {
          User user = UserRepository.GetUserById(userId);
            string userName = string.Empty;
             if (user != null){
                userName = user.UserName;
                return userName;
             }
             return userName;
        }

       

        /// <summary>
        /// False when the user is missing, after session validation.
        /// </summary>
        public bool UserIsSystem(long userId, LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);

                User user = UserRepository.GetUserById(userId);
                if (user != null)
                {
                    return user.IsSystemUser;
                }
            
            return false;
        }

        /// <summary>
        /// The same answer as UserIsSystem, without any session validation.
        /// </summary>
        public bool PublicUserIsSystem(long userId)
        {
            User user = UserRepository.GetUserById(userId);
            if (user != null)
            {
                return user.IsSystemUser;
            }
            return false;
        }

        /// <summary>
        /// Replaces every partner the user holds for appId with the given list. Missing and system
        /// users raise 807. Editing oneself is allowed only when the list contains the session's
        /// partner (812). An inactive partner in the list raises 804 with its name before anything
        /// is removed.
        /// </summary>
        public long AddPartnerToUser(List<PartnerVem> partnerVems, long userId,long appId, LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);
            User user = UserRepository.GetUserById(userId);
            PartnerBc partnerBc = new PartnerBc();
            bool isChangeAllowed = false;


            if (user != null && !user.IsSystemUser)
            {
                if (loggedInUserVem.UserId != userId)
                {
                    isChangeAllowed = true;
                }
                else
                {
                    foreach (PartnerVem part in partnerVems)
                    {
                        if (part.Id == loggedInUserVem.PartnerId)
                            isChangeAllowed = true;
                    }
                }

                if (isChangeAllowed)
                {
                    foreach (PartnerVem part in partnerVems)
                    {
                        try
                        {
                            PartnerVem partnerExists = partnerBc.GetPartnerById(part.Id, loggedInUserVem);
                            if (!partnerExists.IsActive)
                                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(804, partnerExists.Name, loggedInUserVem));
                        }
                        catch (System.Exception e)
                        {
                            throw e;
                        }
                    }

                    // Unlike AddBrachToUser, every partner the user holds for the application is
                    // removed, whatever the session's partner is.
                    List<PartnerVem> userPartner = GetPartnerByUserId(user.Id,appId, loggedInUserVem);

                    foreach (PartnerVem partnerVem in userPartner)
                    {
                            Partner partner = PartnerRepository.GetPartnerById(partnerVem.Id);
                            user.Partners.Remove(partner);
                            UserRepository.UpdateUser();
                    }

                    foreach (PartnerVem partnerVem in partnerVems)
                    {
                        Partner partner = PartnerRepository.GetPartnerById(partnerVem.Id);
                        user.Partners.Add(partner);
                        UserRepository.UpdateUser();
                    }

                    return user.Id;
                }
                else
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(812, loggedInUserVem));

            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(807, loggedInUserVem));
        }

        /// <summary>
        /// Lists the user's partners for the application, inactive ones included; a missing user
        /// raises 810.
        /// </summary>
        public List<PartnerVem> GetPartnerByUserId(long userId, long appId, LoggedInUserVem loggedInUserVem)
        {
            List<PartnerVem> result = new List<PartnerVem>();
            User user = UserRepository.GetUserById(userId);

            if (user != null)
            {
                List<Partner> part = UserRepository.GetUserPartnersForAppId(user.Id,appId);

                foreach (Partner partner in part)
                {
                            PartnerVem partnerVem = new PartnerVem();
                            partnerVem.Id = partner.Id;
                            partnerVem.Name = partner.Name;
                            partnerVem.IsActive = partner.IsActive;
                            result.Add(partnerVem);
                }
                return result;
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(810, loggedInUserVem));
        }

        /// <summary>
        /// No session validation; the repository takes appId before partnerId.
        /// </summary>
        public bool PartnerWithoutRoleHasUserInApp(long partnerId,long appId, LoggedInUserVem loggedInUserVem)
        {
            return UserRepository.PartnerWithoutRoleHasUserInApp(appId, partnerId);
        }

        /// <summary>
        /// Returns an empty UserVem, not null, when the partner has no user in the app.
        /// </summary>
        public UserVem GetPartnerIfHasUserInApp(long partnerId, long appId, LoggedInUserVem loggedInUserVem)
        {
            User user=UserRepository.GetPartnerHasUserInApp(appId, partnerId);
            UserVem result = new UserVem();

            if (user != null)
            {
                result.Id = user.Id;
                result.FirstName = user.FirstName;
                result.LastName = user.LastName;
                result.UserName = user.UserName;
                result.CreationDate = user.CreationDate;
                result.IsActive = user.IsActive;
                result.CreationDate = user.CreationDate;
            }
            return result;
        }

        /// <summary>
        /// True when the repository finds any user for the partner in the app.
        /// </summary>
        public bool PartnerHasUserInApplication(long partnerId, long appId, LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);
            User user = UserRepository.GetPartnerHasUserInApp(appId,partnerId);
            
            if (user == null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Keeps only partners with at least one branch, whatever the branches' status.
        /// </summary>
        public List<PartnerVem> GetPartnersWithBranchesFromUserId(long userId, long appId)
        {
            List<Partner> partnerList = UserRepository.GetUserPartnersForAppId(userId,appId);
            List<PartnerVem> result = new List<PartnerVem>();
            foreach (Partner partner in partnerList)
            {
                if (partner.Branches.Count > 0)
                {
                    PartnerVem partnerVem = new PartnerVem();
                    partnerVem.Id = partner.Id;
                    partnerVem.Name = partner.Name;
                    partnerVem.IsActive = partner.IsActive;
                    result.Add(partnerVem);
                }
            }
            return result;
        }

        /// <summary>
        /// True when the user holds any active role in the application, in any partner.
        /// </summary>
        public bool UserHasRoleInApp(long userId, long appId, LoggedInUserVem loggedInUserVem)
    {
        ReturnUserBasicsIfValid(loggedInUserVem);

        User user = UserRepository.GetUserById(userId);

        Role role = user.Roles.Where(r => r.ApplicationId == appId && r.IsActive).FirstOrDefault();
    
        if (role != null)
        {
            return true;
        }

        return false;
    }

        /// <summary>
        /// True only when the user holds that role and it is active.
        /// </summary>
        public bool UserHasRole(long userId, long roleId)
        {
            User user = UserRepository.GetUserById(userId);

            Role role = user.Roles.Where(r => r.Id == roleId && r.IsActive).FirstOrDefault();

            if (role != null)
            {
                return true;
            }

            return false;
        }
       

        /// <summary>
        /// True when the user holds any active role in an application other than appId.
        /// </summary>
        public bool UserHasRoleInAnotherApp(long userId, long appId, LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);

            User user = UserRepository.GetUserById(userId);

            Role role = user.Roles.Where(r => r.ApplicationId != appId && r.IsActive).FirstOrDefault();

            if (role != null)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Role id of the session user in the session's app for another partner, or 0 when there is
        /// none.
        /// </summary>
        public long GetUserRoleByPartnerId(long partnerId,LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);
            Role role = UserRepository.GetUserRoleInApp(loggedInUserVem.UserId, loggedInUserVem.AppId, partnerId);

            if (role != null)
                return role.Id;
            else
                return 0;

        }


        /// <summary>
        /// Uses GetAnyUsersByUserName, the same query the lockout flow falls back to, and maps the
        /// result like GetUserByUserName.
        /// </summary>
        public UserVem GetAnyUserByUserName(string userName)
        {
            User user = UserRepository.GetAnyUsersByUserName(userName);
            if (user != null)
            {
                UserVem userVem = new UserVem();
                userVem.FirstName = user.FirstName;
                userVem.LastName = user.LastName;
                userVem.UserName = user.UserName;
                userVem.Id = user.Id;
                userVem.Email = user.Email;
                userVem.IsActive = user.IsActive;
                userVem.CreationDate = user.CreationDate;
                userVem.LastAccessDate = user.LastAccessDate;
                User creator = UserRepository.GetUserById(user.CreationUserId);
                userVem.CreatorName = creator.FirstName + " " + creator.LastName;
                userVem.UpdateDate = user.UdateDate;
                User updater = UserRepository.GetUserById(user.UdaterUserId);
                userVem.UpdaterName = updater.FirstName + " " + updater.LastName;
                userVem.IsPublic = user.IsPublic;
                return userVem;
            }
            else
                return null;
        }

        /// <summary>
        /// Like GetUserByUserName, but the user is searched only within the given partners.
        /// </summary>
        public UserVem GetUserByUserNameInPartnerList(string userName,List<long> partnerList)
        {
            User user = UserRepository.GetUserByUserNameInPartnerList(userName,partnerList);
            if (user != null)
            {
                UserVem userVem = new UserVem();
                userVem.FirstName = user.FirstName;
                userVem.LastName = user.LastName;
                userVem.UserName = user.UserName;
                userVem.Id = user.Id;
                userVem.Email = user.Email;
                userVem.IsActive = user.IsActive;
                userVem.CreationDate = user.CreationDate;
                userVem.LastAccessDate = user.LastAccessDate;
                User creator = UserRepository.GetUserById(user.CreationUserId);
                userVem.CreatorName = creator.FirstName + " " + creator.LastName;
                userVem.UpdateDate = user.UdateDate;
                User updater = UserRepository.GetUserById(user.UdaterUserId);
                userVem.UpdaterName = updater.FirstName + " " + updater.LastName;
                userVem.IsPublic = user.IsPublic;
                return userVem;
            }
            else
                return null;
        }

        /// <summary>
        /// Returns the reset-reason message only when the user must change the password and a
        /// reason is stored, otherwise an empty string.
        /// </summary>
        public string GetResetPaswordExceptionByLoggedUser(LoggedInUserVem loggedInUserVem)
        {
            User user = UserRepository.GetUserById(loggedInUserVem.UserId);

            if (user != null)
            {
                if (user.IsPasswordGenerationRequired != null && (bool)user.IsPasswordGenerationRequired)
                {
                    if (user.ResetPasswordReason != null)
                        return ConvertEnumToReadableString.GetSpanishResetPasswordReasonExceptions((long)user.ResetPasswordReason, loggedInUserVem.ELanguageId);
                    else
                        return string.Empty;
                    
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Does nothing when the user is missing.
        /// </summary>
        public void SetResetPasswordReason(long userId,long eReason)
        {
            User user = UserRepository.GetUserById(userId);

            if (user != null)
            {
                user.ResetPasswordReason = eReason;
                UserRepository.UpdateUser();
            }
        }


        /// <summary>
        /// Only the partner ids are used; the names in the dictionary are ignored. ToDictionary
        /// raises ArgumentException if the repository returns the same user Id twice.
        /// </summary>
        public Dictionary<long, string> GetLiteUsersByPartnerListAndAppId(Dictionary<long, string> partners, long appId , LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);

            List<UserVem> usersFiltered = UserRepository.GetLiteUserByUserNameInPartnerList(partners.Keys.ToList(), appId);
                

            return usersFiltered.ToDictionary(user => user.Id, user => user.FirstName);
        }

        public Dictionary<long, string> PublicGetUsersByRoleListId(List<long> roleList, LoggedInUserVem loggedInUserVem)
        {
            ReturnUserBasicsIfValid(loggedInUserVem);

            return PublicGetUsersByRoleListId(roleList);
        }

        /// <summary>
        /// Same result as the overload above, without session validation.
        /// </summary>
        public Dictionary<long, string> PublicGetUsersByRoleListId(List<long> roleList)
        {

            List<UserVem> usersFiltered = UserRepository.GetUserByFilterAndRoleId(roleList);

            return usersFiltered.ToDictionary(user => user.Id, user => user.FirstName);
        }

        public UserVem PublicLiteGetUserById(long userId)
        {
            return UserRepository.GetLiteUserById(userId);
        }

        public bool GetUserHasPartner(long userId, long appId, long partnerId)
        {
            return UserRepository.UserIsInPartnerForAppId(userId, appId, partnerId);
        }

        /// <summary>
        /// Returns 0, the default long, when the user has no active partner.
        /// </summary>
        public long GetFirstPartnerByUserId (long userId)
        {
            User user = UserRepository.GetUserById(userId);

            return user.Partners.Where(p => p.IsActive).Select(p => p.Id).FirstOrDefault();
        }



        /// <summary>
        /// Shared creation step. It checks that the role ranks below the creator's (815) and that
        /// the licensed-user limit allows a non-system role, then creates an active, non-public
        /// user with a random 8-character password, the given partner and role, and IsSystemUser
        /// taken from the role. The new Id, password and IsActive are written back into
        /// userToCreate.
        /// </summary>
        private User CreateNewUser(UserVem userToCreate, UserVem loggedUser, long eLang)
        {
            RoleBc roleBc = new RoleBc();
            bool roleLevelIsLower = roleBc.RoleLevelIsLowerThanLoggedRoleLevel(userToCreate.CurrentRoleId, loggedUser.CurrentRoleId);
            if (roleLevelIsLower)
            {
                long appId = 0;
                long partnerId = 0;
                bool isSystemRole = false;
                roleBc.GetAppIdAndPartnerByRoleId(userToCreate.CurrentRoleId, ref appId, ref partnerId,ref isSystemRole);
                if (!isSystemRole)
                    VerifyNumberOfUsers(appId, partnerId, eLang);
                User created = new User();
                created.UserName = userToCreate.UserName;
                created.FirstName = userToCreate.FirstName;
                created.LastName = userToCreate.LastName;
                if (!string.IsNullOrEmpty(userToCreate.SecondLastName))
                    created.SecondLastName = userToCreate.SecondLastName;
                created.Password = PasswordGenerator.CreateRandomPassword(8);
                created.Email = userToCreate.Email;
                created.CreationDate = System.DateTime.Now;
                created.UdateDate = System.DateTime.Now;
                created.CreationUserId = loggedUser.Id;
                created.UdaterUserId = loggedUser.Id;

                Partner partner = PartnerRepository.GetPartnerById(userToCreate.CurrentPartnerId);
                created.Partners.Add(partner);

                Role role = RoleRepository.GetRoleById(userToCreate.CurrentRoleId);
                created.Roles.Add(role);

                created.IsActive = true;
                created.IsPublic = false;

                created.IsSystemUser = role.IsSystemRole;
                UserRepository.AddNewUser(created);
                userToCreate.Id = created.Id;
                userToCreate.Password = created.Password;
                userToCreate.IsActive = created.IsActive;
                return created;
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(815, eLang));
        }

        /// <summary>
        /// Requires a non-null view with user name, first and last name and email, otherwise 814.
        /// It links the partner only, with no role, and leaves IsSystemUser unset.
        /// </summary>
        private User CreateNewUserWithoutRole(UserVem userToCreate, UserVem loggedUser, long eLang)
        {
            User created = new User();
            if (userToCreate != null && userToCreate.UserName != null && userToCreate.FirstName != null && userToCreate.LastName != null && userToCreate.Email !=null)
            {


                created.UserName = userToCreate.UserName;
                created.FirstName = userToCreate.FirstName;
                created.LastName = userToCreate.LastName;
                created.Password = PasswordGenerator.CreateRandomPassword(8);
                created.Email = userToCreate.Email;
                created.CreationDate = System.DateTime.Now;
                created.UdateDate = System.DateTime.Now;
                created.CreationUserId = loggedUser.Id;
                created.UdaterUserId = loggedUser.Id;

                Partner partner = PartnerRepository.GetPartnerById(userToCreate.CurrentPartnerId);
                created.Partners.Add(partner);


                created.IsActive = true;
                created.IsPublic = false;

                UserRepository.AddNewUser(created);
                userToCreate.Id = created.Id;
                userToCreate.Password = created.Password;
                userToCreate.IsActive = created.IsActive;
                return created;
            }
            else
            {
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(814, eLang));
            }
                
        }


        /// <summary>
        /// Creation by id that also forces a password change on first use, with reason NewUser and
        /// a zero failure counter.
        /// </summary>
        private User CreateNewUserWithBranch(UserVem userToCreate,long userId)
        {
            User created = new User();
            created.UserName = userToCreate.UserName;
            created.FirstName = userToCreate.FirstName;
            created.LastName = userToCreate.LastName;
            created.Password = PasswordGenerator.CreateRandomPassword(8);
            created.Email = userToCreate.Email;
            created.CreationDate = System.DateTime.Now;
            created.UdateDate = System.DateTime.Now;
            created.CreationUserId = userId;
            created.UdaterUserId = userId;

            Partner partner = PartnerRepository.GetPartnerById(userToCreate.CurrentPartnerId);
            created.Partners.Add(partner);


            Role role = RoleRepository.GetRoleById(userToCreate.CurrentRoleId);
            created.Roles.Add(role);

            created.IsActive = true;
            created.IsPublic = false;

            created.Branches.Add(BranchRepository.GetBranchById(userToCreate.BranchId));
            created.IsSystemUser = role.IsSystemRole;
            created.IsPasswordGenerationRequired = true;
            created.ResetPasswordReason = (long)EResetPasswordReason.NewUser;
            created.FailedPasswordAttempts = 0;

            UserRepository.AddNewUser(created);
            userToCreate.Id = created.Id;
            userToCreate.Password = created.Password;
            userToCreate.IsActive = created.IsActive;

            return created;
        }

        /// <summary>
        /// Session-based creation with a branch; unlike the id-based overload it sets no
        /// must-change flag or reset reason.
        /// </summary>
        private User CreateNewUserWithBranch(UserVem userToCreate, UserVem loggedUser)
        {
            User created = new User();
            created.UserName = userToCreate.UserName;
            created.FirstName = userToCreate.FirstName;
            created.LastName = userToCreate.LastName;
            created.Password = PasswordGenerator.CreateRandomPassword(8);
            created.Email = userToCreate.Email;
            created.CreationDate = System.DateTime.Now;
            created.UdateDate = System.DateTime.Now;
            created.CreationUserId = loggedUser.Id;
            created.UdaterUserId = loggedUser.Id;

            Partner partner = PartnerRepository.GetPartnerById(userToCreate.CurrentPartnerId);
            created.Partners.Add(partner);

            Role role = RoleRepository.GetRoleById(userToCreate.CurrentRoleId);
            created.Roles.Add(role);

            created.IsActive = true;
            created.IsPublic = false;

            created.Branches.Add(BranchRepository.GetBranchById(userToCreate.BranchId));
            created.IsSystemUser = role.IsSystemRole;

            UserRepository.AddNewUser(created);
            userToCreate.Id = created.Id;
            userToCreate.Password = created.Password;
            userToCreate.IsActive = created.IsActive;
            return created;
        }
        
        /// <summary>
        /// Stamps LastAccessDate with the current local time and saves; GetRole calls it.
        /// </summary>
        private void UpdateUserLastAccess(long userId)
        {
            User updated = UserRepository.GetUserById(userId);
            updated.LastAccessDate = DateTime.Now;
            UserRepository.UpdateUser();
        }

        /// <summary>
        /// Returns true or throws; it never returns false. A missing updater or target raises 808.
        /// A non-system updater aimed at a system user is deactivated and saved before
        /// NonSystemUserAccessException is raised. Every other pairing passes.
        /// </summary>
        private bool IsUpdateAllowed(User updater, User userToUpdate, long eLang)
        {
            if (updater != null)
            {
                if (userToUpdate != null)
                {
                    if (userToUpdate.IsSystemUser)
                    {
                        if(!updater.IsSystemUser)
                        {
                            updater.IsActive = false;
                            UserRepository.UpdateUser();
                            throw new NonSystemUserAccessException("This user is not authorized please contact the Administrator for further information");
                        }
                        else
                        {
                            return true;
                        }
                    }

                    return true;
                }
                else
                    throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(808, eLang));
            }
            else
                throw new SecurityFriendlyException(Dictionary.SecurityDictionary.GetExceptionByCode(808, eLang));
        }

        /// <summary>
        /// Lists each differing field as " prevX old, new Y ;" after "User Updated;". Example: only
        /// the email differs, giving "User Updated; prevEmail a, new b ;". String inequality is
        /// exact and case-sensitive.
        /// </summary>
        private string GetChangesFromUser(User user, UserVem userToUpdate )
        {
            string changes = "User Updated;";
            if (user.UserName != userToUpdate.UserName) changes += string.Format(" prevUserName {0}, new {1} ;", user.UserName, userToUpdate.UserName);
            if (user.FirstName != userToUpdate.FirstName) changes += string.Format(" prevFirstName {0}, new {1} ;", user.FirstName, userToUpdate.FirstName);
            if (user.LastName != userToUpdate.LastName) changes += string.Format(" prevLastName {0}, new {1} ;", user.LastName, userToUpdate.LastName);
            if (user.SecondLastName != userToUpdate.SecondLastName) changes += string.Format(" prevSecondLastName {0}, new {1} ;", user.SecondLastName, userToUpdate.SecondLastName);
            if (user.Email != userToUpdate.Email) changes += string.Format(" prevEmail {0}, new {1} ;", user.Email, userToUpdate.Email);

            return changes;
        }
        


        /// <summary>
        /// A maxLevel of 0 is passed on to the repository.
        /// </summary>
        public List<UserVem> GetUserByFilters(string firstName, string lastName, bool isActive, long partnerId, LoggedInUserVem loggedInUserVem)
        {
            return GetUserByFilters(firstName, lastName, isActive, partnerId, 0, loggedInUserVem);
        }

        /// <summary>
        /// The repository gets the caller's role level and system flag, and the loop keeps only the
        /// first row for each user Id, so a user matched through several roles appears once.
        /// </summary>
        public List<UserVem> GetUserByFiltersWithoutRoles(string firstName, string lastName,string userName, bool isActive, long partnerId,List<long> rolesToExclude, LoggedInUserVem loggedInUserVem)
        {
            List<UserVem> Users = new List<UserVem>();
            User logguedUser = UserRepository.GetUserById(loggedInUserVem.UserId);
            RoleBc rolBc = new RoleBc();
            long logguedUserRoleLevel = rolBc.GetRoleLevelById(loggedInUserVem.RoleId);

            List<User> usersByFilter = UserRepository.GetUserByFiltersWithoutRoles(firstName, lastName, userName,
                                                        isActive, partnerId, loggedInUserVem.AppId, logguedUserRoleLevel,
                                                        rolesToExclude, logguedUser.IsSystemUser);

            List<long> usersAdded = new List<long>();

            foreach (User usr in usersByFilter)
            {
                if (!usersAdded.Contains(usr.Id))
                {
                    UserVem user = new UserVem();
                    user.Id = usr.Id;
                    user.UserName = usr.UserName;
                    user.FirstName = usr.FirstName;
                    user.LastName = usr.LastName;
                    user.Email = usr.Email;
                    user.IsActive = usr.IsActive;
                    user.LastAccessDate = usr.LastAccessDate;
                    user.IsPublic = usr.IsPublic;

                    Users.Add(user);
                    usersAdded.Add(usr.Id);
                }
            }

            return Users;
        }

        /// <summary>
        /// Deduplicates by Id like GetUserByFiltersWithoutRoles. CurrentRoleId and CurrentRoleLevel
        /// come from the first active role in the session's partner and application, and stay at
        /// their defaults when there is none or the level is null.
        /// </summary>
        public List<UserVem> GetUserByFilters(string firstName, string lastName, bool isActive, long partnerId, long maxLevel, LoggedInUserVem loggedInUserVem)
        {
            List<UserVem> Users = new List<UserVem>();
            User logguedUser = UserRepository.GetUserById(loggedInUserVem.UserId);
            RoleBc rolBc = new RoleBc();
            long logguedUserRoleLevel = rolBc.GetRoleLevelById(loggedInUserVem.RoleId);

            List<User> usersByFilter = UserRepository.GetUserByFilters(firstName, lastName, isActive, partnerId, loggedInUserVem.AppId, logguedUserRoleLevel, maxLevel , logguedUser.IsSystemUser);


            List<long> usersAdded = new List<long>();

            foreach (User usr in usersByFilter)
            {
                if (!usersAdded.Contains(usr.Id))
                {
                    UserVem user = new UserVem();
                    user.Id = usr.Id;
                    user.UserName = usr.UserName;
                    user.FirstName = usr.FirstName;
                    user.LastName = usr.LastName;
                    user.Email = usr.Email;
                    user.IsActive = usr.IsActive;
                    if (usr.Roles != null)
                    {
                        Role firstRole = usr.Roles.Where(r => r.IsActive && r.PartnerId == loggedInUserVem.PartnerId
                            && r.ApplicationId == loggedInUserVem.AppId).FirstOrDefault();
                        if (firstRole != null)
                        {
                            user.CurrentRoleId = firstRole.Id;
                            
                            if (firstRole.RoleLevel != null)
                                user.CurrentRoleLevel = (long)firstRole.RoleLevel;

                        }
                    }
                    user.LastAccessDate = usr.LastAccessDate;
                    user.IsPublic = usr.IsPublic;

                    Users.Add(user);
                    usersAdded.Add(usr.Id);
                }
            }

            return Users;
        }

        /// <summary>
        /// Deduplicates by Id and computes AffiliationComplete. Example: both flags false or null
        /// give true, while a pending email confirmation gives false.
        /// </summary>
        public List<UserVem> GetUserByFilterAndRoleId(long roleId, string firstName, string lastName, string userName, bool isActive, LoggedInUserVem loggedInUserVem)
        {
            UserBc userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            List<UserVem> users = new List<UserVem>();
            List<User> usersByFilterAndRoleId = UserRepository.GetUserByFilterAndRoleId(roleId, firstName, lastName, userName, isActive);
            List<long> usersAdded = new List<long>();

            foreach (User usr in usersByFilterAndRoleId)
            {
                if (!usersAdded.Contains(usr.Id))
                {
                    UserVem user = new UserVem();
                    user.Id = usr.Id;
                    user.UserName = usr.UserName;
                    user.FirstName = usr.FirstName;
                    user.LastName = usr.LastName;
                    user.Email = usr.Email;
                    user.IsActive = usr.IsActive;
                    if (usr.IsEmailConfirmationRequired != null)
                        user.IsEmailConfirmationRequired = (bool)usr.IsEmailConfirmationRequired;

                    if (usr.IsPasswordGenerationRequired != null)
                        user.IsPasswordGenerationRequired = (bool)usr.IsPasswordGenerationRequired;

                    user.IsActive = usr.IsActive;

                    user.AffiliationComplete = !user.IsEmailConfirmationRequired && !user.IsPasswordGenerationRequired;


                    user.LastAccessDate = usr.LastAccessDate;
                    users.Add(user);
                    usersAdded.Add(usr.Id);
                }
            }
            return users;
        }

        /// <summary>
        /// Same as GetUserByFilterAndRoleId, with the stored password also copied into each view.
        /// </summary>
        public List<UserVem> GetUserByFilterAndRoleIdWithPassword(long roleId, string firstName, string lastName, string userName, bool isActive, LoggedInUserVem loggedInUserVem)
        {
            UserBc userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            List<UserVem> users = new List<UserVem>();
            List<User> usersByFilterAndRoleId = UserRepository.GetUserByFilterAndRoleId(roleId, firstName, lastName, userName, isActive);
            List<long> usersAdded = new List<long>();

            foreach (User usr in usersByFilterAndRoleId)
            {
                if (!usersAdded.Contains(usr.Id))
                {
                    UserVem user = new UserVem();
                    user.Id = usr.Id;
                    user.UserName = usr.UserName;
                    user.FirstName = usr.FirstName;
                    user.LastName = usr.LastName;
                    user.Email = usr.Email;
                    user.Password = usr.Password;
                    user.IsActive = usr.IsActive;
                    if (usr.IsEmailConfirmationRequired != null)
                        user.IsEmailConfirmationRequired = (bool)usr.IsEmailConfirmationRequired;

                    if (usr.IsPasswordGenerationRequired != null)
                        user.IsPasswordGenerationRequired = (bool)usr.IsPasswordGenerationRequired;

                    user.IsActive = usr.IsActive;

                    user.AffiliationComplete = !user.IsEmailConfirmationRequired && !user.IsPasswordGenerationRequired;

                    user.LastAccessDate = usr.LastAccessDate;
                    users.Add(user);
                    usersAdded.Add(usr.Id);
                }
            }
            return users;
        }



    }
}
