using System.Linq;
using Melrinex.Security.EDM;

namespace Melrinex.Security.Repositories
{
    public class PartnerOperationSettingRepository
    {
        private readonly SecurityEntities _securityEntities;

        public PartnerOperationSettingRepository(SecurityEntities context)
        {
            _securityEntities = context;
        }

        /// <summary>
        /// Create a new PartnerOperationSetting entity.
        /// </summary>
        /// <param name="settings">PartnerOperationSetting entity</param>
        internal void CreatePartnerOperationSetting(PartnerOperationSetting settings)
        {
            // SaveChanges on the shared context commits every pending change on it, not only this
            // entity.
            _securityEntities.PartnerOperationSettings.AddObject(settings);

            _securityEntities.SaveChanges();
        }

        /// <summary>
        /// Update a PartnerOperationSetting entity.
        /// </summary>
        internal void UpdatePartnerOperationSetting()
        {
            // No entity is passed in, so the caller must first change an entity tracked by this
            // same context.
            _securityEntities.SaveChanges();
        }


        /// <summary>
        ///  Get the PartnerOperationSetting with the PartnerId and ApplicationId.
        /// </summary>
        /// <param name="appId">Id of the Application</param>
        /// <param name="partnerId">Id of the Partner</param>
        /// <returns>Entity PartnerOperationSetting</returns>
        internal PartnerOperationSetting GetPartnerOperationSettingByPartnerIdAndApplicationId(long appId, long partnerId)
        {
            //Search into the data base the PartnerOperationSetting with the ApplicationId and PartnerId
            PartnerOperationSetting settings = (from ps in _securityEntities.PartnerOperationSettings
                                                where ps.ApplicationId == appId && ps.PartnerId == partnerId
                                                select ps)
                .FirstOrDefault();

            return settings;
        }
    }
}
