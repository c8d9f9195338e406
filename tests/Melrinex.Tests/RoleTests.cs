/*
 * Integration tests of the security business classes for roles, permissions, sub-permissions and
 * permission categories. The constructor fetches the system administrator for each test. Each test
 * then builds its own application, partner and base role through SecuritySetUp, links records
 * through the helpers below, and reads them back mostly with fresh business objects. A user logged
 * in with the base role stands for a non-system caller. The SecurityFriendlyException cases show
 * which calls need a system user or an existing id.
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
    public class RoleTests
    {
        /// <summary>
        /// The system administrator; the "System Administrator" name in the creator and updater
        /// assertions belongs to this caller.
        /// </summary>
        private readonly LoggedInUserVem admin;

        public RoleTests()
        {
            admin = SecuritySetUp.SystemAdmin();
        }

        /// <summary>
        /// Creates an active sub-permission whose unique code is both its name and its code. Its
        /// description "Sub" is checked later, after an update that does not set one.
        /// </summary>
        private long SubPermission()
        {
            string code = SecuritySetUp.Unique("SUB");
            return new SubPermissionBc().CreateNewSubPermission(new SubPermissionVem { Name = code, CodeName = code, Description = "Sub" }, admin);
        }

        /// <summary>
        /// Creates a permission in the application, holding the given sub-permissions, which are
        /// passed by id only. EnName is the code plus "En", which the English-language check relies
        /// on.
        /// </summary>
        private long Permission(long appId, params long[] subPermissionIds)
        {
            string code = SecuritySetUp.Unique("PERM");
            return new PermissionBc().CreateNewPermission(new PermissionVem { Name = code, EnName = code + "En", CodeName = code, Description = "Permission", AppId = appId,
                SubPermissions = subPermissionIds.Select(id => new SubPermissionVem { Id = id }).ToList() }, admin);
        }

        /// <summary>
        /// Creates a category in the application, with an English name of the code plus "En" and no
        /// linked role.
        /// </summary>
        private long Category(long appId)
        {
            string code = SecuritySetUp.Unique("CAT");
            return new PermissionCategoryBc().CreateNewPermissionCategory(new PermissionCategoryVem { Name = code, EnName = code + "En", CodeName = code }, appId, admin);
        }

        [Fact]
        public void RolesAreCreatedUpdatedAndSwitchedOnlyBySystemUsers()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            LoggedInUserVem user = SecuritySetUp.LoggedIn(SecuritySetUp.CreateUser(partnerId, roleId).Id, appId, partnerId, roleId);
            var bc = new RoleBc();

            string code = SecuritySetUp.Unique("UPD");
            // UpdateRole rewrites the name, code, level and English name, and records the caller
            // as updater.
            bc.UpdateRole(roleId, new RoleVem { Name = code, CodeName = code, Description = "Updated", RoleLevel = 7, EnName = "Updated" }, admin);
            RoleVem role = new RoleBc().GetRoleById(roleId, admin);
            Assert.Equal(new object[] { code, 7L, "Updated", "System Administrator" }, new object[] { role.Name, role.RoleLevel, role.EnName, role.UpdaterName });
            // The code lookup is scoped to one application and partner.
            Assert.Equal(roleId, bc.GetRoleIdByCode(code, appId, partnerId));
            Assert.Contains(bc.GetRoleByAppByFilters(appId, true, code, "", admin), r => r.Id == roleId);

            // A deactivated role still appears in the inactive listing, but its code lookup gives
            // 0.
            bc.DeactivateRole(roleId, admin);
            Assert.Contains(new RoleBc().GetRoleByAppStatusAndPartner(appId, false, partnerId, admin), r => r.Id == roleId);
            Assert.Equal(0, new RoleBc().GetRoleIdByCode(code, appId, partnerId));
            bc.ActivateRole(roleId, admin);
            Assert.Contains(new RoleBc().GetRoleByAppStatusAndPartner(appId, true, partnerId, admin), r => r.Id == roleId);
            // Deactivates every role of the partner, which empties the active listing. The base
            // role is reactivated afterwards for the checks below.
            new RoleBc().DeactivateRolesByAppAndPartner(appId, partnerId, admin);
            Assert.Empty(new RoleBc().GetRoleByAppStatusAndPartner(appId, true, partnerId, admin));
            bc.ActivateRole(roleId, admin);

            // Level 0 and non-system users are refused.
            var levelZero = new RoleVem { Name = "Zero", CodeName = SecuritySetUp.Unique("Z"), RoleLevel = 0 };
            // Both create paths throw for level 0 even for the administrator. After the level is
            // raised, only the caller differs in the refusals that follow.
            Assert.Throws<SecurityFriendlyException>(() => bc.CreateRole(levelZero, appId, partnerId, admin));
            Assert.Throws<SecurityFriendlyException>(() => bc.CreateRoleAndCheckIfSystemRole(levelZero, appId, partnerId, admin));
            levelZero.RoleLevel = 3;
            Assert.Throws<SecurityFriendlyException>(() => bc.CreateRole(levelZero, appId, partnerId, user));
            Assert.Throws<SecurityFriendlyException>(() => bc.DeactivateRole(roleId, user));
            // A role with no permission list is accepted by the system-role path and gets a
            // non-zero id.
            Assert.NotEqual(0, bc.CreateRoleAndCheckIfSystemRole(new RoleVem { Name = "Bare", CodeName = SecuritySetUp.Unique("BARE"), Description = "No permission list", RoleLevel = 4 }, appId, partnerId, admin));
        }

        [Fact]
        public void SystemRolesGoToSystemUsersAndRolesAreCopiedAndCloned()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            long permissionId = Permission(appId);
            long categoryId = Category(appId);
            var bc = new RoleBc();
            // The base role gets one permission and one category, which the copies and clones
            // below are expected to carry.
            bc.AssignPermissionToRol(roleId, new List<long> { permissionId }, admin);
            bc.AssignPermissionCategoryListToRol(roleId, new List<long> { categoryId }, admin);

            string code = SecuritySetUp.Unique("SYS");
            // This level-1 system role is expected to be the one UserBc.GetRole returns for level
            // 1 in the same application and partner.
            long systemRoleId = bc.CreateRoleAndCheckIfSystemRole(new RoleVem { Name = code, CodeName = code, Description = "System", RoleLevel = 1, IsSystemRole = true, Permissions = new List<PermissionVem>() }, appId, partnerId, admin);
            Assert.Equal(systemRoleId, new UserBc().GetRole(1, appId, partnerId).Id);

            long otherPartnerId = SecuritySetUp.CreatePartner(appId);
            // Copies the base role to another partner. Asking again through the IfNecessary path
            // returns the same copy rather than creating a second one.
            long copyId = bc.CreateRoleByExistingRoleAndPartnerId(roleId, appId, otherPartnerId, 1);
            Assert.Equal(copyId, new RoleBc().CreateRoleIfNecessaryByExistingRoleAndPartnerId(roleId, appId, otherPartnerId, 1));
            Assert.Equal(new[] { permissionId }, new RoleBc().GetRoleById(copyId, admin).Permissions.Select(p => p.Id));
            // A missing source role is refused.
            Assert.Throws<SecurityFriendlyException>(() => bc.CreateRoleByExistingRoleAndPartnerId(long.MaxValue, appId, otherPartnerId, 1));

            string cloneCode = SecuritySetUp.Unique("CLONE");
            // The clone takes its name, code, level and partner from the model, but its permission
            // and category from the base role.
            long cloneId = new RoleBc().CloneRole(roleId, appId, new RoleVem { Name = cloneCode, CodeName = cloneCode, Description = "Clone", RoleLevel = 6, PartnerId = partnerId }, admin);
            Assert.Equal(new[] { permissionId }, new RoleBc().GetRoleById(cloneId, admin).Permissions.Select(p => p.Id));
            Assert.Contains(new RoleBc().GetRoleLisFtByCategoryId(categoryId, admin), r => r.Id == cloneId);
            // The copy also holds the permission, so it is filtered out. What remains must be
            // exactly the base role and its clone.
            Assert.Equal(new[] { cloneId, roleId }.OrderBy(i => i), new RoleBc().GetLiteRolesByPermisionId(permissionId, admin).Select(r => r.Id).Where(i => i != copyId).OrderBy(i => i));
            // A clone of a missing role is refused and leaves no role behind.
            Assert.Throws<SecurityFriendlyException>(() => new RoleBc().CloneRole(long.MaxValue, appId, new RoleVem { Name = "Lost", CodeName = cloneCode + "X", Description = "Clone", RoleLevel = 6, PartnerId = partnerId }, admin));
            Assert.Equal(0, new RoleBc().GetRoleIdByCode(cloneCode + "X", appId, partnerId));
        }

        [Fact]
        public void RoleLevelsAreComparedAndOnlyLowerRolesAreListed()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            // Extra roles at levels 3 and 8 surround the base role, whose level is 5, as the key
            // check below shows.
            long higher = SecuritySetUp.CreateRole(appId, partnerId, 3);
            long lower = SecuritySetUp.CreateRole(appId, partnerId, 8);
            var bc = new RoleBc();

            // A higher level number means a lower role: 8 is lower than 5, and 3 is not. An
            // unknown role id throws instead of returning false.
            Assert.True(bc.RoleLevelIsLowerThanLoggedRoleLevel(lower, roleId));
            Assert.False(bc.RoleLevelIsLowerThanLoggedRoleLevel(higher, roleId));
            Assert.Throws<SecurityFriendlyException>(() => bc.RoleLevelIsLowerThanLoggedRoleLevel(long.MaxValue, roleId));
            // Ids are given as strings and the blank entry is tolerated. The list holding the
            // logged role itself passes; the list with only the level 3 and level 8 roles does
            // not.
            Assert.True(bc.RoleLevelIsContainedInRolesList(new[] { higher.ToString(), "", roleId.ToString() }, roleId));
            Assert.False(bc.RoleLevelIsContainedInRolesList(new[] { higher.ToString(), lower.ToString() }, roleId));
            Assert.Equal(8, bc.GetRoleLevelById(lower));

            var roles = new List<RoleVem>();
            LoggedInUserVem user = SecuritySetUp.LoggedIn(SecuritySetUp.CreateUser(partnerId, roleId).Id, appId, partnerId, roleId);
            // Fills the given list with the roles below the caller's. Only level 8 qualifies, not
            // the caller's own level 5 and not level 3.
            new RoleBc().GetRolesListToApplication(roles, user);
            Assert.Equal(new[] { lower }, roles.Select(r => r.Id));
            Assert.Equal(new[] { roleId }, new RoleBc().GetRolesListByUserId(user.UserId, appId, user).Select(r => r.Id));
            // Lite role keys start with the level and " - ", so the first four characters of each
            // key, sorted, show levels 3, 5 and 8.
            Assert.Equal(new[] { "3 - ", "5 - ", "8 - " }, new RoleBc().GetLiteRolesByAppAndPartner(appId, partnerId, admin).Keys.Select(k => k.Substring(0, 4)).OrderBy(k => k));
        }

        [Fact]
        public void PermissionsAndCategoriesAreAssignedToRolesAndShownInTheGrids()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            long subId = SubPermission();
            long permissionId = Permission(appId, subId);
            long categoryId = Category(appId);
            var bc = new RoleBc();

            // One call links role, category, permission and sub-permission. The complete listing
            // then nests them as role, category, permission and sub-permission.
            bc.CreateNewRoleAssignation(roleId, categoryId, permissionId, subId, admin);
            RoleLiteVem role = new RoleBc().GetCompleteRoleListByAppId(appId, partnerId, true, true, true, true, admin).Single(r => r.Id == roleId);
            PermissionCategoryLiteVem category = Assert.Single(role.PermissionCathegoryLiteVems);
            Assert.Equal(categoryId, category.Id);
            Assert.Equal(new[] { subId }, Assert.Single(category.PermissionLiteVems).SubPermissionLiteVems.Select(s => s.Id));
            Assert.Equal(new[] { permissionId }, new RoleBc().GetPermisionsByRoleId(roleId, admin).Select(p => p.Id));
            Assert.Equal(new[] { subId }, new RoleBc().GetPermisionsByRoleId(roleId, admin).Single().SubPermissions.Select(s => s.Id));
            Assert.Equal(new[] { permissionId }, new RoleBc().GetLitePermisionsByRoleId(roleId, admin).Select(p => p.Id));
            // The role-name dictionary is keyed by role id.
            Assert.Contains(roleId, new RoleBc().GetRoleNameListByAppId(appId, partnerId, true, admin).Keys);

            var roles = new List<RoleLiteVem>();
            var subs = new List<SubPermissionLiteVem>();
            // Fills both lists: the sub-permissions used in the application's roles, and each
            // role's own sub-permissions.
            new RoleBc().GetRoleSubpermissionAssignation(appId, partnerId, roles, subs, admin);
            Assert.Equal(new[] { subId }, subs.Select(s => s.Id));
            Assert.Equal(new[] { subId }, roles.Single(r => r.Id == roleId).SubpermissionLiteVems.Select(s => s.Id));

            // Replacing the permissions also replaces the categories with those of the new permissions.
            long otherPermissionId = Permission(appId);
            long otherCategoryId = Category(appId);
            // The new permission is put in another category first. Replacing the role's
            // permissions can then be seen to move the role to that category.
            new PermissionCategoryBc().UpdatePermissionsFromPermissionCategory(otherCategoryId, new List<PermissionVem> { new PermissionVem { Id = otherPermissionId } }, admin);
            new RoleBc().UpdatePermisionsRoleForRoleId(roleId, new List<PermissionVem> { new PermissionVem { Id = otherPermissionId } }, admin);
            Assert.Equal(new[] { otherPermissionId }, new RoleBc().GetRoleById(roleId, admin).Permissions.Select(p => p.Id));
            Assert.Equal(new[] { roleId }, new RoleBc().GetRoleLisFtByCategoryId(otherCategoryId, admin).Select(r => r.Id));
            Assert.Empty(new RoleBc().GetRoleLisFtByCategoryId(categoryId, admin));
            // A missing role is refused even with an empty list.
            Assert.Throws<SecurityFriendlyException>(() => new RoleBc().AssignPermissionToRol(long.MaxValue, new List<long>(), admin));
        }

        [Fact]
        public void PermissionsAreCreatedInCategoryAndRoleUpdatedClonedAndUnassigned()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            long subId = SubPermission();
            long categoryId = Category(appId);
            // This application permission is outside the role and is expected in the "not in role"
            // lists.
            long freeId = Permission(appId);
            string code = SecuritySetUp.Unique("PERM");
            var bc = new PermissionBc();
            // Creates the permission and, in the same call, links it to the given category and
            // role.
            long permissionId = bc.CreateNewPermissionWithCategory(new PermissionVem { Name = code, CodeName = code, Description = "In category", AppId = appId, SubPermissions = new List<SubPermissionVem> { new SubPermissionVem { Id = subId } } }, categoryId, roleId, admin);

            Assert.Equal(new[] { permissionId }, new PermissionBc().GetPermissionsInRoleByRoleId(appId, roleId, partnerId, admin).Select(p => p.Id));
            Assert.Equal(new[] { freeId }, new PermissionBc().GetPermissionsNotInRoleByRoleId(appId, roleId, partnerId, admin).Select(p => p.Id));
            Assert.Equal(new[] { freeId }, new PermissionBc().GeLitePermissionsNotInRoleByRoleId(appId, roleId, partnerId, admin).Select(p => p.Id));
            Assert.Equal(new[] { categoryId }, new PermissionCategoryBc().GetPermissionCategoryByPermissionId(permissionId, admin).Select(c => c.Id));
            Assert.Equal(new[] { permissionId }, new PermissionBc().GetPermissonListByCategoryIdAndRolId(roleId, categoryId, partnerId, true, admin).Select(p => p.Id));
            Assert.Equal(new[] { permissionId }, new PermissionBc().GetPermissonNamesByCategoryId(categoryId, partnerId, true, admin).Keys);
            Assert.Equal(new[] { permissionId }, new PermissionBc().GetPermissionsInRoleWithSubpermissionId(subId, roleId, admin).Select(p => p.Id));
            var otherRoles = new Dictionary<long, string>();
            // Fills the dictionary with the roles holding a permission that carries the
            // sub-permission.
            new PermissionBc().GetPermissionsInRoleBySubPermissionId(roleId, subId, otherRoles, admin);
            Assert.Equal(new[] { roleId }, otherRoles.Keys);

            // The update model has no sub-permissions, yet the stored ones are kept, and the
            // creator stays the administrator.
            bc.UpdatePermissionInfo(permissionId, new PermissionVem { Name = "Renamed", CodeName = code, Description = "Updated", EnName = "Renamed" }, admin);
            PermissionVem updated = new PermissionBc().GetPermissionById(permissionId, admin);
            Assert.Equal(new object[] { "Renamed", "Renamed", "System Administrator" }, new object[] { updated.Name, updated.EnName, updated.CreatorName });
            Assert.Equal(new[] { subId }, updated.SubPermissions.Select(s => s.Id));

            long otherRoleId = SecuritySetUp.CreateRole(appId, partnerId, 6);
            string cloneCode = SecuritySetUp.Unique("CLONE");
            // The clone copies the sub-permissions and is linked to the category and to the other
            // role, which then holds only the clone.
            long cloneId = new PermissionBc().ClonePermission(permissionId, new PermissionVem { Name = cloneCode, CodeName = cloneCode, Description = "Clone" }, appId, true, categoryId, otherRoleId, admin);
            Assert.Equal(new[] { cloneId }, new PermissionBc().GetPermissionsInRoleByRoleId(appId, otherRoleId, partnerId, admin).Select(p => p.Id));
            Assert.Equal(new[] { subId }, new PermissionBc().GetPermissionById(cloneId, admin).SubPermissions.Select(s => s.Id));

            // With the active flag false, both overloads list the deactivated permission; the name
            // overload matches "Ren" against "Renamed". The permission is then reactivated.
            bc.DeactivatePermissionById(permissionId, admin);
            Assert.Equal(new[] { permissionId }, new PermissionBc().GetPermissionsInRoleByRoleId(appId, roleId, partnerId, false, admin).Select(p => p.Id));
            Assert.Equal(new[] { permissionId }, new PermissionBc().GetPermissionsInRoleByRoleId("Ren", appId, roleId, false, partnerId, admin).Select(p => p.Id));
            bc.ActivatePermissionById(permissionId, admin);

            // Unlinking from the category and unlinking from the role are separate steps, each
            // checked on its own.
            bc.DeassignatePermisionFromCategory(permissionId, categoryId, admin);
            Assert.Empty(new PermissionCategoryBc().GetPermissionCategoryByPermissionId(permissionId, admin));
            bc.DeassignatePermisionFromRole(permissionId, roleId, admin);
            Assert.Empty(new PermissionBc().GetPermissionsInRoleByRoleId(appId, roleId, partnerId, admin));

            // Without an existing category and role no permission is stored.
            var lost = new PermissionVem { Name = "Lost", CodeName = SecuritySetUp.Unique("LOST"), Description = "Lost", AppId = appId };
            Assert.Throws<SecurityFriendlyException>(() => new PermissionBc().CreateNewPermissionWithCategory(lost, long.MaxValue, roleId, admin));
            Assert.Throws<SecurityFriendlyException>(() => new PermissionBc().CreateNewPermissionWithCategory(lost, categoryId, long.MaxValue, admin));
            Assert.DoesNotContain(new PermissionBc().GetPermissionsForAppByAppId(appId, admin), p => p.CodeName == lost.CodeName);

            LoggedInUserVem user = SecuritySetUp.LoggedIn(SecuritySetUp.CreateUser(partnerId, roleId).Id, appId, partnerId, roleId);
            // A non-system user cannot create a permission, and deactivating an unknown id throws.
            Assert.Throws<SecurityFriendlyException>(() => new PermissionBc().CreateNewPermission(new PermissionVem { Name = "x", CodeName = "x", AppId = appId }, user));
            Assert.Throws<SecurityFriendlyException>(() => new PermissionBc().DeactivatePermissionById(long.MaxValue, admin));
        }

        [Fact]
        public void SubPermissionsAreAssignedToPermissionsUpdatedAndSwitched()
        {
            long appId = SecuritySetUp.CreateApplication();
            long subId = SubPermission();
            long permissionId = Permission(appId);
            var permissions = new PermissionBc();

            // Passing true adds the sub-permission to each listed permission.
            permissions.UpdateSubPermisionsAssignationByPermissionId(new List<long> { permissionId }, subId, true, admin);
            Assert.Equal(new[] { subId }, new PermissionBc().GetSubpermissionsInPermission(permissionId, admin).Select(s => s.Id));
            Assert.DoesNotContain(new PermissionBc().GetSubpermissionsNoInPermission(permissionId, admin), s => s.Id == subId);
            Assert.Equal(new[] { subId }, new SubPermissionBc().GetSubPermissonListByAppId(permissionId, 1, true, admin).Select(s => s.Id));

            var bc = new SubPermissionBc();
            string code = SecuritySetUp.Unique("SUBUPD");
            // The update model has no description, and the stored "Sub" remains, as the read below
            // shows.
            bc.UpdateSubpermissionInfo(new SubPermissionVem { Id = subId, Name = code, CodeName = code, EnName = "English" }, admin);
            var read = new SubPermissionVem();
            // Fills the given model instead of returning one, and also reads a deactivated
            // sub-permission.
            new SubPermissionBc().GetSubpermissionOrDeactivatedSubpermissionById(subId, read, admin);
            Assert.Equal(new object[] { code, "English", "Sub", "System Administrator" }, new object[] { read.Name, read.EnName, read.Description, read.CreatorName });

            bc.DeactivateSubPermissionById(subId, admin);
            // Filtering by name and code with active false finds the deactivated sub-permission,
            // and active true does not. An empty code acts as no filter.
            Assert.Equal(new[] { subId }, new SubPermissionBc().GetSubPermissionsByFilters(code, code, false, admin).Select(s => s.Id));
            Assert.Empty(new SubPermissionBc().GetSubPermissionsByFilters(code, code, true, admin));
            bc.ActivateSubPermissionById(subId, admin);
            Assert.Equal(new[] { subId }, new SubPermissionBc().GetSubPermissionsByFilters(code, "", true, admin).Select(s => s.Id));

            // The sub-permission is unlinked from the sub-permission side and relinked through the
            // permission-side update.
            new SubPermissionBc().DeassignateSubPermissionFromPermission(permissionId, subId, admin);
            Assert.Empty(new PermissionBc().GetSubpermissionsInPermission(permissionId, admin));
            new PermissionBc().UpdateSubPermisionsToPermissionForSubPermissionId(permissionId, new List<SubPermissionVem> { new SubPermissionVem { Id = subId } }, admin);
            Assert.Equal(new[] { subId }, new PermissionBc().GetSubpermissionsInPermission(permissionId, admin).Select(s => s.Id));

            // A code already in use and a non-system user are refused.
            Assert.Throws<SecurityFriendlyException>(() => new SubPermissionBc().CreateNewSubPermission(new SubPermissionVem { Name = "Dup", CodeName = code }, admin));
            // The non-system user needs its own partner and a level-5 role in this application.
            long partnerId = SecuritySetUp.CreatePartner(appId);
            long roleId = SecuritySetUp.CreateRole(appId, partnerId, 5);
            LoggedInUserVem user = SecuritySetUp.LoggedIn(SecuritySetUp.CreateUser(partnerId, roleId).Id, appId, partnerId, roleId);
            Assert.Throws<SecurityFriendlyException>(() => new SubPermissionBc().CreateNewSubPermission(new SubPermissionVem { Name = "User", CodeName = SecuritySetUp.Unique("SUB") }, user));
            Assert.Throws<SecurityFriendlyException>(() => new SubPermissionBc().DeactivateSubPermissionById(subId, user));
            Assert.Throws<SecurityFriendlyException>(() => new SubPermissionBc().UpdateSubpermissionInfo(new SubPermissionVem { Id = subId, Name = "User", CodeName = "User" }, user));

            // The sub-permissions of a permission are filtered by their own state.
            bc.DeactivateSubPermissionById(subId, admin);
            // The administrator and the non-system user get the same filtered result, so the
            // filter does not depend on the caller.
            foreach (LoggedInUserVem caller in new[] { admin, user })
            {
                Assert.Equal(new[] { subId }, new PermissionBc().GetSubpermissionsByFiltersFromPermission(permissionId, false, "", caller).Select(s => s.Id));
                Assert.Empty(new PermissionBc().GetSubpermissionsByFiltersFromPermission(permissionId, true, "", caller));
            }
        }

        [Fact]
        public void SubPermissionsNotInAnApplicationAreTheActiveOnesNotGiven()
        {
            // Four sub-permissions are created, and the last one is deactivated before the
            // listings.
            long given = SubPermission(), otherGiven = SubPermission(), free = SubPermission(), inactive = SubPermission();
            new SubPermissionBc().DeactivateSubPermissionById(inactive, admin);

            // Other sub-permissions may exist in the database, so the results are narrowed with
            // Intersect. Intersect keeps the method's order, so the assertion also expects the
            // three in creation order.
            List<long> available = new SubPermissionBc().GetSubPermissionsInApplications(admin).Select(s => s.Id).ToList();
            Assert.Equal(new[] { given, otherGiven, free }, available.Intersect(new[] { given, otherGiven, free, inactive }));
            // The two given sub-permissions are excluded, and so is the inactive one; of the four,
            // only the free one remains.
            List<long> notIn = new PermissionBc().GetSubpermitionNoInApplication(new List<SubPermissionVem> { new SubPermissionVem { Id = given }, new SubPermissionVem { Id = otherGiven } }, admin).Select(s => s.Id).ToList();
            Assert.Equal(new[] { free }, notIn.Intersect(new[] { given, otherGiven, free, inactive }));
            // No sub-permission appears twice.
            Assert.Equal(notIn.Distinct().Count(), notIn.Count);
        }

        [Fact]
        public void PermissionCategoriesAreCreatedClonedAssignedAndListedInTheUserLanguage()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            long permissionId = Permission(appId);
            string code = SecuritySetUp.Unique("CAT");
            var bc = new PermissionCategoryBc();
            // Creates the category already linked to the base role.
            long categoryId = bc.CreateNewPermissionCategoryWithRoleId(new PermissionCategoryVem { Name = code, CodeName = code, EnName = code + "En" }, appId, roleId, admin);
            long freeCategoryId = Category(appId);

            // Passing true adds the permission to the category for that role.
            new PermissionCategoryBc().UpdatePermissionFromPermissionCategory(categoryId, roleId, new PermissionVem { Id = permissionId }, true, admin);
            var inCategory = new List<PermissionVem>();
            new PermissionCategoryBc().GetPermissionsInPermissionCategory(categoryId, inCategory, admin);
            Assert.Equal(new[] { permissionId }, inCategory.Select(p => p.Id));
            var notInCategory = new List<PermissionVem>();
            // The application's only permission is already in the category, so none is left
            // outside it.
            new PermissionCategoryBc().GetPermissionsNotInPermissionCategory(categoryId, appId, partnerId, notInCategory, admin);
            Assert.Empty(notInCategory);

            // The role's categories in the user's language: English names for English, else the Spanish name.
            var english = new List<PermissionCategoryVem>();
            LoggedInUserVem englishAdmin = SecuritySetUp.SystemAdmin();
            // Language 2 selects the English names of the category and of its permissions.
            englishAdmin.ELanguageId = 2;
            new PermissionCategoryBc().GetPermissionCategoryByRolId(roleId, appId, english, englishAdmin);
            PermissionCategoryVem category = Assert.Single(english);
            Assert.Equal(code + "En", category.Name);
            Assert.EndsWith("En", Assert.Single(category.PermissionList).Name);
            var spanish = new List<PermissionCategoryVem>();
            new PermissionCategoryBc().GetPermissionCategoryByRolId(roleId, appId, spanish, admin);
            Assert.Equal(code, Assert.Single(spanish).Name);
            var notInRole = new List<PermissionCategoryLiteVem>();
            new PermissionCategoryBc().GetPermissionCategoryNotInRolId(roleId, appId, notInRole, admin);
            // Only the application's other category is outside the role.
            Assert.Equal(new[] { freeCategoryId }, notInRole.Select(c => c.Id));

            // For the logged-in role: the category's permissions in the role, and those it may still take.
            long otherPermissionId = Permission(appId);
            // The category now holds both permissions, but the role holds only the first.
            new PermissionCategoryBc().UpdatePermissionsFromPermissionCategory(categoryId, new List<PermissionVem> { new PermissionVem { Id = permissionId }, new PermissionVem { Id = otherPermissionId } }, admin);
            LoggedInUserVem user = SecuritySetUp.LoggedIn(SecuritySetUp.CreateUser(partnerId, roleId).Id, appId, partnerId, roleId);
            var inRole = new List<PermissionVem>();
            // For the logged-in user's role, only the permission that the role holds is returned.
            new PermissionCategoryBc().GetPermissionsByPermissionCategoryId(categoryId, inRole, user);
            Assert.Equal(new[] { permissionId }, inRole.Select(p => p.Id));
            var toTake = new List<PermissionCategoryVem>();
            // Lists categories with permissions the role does not hold yet: this category, with
            // the second permission.
            new PermissionCategoryBc().GetPermissionCategoryNotInRolId(roleId, toTake, user);
            Assert.Equal(new[] { otherPermissionId }, Assert.Single(toTake).PermissionList.Select(p => p.Id));
            var withPermissions = new List<PermissionCategoryVem>();
            new PermissionCategoryBc().GetPermissionsAndCategoriesByAppId(appId, withPermissions, user);
            Assert.Equal(new[] { permissionId }, Assert.Single(withPermissions).PermissionList.Select(p => p.Id));

            // The update model has no English name and marks the category as default. Afterwards
            // the English listing throws, while the read by id shows the new name, the flag and
            // the updater.
            bc.UpdatePermissionCategoryInfo(categoryId, new PermissionCategoryVem { Name = "Renamed", CodeName = code, DefaultCategory = true }, admin);
            Assert.Throws<SecurityFriendlyException>(() => new PermissionCategoryBc().GetPermissionCategoryByRolId(roleId, appId, new List<PermissionCategoryVem>(), englishAdmin));
            PermissionCategoryVem read = new PermissionCategoryBc().GetPermissionCategoryById(categoryId, admin);
            Assert.Equal(new object[] { "Renamed", true, "System Administrator" }, new object[] { read.Name, read.DefaultCategory, read.UpdaterName });

            bc.DeactivatePermissionCategoryById(categoryId, admin);
            var inactive = new List<PermissionCategoryVem>();
            // With active false, the name filter finds the deactivated category, and the role's
            // active listing is empty. Reactivation brings it back into the names dictionary.
            new PermissionCategoryBc().GetPermissionCategoryByFilters("Renamed", appId, false, inactive, admin);
            Assert.Equal(new[] { categoryId }, inactive.Select(c => c.Id));
            Assert.Empty(new PermissionCategoryBc().GetPermissionCategoryListByAppId(appId, roleId, true, admin));
            bc.ActivatePermissionCategoryById(categoryId, admin);
            Assert.Equal(new[] { categoryId }, new PermissionCategoryBc().GetPermissionCategoryNamesByAppId(appId, roleId, true, admin).Keys);

            long otherRoleId = SecuritySetUp.CreateRole(appId, partnerId, 6);
            string cloneCode = SecuritySetUp.Unique("CATCLONE");
            // Cloning links the copy to the other role and carries both permissions of the source
            // category.
            long cloneId = new PermissionCategoryBc().ClonePermissionCategory(categoryId, new PermissionCategoryVem { Name = cloneCode, CodeName = cloneCode }, otherRoleId, appId, admin);
            Assert.Equal(new[] { cloneId }, new PermissionCategoryBc().GetPermissionCategoryListByAppId(appId, otherRoleId, true, admin).Select(c => c.Id));
            Assert.Equal(new[] { permissionId, otherPermissionId }, new PermissionBc().GetPermissonListByCategoryIdAndRolId(otherRoleId, cloneId, partnerId, true, admin).Select(p => p.Id).OrderBy(i => i));

            // Links the free category to both roles, unlinks the base role, then relinks the other
            // role from the role side, which leaves only the other role.
            new PermissionCategoryBc().AssignRolListToPermissionCategory(freeCategoryId, new List<long> { roleId, otherRoleId }, admin);
            Assert.Equal(new[] { roleId, otherRoleId }, new RoleBc().GetRoleLisFtByCategoryId(freeCategoryId, admin).Select(r => r.Id).OrderBy(i => i));
            new PermissionCategoryBc().DeassignPermissionCategoryFromRole(freeCategoryId, roleId, admin);
            new PermissionCategoryBc().AssignRolToPermissionCategories(new List<long> { freeCategoryId }, otherRoleId, admin);
            Assert.Equal(new[] { otherRoleId }, new RoleBc().GetRoleLisFtByCategoryId(freeCategoryId, admin).Select(r => r.Id));

            Assert.Throws<SecurityFriendlyException>(() => new PermissionCategoryBc().CreateNewPermissionCategory(new PermissionCategoryVem { Name = "x", CodeName = "x" }, appId, user));
            // A missing role refuses the creation, and nothing named "y" is stored.
            Assert.Throws<SecurityFriendlyException>(() => new PermissionCategoryBc().CreateNewPermissionCategoryWithRoleId(new PermissionCategoryVem { Name = "y", CodeName = "y" }, appId, long.MaxValue, admin));
            var refused = new List<PermissionCategoryVem>();
            new PermissionCategoryBc().GetPermissionCategoryByFilters("y", appId, true, refused, admin);
            Assert.Empty(refused);
        }

        [Fact]
        public void RoleCategoriesAreReadWithTheirPermissionsAndCopiedToAnotherRole()
        {
            long appId, partnerId, roleId;
            SecuritySetUp.CreateApplicationPartnerRole(out appId, out partnerId, out roleId);
            long permissionId = Permission(appId), categoryId = Category(appId);
            // The sub-permission is created inline and not kept, because only the category and the
            // permission are checked.
            new RoleBc().CreateNewRoleAssignation(roleId, categoryId, permissionId, SubPermission(), admin);
            var bc = new PermissionCategoryBc();
            // The empty category is linked to the role but holds no permission; the other category
            // is linked only to otherRole.
            long emptyCategoryId = bc.CreateNewPermissionCategoryWithRoleId(new PermissionCategoryVem { Name = "Empty", CodeName = SecuritySetUp.Unique("CAT"), EnName = "Empty" }, appId, roleId, admin);
            long otherRoleId = SecuritySetUp.CreateRole(appId, partnerId, 6);
            long otherCategoryId = bc.CreateNewPermissionCategoryWithRoleId(new PermissionCategoryVem { Name = "Other", CodeName = SecuritySetUp.Unique("CAT"), EnName = "Other" }, appId, otherRoleId, admin);
            LoggedInUserVem user = SecuritySetUp.LoggedIn(SecuritySetUp.CreateUser(partnerId, roleId).Id, appId, partnerId, roleId);

            // Only the role's categories holding permissions of the role, each with its permissions under the category name.
            var categories = new List<PermissionCategoryVem>();
            var permissionsByCategory = new Dictionary<string, List<PermissionVem>>();
            new PermissionCategoryBc().GetPermissionCategoryByRolIdWithDictionary(roleId, categories, permissionsByCategory, user);
            Assert.Equal(new[] { categoryId }, categories.Select(c => c.Id));
            // The dictionary key is the category name.
            Assert.Equal(new[] { permissionId }, permissionsByCategory[categories[0].Name].Select(p => p.Id));

            // The copy replaces the other role's categories with the role's.
            new PermissionCategoryBc().CloneRelationshipByRolId(roleId, otherRoleId);
            // Lists the roles linked to a category, sorted by id.
            Func<long, IEnumerable<long>> rolesOf = category => new RoleBc().GetRoleLisFtByCategoryId(category, admin).Select(r => r.Id).OrderBy(i => i);
            Assert.Equal(new[] { roleId, otherRoleId }, rolesOf(categoryId));
            // The empty category is copied too, so the copy does not depend on a category holding
            // permissions.
            Assert.Equal(new[] { roleId, otherRoleId }, rolesOf(emptyCategoryId));
            // The other role's own category is no longer linked to any role.
            Assert.Empty(rolesOf(otherCategoryId));
        }
    }
}
