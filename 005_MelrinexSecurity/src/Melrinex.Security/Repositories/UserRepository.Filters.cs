/*
 * Answers user and partner lookups scoped to one application and one partner, running queries
 * against the shared SecurityContext. Several queries pair each user with each of their roles,
 * filter on role and user fields together, then project back to users. The search methods treat an
 * empty name filter, or a role level of zero, as no filter. Each method runs its own query and
 * needs no particular call order.
 */
using System.Collections.Generic;
using System.Linq;
using Melrinex.Security.EDM;
using Melrinex.Security.VEM;

namespace Melrinex.Security.Repositories
{
    public partial class UserRepository
    {
        internal List<User> GetUserByFilters(string firstName, string lastName, bool isActive, long partnerId, long appId, long roleLevel, long maxRoleLevel, bool isConsulterSysAdmin)
        {
            // A user has one row per role here, so Distinct stops a user with two matching roles
            // from appearing twice. The level bounds are inclusive: roleLevel 2 and maxRoleLevel 5
            // keep roles at levels 2 to 5, and maxRoleLevel 0 sets no upper bound.
            var result = SecurityContext.Users
                .SelectMany(u => u.Roles, (u, r) => new { u, r })
                .Where(h => h.r.ApplicationId == appId
                    && h.r.PartnerId == partnerId
                    && (string.IsNullOrEmpty(firstName) || h.u.FirstName.Contains(firstName))
                    && (string.IsNullOrEmpty(lastName) || h.u.LastName.Contains(lastName))
                    && h.u.IsActive == isActive
                    && (isConsulterSysAdmin || h.u.IsSystemUser == false)
                    && (roleLevel == 0 || h.r.RoleLevel >= roleLevel)
                    && (maxRoleLevel == 0 || h.r.RoleLevel <= maxRoleLevel))
                .Select(h => h.u)
                .Distinct()
                .ToList();
            return result;
        }

        internal List<User> GetUserByFiltersWithoutRoles(string firstName, string lastName, string userName, bool isActive, long partnerId, long appId, long roleLevel, List<long> rolesToExclude, bool isConsulterSysAdmin)
        {
            // Exclusion works per role, not per user, so a user with one excluded role and another
            // matching role is still returned.
            var result = SecurityContext.Users
                .SelectMany(u => u.Roles, (u, r) => new { u, r })
                .Where(h => h.r.ApplicationId == appId
                    && h.r.PartnerId == partnerId
                    && !rolesToExclude.Contains(h.r.Id)
                    && (string.IsNullOrEmpty(firstName) || h.u.FirstName.Contains(firstName))
                    && (string.IsNullOrEmpty(lastName) || h.u.LastName.Contains(lastName))
                    && (string.IsNullOrEmpty(userName) || h.u.UserName.Contains(userName))
                    && h.u.IsActive == isActive
                    && (isConsulterSysAdmin || h.u.IsSystemUser == false)
                    && (roleLevel == 0 || h.r.RoleLevel >= roleLevel))
                .Select(h => h.u)
                .Distinct()
                .ToList();
            return result;
        }

        internal List<User> GetUsersByApplicationAndPartner(long applicationId, long partnerId, string firstName, string lastName, string userName)
        {
            // Unlike the role-pair searches, this keeps inactive users and system users, and Any
            // yields each user once without Distinct.
            var result = SecurityContext.Users
                .Where(u => u.Roles.Any(r => r.ApplicationId == applicationId && r.PartnerId == partnerId)
                    && (string.IsNullOrEmpty(firstName) || u.FirstName.Contains(firstName))
                    && (string.IsNullOrEmpty(lastName) || u.LastName.Contains(lastName))
                    && (string.IsNullOrEmpty(userName) || u.UserName.Contains(userName)))
                .ToList();
            return result;
        }

        internal List<Partner> GetUserPartnersForAppId(long userId, long appId)
        {
            // Only active partners linked to the application are returned.
            var result = SecurityContext.Users
                .SelectMany(u => u.Partners, (u, p) => new { u, p })
                .Where(h => h.u.Id == userId && h.p.IsActive && h.p.Applications.Any(a => a.Id == appId))
                .Select(h => h.p)
                .ToList();
            return result;
        }

        internal bool UserIsInPartnerForAppId(long userId, long appId, long partnerId)
        {
            // Unlike GetUserPartnersForAppId, this does not check whether the partner is active.
            return SecurityContext.Users
                .SelectMany(u => u.Partners, (u, p) => new { u, p })
                .Any(h => h.u.Id == userId && h.p.Id == partnerId && h.p.Applications.Any(a => a.Id == appId));
        }

        internal long GetNumberOfActiveUsersByPartnerInApp(long appId, long partnerId)
        {
            // Users who have several roles for this application and partner are counted once,
            // because Any matches per user.
            return SecurityContext.Users
                .Where(u => u.IsActive && u.IsSystemUser == false
                    && u.Roles.Any(r => r.ApplicationId == appId && r.PartnerId == partnerId))
                .Count();
        }

        internal bool PartnerWithoutRoleHasUserInApp(long appId, long partnerId)
        {
            // Partner membership and the application role are checked separately, so the role may
            // belong to a different partner.
            return SecurityContext.Users
                .Any(u => u.Partners.Any(p => p.Id == partnerId) && u.Roles.Any(r => r.ApplicationId == appId));
        }

        internal User GetPartnerHasUserInApp(long appId, long partnerId)
        {
            // There is no ordering, so when several users match, which one comes back is not
            // fixed; the result is null when none match.
            var result = SecurityContext.Users
                .SelectMany(u => u.Roles, (u, r) => new { u, r })
                .Where(h => h.r.ApplicationId == appId && h.r.PartnerId == partnerId)
                .Select(h => h.u)
                .FirstOrDefault();
            return result;
        }

        internal List<UserVem> GetLiteUserByUserNameInPartnerList(List<long> partnerIds, long appId)
        {
            // FirstName carries the full display name, made of the first name, a space and the
            // last name.
            var result = SecurityContext.Users
                .Where(u => u.IsActive
                    && u.Partners.Any(p => partnerIds.Contains(p.Id))
                    && u.Roles.Any(r => r.ApplicationId == appId))
                .Select(u => new UserVem {
                    Id = u.Id,
                    FirstName = u.FirstName + " " + u.LastName
                })
                .ToList();
            return result;
        }
    }
}
