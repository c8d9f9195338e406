/*
 * Reads and writes partners, and the users and roles reached through them, on a SecurityEntities
 * context that the caller supplies. Nearly every method builds one LINQ to Entities query and runs
 * it with ToList or FirstOrDefault. Returned entities stay tracked by that context, so edits made
 * to them are written by a later UpdatePartner or AddNewPartner call, since both call SaveChanges.
 * GetUsersByFiltersWithSystemUsersInBranch and GetUsersByFiltersWithoutSystemUsersInBranch load
 * users first and then test u.Branches in memory, which relies on the lazy loading switched on in
 * the constructor. Queries that project to PartnerVem or UserVem return untracked objects carrying
 * only the selected columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrinex.Security.EDM;
using Melrinex.Security.VEM;
using System.Data.Objects;
using System.Data;

namespace Melrinex.Security.Repositories
{
    public class PartnerRepository
    {
        /// <summary>
        /// Owned by the caller, not by this repository; every query and save goes through this one
        /// context.
        /// </summary>
        private readonly SecurityEntities SecurityContext;

        internal PartnerRepository(SecurityEntities context)
        {
            this.SecurityContext = context;
            // The setting is changed on the shared context itself, so it also applies to any other
            // code using the same instance. The in-memory Branches filters and
            // GetPartnerApplications depend on it to load navigation collections on first access.
            this.SecurityContext.ContextOptions.LazyLoadingEnabled = true;
        }
        /// <summary>
        /// Saves at once, so any other pending changes on the context are written in the same
        /// SaveChanges call.
        /// </summary>
        internal void AddNewPartner(Partner partner)
        {
            SecurityContext.Partners.AddObject(partner);
            SecurityContext.SaveChanges();
        }

        /// <summary>
        /// Returns null when no partner has the id.
        /// </summary>
        internal Partner GetPartnerById(long id)
        {
            Partner partner = SecurityContext.Partners.Where(p => p.Id == id).FirstOrDefault();
            return partner;
        }


        /// <summary>
        /// Exact first-name match, limited to non-system users attached to the given partner
        /// through the Partners-to-Users navigation.
        /// </summary>
        internal List<User> GetUsersByFirstNameOfPartnerId(string firstName, long partnerId)
        {
            var users = (from p in SecurityContext.Partners
                        from u in p.Users
                        where u.FirstName == firstName && p.Id == partnerId && u.IsSystemUser == false
                        select u).ToList();

            return users;
        }

        internal List<User> GetUsersByLastNameOfPartnerId(string lastName, long partnerId)
        {
            var users = (from p in SecurityContext.Partners
                        from u in p.Users
                        where u.LastName == lastName && p.Id == partnerId && u.IsSystemUser == false
                        select u).ToList();

            return users;
        }

        /// <summary>
        /// The first query runs in the database and keeps active-state, partner and name-substring
        /// matches, with system users included. The branch test then runs over the loaded list, and
        /// each u.Branches access may trigger its own lazy load.
        /// </summary>
        internal List<User> GetUsersByFiltersWithSystemUsersInBranch(bool status, string firstName, string lastName, long partnerId, long appId, long branchId)
        {
            var userData = (from u in SecurityContext.Users
                            from p in u.Partners
                            where u.FirstName.Contains(firstName) && u.LastName.Contains(lastName) && u.IsActive == status && p.Id == partnerId
                            select u).ToList();
            List<User> users = (from u in userData
                                from b in u.Branches
                                where b.Id == branchId
                                select u).ToList();
            return users;
        }

        /// <summary>
        /// Same database filter as the branch variant, without the branch step. Names match as
        /// substrings, which translate to a LIKE test.
        /// </summary>
        internal List<User> GetUsersByFiltersWithSystemUsers(bool status, string firstName, string lastName, long partnerId, long appId)
        {
            var users = (from u in SecurityContext.Users
                         from p in u.Partners
                         where u.FirstName.Contains(firstName) && u.LastName.Contains(lastName) && u.IsActive == status && p.Id == partnerId
                         select u).ToList();
            return users;
        }

        /// <summary>
        /// The partner must exist for partner.Applications to be read. The collection is filled by
        /// lazy loading when it is first accessed.
        /// </summary>
        internal List<Application> GetPartnerApplications(long partnerId)
        {
            Partner partner = SecurityContext.Partners.Where(p => p.Id == partnerId).FirstOrDefault();
            return partner.Applications.ToList();
        }

        /// <summary>
        /// Only active, non-system roles of the partner within one application.
        /// </summary>
        internal List<Role> GetPartnerRoles(long partnerId, long appId)
        {
            List<Role> roles = (SecurityContext.Roles.Where(r => r.IsSystemRole == false && r.Partner.Id == partnerId && r.IsActive && r.ApplicationId == appId)).ToList();
            return roles;
        }

        /// <summary>
        /// Adds a numeric floor to GetPartnerRoles: with userRoleLevel 3, roles at levels 3, 4 and
        /// above are kept, and level 2 is dropped.
        /// </summary>
        internal List<Role> GetPartnerRolesByRoleLevel(long partnerId, long appId,long userRoleLevel)
        {
            List<Role> roles = (SecurityContext.Roles.Where(r => r.IsSystemRole == false && r.Partner.Id == partnerId && r.IsActive && r.ApplicationId == appId&& r.RoleLevel>=userRoleLevel)).ToList();
            return roles;
        }

        /// <summary>
        /// Reaches roles through the partner's Roles collection and applies no IsSystemRole test,
        /// so active system roles are included.
        /// </summary>
        internal List<Role> GetPartnerRolesWithSystemRole(long partnerId, long appId)
        {
            var roles = (from p in SecurityContext.Partners
                         from r in p.Roles
                         where p.Id == partnerId && r.IsActive && r.ApplicationId == appId
                         select r).ToList();
            return roles;
        }

        /// <summary>
        /// No active-state or system-role test: every role of the partner in the application is
        /// returned.
        /// </summary>
        internal List<Role> GetPartnerRolesWithSystemRoleByAPrtnerAndApp(long partnerId, long appId)
        {
            var roles = (from p in SecurityContext.Partners
                         from r in p.Roles
                         where p.Id == partnerId && r.ApplicationId == appId
                         select r).ToList();
            return roles;
        }
        /// <summary>
        /// The caller chooses the active state, and the role name matches as a substring. System
        /// roles are excluded.
        /// </summary>
        internal List<Role> GetPartnerRolesByFilters(long partnerId, long appId, string roleName, bool isActive)
        {
            var roles = (SecurityContext.Roles.Where(r => r.IsSystemRole == false && r.Partner.Id == partnerId && r.IsActive == isActive && r.ApplicationId == appId && r.Name.Contains(roleName))).ToList();
            return roles;
        }

        /// <summary>
        /// Same as GetPartnerRolesByFilters, but system roles are kept.
        /// </summary>
        internal List<Role> GetPartnerRolesWithSystemRoleByFilters(long partnerId, long appId, string roleName, bool isActive)
        {
            var roles = (from p in SecurityContext.Partners
                         from r in p.Roles
                         where p.Id == partnerId && r.IsActive == isActive && r.ApplicationId == appId && r.Name.Contains(roleName)
                         select r).ToList();
            return roles;
        }

        /// <summary>
        /// Spans every application of the partner, since no ApplicationId test is applied.
        /// </summary>
        internal List<Role> GetPartnerRolesByStatus(long partnerId, bool status)
        {
            var roles = (from p in SecurityContext.Partners
                           from r in p.Roles
                           where p.Id == partnerId && r.IsActive == status && r.IsSystemRole == false
                           select r).ToList();
            return roles;
        }

        /// <summary>
        /// Writes whatever the shared context is tracking, including changes to partners, users or
        /// roles fetched earlier.
        /// </summary>
        internal void UpdatePartner()
        {
            SecurityContext.SaveChanges();
        }

        /// <summary>
        /// Loads every partner with no active-state filter.
        /// </summary>
        internal List<Partner> GetAllPartner()
        {
            var partners = SecurityContext.Partners.ToList();
            return partners;
        }

        /// <summary>
        /// Filters through the role's own Partner reference rather than the partner's Roles
        /// collection. It has no active or system test.
        /// </summary>
        internal List<Role> GetPartnerRolesByApplication(long partnerId, long appId)
        {
            List<Role> roles = (SecurityContext.Roles.Where(r =>r.Partner.Id == partnerId && r.ApplicationId == appId)).ToList();
            return roles;
        }

        /// <summary>
        /// Returns null when the partner has no active system role in the application. With several
        /// such roles, no ordering decides which one comes back.
        /// </summary>
        internal Role GetPartnerSystemRoleByApplication(long partnerId, long appId)
        {
            var role = SecurityContext.Roles.Where(r => r.Partner.Id == partnerId && r.ApplicationId == appId && r.IsSystemRole == true && r.IsActive == true).FirstOrDefault();
            return role;
        }

        /// <summary>
        /// Returns all active system roles of the partner in the application, not just the first.
        /// </summary>
        internal List<Role> GetPartnerSystemRoleOfApplication(long partnerId, long appId)
        {
            var roles = (from p in SecurityContext.Partners
                        from r in p.Roles
                        where r.IsActive == true && r.ApplicationId == appId && r.IsSystemRole == true && r.Partner.Id == partnerId
                        select r).ToList();
            return roles;
        }

        /// <summary>
        /// Only active partners linked to the application through the Applications navigation.
        /// </summary>
        internal List<Partner> GetPartnersByApplicationId(long appId)
        {
            var partners = (from p in SecurityContext.Partners
                            from application in p.Applications
                            where application.Id == appId && p.IsActive == true
                            select p).ToList();
            return partners;
        }

        /// <summary>
        /// Same filter as GetPartnersByApplicationId, but only Id and Name are fetched.
        /// </summary>
        internal List<PartnerVem> GetLitePartnersByApplicationId(long appId)
        {
          var partners = (from p in SecurityContext.Partners
                          from application in p.Applications
                          where application.Id == appId && p.IsActive == true
                          select new PartnerVem() {Id= p.Id, Name= p.Name }).ToList();
            return partners;
        }

        /// <summary>
        /// Selects the name column alone and returns null when the id is not found.
        /// </summary>
        internal String GetPartnerNameById(long id)
        {
            String partnerName = SecurityContext.Partners.Where(u => u.Id == id).Select(u => u.Name).FirstOrDefault();
            return partnerName;
        }

        internal List<long> GetPartnerIdsByApplicationId(long appId)
        {
            var partners = (from p in SecurityContext.Partners
                            from application in p.Applications
                            where application.Id == appId && p.IsActive == true
                            select p.Id).ToList();
            return partners;
        }

        /// <summary>
        /// Adds substring matches on user name and email to the name, active-state and partner
        /// filters. System users are included.
        /// </summary>
        internal List<User> GetUsersByFiltersWithSystemUsers(bool status, string firstName, string lastName, long partnerId, long appId, string email, string username)
        {
            var users = (from u in SecurityContext.Users
                         from p in u.Partners
                         where u.FirstName.Contains(firstName) && u.LastName.Contains(lastName) && u.IsActive == status && u.UserName.Contains(username) && u.Email.Contains(email) && p.Id == partnerId
                         select u).ToList();
            return users;
        }

        /// <summary>
        /// Same as the five-parameter GetUsersByFiltersWithSystemUsers, plus the non-system test.
        /// </summary>
        internal List<User> GetUsersByFiltersWithoutSystemUsers(bool status, string firstName, string lastName, long partnerId, long appId)
        {
            var users = (from u in SecurityContext.Users
                         from p in u.Partners
                         where u.FirstName.Contains(firstName) && u.LastName.Contains(lastName) && u.IsActive == status && p.Id == partnerId && u.IsSystemUser == false
                         select u).ToList();
            return users;
        }

        /// <summary>
        /// Returns every active non-system user of the partner as a UserVem, with no name filters.
        /// </summary>
        internal List<UserVem> GetUsersByFiltersWithoutSystemUsers(long partnerId, long appId)
        {
            var users = (from u in SecurityContext.Users
                         from p in u.Partners
                         where u.IsActive && p.Id == partnerId && u.IsSystemUser == false
                         select new UserVem() { Id = u.Id, UserName = u.UserName, FirstName = u.FirstName, LastName = u.LastName, Email = u.Email, IsActive = u.IsActive }).ToList();
            return users;
        }

        internal List<User> GetUsersByFiltersWithoutSystemUsersByRole(bool status, string firstName, string lastName, long partnerId, long appId, long roleId)
        {
            // Reads the level of the reference role first, so users are compared against that
            // role's RoleLevel value rather than its id.
            long? roleLevel = SecurityContext.Roles.Where(r => r.Id == roleId).Select(r => r.RoleLevel).FirstOrDefault();
            // The extra from over u.Roles yields one row per matching role. Distinct collapses a
            // user holding two qualifying roles in the application back to a single entry. The
            // role's partner is not tested here, unlike the Lite branch queries.
            var users = (from u in SecurityContext.Users
                         from p in u.Partners
                         from r in u.Roles
                         where u.FirstName.Contains(firstName) && u.LastName.Contains(lastName) && u.IsActive == status && p.Id == partnerId && u.IsSystemUser == false
                         && r.ApplicationId == appId && r.RoleLevel >= roleLevel
                         select u).Distinct().ToList();
            return users;
        }

        internal List<User> GetUsersByFiltersWithoutSystemUsersByRole(bool status, string firstName, string lastName, long partnerId, long appId, long roleId, string email, string username)
        {
            // Same logic as the six-parameter overload, with user name and email added as
            // substring filters.
            long? roleLevel = SecurityContext.Roles.Where(r => r.Id == roleId).Select(r => r.RoleLevel).FirstOrDefault();
            var users = (from u in SecurityContext.Users
                         from p in u.Partners
                         from r in u.Roles
                         where u.FirstName.Contains(firstName) && u.LastName.Contains(lastName) && u.IsActive == status && u.UserName.Contains(username) && u.Email.Contains(email) && p.Id == partnerId && u.IsSystemUser == false
                         && r.ApplicationId == appId && r.RoleLevel >= roleLevel
                         select u).Distinct().ToList();
            return users;
        }

        internal List<User> GetUsersByFiltersWithoutSystemUsersInBranch(bool status, string firstName, string lastName, long partnerId, long appId, long branchId, long roleId)
        {
            // The role-level query runs in the database. Its results are then narrowed to the
            // branch in memory through lazily loaded u.Branches.
            var userData = GetUsersByFiltersWithoutSystemUsersByRole(status, firstName, lastName, partnerId, appId, roleId);
            List<User> users = (from u in userData
                                from b in u.Branches
                                where b.Id == branchId
                                select u).ToList();
            return users;
        }

        internal List<UserVem> GetLiteUsersByFiltersWithSystemUsersInBranch(bool status, string firstName, string lastName, long partnerId, long appId, long branchId, long roleLevel)
        {
            // The branch and role joins run in the database without Distinct, and CurrentRoleId
            // carries the role of each row. A user with two roles at or above roleLevel for this
            // partner and application therefore appears twice, once per role id.
            var users = (from u in SecurityContext.Users
                         from p in u.Partners
                         from b in u.Branches
                         from r in u.Roles
                         where u.FirstName.Contains(firstName) && u.LastName.Contains(lastName) && u.IsActive == status && p.Id == partnerId && b.Id == branchId
                         && r.ApplicationId == appId && r.PartnerId == partnerId && r.RoleLevel >= roleLevel
                         select new UserVem() { Id = u.Id, UserName = u.UserName, FirstName = u.FirstName, LastName = u.LastName, Email = u.Email, IsActive = u.IsActive, LastAccessDate = u.LastAccessDate, IsPublic = u.IsPublic, CurrentRoleId = r.Id }).ToList();
            return users;
        }

        /// <summary>
        /// Same as GetLiteUsersByFiltersWithSystemUsersInBranch but excludes system users. The
        /// roleId parameter is not used in the query.
        /// </summary>
        internal List<UserVem> GetLiteUsersByFiltersWithoutSystemUsersInBranch(bool status, string firstName, string lastName, long partnerId, long appId, long branchId, long roleId, long roleLevel)
        {
            var users = (from u in SecurityContext.Users
                         from p in u.Partners
                         from b in u.Branches
                         from r in u.Roles
                         where u.FirstName.Contains(firstName) && u.LastName.Contains(lastName) && u.IsActive == status && p.Id == partnerId && b.Id == branchId && u.IsSystemUser == false
                         && r.ApplicationId == appId && r.PartnerId == partnerId && r.RoleLevel >= roleLevel
                         select new UserVem() { Id = u.Id, UserName = u.UserName, FirstName = u.FirstName, LastName = u.LastName, Email = u.Email, IsActive = u.IsActive, LastAccessDate = u.LastAccessDate, IsPublic = u.IsPublic, CurrentRoleId = r.Id }).ToList();
            return users;
        }

        /// <summary>
        /// Keeps any user of the partner, active or not, who holds at least one role in the
        /// application. Any returns each user once, however many such roles they have.
        /// </summary>
        internal List<User> GetUsersByFiltersWithSystemUsersForAgent(long partnerId, long appId)
        {
            var users = (from u in SecurityContext.Users
                         from p in u.Partners
                         where p.Id == partnerId && u.Roles.Any(r => r.ApplicationId == appId)
                         select u).ToList();
            return users;
        }

        internal List<User> GetUsersByFiltersWithoutSystemUsersForAgent(long partnerId, long appId)
        {
            var users = (from u in SecurityContext.Users
                         from p in u.Partners
                         where p.Id == partnerId && u.IsSystemUser == false && u.Roles.Any(r => r.ApplicationId == appId)
                         select u).ToList();
            return users;
        }

        /// <summary>
        /// Delegates to GetUsersByFiltersWithoutSystemUsersForAgent, so both return the same list.
        /// </summary>
        internal List<User> GetUsersIsNotSystemByPartnerAndApp(long partnerId, long appId)
        {
            return GetUsersByFiltersWithoutSystemUsersForAgent(partnerId, appId);
        }

        /// <summary>
        /// Same as GetUsersByFiltersWithoutSystemUsersForAgent, but only active users are kept.
        /// </summary>
        internal List<User> GetNoSystemUserFromPartnerinApp(long partnerId, long appId)
        {
            var users = (from u in SecurityContext.Users
                         from p in u.Partners
                         where u.IsActive && p.Id == partnerId && u.IsSystemUser == false && u.Roles.Any(r => r.ApplicationId == appId)
                         select u).ToList();
            return users;
        }
    }
}
