/*
 * Integration tests drive the security business components against a test database, with
 * SecuritySetUp building the fixtures the tests share. Every fixture call acts as the seeded
 * system administrator from SystemAdmin, and every created name takes a suffix from one shared
 * counter so that names differ between calls. Each test builds its own application, then a partner
 * in it, then a role of that partner, and only then users; it checks authentication, lock-out,
 * confirmation flags, seat limits, branch assignment, public users and sub-permission checks
 * through the returned values and the exceptions thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrinex.Security.BC;
using Melrinex.Security.Exception;
using Melrinex.Security.VEM;
using Xunit;

namespace Melrinex.Tests
{
    /// <summary>
    /// Security set-up through the BCs: the system administrator of Security.sql creates applications, partners,
    /// roles, seats and users; each call takes a unique name.
    /// </summary>
    public static class SecuritySetUp
    {
        /// <summary>
        /// Seeded from the clock, reduced modulo one million, so that a new run most likely starts
        /// from a different suffix than the last one. Names that are already stored in the database
        /// from an earlier run are then less likely to be reused.
        /// </summary>
        private static long counter = DateTime.Now.Ticks % 1000000;

        public static string Unique(string prefix)
        {
            // Interlocked makes the increment atomic, so parallel calls never get the same suffix.
            // For example, with counter at 123456, Unique("App") returns "App123457" and the next
            // call with any prefix gets 123458.
            return prefix + System.Threading.Interlocked.Increment(ref counter);
        }

        /// <summary>The system administrator (user, partner, application and role 1 of Security.sql) as logged in.</summary>
        public static LoggedInUserVem SystemAdmin()
        {
            TestDatabase.Ensure();
            // Ensure runs before the value is built, so any fixture that asks for the
            // administrator also prepares the database first. ELanguageId is fixed at 1 here and
            // in LoggedIn.
            return new LoggedInUserVem { UserId = 1, PartnerId = 1, AppId = 1, RoleId = 1, ELanguageId = 1 };
        }

        public static LoggedInUserVem LoggedIn(long userId, long appId, long partnerId, long roleId)
        {
            return new LoggedInUserVem { UserId = userId, AppId = appId, PartnerId = partnerId, RoleId = roleId, ELanguageId = 1 };
        }

        public static long CreateApplication()
        {
            // The name must be unique on every call, while the description is fixed; the created
            // application's Id is what the caller gets back.
            var app = new ApplicationVem { Name = Unique("App"), Description = "Test application", MainPartnerId = 1, MaxHits = 100, EmailHits = 10 };
            return new ApplicationBc().CreateApplication(app, SystemAdmin());
        }

        public static long CreatePartner(long appId)
        {
            // The returned administrator is discarded; the call is made only for the
            // TestDatabase.Ensure it performs before the partner is created.
            SystemAdmin();
            return new PartnerBc().CreateNewPartnerToZalvavexTech(Unique("Partner"), false, appId, 1).Id;
        }

        public static long CreateRole(long appId, long partnerId, long roleLevel)
        {
            // Name and CodeName each take their own counter value, so both stay unique even when
            // two roles are made in one test.
            var role = new RoleVem { Name = Unique("Role"), CodeName = Unique("ROLE"), Description = "Test role", RoleLevel = roleLevel };
            return new RoleBc().CreateRole(role, appId, partnerId, SystemAdmin());
        }

        public static void SetSeats(long appId, long partnerId, long numberOfUsers)
        {
            // Sets how many users the partner may have in the application;
            // UsersAreCreatedWithPasswordAndWithBranchWithinTheSeatLimit relies on this limit to
            // have the third user refused.
            new UsersApplicationBc().CreateOrUpdateUsersApplication(new UsersApplicationVem { NumberOfUsers = numberOfUsers }, appId, partnerId, SystemAdmin());
        }

        public static UserVem NewUser(long partnerId, long roleId)
        {
            string userName = Unique("user");
            return new UserVem { UserName = userName, Password = "Pass-" + userName, FirstName = "First", LastName = "Last", Email = userName + "@example.com", CurrentPartnerId = partnerId, CurrentRoleId = roleId };
        }

        /// <summary>Creates a user with its password in the partner and role; returns it with its Id set.</summary>
        public static UserVem CreateUser(long partnerId, long roleId)
        {
            UserVem user = NewUser(partnerId, roleId);
            new UserBc().CreateNewUserWithPassword(user, SystemAdmin());
            return user;
        }

        /// <summary>An application, a partner in it and a role of level 5 of that partner.</summary>
        public static void CreateApplicationPartnerRole(out long appId, out long partnerId, out long roleId)
        {
            // The order is required: the partner is created in the new application, and the role
            // needs both of their Ids.
            appId = CreateApplication();
            partnerId = CreatePartner(appId);
            roleId = CreateRole(appId, partnerId, 5);
        }
    }

    public class SecurityTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so Ensure runs before every test in the
        /// class.
        /// </summary>
        public SecurityTests()
        {
            TestDatabase.Ensure();
        }

        [Fact]
        public void AuthenticationChecksPasswordAndRefusesMultiplePartners()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            UserVem user = SecuritySetUp.CreateUser(partnerId, roleId);

            var bc = new UserBc();
            // Wrong passwords and unknown user names are both expected to yield null rather than
            // an exception.
            UserVem authenticated = bc.AutenticateUser(user.UserName, user.Password);
            Assert.Equal(user.Id, authenticated.Id);
            Assert.Null(bc.AutenticateUser(user.UserName, "wrong"));
            Assert.Null(bc.AutenticateUser(SecuritySetUp.Unique("nobody"), user.Password));

            // Moving the user to a role of a second partner makes authentication throw, and
            // afterwards the user is expected to be stored as inactive.
            long otherPartnerId = SecuritySetUp.CreatePartner(appId);
            long otherRoleId = SecuritySetUp.CreateRole(appId, otherPartnerId, 5);
            new UserBc().UpgradeUser(user.Id, otherRoleId, otherPartnerId, 1);
            Assert.Throws<NonSystemUserAccessException>(() => new UserBc().AutenticateUser(user.UserName, user.Password));
            Assert.False(new UserBc().GetBasicInformationToUserById(user.Id).IsActive);
        }

        [Fact]
        public void AdvancedAuthenticationLocksTheUserAfterMaxFailedAttempts()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            UserVem user = SecuritySetUp.CreateUser(partnerId, roleId);

            // A success resets the count: two failures, a success, two more failures stay under MaxAttemptsToDeactiveUser (3).
            Assert.Null(new UserBc().AutenticateUserAdvanceSecurity(user.UserName, "wrong"));
            Assert.Null(new UserBc().AutenticateUserAdvanceSecurity(user.UserName, "wrong"));
            Assert.Equal(user.Id, new UserBc().AutenticateUserAdvanceSecurity(user.UserName, user.Password).Id);
            Assert.Null(new UserBc().AutenticateUserAdvanceSecurity(user.UserName, "wrong"));
            Assert.Null(new UserBc().AutenticateUserAdvanceSecurity(user.UserName, "wrong"));
            // The third failure in a row crosses the limit and throws; after that even the right
            // password only returns null.
            Assert.Throws<SecurityFriendlyException>(() => new UserBc().AutenticateUserAdvanceSecurity(user.UserName, "wrong"));
            Assert.Null(new UserBc().AutenticateUserAdvanceSecurity(user.UserName, user.Password));

            UserVem other = SecuritySetUp.CreateUser(partnerId, roleId);
            // The validating variant counts failures the same way: two nulls, then the third
            // failure throws.
            for (int i = 0; i < 2; i++)
                Assert.Null(new UserBc().AutenticateAndValidateUserAdvanceSecurity(other.UserName, "wrong"));
            Assert.Throws<SecurityFriendlyException>(() => new UserBc().AutenticateAndValidateUserAdvanceSecurity(other.UserName, "wrong"));
            // Once locked, even the right password is answered with the lock-out message.
            Assert.Throws<SecurityFriendlyException>(() => new UserBc().AutenticateAndValidateUserAdvanceSecurity(other.UserName, other.Password));
        }

        [Fact]
        public void ValidatingAuthenticationReportsTheConfirmationFlags()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            UserVem user = SecuritySetUp.CreateUser(partnerId, roleId);

            // Without any flag set, a successful login reports no email confirmation and carries
            // no confirmation code.
            UserVem plain = new UserBc().AutenticateAndValidateUserAdvanceSecurity(user.UserName, user.Password);
            Assert.Equal(user.Id, plain.Id);
            Assert.False(plain.IsEmailConfirmationRequired);
            Assert.Null(plain.ConfirmationCode);

            // Once the flag is set, a successful login returns a non-empty code, but a wrong
            // password still yields null.
            new UserBc().MarkEmailConfirmationRequired(user.Id, true, SecuritySetUp.SystemAdmin());
            UserVem flagged = new UserBc().AutenticateAndValidateUserAdvanceSecurity(user.UserName, user.Password);
            Assert.True(flagged.IsEmailConfirmationRequired);
            Assert.False(string.IsNullOrEmpty(flagged.ConfirmationCode));
            Assert.Null(new UserBc().AutenticateAndValidateUserAdvanceSecurity(user.UserName, "wrong"));
        }

        [Fact]
        public void UsersAreCreatedWithPasswordAndWithBranchWithinTheSeatLimit()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            SecuritySetUp.SetSeats(appId, partnerId, 2);

            UserVem withPassword = SecuritySetUp.CreateUser(partnerId, roleId);
            UserVem stored = new UserBc().GetBasicInformationToUserById(withPassword.Id);
            Assert.Equal(withPassword.UserName, stored.UserName);
            // The stored password is expected to match exactly the one given at creation.
            Assert.Equal(withPassword.Password, stored.Password);
            Assert.Equal(roleId, new UserBc().GetRole(withPassword.Id, appId, partnerId).Id);
            UserVem sameName = SecuritySetUp.NewUser(partnerId, roleId);
            sameName.UserName = withPassword.UserName;
            // A second user with a taken user name is refused with SecurityFriendlyException.
            Assert.Throws<SecurityFriendlyException>(() => new UserBc().CreateNewUserWithPassword(sameName, SecuritySetUp.SystemAdmin()));

            string branchName = SecuritySetUp.Unique("Branch");
            new BranchBc().CreateNewBranch(new BranchVem { Name = branchName, PartnerId = partnerId }, SecuritySetUp.SystemAdmin());
            // Single fails the test unless the new branch name appears exactly once in the
            // partner's list.
            long branchId = new BranchBc().PublicGetBranchNamesByPartnerId(partnerId).Single(b => b.Name == branchName).Id;
            UserVem withBranch = SecuritySetUp.NewUser(partnerId, roleId);
            withBranch.BranchId = branchId;
            long withBranchId = new UserBc().CreateUserWithBranch(withBranch, SecuritySetUp.SystemAdmin());
            // The branch given on the user must be the only branch found for that user in this
            // application and partner.
            Assert.Equal(new[] { branchId }, new UserBc().GetBranchFromUserId(withBranchId, appId, partnerId).Select(b => b.Id));

            // Both seats of the partner are taken: one more user is refused.
            var refused = Assert.Throws<SecurityFriendlyException>(() => new UserBc().CreateNewUserWithPassword(SecuritySetUp.NewUser(partnerId, roleId), SecuritySetUp.SystemAdmin()));
            // The two seats are filled by withPassword and withBranch, so the refusal message is
            // expected to include the limit as "(2)".
            Assert.Contains("(2)", refused.Message);
        }

        [Fact]
        public void UsersAreCreatedWithoutRoleAsPublicUsersAndAtTheLoggedInBranch()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            LoggedInUserVem admin = SecuritySetUp.SystemAdmin();
            var bc = new UserBc();

            long withoutRoleId = bc.CreateUserWithoutRole(SecuritySetUp.NewUser(partnerId, roleId), admin);
            // A user created without a role still belongs to the partner but is expected to have
            // no role in the application.
            Assert.Equal(partnerId, bc.GetFirstPartnerByUserId(withoutRoleId));
            Assert.False(bc.UserHasRoleInApp(withoutRoleId, appId, admin));
            // Partner and role are zero here; the public user is expected to receive the role
            // named "Public Role", and a second call with the same user name throws.
            UserVem publicUser = SecuritySetUp.NewUser(0, 0);
            long publicId = bc.CreatePublicUser(publicUser, 1);
            Assert.Equal("Public Role", bc.GetRole(publicId, appId, partnerId).Name);
            Assert.Throws<SecurityFriendlyException>(() => bc.CreatePublicUser(publicUser, 1));

            var branches = new BranchBc();
            string first = SecuritySetUp.Unique("Branch"), second = SecuritySetUp.Unique("Branch");
            branches.CreateNewBranch(new BranchVem { Name = first, PartnerId = partnerId }, admin);
            branches.CreateNewBranch(new BranchVem { Name = second, PartnerId = partnerId }, admin);
            // Sorting the Ids fixes which branch each index refers to, since the listing order is
            // not relied upon.
            long[] branchIds = branches.PublicGetBranchNamesByPartnerId(partnerId).Select(b => b.Id).OrderBy(i => i).ToArray();
            UserVem byEmail = SecuritySetUp.NewUser(partnerId, roleId);
            // The user name is set equal to the email, which is what
            // CreateUserIfEmailIsUserNameWithBranch is meant for; the user is expected to end up
            // in the branch it was given.
            byEmail.UserName = byEmail.Email;
            byEmail.BranchId = branchIds[1];
            Assert.Equal(new[] { branchIds[1] }, bc.GetBranchFromUserId(bc.CreateUserIfEmailIsUserNameWithBranch(byEmail, 1), appId, partnerId).Select(b => b.Id));

            // Created by a user logged in at a branch: the user gets that branch.
            long systemRoleId = new RoleBc().CreateRoleAndCheckIfSystemRole(new RoleVem { Name = "System", CodeName = SecuritySetUp.Unique("SYS"), Description = "System", RoleLevel = 1, IsSystemRole = true, Permissions = new List<PermissionVem>() }, appId, partnerId, admin);
            // The creator logs in as user 1 with a system role made in this application and
            // partner, with branch set, and the new user is expected to get that branch.
            LoggedInUserVem atBranch = SecuritySetUp.LoggedIn(1, appId, partnerId, systemRoleId);
            atBranch.BranchId = branchIds[0];
            Assert.Equal(new[] { branchIds[0] }, bc.GetBranchFromUserId(bc.CreateUserWithBranchLogged(SecuritySetUp.NewUser(partnerId, roleId), atBranch), appId, partnerId).Select(b => b.Id));
        }

        [Fact]
        public void LoggedInUserIsValidatedAndSubPermissionsAuthorised()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            UserVem user = SecuritySetUp.CreateUser(partnerId, roleId);
            LoggedInUserVem loggedIn = SecuritySetUp.LoggedIn(user.Id, appId, partnerId, roleId);

            UserVem valid = new UserBc().ReturnUserBasicsIfValid(loggedIn);
            Assert.Equal(user.Id, valid.Id);
            Assert.Equal(roleId, valid.CurrentRoleId);
            Assert.True(valid.IsActive);

            LoggedInUserVem admin = SecuritySetUp.SystemAdmin();
            // Only granted is attached to the permission, and only that permission is assigned to
            // the role; notGranted is made to check that nothing else is allowed.
            long granted = new SubPermissionBc().CreateNewSubPermission(new SubPermissionVem { Name = "Granted", CodeName = SecuritySetUp.Unique("SUB"), Description = "Granted" }, admin);
            long notGranted = new SubPermissionBc().CreateNewSubPermission(new SubPermissionVem { Name = "Other", CodeName = SecuritySetUp.Unique("SUB"), Description = "Other" }, admin);
            long permissionId = new PermissionBc().CreateNewPermission(new PermissionVem { Name = "Permission", CodeName = SecuritySetUp.Unique("PERM"), Description = "Permission", AppId = appId, SubPermissions = new List<SubPermissionVem> { new SubPermissionVem { Id = granted } } }, admin);
            new RoleBc().AssignPermissionToRol(roleId, new List<long> { permissionId }, admin);

            Assert.True(new UserBc().IsUserAuthorized(user.Id, roleId, granted, appId));
            Assert.False(new UserBc().IsUserAuthorized(user.Id, roleId, notGranted, appId));
            // The same role and sub-permission checked in a freshly created application is
            // refused, so the grant holds only within appId.
            Assert.False(new UserBc().IsUserAuthorized(user.Id, roleId, granted, SecuritySetUp.CreateApplication()));

            // After deactivation the user is still returned by ReturnUserBasicsIfValid but as
            // inactive, and the granted sub-permission is no longer allowed.
            new UserBc().DeactivateUser(user.Id, admin);
            Assert.False(new UserBc().ReturnUserBasicsIfValid(loggedIn).IsActive);
            Assert.False(new UserBc().IsUserAuthorized(user.Id, roleId, granted, appId));
        }

        [Fact]
        public void LoggedInUserWithAnotherRoleOrUnknownIdIsRefused()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            UserVem user = SecuritySetUp.CreateUser(partnerId, roleId);

            // long.MaxValue stands for a user Id that does not exist, which is expected to give
            // SecurityFriendlyException.
            Assert.Throws<SecurityFriendlyException>(() => new UserBc().ReturnUserBasicsIfValid(SecuritySetUp.LoggedIn(long.MaxValue, appId, partnerId, roleId)));
            // Claiming role 1, which this user does not hold, throws NonSystemUserAccessException
            // and is expected to leave the user stored as inactive.
            Assert.Throws<NonSystemUserAccessException>(() => new UserBc().ReturnUserBasicsIfValid(SecuritySetUp.LoggedIn(user.Id, appId, partnerId, 1)));
            Assert.False(new UserBc().GetBasicInformationToUserById(user.Id).IsActive);
        }
    }
}
