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
    /// <summary>
    /// These tests run against the live store through SecuritySetUp. They rely on partner 1 and
    /// user 1 existing as the system partner and system administrator.
    /// </summary>
    public class AdministrationTests
    {
        private readonly LoggedInUserVem admin;

        public AdministrationTests()
        {
            admin = SecuritySetUp.SystemAdmin();
        }

        /// <summary>
        /// Creates a level-1 system role with a unique code so that repeated runs do not collide.
        /// </summary>
        private long SystemRole(long appId, long partnerId)
        {
            string code = SecuritySetUp.Unique("SYS");
            return new RoleBc().CreateRoleAndCheckIfSystemRole(new RoleVem { Name = code, CodeName = code, Description = "System", RoleLevel = 1, IsSystemRole = true, Permissions = new List<PermissionVem>() }, appId, partnerId, admin);
        }

        [Fact]
        public void PartnersAreCreatedWithTheMainPartnerRolesOrWithout()
        {
            long appId = SecuritySetUp.CreateApplication();
            // The main partner 1 gets a system role and an ordinary level-5 role; the new
            // partner's roles are built from these.
            long mainSystemRoleId = SystemRole(appId, 1);
            long mainRoleId = SecuritySetUp.CreateRole(appId, 1, 5);
            var bc = new PartnerBc();

            PartnerVem partner = bc.CreateNewPartner(SecuritySetUp.Unique("Partner"), appId, 1);
            List<RoleVem> roles = new PartnerBc().GetRolesFromParnerByPartnerIdAndApplicartionId(partner.Id, appId, admin);
            // The order matters: the system role comes first, then the copy of the main partner's
            // ordinary role.
            Assert.Equal(new[] { true, false }, roles.Select(r => r.IsSystemRole));
            Assert.Equal(new RoleBc().GetRoleCodeById(mainRoleId), roles[1].CodeName);
            // For user 1, GetRole resolves to the new partner's own system role.
            Assert.Equal(roles[0].Id, new UserBc().GetRole(1, appId, partner.Id).Id);
            // The system role is a new row, not a link to the main partner's one.
            Assert.NotEqual(mainSystemRoleId, roles[0].Id);

            PartnerVem withRoles = new PartnerBc().CreateNewPartnerToZalvavexTech(SecuritySetUp.Unique("Partner"), true, appId, 1);
            Assert.Equal(2, new PartnerBc().GetRolesFromParnerByPartnerIdAndApplicartionId(withRoles.Id, appId, admin).Count);
            PartnerVem site = new PartnerBc().CreateNewPartnerForTelrerexSite(SecuritySetUp.Unique("Site"), appId, 1);
            Assert.NotEqual(0, new PartnerBc().CreateNewPartner(SecuritySetUp.Unique("Partner"), SecuritySetUp.CreateApplication(), 1).Id);
            var partnerRepository = new PartnerRepository(new SecurityEntities());
            // GetPartnerRolesByStatus leaves out the system role, so only the copied ordinary role
            // is listed.
            Assert.Equal(new[] { roles[1].Id }, partnerRepository.GetPartnerRolesByStatus(partner.Id, true).Select(r => r.Id));
            Assert.Empty(partnerRepository.GetPartnerRolesByStatus(partner.Id, false));
            // A site partner is created with no roles at all.
            Assert.Empty(new PartnerBc().GetRolesFromParnerByPartnerIdAndApplicartionId(site.Id, appId, admin));
            PartnerVem distributed = new PartnerBc().CreateNewPartnerToZalvavexTechByDistributor(SecuritySetUp.Unique("Dist"), true, 0, 1);
            Assert.Equal(distributed.Name, new PartnerBc().GetPartnersName(distributed.Id));
            // The creator name comes from user 1, the system administrator.
            Assert.Equal("System Administrator", new PartnerBc().GetPartnerById(distributed.Id).CreatorName);

            // Only the three partners attached to appId are listed; the distributor partner was
            // created for application 0. The ids are sorted because the return order is not fixed.
            Assert.Equal(new[] { partner.Id, withRoles.Id, site.Id }, new PartnerBc().PublicGetPartnerIdsByApplicationId(appId).OrderBy(i => i));
            Assert.Contains(new PartnerBc().GetPartnerNoInApplication(appId, admin), p => p.Id == distributed.Id);
            Assert.Contains(new PartnerBc().GetAllPartner(admin), p => p.Id == distributed.Id);

            // An inactive user may not create partners.
            UserVem user = SecuritySetUp.CreateUser(partner.Id, roles[1].Id);
            new UserBc().DeactivateUser(user.Id, admin);
            Assert.Throws<SecurityFriendlyException>(() => new PartnerBc().CreateNewPartner(SecuritySetUp.Unique("Partner"), appId, user.Id));
        }

        [Fact]
        public void PartnersAreAddedToApplicationsOnceAndUpdated()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            long otherAppId = SecuritySetUp.CreateApplication();
            SystemRole(otherAppId, 1);
            long mainRoleId = SecuritySetUp.CreateRole(otherAppId, 1, 4);
            var bc = new PartnerBc();

            // Adding a partner to an application copies that application's main-partner roles to
            // it.
            bc.AddPartnerToApplication(partnerId, otherAppId, admin);
            Assert.Equal(new[] { partnerId }, new PartnerBc().GetPartnersByApplicationId(otherAppId, admin).Select(p => p.Id));
            Assert.Contains(new PartnerBc().GetRolesFromParnerId(partnerId, otherAppId, admin), r => r.CodeName == new RoleBc().GetRoleCodeById(mainRoleId));
            // Adding the same partner to the same application a second time is refused.
            Assert.Throws<SecurityFriendlyException>(() => new PartnerBc().AddPartnerToApplication(partnerId, otherAppId, admin));

            long thirdAppId = SecuritySetUp.CreateApplication();
            new PartnerBc().AddPartnerToApplicationIfNotExists(partnerId, thirdAppId, admin);
            // The second call is a no-op, so the partner is listed only once.
            new PartnerBc().AddPartnerToApplicationIfNotExists(partnerId, thirdAppId, admin);
            Assert.Equal(new[] { partnerId }, new PartnerBc().GetLitePartnersByApplicationId(thirdAppId, admin).Keys);

            // The update sets the application's partners; the roles of a partner taken out are deactivated.
            long otherPartnerId = SecuritySetUp.CreatePartner(appId);
            new PartnerBc().AddPartnerToApplicationUpdate(new List<PartnerVem> { new PartnerVem { Id = otherPartnerId } }, appId, admin);
            Assert.Equal(new[] { otherPartnerId }, new PartnerBc().GetPartnersByApplicationId(appId, admin).Select(p => p.Id));
            // The partner taken out has no active roles left in the application.
            Assert.Empty(new RoleBc().GetRoleByAppStatusAndPartner(appId, true, partnerId, admin));

            string name = SecuritySetUp.Unique("Renamed");
            new PartnerBc().UpdatePartnerInfo(new PartnerVem { Id = otherPartnerId, Name = name }, admin);
            PartnerVem read = new PartnerBc().GetPartnerById(otherPartnerId);
            Assert.Equal(new object[] { name, true, "System Administrator" }, new object[] { read.Name, read.IsActive, read.UpdaterName });
            // An update without a name is refused.
            Assert.Throws<SecurityFriendlyException>(() => new PartnerBc().UpdatePartnerInfo(new PartnerVem { Id = otherPartnerId }, admin));

            // The active partners of a user leave out a deactivated one.
            var context = new SecurityEntities();
            // The partner is deactivated directly on a separate context, bypassing the business
            // layer.
            context.Partners.Single(p => p.Id == otherPartnerId).IsActive = false;
            context.SaveChanges();
            // A fresh context is used so the result is read from the store, not from entities
            // already cached.
            List<long> userPartners = new UserRepository(new SecurityEntities()).GetUserPartners(1).Select(p => p.Id).ToList();
            Assert.Contains(partnerId, userPartners);
            Assert.DoesNotContain(otherPartnerId, userPartners);
        }

        [Fact]
        public void PartnerRolesToUpdateIncludeItsSystemRoleAndAnyActiveUserListsTheApplicationPartners()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            long systemRoleId = SystemRole(appId, partnerId);
            long otherPartnerId = SecuritySetUp.CreatePartner(appId);
            SecuritySetUp.CreateRole(appId, otherPartnerId, 5);
            LoggedInUserVem user = SecuritySetUp.LoggedIn(SecuritySetUp.CreateUser(partnerId, roleId).Id, appId, partnerId, roleId);

            // The partner's ordinary role is listed before its system role.
            Assert.Equal(new[] { roleId, systemRoleId }, new PartnerBc().GetRolesFromParnerByPartnerAndAppToUpdaeRolesInAppWithDifferentPartner(partnerId, appId, user).Select(r => r.Id));
            Assert.Equal(new[] { partnerId, otherPartnerId }, new PartnerBc().GetPartnersByApplicationIdForNoSysadmin(appId, user).Select(p => p.Id).OrderBy(i => i));
            // The full partner list is refused to a user who is not a system user.
            Assert.Throws<SecurityFriendlyException>(() => new PartnerBc().GetPartnersByApplicationId(appId, user));
        }

        [Fact]
        public void PartnerRolesAndUsersAreListedUpToTheLoggedInRoleLevel()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            long systemRoleId = SystemRole(appId, partnerId);
            // Level 8 ranks below the logged-in role and level 3 above it, as the listings below
            // expect.
            long lowerRoleId = SecuritySetUp.CreateRole(appId, partnerId, 8);
            long higherRoleId = SecuritySetUp.CreateRole(appId, partnerId, 3);
            long branchId = Branch(partnerId);
            UserVem user = SecuritySetUp.CreateUser(partnerId, roleId);
            UserVem lower = SecuritySetUp.NewUser(partnerId, lowerRoleId);
            lower.BranchId = branchId;
            lower.Id = new UserBc().CreateUserWithBranch(lower, admin);
            UserVem higher = SecuritySetUp.NewUser(partnerId, higherRoleId);
            higher.BranchId = branchId;
            higher.Id = new UserBc().CreateUserWithBranch(higher, admin);
            LoggedInUserVem loggedIn = SecuritySetUp.LoggedIn(user.Id, appId, partnerId, roleId);

            // The logged-in user sees itself and the lower user but not the higher one.
            Assert.Equal(new[] { user.Id, lower.Id }, new PartnerBc().GetUsersFromPartnerByFilters(true, "", "", partnerId, appId, loggedIn).Select(u => u.Id).OrderBy(i => i));
            // The system administrator also sees user 1 and the higher user.
            Assert.Equal(new[] { 1L, user.Id, lower.Id, higher.Id }, new PartnerBc().GetUsersFromPartnerByFilters(true, "", "", partnerId, appId, admin).Select(u => u.Id).OrderBy(i => i));
            Assert.Equal(new[] { lower.Id }, new PartnerBc().GetUsersFromPartnerByFilters(true, "", "", partnerId, appId, lower.Email, "", loggedIn).Select(u => u.Id));
            // The higher user stays hidden even when searched for by user name.
            Assert.Empty(new PartnerBc().GetUsersFromPartnerByFilters(true, "", "", partnerId, appId, "", higher.UserName, loggedIn));
            loggedIn.BranchId = branchId;
            Assert.Equal(new[] { lower.Id }, new PartnerBc().GetUsersFromPartnerByFiltersInBranch(true, "", "", loggedIn).Select(u => u.Id));
            Assert.Equal(new[] { lower.Id }, new PartnerBc().GetLiteUsersFromPartnerByFiltersInBranch(true, "", "", loggedIn).Select(u => u.Id));

            // All three ordinary roles are listed to the logged-in user, but its system role is
            // not.
            Assert.Equal(new[] { roleId, lowerRoleId, higherRoleId }.OrderBy(i => i), new PartnerBc().GetRolesFromParnerId(partnerId, appId, loggedIn).Select(r => r.Id).OrderBy(i => i));
            Assert.Contains(new PartnerBc().GetRolesFromParnerId(partnerId, appId, admin), r => r.Id == systemRoleId);

            // A non-system user is shown the permissions and sub-permissions that follow a system one.
            long systemSubId = new SubPermissionBc().CreateNewSubPermission(new SubPermissionVem { Name = "SystemSub", Description = "System", CodeName = SecuritySetUp.Unique("SUB"), IsSubpermissionSystem = true }, admin);
            long subId = new SubPermissionBc().CreateNewSubPermission(new SubPermissionVem { Name = "Sub", EnName = "Sub", Description = "Sub", CodeName = SecuritySetUp.Unique("SUB") }, admin);
            long systemPermissionId = new PermissionBc().CreateNewPermission(new PermissionVem { Name = "System", Description = "System", CodeName = SecuritySetUp.Unique("PERM"), AppId = appId, IsSystemPermission = true }, admin);
            long permissionId = new PermissionBc().CreateNewPermission(new PermissionVem { Name = "Open", EnName = "Open", Description = "Open", CodeName = SecuritySetUp.Unique("PERM"), AppId = appId, SubPermissions = new List<SubPermissionVem> { new SubPermissionVem { Id = systemSubId }, new SubPermissionVem { Id = subId } } }, admin);
            new RoleBc().AssignPermissionToRol(roleId, new List<long> { systemPermissionId, permissionId }, admin);
            // The system permission is hidden, leaving only the open one, and of its
            // sub-permissions only the ordinary one.
            PermissionVem open = Assert.Single(new PartnerBc().GetRolesFromParnerId(partnerId, appId, loggedIn).Single(r => r.Id == roleId).Permissions);
            // Both ids are compared as one string so that a failure shows both values.
            Assert.Equal(permissionId + " " + subId, open.Id + " " + Assert.Single(open.SubPermissions).Id);
            loggedIn.ELanguageId = 2;
            // With language 2 the English name is read. Roles created without EnName make the call
            // throw; the updates below give them one.
            Assert.Throws<SecurityFriendlyException>(() => new PartnerBc().GetRolesFromParnerIdWithRoleLevel(partnerId, appId, loggedIn));
            new RoleBc().UpdateRole(lowerRoleId, new RoleVem { Name = "Bajo", EnName = "Low", CodeName = "LOW", Description = "Low", RoleLevel = 8 }, admin);
            new RoleBc().UpdateRole(roleId, new RoleVem { Name = "Medio", EnName = "Middle", CodeName = "MID", Description = "Middle", RoleLevel = 5 }, admin);
            List<RoleVem> levelRoles = new PartnerBc().GetRolesFromParnerIdWithRoleLevel(partnerId, appId, loggedIn);
            // The higher role is left out, so only the English names of the two lower roles come
            // back.
            Assert.Equal(new[] { "Low", "Middle" }, levelRoles.Select(r => r.Name).OrderBy(n => n));
            Assert.Equal("Open Sub", levelRoles.Single(r => r.Id == roleId).Permissions.Select(p => p.Name + " " + Assert.Single(p.SubPermissions).Name).Single());
            // The name filter matches the Spanish name, so "Baj" finds "Bajo".
            Assert.Equal(new[] { lowerRoleId }, new PartnerBc().GetRolesByFiltersFromParnerId(partnerId, appId, "Baj", true, loggedIn).Select(r => r.Id));
        }

        /// <summary>
        /// Creates a branch and finds its id by its unique name among the partner's branches.
        /// </summary>
        private long Branch(long partnerId)
        {
            string name = SecuritySetUp.Unique("Branch");
            new BranchBc().CreateNewBranch(new BranchVem { Name = name, PartnerId = partnerId }, admin);
            return new BranchBc().PublicGetBranchNamesByPartnerId(partnerId).Single(b => b.Name == name).Id;
        }

        [Fact]
        public void BranchesAreCreatedRenamedSwitchedAndGivenToSystemUsers()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            long branchId = Branch(partnerId);
            long otherBranchId = Branch(partnerId);
            LoggedInUserVem user = SecuritySetUp.LoggedIn(SecuritySetUp.CreateUser(partnerId, roleId).Id, appId, partnerId, roleId);
            var bc = new BranchBc();

            string name = SecuritySetUp.Unique("Renamed");
            bc.UpdateBranchById(branchId, name, user);
            Assert.Equal(name, new BranchBc().PublicGetBranchNameById(branchId));
            Assert.Equal(partnerId, new BranchBc().PublicGetBranchById(branchId).PartnerId);
            bc.DeactivateBranchById(otherBranchId, user);
            Assert.False(new BranchBc().GetBranchById(otherBranchId, user).IsActive);
            var active = new List<BranchVem>();
            new BranchBc().GetAllBranchesByPartnerId(true, "", user, active);
            Assert.Equal(new[] { branchId }, active.Select(b => b.Id));
            var inactive = new List<BranchVem>();
            new BranchBc().GetAllBranchesByPartnerId(false, "", user, inactive);
            Assert.Equal(new[] { otherBranchId }, inactive.Select(b => b.Id));
            bc.ActivateBranchById(otherBranchId, user);
            var byPartner = new List<BranchVem>();
            new BranchBc().GetAllBranchesByPartnerId(partnerId, byPartner);
            Assert.Equal(new[] { branchId, otherBranchId }, byPartner.Select(b => b.Id).OrderBy(i => i));
            Assert.Contains(new BranchBc().GetAllOutletBranch(user), b => b.Id == branchId);
            Assert.Equal(name, new BranchBc().GetOutletBranchById(branchId, user).Name);

            // An unknown logged-in user id is refused.
            Assert.Throws<SecurityFriendlyException>(() => new BranchBc().AddBranchToSystemUsers(branchId, SecuritySetUp.LoggedIn(long.MaxValue, appId, partnerId, roleId)));
            new BranchBc().AddBranchToSystemUsers(branchId, admin);
            Assert.Contains(new UserBc().GetBranchFromUserId(1, appId, partnerId), b => b.Id == branchId);
            // Deactivating a branch that does not exist is refused.
            Assert.Throws<SecurityFriendlyException>(() => new BranchBc().DeactivateBranchById(long.MaxValue, user));
        }

        [Fact]
        public void ApplicationsAreCreatedUpdatedSwitchedAndTheirPermissionsCopied()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            UserVem user = SecuritySetUp.CreateUser(partnerId, roleId);
            LoggedInUserVem loggedIn = SecuritySetUp.LoggedIn(user.Id, appId, partnerId, roleId);
            var bc = new ApplicationBc();

            string name = SecuritySetUp.Unique("Renamed");
            bc.UpdateApplication(new ApplicationVem { Id = appId, Name = name, Description = "Updated", MaxHits = 7 }, admin);
            bc.UpdateMainPartnerInApplication(new ApplicationVem { Id = appId, MainPartnerId = partnerId }, admin);
            ApplicationVem read = new ApplicationBc().GetApplicationById(appId, admin);
            // EmailHits reads 10 even though neither update set it.
            Assert.Equal(new object[] { name, "Updated", 7L, 10L, partnerId, "System Administrator" }, new object[] { read.Name, read.Description, read.MaxHits, read.EmailHits, read.MainPartnerId, read.UpdaterName });
            Assert.Equal(name, new ApplicationBc().GetApplicationNameById(appId));
            Assert.Equal(new[] { partnerId }, new ApplicationBc().GetPartnersFromAppByFilters(true, "", appId, admin).Select(p => p.Id));
            Assert.Equal(new[] { user.Id }, new ApplicationBc().GetUsersFromPartnerByFilters(true, "", "", appId, admin).Select(u => u.Id));

            // A non-system user may not deactivate or activate an application.
            Assert.Throws<SecurityFriendlyException>(() => bc.DeactivateApplicationById(appId, loggedIn));
            bc.DeactivateApplicationById(appId, admin);
            Assert.Throws<SecurityFriendlyException>(() => bc.ActivateApplicationById(appId, loggedIn));
            // The deactivated application is found only when filtering with state false.
            Assert.Equal(new[] { appId }, new ApplicationBc().GetAppByFilters(name, false, admin).Select(a => a.Id));
            Assert.DoesNotContain(new ApplicationBc().GetAllActiveList(admin), a => a.Id == appId);
            bc.ActivateApplicationById(appId, admin);
            Assert.Contains(new ApplicationBc().GetAllActiveList(admin), a => a.Id == appId);
            Assert.Contains(appId, new ApplicationBc().GetAllActiveAppList(admin).Keys);
            Assert.Contains(new ApplicationBc().GetAllActiveListForNoSysadmin(loggedIn), a => a.Id == appId);

            string code = SecuritySetUp.Unique("SUB");
            long subId = new SubPermissionBc().CreateNewSubPermission(new SubPermissionVem { Name = code, CodeName = code, Description = "Sub" }, admin);
            new PermissionBc().CreateNewPermission(new PermissionVem { Name = code, CodeName = code, Description = "Copied", AppId = appId, SubPermissions = new List<SubPermissionVem> { new SubPermissionVem { Id = subId } } }, admin);
            long targetAppId = SecuritySetUp.CreateApplication();
            new ApplicationBc().CopyPermissionsToApplicationByAnotherApplication(appId, targetAppId, admin);
            PermissionVem copied = Assert.Single(new PermissionBc().GetPermissionsWithSubPermissionForAppByAppId(targetAppId, admin));
            Assert.Equal(code, copied.CodeName);
            // The copied permission keeps the same sub-permission id rather than a new one.
            Assert.Equal(new[] { subId }, copied.SubPermissions.Select(s => s.Id));

            // Missing limits, a main partner 0 and a non-system user are refused.
            Assert.Throws<SecurityFriendlyException>(() => new ApplicationBc().CreateApplication(new ApplicationVem { Name = "NoHits", MainPartnerId = 1, EmailHits = 1 }, admin));
            Assert.Throws<SecurityFriendlyException>(() => new ApplicationBc().UpdateMainPartnerInApplication(new ApplicationVem { Id = appId }, admin));
            Assert.Throws<SecurityFriendlyException>(() => new ApplicationBc().CreateApplication(new ApplicationVem { Name = "User", MainPartnerId = 1, EmailHits = 1, MaxHits = 1 }, loggedIn));
            Assert.Throws<SecurityFriendlyException>(() => new ApplicationBc().GetAppByFilters("", true, loggedIn));
        }

        [Fact]
        public void PartnerIsAllowedToUseTheWebServiceOnlyWithItsToken()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            LoggedInUserVem loggedIn = SecuritySetUp.LoggedIn(SecuritySetUp.CreateUser(partnerId, roleId).Id, appId, partnerId, roleId);
            string token = Guid.NewGuid().ToString();

            Assert.True(new WsTokenBc().CreateNewWsToken(partnerId, appId, token, loggedIn) > 0);
            Assert.True(new WsTokenBc().IsPartnerAllowedToUseWebService(token, loggedIn));
            Assert.False(new WsTokenBc().IsPartnerAllowedToUseWebService(Guid.NewGuid().ToString(), loggedIn));
            // The token is tied to the partner and application of the user who created it, so the
            // administrator's context does not match.
            Assert.False(new WsTokenBc().IsPartnerAllowedToUseWebService(token, admin));
        }

        [Fact]
        public void PartnerOperationSettingsAreAddedUpdatedAndRead()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            LoggedInUserVem loggedIn = SecuritySetUp.LoggedIn(SecuritySetUp.CreateUser(partnerId, roleId).Id, appId, partnerId, roleId);
            var bc = new PartnerOperationSettingBc();

            bc.AddOrUpdatePartnerOperationSetting(new PartnerOperationSettingsVem { ApplicationId = appId, PartnerId = partnerId }, admin);
            // A setting with no values leaves nothing readable: the console read returns Id 0 and
            // the user read throws.
            Assert.Equal(0, new PartnerOperationSettingBc().GetPartnerOperationSettingsForConsole(partnerId, appId, admin).Id);
            Assert.Throws<SecurityFriendlyException>(() => new PartnerOperationSettingBc().GetPartnerOperationSettings(loggedIn));

            bc.AddOrUpdatePartnerOperationSetting(new PartnerOperationSettingsVem { ApplicationId = appId, PartnerId = partnerId, FilterMonths = 3, InitialOperationDate = new DateTime(2020, 1, 1) }, admin);
            // The second call updates the same row. A negative FilterMonths is accepted, the
            // updater becomes the logged-in user, and the creator stays user 1.
            bc.AddOrUpdatePartnerOperationSetting(new PartnerOperationSettingsVem { ApplicationId = appId, PartnerId = partnerId, FilterMonths = -6, InitialOperationDate = new DateTime(2021, 2, 1) }, loggedIn);
            PartnerOperationSettingsVem read = new PartnerOperationSettingBc().GetPartnerOperationSettings(loggedIn);
            Assert.Equal(new object[] { -6L, new DateTime(2021, 2, 1), 1L, loggedIn.UserId, true }, new object[] { read.FilterMonths, read.InitialOperationDate, read.CreationUserId, read.UpdateUserId, read.IsActive });
            // LastDateToFilter is today shifted by FilterMonths; for example, -6 gives six months
            // back. Only the dates are compared.
            Assert.Equal(DateTime.Now.AddMonths(-6).Date, read.LastDateToFilter.Date);
            Assert.Equal(read.Id, new PartnerOperationSettingBc().GetPartnerOperationSettings(partnerId, appId, admin).Id);
        }

        [Fact]
        public void UserChangesAreLoggedMonthlyAndReadBack()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            UserVem user = SecuritySetUp.CreateUser(partnerId, roleId);
            LoggedInUserVem loggedIn = SecuritySetUp.LoggedIn(user.Id, appId, partnerId, roleId);

            new UserBc().UpdateUserEmail(user.Id, "first-" + user.Email, admin);
            new UserBc().UpdateUserEmail(user.Id, "second-" + user.Email, loggedIn);

            // Object type 2 with the current month and year reads this month's log for the user.
            var log = new Melrinex.Logging.BC.ObjectLogBc().GetObjectLogByObjectId(user.Id, 2, DateTime.Now.Month, DateTime.Now.Year);
            // The log is stored under application 1, partner 1 and branch 0, not under the user's
            // own application.
            Assert.Equal(new object[] { 1L, 1L, 0L }, new object[] { log.ApplicationId, log.PartnerId, log.BranchId });
            var updates = log.CommentList.OrderBy(c => c.Key).Select(c => c.Value).Where(c => c["LogDescription"] == "User email updated");
            // Each update records who made it, in order: user 1, then the user itself.
            Assert.Equal(new[] { "1", user.Id.ToString() }, updates.Select(c => c["UserId"]));
        }
    }
}
