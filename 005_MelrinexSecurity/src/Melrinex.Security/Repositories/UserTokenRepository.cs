/*
 * Reads and writes user tokens through a SecurityEntities context supplied by the caller. Tokens
 * are looked up by id, by user or by token text, and the user and token lookups count only active
 * tokens whose due date is after a given moment.
 */
using System;
using System.Linq;
using Melrinex.Security.EDM;

namespace Melrinex.Security.Repositories
{
    public class UserTokenRepository
    {
        #region Attributes

        private readonly SecurityEntities SecurityContext;

        #endregion

        #region Constructors

        internal UserTokenRepository(SecurityEntities context)
        {
            SecurityContext = context;
            // This sets lazy loading on the context it was given, so other repositories that share
            // that context are affected as well.
            SecurityContext.ContextOptions.LazyLoadingEnabled = true;
        }

        #endregion

        #region Actions

        internal void AddNewtoken(UserToken userToken)
        {
            SecurityContext.UserTokens.AddObject(userToken);
            SecurityContext.SaveChanges();
        }

        internal UserToken GetUserTokenById(long id)
        {
            UserToken userToken = SecurityContext.UserTokens.Where(p => p.Id == id).FirstOrDefault();
            return userToken;
        }

        internal string GetUserTokenByDate(long userId, DateTime dateTime)
        {
            // When several valid tokens exist, the one expiring soonest is returned; null when
            // none match.
            string token = SecurityContext.UserTokens.Where(t => t.UserId == userId && t.IsActive && t.DueDate > dateTime).OrderBy(t => t.DueDate).Select(t => t.Token).FirstOrDefault();
            return token;
        }
        internal long GetTokenByUser(string token, DateTime dateTime)
        {
            // Because UserId is a long, a lookup with no match yields 0 rather than null.
            long userId = SecurityContext.UserTokens.Where(t => t.Token == token && t.IsActive && t.DueDate > dateTime).OrderBy(t => t.DueDate).Select(t => t.UserId).FirstOrDefault();
            return userId;
        }

        internal void UpdateUserToken()
        {
            // Saves every tracked change, so callers must edit tokens that were loaded through
            // this same context before calling.
            SecurityContext.SaveChanges();
        }

        #endregion
    }
}
