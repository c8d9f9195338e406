/*
 * Creates web-service tokens and checks them for a partner and an application. Both public methods
 * first validate the caller through UserBc. Creation stamps the caller's user id as creator and
 * updater, saves the token as active through the repository, and then returns the entity's Id.
 * Each instance builds its own SecurityEntities context and shares it with its repository.
 */
using System;
using Melrinex.Security.EDM;
using Melrinex.Security.Repositories;
using Melrinex.Security.VEM;

namespace Melrinex.Security.BC
{
    public class WsTokenBc
    {
        private readonly SecurityEntities SecurityContext;
        private WsTokenRepository _wsTokenRepository;

        public WsTokenBc()
        {
            SecurityContext = new SecurityEntities();

            _wsTokenRepository = new WsTokenRepository(SecurityContext);

        }

        /// <summary>
        /// The partner and application come from the arguments, not from the logged-in user, so a
        /// caller may create tokens for other partners.
        /// </summary>
        public long CreateNewWsToken(long partnerId, long appId, string token, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            UserVem user = userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            var newToken = new EDM.WsToken();
            newToken.ApplicationId = appId;
            newToken.CreationDate = DateTime.Now;
            newToken.CreationUserId = user.Id;
            newToken.IsActive = true;
            newToken.PartnerId = partnerId;
            newToken.Token = token;
            newToken.UpdateDate = DateTime.Now;
            newToken.UpdaterUserId = user.Id;

            _wsTokenRepository.AddNewtoken(newToken);

            return newToken.Id;
        }

        public bool IsPartnerAllowedToUseWebService(string token, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            // The lookup ignores arguments other than the token and uses the caller's own
            // PartnerId and AppId.
            WsToken tokenEnt = _wsTokenRepository.GetWsTokenByPartnerAndAppId(token, loggedInUserVem.PartnerId, loggedInUserVem.AppId);

            // A missing token and an inactive token both give false.
            if (tokenEnt != null)
                if (tokenEnt.IsActive)
                {
                    return true;
                }

            return false;
        }

    }
}
