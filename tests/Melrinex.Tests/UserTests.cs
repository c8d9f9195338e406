/*
 * Tests user updates, password and e-mail flows, activation and user listings of UserBc, PartnerBc
 * and ApplicationBc on the shared test database. Every test starts from Manager, which gives it a
 * fresh application and partner, so the listed ids can be compared exactly. Users are made through
 * SecuritySetUp or through local lambdas that give them one unique first name, so the name filters
 * select only this test's rows. State changes are read back through a call made without a caller
 * session. Lists are sorted by id before comparison, so the order the methods return users in does
 * not matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrinex.Security.BC;
using Melrinex.Security.EDM;
using Melrinex.Security.Exception;
using Melrinex.Security.Repositories;
using Melrinex.Security.VEM;
using Xunit;

namespace Melrinex.Tests
{
    public class UserTests
    {
        /// <summary>
        /// Runs before every test; Ensure creates the database only on its first call.
        /// </summary>
        public UserTests()
        {
            TestDatabase.Ensure();
        }

        /// <summary>An application and partner with a role of level 5, and a manager of level 2 logged in to them.</summary>
        internal static LoggedInUserVem Manager(out long appId, out long partnerId, out long roleId)
        {
            // The out ids come from CreateApplicationPartnerRole. The manager gets its own role,
            // created with 2 as the last argument, while roleId stays the role for users the tests
            // create. UserAccessTests also calls this.
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            long managerRoleId = SecuritySetUp.CreateRole(appId, partnerId, 2);
            UserVem manager = SecuritySetUp.CreateUser(partnerId, managerRoleId);
            return SecuritySetUp.LoggedIn(manager.Id, appId, partnerId, managerRoleId);
        }

        private static UserVem Stored(long userId)
        {
            // Takes no session, so tests use it to see stored values such as Email, Password and
            // IsActive after an action.
            return new UserBc().GetBasicInformationToUserById(userId);
        }

        private static long CreateBranch(long partnerId)
        {
            // The branch id is found by its unique name among the partner's branches. Single
            // throws unless exactly one branch has that name.
            string name = SecuritySetUp.Unique("Branch");
            new BranchBc().CreateNewBranch(new BranchVem { Name = name, PartnerId = partnerId }, SecuritySetUp.SystemAdmin());
            return new BranchBc().PublicGetBranchNamesByPartnerId(partnerId).Single(b => b.Name == name).Id;
        }

        private static IEnumerable<long> Ids(IEnumerable<UserVem> users)
        {
            // Sorting lets Assert.Equal compare against an ascending list whatever order the
            // lookup returned.
            return users.Select(u => u.Id).OrderBy(i => i);
        }

        [Fact]
        public void UpdatesChangeDataEmailUserNameRolesAndBranches()
        {
            long appId, partnerId, roleId;
            LoggedInUserVem manager = Manager(out appId, out partnerId, out roleId);
            long otherRoleId = SecuritySetUp.CreateRole(appId, partnerId, 6);
            UserVem user = SecuritySetUp.CreateUser(partnerId, roleId);

            string userName = SecuritySetUp.Unique("renamed");
            // Besides renaming, UpdateUser replaces the user's role by CurrentRoleId.
            // GetUserByUserName finding the new name under the same Id shows the rename.
            new UserBc().UpdateUser(new UserVem { Id = user.Id, UserName = userName, FirstName = "Ana", LastName = "Ruiz", Email = userName + "@example.com", CurrentRoleId = otherRoleId }, manager);
            UserVem updated = new UserBc().GetUserByUserName(userName);
            Assert.Equal(user.Id, updated.Id);
            Assert.Equal("Ana Ruiz " + userName + "@example.com", updated.FirstName + " " + updated.LastName + " " + updated.Email);
            // Only otherRoleId is left, so the old role was replaced rather than added to.
            Assert.Equal(new[] { otherRoleId }, new UserBc().GetRoles(user.Id, appId, partnerId));

            // A user name another user has, and an update of oneself, are refused.
            UserVem other = SecuritySetUp.CreateUser(partnerId, roleId);
            // other may not take a user name that user already holds.
            Assert.Throws<SecurityFriendlyException>(() => new UserBc().UpdateUser(new UserVem { Id = other.Id, UserName = userName, FirstName = "X", LastName = "Y", Email = "x@example.com", CurrentRoleId = roleId }, manager));
            Assert.Throws<SecurityFriendlyException>(() => new UserBc().UpdateUser(new UserVem { Id = manager.UserId, UserName = SecuritySetUp.Unique("self"), CurrentRoleId = roleId }, manager));

            // Each step is read back with GetRoles. UpdateRolesUser sets roleId back,
            // RemoveRolesToUserId leaves no role, and AddRolesToUser adds one by id.
            new UserBc().UpdateRolesUser(new UserVem { Id = user.Id, UserName = userName, CurrentRoleId = roleId }, manager);
            Assert.Equal(new[] { roleId }, new UserBc().GetRoles(user.Id, appId, partnerId));
            new UserBc().RemoveRolesToUserId(user.Id, new List<long> { roleId });
            Assert.Empty(new UserBc().GetRoles(user.Id, appId, partnerId));
            new UserBc().AddRolesToUser(otherRoleId, user.Id);
            Assert.Equal(new[] { otherRoleId }, new UserBc().GetRoles(user.Id, appId, partnerId));

            new UserBc().UpdateUserEmail(user.Id, "mail-" + userName + "@example.com", manager);
            Assert.Equal("mail-" + userName + "@example.com", Stored(user.Id).Email);
            string secondName = SecuritySetUp.Unique("basic");
            // The arguments are e-mail, user name, first, last and second last name in that order,
            // as the joined assertion below shows.
            new UserBc().UpdateUserBasicalInfo(user.Id, secondName + "@example.com", secondName, "Eva", "Soto", "Paz", manager);
            updated = new UserBc().GetUserById(user.Id, manager);
            Assert.Equal(secondName + " Eva Soto Paz " + secondName + "@example.com", updated.UserName + " " + updated.FirstName + " " + updated.LastName + " " + updated.SecondLastName + " " + updated.Email);

            // The user's branches of the manager's partner are replaced by the given ones.
            long firstBranchId = CreateBranch(partnerId), secondBranchId = CreateBranch(partnerId);
            new UserBc().AddBrachToUser(new List<BranchVem> { new BranchVem { Id = firstBranchId } }, user.Id, manager);
            new UserBc().AddBrachToUser(new List<BranchVem> { new BranchVem { Id = secondBranchId } }, user.Id, manager);
            // After firstBranchId and then secondBranchId are given in two calls, only
            // secondBranchId is returned.
            Assert.Equal(new[] { secondBranchId }, new UserBc().GetBranchFromUserId(user.Id, appId, partnerId).Select(b => b.Id));
        }

        [Fact]
        public void PasswordChangesNeedTheOldPasswordAndTheAdvancedOneClearsTheResetFlags()
        {
            long appId, partnerId, roleId;
            LoggedInUserVem manager = Manager(out appId, out partnerId, out roleId);
            UserVem user = SecuritySetUp.CreateUser(partnerId, roleId);
            // self is the user's own session, so the checks below read that user's own password
            // flags.
            LoggedInUserVem self = SecuritySetUp.LoggedIn(user.Id, appId, partnerId, roleId);

            // The old password must match: the stored one followed by "New-1" succeeds, and
            // "wrong" is refused.
            new UserBc().UpdateUserPassword(user.Id, user.Password, "New-1", self);
            Assert.NotNull(new UserBc().AutenticateUser(user.UserName, "New-1"));
            Assert.Throws<SecurityFriendlyException>(() => new UserBc().UpdateUserPassword(user.Id, "wrong", "New-2", self));

            new UserBc().ResetPasswordAdvancedSecurity(user.Id, manager);
            // The generated password is read back so the test can supply it as the old password.
            // Until it is changed, the user's session is refused with PasswordException.
            string reset = Stored(user.Id).Password;
            Assert.Throws<PasswordException>(() => new UserBc().ReturnUserBasicsIfValid(self));
            Assert.Throws<PasswordException>(() => new UserBc().UpdateUserPasswordAdvancedSecurity(user.Id, "wrong", "New-3", manager));
            // With the generated password as the old one, the change succeeds even though the
            // manager calls it. Afterwards the session is valid again and the reset message is
            // empty.
            new UserBc().UpdateUserPasswordAdvancedSecurity(user.Id, reset, "New-3", manager);
            Assert.Equal(user.Id, new UserBc().ReturnUserBasicsIfValid(self).Id);
            Assert.Equal(string.Empty, new UserBc().GetResetPaswordExceptionByLoggedUser(self));
            Assert.NotNull(new UserBc().AutenticateUserAdvanceSecurity(user.UserName, "New-3"));
        }

        [Fact]
        public void PasswordResetsAndEmailConfirmationFlows()
        {
            long appId, partnerId, roleId;
            LoggedInUserVem manager = Manager(out appId, out partnerId, out roleId);
            UserVem user = SecuritySetUp.CreateUser(partnerId, roleId);
            LoggedInUserVem self = SecuritySetUp.LoggedIn(user.Id, appId, partnerId, roleId);

            string password = user.Password;
            // Runs one reset and checks that the stored password changed and is 8 characters long.
            // It then remembers the new password, so the next reset is compared with the latest
            // value.
            Action<Action> resetsPassword = reset =>
            {
                reset();
                string renewed = Stored(user.Id).Password;
                Assert.NotEqual(password, renewed);
                Assert.Equal(8, renewed.Length);
                password = renewed;
            };
            resetsPassword(() => new UserBc().ResetPassword(user.Id, manager));
            // The forgotten-password resets take the application id instead of a caller session.
            resetsPassword(() => new UserBc().ResetOnForgotPassword(user.Id, appId));
            resetsPassword(() => new UserBc().ResetOnForgotPasswordAdvancedSecurity(user.Id, appId));
            // After these resets the user must generate a password, and its session reports
            // reset-reason exception 4 in language 1.
            Assert.True(new UserBc().GetUserById(user.Id, manager).IsPasswordGenerationRequired);
            Assert.Equal(Melrinex.Security.Utilities.ConvertEnumToReadableString.GetSpanishResetPasswordReasonExceptions(4, 1), new UserBc().GetResetPaswordExceptionByLoggedUser(self));
            // The user has no role in application 1.
            Assert.Throws<SecurityFriendlyException>(() => new UserBc().ResetOnForgotPassword(user.Id, 1));

            // Passing false clears the password flag that the resets set.
            new UserBc().MarkPasswordConfirmationRequired(user.Id, false, manager);
            Assert.False(new UserBc().GetUserById(user.Id, manager).IsPasswordGenerationRequired);
            new UserBc().MarkEmailConfirmationRequired(user.Id, true, manager);
            UserVem marked = new UserBc().GetUserById(user.Id, manager);
            Assert.True(marked.IsEmailConfirmationRequired);
            // Marking e-mail confirmation produces a 5-character code, which is read back to
            // confirm with below.
            Assert.Equal(5, marked.ConfirmationCode.Length);
            // Forgotten password with e-mail validation waits for the confirmation; a wrong code is refused.
            Assert.Throws<SecurityFriendlyException>(() => new UserBc().ResetOnForgotPasswordValidateEmail(user.Id, appId, 1));
            // The code with an extra character is refused. The exact code clears
            // IsEmailConfirmationRequired, and then the e-mail-validating reset goes through.
            Assert.Throws<SecurityFriendlyException>(() => new UserBc().ConfirmEmail(user.Id, marked.ConfirmationCode + "x", manager));
            new UserBc().ConfirmEmail(user.Id, marked.ConfirmationCode, manager);
            Assert.False(new UserBc().GetUserById(user.Id, manager).IsEmailConfirmationRequired);
            resetsPassword(() => new UserBc().ResetOnForgotPasswordValidateEmail(user.Id, appId, 1));

            // One skip of the e-mail validation is allowed and read back, the next is refused.
            new UserBc().MarkPasswordAndMailConfirmationRequired(user.Id, false, true, 1, manager);
            // Right after the marking, EmailValidationSkipped throws EmailException. It returns
            // true only once SkipEmailValidationRequired has been called.
            Assert.Throws<EmailException>(() => new UserBc().EmailValidationSkipped(user.Id, manager));
            new UserBc().SkipEmailValidationRequired(user.Id, manager);
            Assert.True(new UserBc().EmailValidationSkipped(user.Id, manager));
            Assert.Throws<SecurityFriendlyException>(() => new UserBc().SkipEmailValidationRequired(user.Id, manager));

            // Set back to the user name: both are to be renewed, and the advanced check refuses the user until then.
            Assert.Equal(user.Id, new UserBc().ReturnUserBasicsIfValidAdvancedSecurity(self).Id);
            // This variant takes the caller's user id and the application id rather than a
            // session.
            new UserBc().MarkPasswordAndMailConfirmationRequiredAndSetPaswordAsUserName(user.Id, manager.UserId, appId);
            Assert.Equal(user.UserName, Stored(user.Id).Password);
            Assert.True(new UserBc().GetUserById(user.Id, manager).IsEmailConfirmationRequired);
            Assert.Throws<PasswordException>(() => new UserBc().ReturnUserBasicsIfValidAdvancedSecurity(self));
        }

        [Fact]
        public void DeactivatedUsersCannotLogInUntilActivated()
        {
            long appId, partnerId, roleId;
            LoggedInUserVem manager = Manager(out appId, out partnerId, out roleId);
            UserVem user = SecuritySetUp.CreateUser(partnerId, roleId);
            // Reads the user through the partner-and-application list, which also includes
            // inactive users, so the flags can be read after a deactivation.
            Func<UserVem> listed = () => new UserBc().GetUsersFromPartnerinApp(partnerId, appId, manager).Single(u => u.Id == user.Id);

            new UserBc().DeactivateUser(user.Id, manager);
            // An inactive user makes AutenticateUser return null rather than throw.
            Assert.Null(new UserBc().AutenticateUser(user.UserName, user.Password));
            new UserBc().ActivateUser(user.Id, manager);
            Assert.Equal(user.Id, new UserBc().AutenticateUser(user.UserName, user.Password).Id);
            // A manager cannot deactivate itself.
            Assert.Throws<SecurityFriendlyException>(() => new UserBc().DeactivateUser(manager.UserId, manager));

            // Forced deactivation blocks the user by billing until activated again.
            new UserBc().ForcedDeactivateUser(user.Id, manager);
            // Both flags are joined into one string so one assertion checks them together. Forced
            // deactivation clears IsActive and sets BlockedByBillingServices.
            Assert.Equal("False True", listed().IsActive + " " + listed().BlockedByBillingServices);
            Assert.Null(new UserBc().AutenticateUser(user.UserName, user.Password));
            // These overloads take the caller's user id instead of a session. Activation clears
            // the billing block again.
            new UserBc().ActivateUser(user.Id, manager.UserId);
            Assert.Equal("True False", listed().IsActive + " " + listed().BlockedByBillingServices);
            new UserBc().ForcedDeactivateUser(user.Id, manager.UserId);
            Assert.False(listed().IsActive);

            // A role level above the manager's is not deactivated; one below is.
            long topRoleId = SecuritySetUp.CreateRole(appId, partnerId, 1);
            UserVem top = SecuritySetUp.CreateUser(partnerId, topRoleId);
            UserVem low = SecuritySetUp.CreateUser(partnerId, roleId);
            // top has the role created with 1 and stays active. low, in the ordinary role, is
            // deactivated.
            new UserBc().DeactivateUserWithRoleLevel(top.Id, manager);
            new UserBc().DeactivateUserWithRoleLevel(low.Id, manager);
            Assert.True(Stored(top.Id).IsActive);
            Assert.False(Stored(low.Id).IsActive);

            // Access not authorised deactivates the user.
            Assert.Throws<NonSystemUserAccessException>(() => new UserBc().DeactivatedUserByAccessNotAuthorized(SecuritySetUp.LoggedIn(top.Id, appId, partnerId, topRoleId)));
            // The call throws NonSystemUserAccessException, yet the user stays deactivated, as the
            // null login shows. The ByUsuserId variant needs only the user id.
            Assert.Null(new UserBc().AutenticateUser(top.UserName, top.Password));
            UserVem other = SecuritySetUp.CreateUser(partnerId, roleId);
            Assert.Throws<NonSystemUserAccessException>(() => new UserBc().DeactivatedUserByAccessNotAuthorizedByUsuserId(other.Id));
            Assert.Null(new UserBc().AutenticateUser(other.UserName, other.Password));
        }

        [Fact]
        public void UserLookUpsReturnTheUsersTheirFiltersSelect()
        {
            long appId, partnerId, roleId;
            LoggedInUserVem manager = Manager(out appId, out partnerId, out roleId);
            LoggedInUserVem admin = SecuritySetUp.SystemAdmin();
            long otherRoleId = SecuritySetUp.CreateRole(appId, partnerId, 6);
            string first = SecuritySetUp.Unique("Name");
            // Users are created by the administrator with the shared unique first name, so the
            // name filters below see only these users.
            Func<long, long, UserVem> create = (partner, role) =>
            {
                UserVem user = SecuritySetUp.NewUser(partner, role);
                user.FirstName = first;
                new UserBc().CreateNewUserWithPassword(user, admin);
                return user;
            };
            // The setup is: active and inactive in roleId, otherRole in the role created with 6,
            // and otherPartner in a second partner with its own role.
            UserVem active = create(partnerId, roleId), inactive = create(partnerId, roleId);
            new UserBc().DeactivateUser(inactive.Id, manager);
            UserVem otherRole = SecuritySetUp.CreateUser(partnerId, otherRoleId);
            long otherPartnerId = SecuritySetUp.CreatePartner(appId);
            UserVem otherPartner = create(otherPartnerId, SecuritySetUp.CreateRole(appId, otherPartnerId, 5));

            var bc = new UserBc();
            UserVem byId = bc.GetUserById(active.Id, manager);
            Assert.Equal(active.UserName + " " + roleId, byId.UserName + " " + byId.CurrentRoleId);
            // The manager cannot read a user of another partner, and the message quotes that
            // user's name and id.
            var noRole = Assert.Throws<SecurityFriendlyException>(() => bc.GetUserById(otherPartner.Id, manager));
            Assert.Contains("'" + first + " Last' con Id '" + otherPartner.Id + "'", noRole.Message);
            Assert.Equal(active.Id, bc.GetUserByUserName(active.UserName).Id);
            // GetUserByUserName skips an inactive user, while GetAnyUserByUserName still finds it.
            Assert.Null(bc.GetUserByUserName(inactive.UserName));
            Assert.Equal(inactive.Id, bc.GetAnyUserByUserName(inactive.UserName).Id);
            Assert.Equal(new[] { active.Id, otherRole.Id }, Ids(bc.GetUserListByIdList(new List<long> { otherRole.Id, active.Id })));

            Assert.Equal(new[] { active.Id }, Ids(bc.GetUserListByRoleId(roleId, manager)));
            Assert.Equal(new[] { active.Id }, Ids(bc.GetUserByFilters(first, "", true, partnerId, manager)));
            // A true flag selects active and false selects inactive. The all-users list below
            // ignores the flag and returns both.
            Assert.Equal(new[] { inactive.Id }, Ids(bc.GetUserByFilters(first, "", false, partnerId, manager)));
            Assert.Equal(new[] { active.Id }, Ids(bc.GetUserByFilterAndRoleId(roleId, first, "", "", true, manager)));
            Assert.Equal(new[] { active.Id, inactive.Id }, Ids(bc.GetAllUsersByApplicationAndPartnerId(partnerId, appId, first, "", "", manager)));
            // The session overloads leave out the inactive user, the overload with an explicit
            // partner and application includes it, and all of them include the manager.
            Assert.Equal(new[] { manager.UserId, active.Id, otherRole.Id }, Ids(bc.GetUsersFromPartnerinApp(manager)));
            Assert.Equal(new[] { manager.UserId, active.Id, otherRole.Id }, Ids(bc.GetNoSystemUserFromPartnerinApp(manager)));
            Assert.Equal(new[] { manager.UserId, active.Id, inactive.Id, otherRole.Id }, Ids(bc.GetUsersFromPartnerinApp(partnerId, appId, manager)));
            // The dictionary keys are the user ids, so they are compared after sorting.
            Assert.Equal(new[] { manager.UserId, active.Id, otherRole.Id }, bc.GetLiteUsersByPartnerListAndAppId(new Dictionary<long, string> { { partnerId, "" } }, appId, manager).Keys.OrderBy(i => i));
            Assert.Equal(active.Id, bc.GetUserByUserNameInPartnerList(active.UserName, new List<long> { otherPartnerId, partnerId }).Id);
            Assert.Null(bc.GetUserByUserNameInPartnerList(active.UserName, new List<long> { otherPartnerId }));
            Assert.True(bc.GetUserHasPartner(active.Id, appId, partnerId));
            Assert.False(bc.GetUserHasPartner(active.Id, appId, otherPartnerId));
            // Excluding roleId and the manager's role leaves only otherRole. The empty strings add
            // no name filter, since otherRole does not carry the shared first name.
            Assert.Equal(new[] { otherRole.Id }, Ids(bc.GetUserByFiltersWithoutRoles("", "", "", true, partnerId, new List<long> { roleId, manager.RoleId }, manager)));

            // System users: the administrator is in every new partner; only a system user may list them.
            Assert.Contains(1L, Ids(bc.GetAllSystemUser(admin)));
            Assert.DoesNotContain(active.Id, Ids(bc.GetAllSystemUser(admin)));
            Assert.Contains(1L, Ids(bc.GetSystemUserInPartner(partnerId, appId, admin)));
            // User id 1 is in the new partner, so the list of system users not in it leaves it
            // out.
            Assert.DoesNotContain(1L, Ids(bc.GetSystemUserNoInPartner(partnerId, appId, admin)));
            Assert.Throws<SecurityFriendlyException>(() => bc.GetAllSystemUser(manager));

            // A user with two matching roles is listed once.
            new UserBc().AddRolesToUser(otherRoleId, active.Id);
            // The repository is called directly with extra arguments. After AddRolesToUser, active
            // matches through two roles, yet both lookups return it once.
            var repository = new UserRepository(new SecurityEntities());
            Assert.Equal(new[] { active.Id }, repository.GetUserByFilters(first, "", true, partnerId, appId, 0, 0, false).Select(u => u.Id));
            Assert.Equal(new[] { active.Id }, repository.GetUserByFiltersWithoutRoles(first, "", "", true, partnerId, appId, 0, new List<long>(), false).Select(u => u.Id));
        }

        [Fact]
        public void PartnerAndApplicationUserListsReturnTheUsersTheirFiltersSelect()
        {
            long appId, partnerId, roleId;
            LoggedInUserVem manager = Manager(out appId, out partnerId, out roleId);
            LoggedInUserVem admin = SecuritySetUp.SystemAdmin();
            string first = SecuritySetUp.Unique("Name");
            Func<long, long, UserVem> create = (partner, role) =>
            {
                UserVem user = SecuritySetUp.NewUser(partner, role);
                user.FirstName = first;
                new UserBc().CreateNewUserWithPassword(user, admin);
                return user;
            };
            // above gets the role created with 1. The manager's lists leave it out, while the
            // administrator's include it.
            UserVem active = create(partnerId, roleId), inactive = create(partnerId, roleId), above = create(partnerId, SecuritySetUp.CreateRole(appId, partnerId, 1));
            new UserBc().DeactivateUser(inactive.Id, manager);
            long otherPartnerId = SecuritySetUp.CreatePartner(appId);
            UserVem otherPartner = create(otherPartnerId, SecuritySetUp.CreateRole(appId, otherPartnerId, 5));

            var bc = new PartnerBc();
            Assert.Equal(new[] { active.Id }, Ids(bc.GetUsersFromPartnerByFilters(true, first, "", partnerId, appId, manager)));
            Assert.Equal(new[] { active.Id, above.Id }, Ids(bc.GetUsersFromPartnerByFilters(true, first, "", partnerId, appId, admin)));
            Assert.Equal(new[] { inactive.Id }, Ids(bc.GetUsersFromPartnerByFilters(false, first, "", partnerId, appId, admin)));
            // The longer overload adds e-mail and user name filters. A user name alone selects
            // active, and an e-mail alone selects above.
            Assert.Equal(new[] { active.Id }, Ids(bc.GetUsersFromPartnerByFilters(true, "", "", partnerId, appId, "", active.UserName, manager)));
            Assert.Equal(new[] { above.Id }, Ids(bc.GetUsersFromPartnerByFilters(true, "", "", partnerId, appId, above.Email, "", admin)));

            long branchId = CreateBranch(partnerId);
            new UserBc().AddBrachToUser(new List<BranchVem> { new BranchVem { Id = branchId } }, active.Id, manager);
            new UserBc().AddBrachToUser(new List<BranchVem> { new BranchVem { Id = branchId } }, above.Id, manager);
            // The branch lists read the branch from the session, so BranchId is set on manager. Of
            // the two users in the branch, only active is returned.
            manager.BranchId = branchId;
            Assert.Equal(new[] { active.Id }, Ids(bc.GetUsersFromPartnerByFiltersInBranch(true, first, "", manager)));
            Assert.Equal(new[] { active.Id }, Ids(bc.GetLiteUsersFromPartnerByFiltersInBranch(true, first, "", manager)));

            var apps = new ApplicationBc();
            // ApplicationBc lists users across the application's partners, so otherPartner
            // appears, but the manager session is refused.
            Assert.Equal(new[] { active.Id, above.Id, otherPartner.Id }, Ids(apps.GetUsersFromPartnerByFilters(true, first, "", appId, admin)));
            Assert.Equal(new[] { inactive.Id }, Ids(apps.GetUsersFromPartnerByFilters(false, first, "", appId, admin)));
            Assert.Throws<SecurityFriendlyException>(() => apps.GetUsersFromPartnerByFilters(true, first, "", appId, manager));
        }

        [Fact]
        public void PartnerUsersOfAnApplicationAreListedMovedToAnotherPartnerAndDeactivated()
        {
            long appId, partnerId, roleId;
            LoggedInUserVem manager = Manager(out appId, out partnerId, out roleId);
            UserVem user = SecuritySetUp.CreateUser(partnerId, roleId);
            long otherPartnerId = SecuritySetUp.CreatePartner(appId);
            var bc = new UserBc();

            // Both lists return the manager and user.
            Assert.Equal(new[] { manager.UserId, user.Id }, Ids(bc.GetLiteUsersFromPartnerinApp(partnerId, appId, manager)));
            Assert.Equal(new[] { manager.UserId, user.Id }, Ids(bc.GetNoSystemUsersInApp(manager)));
            Assert.Equal(new[] { partnerId }, bc.GetPartnersFromUserId(user.Id, appId).Select(p => p.Id));
            // An ordinary user may not create partners.
            Assert.False(bc.IsUserAllowedToCreatePartner(user.Id, appId));
            Assert.True(bc.PartnerHasUserInApplication(partnerId, appId, manager));
            // otherPartnerId has no member yet.
            Assert.False(bc.PartnerWithoutRoleHasUserInApp(otherPartnerId, appId, manager));

            // Moved to the other partner: a member of it without a role of it.
            bc.AddPartnerToUser(new List<PartnerVem> { new PartnerVem { Id = otherPartnerId } }, user.Id, appId, manager);
            // After AddPartnerToUser, GetPartnerByUserId yields only otherPartnerId, so the user
            // was moved, not added.
            Assert.Equal(new[] { otherPartnerId }, bc.GetPartnerByUserId(user.Id, appId, manager).Select(p => p.Id));
            Assert.True(bc.PartnerWithoutRoleHasUserInApp(otherPartnerId, appId, manager));
            Assert.False(bc.PartnerHasUserInApplication(otherPartnerId, appId, manager));

            // Only the non-system users still in the partner are deactivated.
            bc.DeactivateUserIsNotSystemFromPartnerInApp(partnerId, appId, SecuritySetUp.SystemAdmin());
            // The manager, still in partnerId, is deactivated, while the moved user stays active.
            Assert.Equal(new[] { false, true }, new[] { Stored(manager.UserId).IsActive, Stored(user.Id).IsActive });
        }
    }
}
