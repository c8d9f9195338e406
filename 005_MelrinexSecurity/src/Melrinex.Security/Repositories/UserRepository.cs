/*
 * Reads and writes user records through one shared Entity Framework object context, answering
 * lookups by id, user name, token, role, partner and active status. Several queries start from the
 * Users set and use SelectMany to pair each user with its tokens, partners or roles. They filter
 * on both sides of the pair and then project back either the user or the related entity. Single
 * lookups end in FirstOrDefault and give null when nothing matches, while list queries materialize
 * with ToList. Writes go through the same context and persist with SaveChanges, so UpdateUser only
 * saves edits already made to entities this context tracks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Objects;
using Melrinex.Security.EDM;
using Melrinex.Security.VEM;

namespace Melrinex.Security.Repositories
{
    public partial class UserRepository
    {
        /// <summary>
        /// The caller supplies the context and it is kept for the repository's lifetime; every
        /// query and save runs against it, so the entities returned here stay tracked by it.
        /// </summary>
        private readonly SecurityEntities SecurityContext;

        internal UserRepository(SecurityEntities context)
        {
            SecurityContext = context;

            // With lazy loading on, navigation properties of a returned user, such as roles or
            // partners, load when first accessed, which needs the context to still be open at that
            // time.
            SecurityContext.ContextOptions.LazyLoadingEnabled = true;
        }

        internal User GetUserById(long id)
        {
            // FirstOrDefault yields null when no user has this id.
            var user = SecurityContext.Users.Where(u => (u.Id == id))
                .FirstOrDefault();
            return user;
        }

        internal List<User> GetUserListByIdList(List<long> userList)
        {
            // Contains on the in-memory list becomes a set-membership condition in the store
            // query; an empty list gives an empty result.
            var users = (SecurityContext.Users.Where(u => userList.Contains(u.Id))).ToList();
            return users;
        }

        internal User GetUserByCredentials(string userName)
        {
            // Only active users match, and no password is compared here.
            var user = SecurityContext.Users.Where(u => u.UserName == userName && u.IsActive)
                .FirstOrDefault();
            return user;
        }

        internal User GetUserByToken(string usertoken)
        {
            // A token matches only if the token and its user are both active and its DueDate is
            // later than the local clock at query time; for example, a token that was due a minute
            // ago no longer resolves.
            var user = SecurityContext.Users
                .SelectMany(u => u.UserTokens, (u, t) => new {u, t})
                .Where(h => h.t.Token == usertoken
                    && h.u.IsActive
                    && h.t.DueDate > DateTime.Now
                    && h.t.IsActive)
                .Select(h => h.u)
                .FirstOrDefault();
            return user;
        }

        internal bool IsUniqueUserName(string name)
        {
            // Checks every user, active or not, so a name held by an inactive account still counts
            // as taken.
            var user = SecurityContext.Users.Where(n => n.UserName == name)
                .FirstOrDefault();

            return (user == null);
        }

        internal bool IsUniqueUserNameOnUpdate(UserVem user)
        {
            var result = SecurityContext.Users.Where(u =>
                u.UserName == user.UserName)
                .FirstOrDefault();

            // The name counts as unique when no user holds it or when the holder is the same
            // record being updated; for example, user 7 keeping the name "ana" gives true, while
            // user 8 trying "ana" gives false.
            return ((result == null) || (user != null && user.Id == result.Id));
        }

        internal bool IsUniqueUserNameOnUpdate(long userId, string userName)
        {
            var result = SecurityContext.Users.Where(u =>
                u.UserName == userName)
                .FirstOrDefault();

            // Same rule as the overload taking UserVem, with the id and name passed directly.
            return ((result == null) || (userId == result.Id));
        }

        internal void AddNewUser(User newUser)
        {
            // AddObject only marks the user as added; SaveChanges performs the insert and also
            // saves any other pending changes on the shared context.
            SecurityContext.Users.AddObject(newUser);
            SecurityContext.SaveChanges();
        }

        internal void UpdateUser()
        {
            // Takes no arguments and saves whatever tracked entities callers have already
            // modified.
            SecurityContext.SaveChanges();
        }

        internal void UpdateUserPassword(long userId, string password)
        {
            var user = SecurityContext.Users.Where(u => (u.Id == userId))
                .FirstOrDefault();
            // The password value is written exactly as passed in.
            user.Password = password;
            SecurityContext.SaveChanges();
        }

        internal List<Partner> GetUserPartners(long id)
        {
            // Only active partners of the user are returned; an unknown id yields an empty list.
            var partners = SecurityContext.Users
                .SelectMany(u => u.Partners, (u, p) => new {u, p})
                .Where(h => h.u.Id == id && h.p.IsActive)
                .Select(h => h.p)
                .ToList();
            return partners;
        }

        internal List<User> GetSystemUsers()
        {
            var response = SecurityContext.Users.Where(user => user.IsSystemUser).ToList();

            return response;
        }

        internal User GetUsersByUserName(string userName)
        {
            // Excludes system users and inactive users, unlike GetAnyUsersByUserName, which
            // matches any user with the name.
            var user = SecurityContext.Users.Where(u => (u.UserName == userName) && (u.IsSystemUser == false) && (u.IsActive == true))
                .FirstOrDefault();
            return user;
        }

        internal User GetAnyUsersByUserName(string userName)
        {
            var user = SecurityContext.Users.Where(u => (u.UserName == userName))
                .FirstOrDefault();
            return user;
        }

        internal User GetUserByUserNameInPartnerList(string userName, List<long> partnerList)
        {
            // Matches the name only when the user belongs to at least one partner in the list;
            // neither user nor partner activity is checked.
            var user = SecurityContext.Users
                .SelectMany(u => u.Partners, (u, p) => new { u, p })
                .Where(h => h.u.UserName == userName && partnerList.Contains(h.p.Id))
                .Select(h => h.u)
                .FirstOrDefault();
            return user;
        }

        internal List<User> GetUsersByLastName(string lastName)
        {
            var users = SecurityContext.Users.Where(u => u.LastName == lastName)
                .ToList();
            return users;
        }

        internal List<User> GetUsersByActiveStatus(bool status)
        {
            var user = SecurityContext.Users.Where(u => u.IsActive == status).ToList();
            return user;
        }

        internal Role GetUserRoleInApp(long userId, long appId, long partnerId)
        {
            // Returns only the first active role for the user in this application and partner,
            // whereas GetUserRolesInApp returns all of them.
            var result = SecurityContext.Users
                .SelectMany(u => u.Roles, (u, r) => new {u, r})
                .Where(h => h.u.Id == userId
                    && h.r.ApplicationId == appId
                    && h.r.PartnerId == partnerId
                    && h.r.IsActive)
                .Select(h => h.r)
                .FirstOrDefault();
            return result;
        }

        internal List<User> GetActiveSystemUsers()
        {
            var response = SecurityContext.Users.Where(user => user.IsSystemUser == true && user.IsActive == true).ToList();

            return response;
        }

        internal List<User> GetUserListByRoleId(long rolId)
        {
            // Starts from Roles, so it returns only the active users attached to the given role.
            var response = SecurityContext.Roles.SelectMany(rol => rol.Users, (rol, user) => new { rol, user })
                        .Where(res => res.user.IsActive && res.rol.Id == rolId)
                        .Select(res => res.user).ToList();
            return response;
        }

        internal List<User> GetUserByFilters(string firstName, string lastName, bool isActive, long partnerId, long appId, long maxRoleLevel, bool isConsulterSysAdmin)
        {
            // Forwards to the eight-argument overload with zero in the sixth position, between
            // appId and maxRoleLevel.
            return GetUserByFilters(firstName, lastName, isActive, partnerId, appId, 0, maxRoleLevel, isConsulterSysAdmin);
        }

        internal List<Role> GetUserRolesInApp(long userId, long appId, long partnerId)
        {
            var result = SecurityContext.Users
                .SelectMany(u => u.Roles, (u, r) => new { u, r })
                .Where(h => h.u.Id == userId
                    && h.r.ApplicationId == appId
                    && h.r.PartnerId == partnerId
                    && h.r.IsActive)
                .Select(h => h.r)
                .ToList();
            return result;
        }


        internal List<User> GetUserByFilterAndRoleId(long roleId, string firstName, string lastName, string userName, bool isActive)
        {
            // Each text filter is skipped when null or empty and otherwise matches by substring,
            // while isActive must match exactly; at most 500 users are returned, with no ordering
            // applied.
            var result = SecurityContext.Users
                .SelectMany(u => u.Roles, (u, r) => new { u, r })
                .Where(h => h.r.Id == roleId
                    && (string.IsNullOrEmpty(firstName) || h.u.FirstName.Contains(firstName))
                    && (string.IsNullOrEmpty(lastName) || h.u.LastName.Contains(lastName))
                    && (string.IsNullOrEmpty(userName) || h.u.UserName.Contains(userName))
                    && (h.u.IsActive == isActive)
                    )
                .Select(h => h.u)
                .Take(500)
                .ToList();
            return result;
        }

        internal List<UserVem> GetUserByFilterAndRoleId(List<long> roleList)
        {
            // Keeps only roles whose RoleLevel is above 2, so a user holding several listed roles
            // appears once per role. Only Id and FirstName are set, and FirstName carries the
            // first and last names joined by a space.
            var result = SecurityContext.Users
                .SelectMany(u => u.Roles, (u, r) => new {u, r})
                .Where(h => roleList.Contains(h.r.Id) && (h.r.RoleLevel > 2) && h.u.IsActive)
                .Select(h => new UserVem {
                    Id = h.u.Id, 
                    FirstName = h.u.FirstName + " " + h.u.LastName
                })
                .ToList();
            return result;
        }

        internal UserVem GetLiteUserById(long id)
        {
            // Projects a subset of columns into UserVem without filling Id, and gives null when
            // the id is unknown.
            var user = SecurityContext.Users.Where(u => (u.Id == id))
                .Select(u => new UserVem
                                 {
                                     FirstName = u.FirstName,
                                     LastName = u.LastName,
                                     SecondLastName = u.SecondLastName,
                                     Email = u.Email,
                                     IsActive = u.IsActive
                                 })
                .FirstOrDefault();
            return user;
        }
    }
}
