/*
 * Wraps a caller-supplied SecurityEntities context to insert, find and save WsToken rows. Lookups
 * return the first match or null, and edits to returned tokens persist only when SaveChanges runs
 * on that context.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Melrinex.Security.EDM;
using Melrinex.Security.VEM;

namespace Melrinex.Security.Repositories
{
    public class WsTokenRepository
    {
        private readonly SecurityEntities SecurityContext;

        internal WsTokenRepository(SecurityEntities context)
        {
            SecurityContext = context;
            // Lazy loading is switched on for the shared context, so it changes behaviour for all
            // other users of that context too.
            SecurityContext.ContextOptions.LazyLoadingEnabled = true;
        }

        internal void AddNewtoken(WsToken wsToken)
        {
            SecurityContext.WsTokens.AddObject(wsToken);
            SecurityContext.SaveChanges();
        }

        internal WsToken GetWsTokenById(long id)
        {
            var wsToken = SecurityContext.WsTokens.Where(p=> p.Id == id).FirstOrDefault();
            return wsToken;
        }

        internal WsToken GetWsTokenByPartnerAndAppId(long partnerId, long appId)
        {
            var wsToken = SecurityContext.WsTokens.Where(t => t.PartnerId == partnerId && t.ApplicationId == appId).FirstOrDefault();
            return wsToken;
        }

        /// <summary>
        /// Same lookup narrowed to an exact Token string match, so a wrong token yields null.
        /// </summary>
        internal WsToken GetWsTokenByPartnerAndAppId(string token, long partnerId, long appId)
        {
            var wsToken = SecurityContext.WsTokens.Where(t => t.PartnerId == partnerId && t.ApplicationId == appId 
                                                        && t.Token == token).FirstOrDefault();
            return wsToken;
        }
        
        /// <summary>
        /// Saves every pending change the context tracks, not only token edits.
        /// </summary>
        internal void UpdateWsToken()
        {
            SecurityContext.SaveChanges();
        }
    }
}
