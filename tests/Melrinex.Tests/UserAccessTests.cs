/*
 * Tests seat limits, login tokens and per-language messages against the shared test database. Each
 * test class prepares that database through TestDatabase.Ensure in its constructor. Each test
 * builds its own application, partner and roles through SecuritySetUp or UserTests.Manager, so the
 * users it counts are ones it created itself. The seat test takes one UsersApplication record
 * through create, refusal, raise, deactivate and reactivate, and checks user creation and
 * activation against the limit at each step. The token test follows one user from login through a
 * lock after repeated failures.
 */
using System;
using Melrinex.Security.BC;
using Melrinex.Security.Dictionary;
using Melrinex.Security.Exception;
using Melrinex.Security.Utilities;
using Melrinex.Security.VEM;
using Xunit;

namespace Melrinex.Tests
{
    public class UserAccessTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so Ensure runs before each one. Its lock and
        /// created flag let only the first call start SQLite and create the database.
        /// </summary>
        public UserAccessTests()
        {
            TestDatabase.Ensure();
        }

        [Fact]
        public void SeatsOfAPartnerLimitItsActiveUsers()
        {
            long appId, partnerId, roleId;
            // Manager fills the three out ids for a fresh application and partner and returns the
            // manager's session. roleId is the ordinary role later given to the users these tests
            // create.
            LoggedInUserVem manager = UserTests.Manager(out appId, out partnerId, out roleId);
            LoggedInUserVem admin = SecuritySetUp.SystemAdmin();
            var bc = new UsersApplicationBc();

            // Only the administrator session may write seats. The returned id is kept so that
            // later calls update, deactivate and reactivate this same record. The limit starts at
            // 2.
            long seatsId = bc.CreateOrUpdateUsersApplication(new UsersApplicationVem { NumberOfUsers = 2 }, appId, partnerId, admin);
            UsersApplicationVem seats = bc.GetUsersApplicationById(seatsId, admin);
            Assert.Equal(new[] { 2, appId, partnerId }, new[] { seats.NumberOfUsers, seats.ApplicationId, seats.PartnerId });
            Assert.True(seats.IsActive);
            // The manager session is refused both when writing seats and when deactivating the
            // seats of the application and partner pair.
            Assert.Throws<SecurityFriendlyException>(() => bc.CreateOrUpdateUsersApplication(new UsersApplicationVem { NumberOfUsers = 9 }, appId, partnerId, manager));
            Assert.Throws<SecurityFriendlyException>(() => bc.DeactivateUsersApplicationsByAppAndPartner(appId, partnerId, manager));

            // The manager and one user take both seats: a further user is refused, and so is activating one.
            UserVem user = SecuritySetUp.CreateUser(partnerId, roleId);
            Assert.Throws<SecurityFriendlyException>(() => new UserBc().CreateUser(SecuritySetUp.NewUser(partnerId, roleId), manager));
            // Trace with 2 seats: the manager and user are active, so a third user is refused.
            // Deactivating user frees a seat and secondId is created. Reactivating user would then
            // make three active users and is refused.
            new UserBc().DeactivateUser(user.Id, manager);
            long secondId = new UserBc().CreateUser(SecuritySetUp.NewUser(partnerId, roleId), manager);
            Assert.Throws<SecurityFriendlyException>(() => new UserBc().ActivateUser(user.Id, manager));

            // Passing Id = seatsId makes the same call update the record instead of adding one.
            // Raising the limit to 3 lets user be activated next to the manager and secondId.
            bc.CreateOrUpdateUsersApplication(new UsersApplicationVem { Id = seatsId, NumberOfUsers = 3 }, appId, partnerId, admin);
            Assert.Equal(3, bc.GetUsersApplicationByAppAndPartner(appId, partnerId, admin).NumberOfUsers);
            new UserBc().ActivateUser(user.Id, manager);
            Assert.True(new UserBc().GetBasicInformationToUserById(user.Id).IsActive);

            // Deactivated seats no longer limit the partner, activated ones do again.
            bc.DeactivateUsersApplication(seatsId, admin);
            Assert.False(bc.GetUsersApplicationById(seatsId, admin).IsActive);
            // While the seats record is inactive, GetUsersByApplicationByAppAndPartner reports 0
            // instead of 3. The next CreateUser then passes, giving four active users.
            Assert.Equal(0, bc.GetUsersByApplicationByAppAndPartner(appId, partnerId));
            new UserBc().CreateUser(SecuritySetUp.NewUser(partnerId, roleId), manager);
            bc.ActivateUsersApplication(seatsId, admin);
            // Reactivating the record brings the limit of 3 back, and the four active users now
            // exceed it, so one more user is refused.
            Assert.Equal(3, bc.GetUsersByApplicationByAppAndPartner(appId, partnerId));
            Assert.Throws<SecurityFriendlyException>(() => new UserBc().CreateUser(SecuritySetUp.NewUser(partnerId, roleId), manager));
            // secondId is only checked here, which confirms that the create made after the
            // deactivation stored a user.
            Assert.NotEqual(0, secondId);
        }

        [Fact]
        public void TokensLogInByPasswordAndByTokenUntilTheyExpire()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            UserVem user = SecuritySetUp.CreateUser(partnerId, roleId);

            // On success GetUserByUserLogin returns a map read by the keys "Id", "UserName" and
            // "Token". Further down, a wrong password returns null instead.
            var login = new UserTokenBc().GetUserByUserLogin(user.UserName, user.Password);
            Assert.Equal(user.Id.ToString() + " " + user.UserName, login["Id"] + " " + login["UserName"]);
            // Logging in again by password returns the same token rather than a new one, and that
            // token resolves back to the user.
            Assert.Equal(login["Token"], new UserTokenBc().GetUserByUserLogin(user.UserName, user.Password)["Token"]);
            Assert.Equal(user.Id.ToString(), new UserTokenBc().GetUserByToken(login["Token"])["Id"]);
            // An unknown token yields null, not an exception.
            Assert.Null(new UserTokenBc().GetUserByToken(Guid.NewGuid().ToString()));

            string stored = Guid.NewGuid().ToString();
            // CreateNewUserToken stores a token value chosen by the caller. A nonzero result means
            // it was saved, and the token then resolves to the user like a login token.
            Assert.NotEqual(0, new UserTokenBc().CreateNewUserToken(user.Id, appId, stored, SecuritySetUp.SystemAdmin()));
            Assert.Equal(user.Id.ToString(), new UserTokenBc().GetUserByToken(stored)["Id"]);

            // Failed attempts deactivate the user at MaxAttemptsToDeactiveUser (3), a success in between starts the count again; its token is refused then.
            Assert.Null(new UserTokenBc().GetUserByUserLogin(user.UserName, "wrong"));
            Assert.NotNull(new UserTokenBc().GetUserByUserLogin(user.UserName, user.Password));
            Assert.Null(new UserTokenBc().GetUserByUserLogin(user.UserName, "wrong"));
            Assert.Null(new UserTokenBc().GetUserByUserLogin(user.UserName, "wrong"));
            // Trace: fail 1, then a success resets the count, then fail 1, fail 2, fail 3. The
            // third failure throws instead of returning null, with reset-reason exception 1 in
            // language 1 as its message.
            var locked = Assert.Throws<SecurityFriendlyException>(() => new UserTokenBc().GetUserByUserLogin(user.UserName, "wrong"));
            Assert.Equal(ConvertEnumToReadableString.GetSpanishResetPasswordReasonExceptions(1, 1), locked.Message);
            // After the lock, even the right password returns null, and the token from the first
            // login no longer resolves.
            Assert.Null(new UserTokenBc().GetUserByUserLogin(user.UserName, user.Password));
            Assert.Null(new UserTokenBc().GetUserByToken(login["Token"]));
        }

        [Fact]
        public void MessagesAnswerInTheCallersLanguage()
        {
            // Language 1 gives the Spanish text and 2 the English one. Code 0 falls back to the
            // Spanish text.
            Assert.Equal("El usuario que está buscando no se encuentra", SecurityDictionary.GetExceptionByCode(810, 1));
            Assert.Equal("User name was not found", SecurityDictionary.GetExceptionByCode(810, 2));
            Assert.Equal(SecurityDictionary.GetExceptionByCode(810, 1), SecurityDictionary.GetExceptionByCode(810, 0));
            // This overload reads the language from the LoggedInUserVem and puts the "7" into the
            // message.
            Assert.Equal("You've reached the max allowed users, allowed (7)", SecurityDictionary.GetExceptionByCode(820, "7", new LoggedInUserVem { ELanguageId = 2 }));
            Assert.Equal("Reset password request", ConvertEnumToReadableString.GetSpanishResetPasswordReason(4, 2));
            Assert.Equal("Solicitud de Restablecimiento de contraseña", ConvertEnumToReadableString.GetSpanishResetPasswordReason(4, 1));
            Assert.StartsWith("Your account has been deactivated", ConvertEnumToReadableString.GetSpanishResetPasswordReasonExceptions(1, 2));

            // Password, e-mail and security messages of UserBc follow the logged-in user's language.
            long appId, partnerId, roleId;
            LoggedInUserVem spanish = UserTests.Manager(out appId, out partnerId, out roleId);
            // english is built from the manager's own ids, and its ELanguageId is then set to 2.
            // The same calls therefore differ only in language.
            LoggedInUserVem english = SecuritySetUp.LoggedIn(spanish.UserId, appId, partnerId, spanish.RoleId);
            english.ELanguageId = 2;
            UserVem user = SecuritySetUp.CreateUser(partnerId, roleId);
            // Requiring e-mail confirmation makes EmailValidationSkipped throw, and the wrong code
            // makes ConfirmEmail throw, in both rounds of the loop.
            new UserBc().MarkEmailConfirmationRequired(user.Id, true, spanish);
            // Each row holds a language code, then the expected messages of the wrong old
            // password, the unvalidated e-mail and the wrong verification code.
            foreach (var expected in new[] {
                new[] { "1", "La contraseña no coincide verifique y vuelva a intentarlo", "No es posible continuar, debe realizar una validación de correo electrónico", "El código de verificación es incorrecto, revise su correo o intente de nuevo." },
                new[] { "2", "The passonf doesn't match, verify and try again", "Unable to continue, you must validate your e-mail address", "The verification code it's invalid,please check your email and try again" } })
            {
                // The first element of the row picks which session runs the three failing calls.
                LoggedInUserVem loggedIn = expected[0] == "1" ? spanish : english;
                Assert.Equal(expected[1], Assert.Throws<PasswordException>(() => new UserBc().UpdateUserPasswordAdvancedSecurity(user.Id, "wrong", "New-1", loggedIn)).Message);
                Assert.Equal(expected[2], Assert.Throws<EmailException>(() => new UserBc().EmailValidationSkipped(user.Id, loggedIn)).Message);
                Assert.Equal(expected[3], Assert.Throws<SecurityFriendlyException>(() => new UserBc().ConfirmEmail(user.Id, "wrong", loggedIn)).Message);
            }
        }
    }
}
