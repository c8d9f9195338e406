/*
 * Stores and reads one operation setting, an initial operation date plus a month count, for each
 * partner and application pair. Every public method first passes the logged-in user to
 * UserBc.ReturnUserBasicsIfValid. Reads map the entity into a view model and derive
 * LastDateToFilter. The regular read throws a friendly exception with code 401 when no setting
 * exists, while the console read returns an empty model instead. Writes are upserts: an existing
 * row is changed in place and saved, otherwise a new row is created.
 */
using System;
using Melrinex.Security.Dictionary;
using Melrinex.Security.EDM;
using Melrinex.Security.Exception;
using Melrinex.Security.Repositories;
using Melrinex.Security.VEM;

namespace Melrinex.Security.BC
{
    public class PartnerOperationSettingBc
    {
        private readonly SecurityEntities _securityEntities;
        private readonly PartnerOperationSettingRepository _partnerOperationSettingRepository;

        public PartnerOperationSettingBc()
        {
            _securityEntities = new SecurityEntities();
            _partnerOperationSettingRepository = new PartnerOperationSettingRepository(_securityEntities);
        }

        
        public void AddOrUpdatePartnerOperationSetting(PartnerOperationSettingsVem partnerOperationSettingsVem, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            // Called before anything else; its return value is not used.
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            // DateTime.MinValue means no date was supplied. The method then returns without saving
            // anything and without reporting it.
            if(partnerOperationSettingsVem.InitialOperationDate==DateTime.MinValue)
                return;

            // The repository takes the application id first and the partner id second; every call
            // in this class passes them in that order.
            var partnerOperationSetting = _partnerOperationSettingRepository.GetPartnerOperationSettingByPartnerIdAndApplicationId(partnerOperationSettingsVem.ApplicationId,
                partnerOperationSettingsVem.PartnerId);

            bool isInsert = false;

            // Creation fields, the owning ids and IsActive are set only on insert. An update keeps
            // the stored ApplicationId, PartnerId, CreationDate and CreationUserId.
            if (partnerOperationSetting == null)
            {
                partnerOperationSetting = new PartnerOperationSetting();
                isInsert = true;
                partnerOperationSetting.IsActive = true;

                partnerOperationSetting.CreationDate = DateTime.Now;
                partnerOperationSetting.CreationUserId = loggedInUserVem.UserId;
                partnerOperationSetting.ApplicationId = partnerOperationSettingsVem.ApplicationId;
                partnerOperationSetting.PartnerId = partnerOperationSettingsVem.PartnerId;

            }

            // These fields are overwritten on both the insert and the update path.
            partnerOperationSetting.FilterMonths = partnerOperationSettingsVem.FilterMonths;
            partnerOperationSetting.InitialOperationDate = partnerOperationSettingsVem.InitialOperationDate;
            partnerOperationSetting.UpdateDate = DateTime.Now;
            partnerOperationSetting.UpdateUserId = loggedInUserVem.UserId;

            if (isInsert)
            {
                _partnerOperationSettingRepository.CreatePartnerOperationSetting(partnerOperationSetting);
            }
            else
            {
                // No entity is passed, because the setting was loaded through the repository built
                // on _securityEntities, where the changes above are tracked.
                _partnerOperationSettingRepository.UpdatePartnerOperationSetting();
            }
        }

        /// <summary>
        /// The ids come from the caller, while the error language comes from the logged-in user.
        /// </summary>
        public PartnerOperationSettingsVem GetPartnerOperationSettings(long partnerId, long applicationId, LoggedInUserVem loggedInUserVem)
        {

            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            return GetPartnerOperationSettings(partnerId, applicationId, loggedInUserVem.ELanguageId);
        }

        /// <summary>
        /// Reads the setting for the logged-in user's own partner and application.
        /// </summary>
        public PartnerOperationSettingsVem GetPartnerOperationSettings(LoggedInUserVem loggedInUserVem)
        {

            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            return GetPartnerOperationSettings(loggedInUserVem.PartnerId, loggedInUserVem.AppId, loggedInUserVem.ELanguageId);
        }

        /// <summary>
        /// A missing setting throws SecurityFriendlyException with the message for code 401 in
        /// language eLang, rather than returning null.
        /// </summary>
        private PartnerOperationSettingsVem GetPartnerOperationSettings(long partnerId, long applicationId, long eLang)
        {
            var partnerOperationSettingsVem = new PartnerOperationSettingsVem();

            var setting = _partnerOperationSettingRepository.GetPartnerOperationSettingByPartnerIdAndApplicationId(applicationId, partnerId);

            if (setting != null)
                GetPartnerOperationSettingVem(partnerOperationSettingsVem, setting);
            else throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(401, eLang));

            return partnerOperationSettingsVem;
        }


        /// <summary>
        /// Unlike the other reads, this never throws for a missing setting. It returns a model with
        /// default values, such as Id 0.
        /// </summary>
        public PartnerOperationSettingsVem GetPartnerOperationSettingsForConsole(long partnerId, long applicationId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            var partnerOperationSettingsVem = new PartnerOperationSettingsVem();
            var setting = _partnerOperationSettingRepository.GetPartnerOperationSettingByPartnerIdAndApplicationId(applicationId, partnerId);
            if (setting != null) GetPartnerOperationSettingVem(partnerOperationSettingsVem, setting);
            
            return partnerOperationSettingsVem;
        }

        private void GetPartnerOperationSettingVem(PartnerOperationSettingsVem partnerOperationSettingsVem,
                                                    PartnerOperationSetting partnerOperationSetting)
        {

            partnerOperationSettingsVem.Id = partnerOperationSetting.Id;
            partnerOperationSettingsVem.ApplicationId = partnerOperationSetting.ApplicationId;
            partnerOperationSettingsVem.PartnerId = partnerOperationSetting.PartnerId;
            partnerOperationSettingsVem.FilterMonths = partnerOperationSetting.FilterMonths;
            partnerOperationSettingsVem.InitialOperationDate = partnerOperationSetting.InitialOperationDate;
            partnerOperationSettingsVem.IsActive = partnerOperationSetting.IsActive;
            partnerOperationSettingsVem.CreationDate = partnerOperationSetting.CreationDate;
            partnerOperationSettingsVem.UpdateDate = partnerOperationSetting.UpdateDate;
            partnerOperationSettingsVem.CreationUserId = partnerOperationSetting.CreationUserId;
            partnerOperationSettingsVem.UpdateUserId = partnerOperationSetting.UpdateUserId;

            // Computed at read time, not stored. For example, FilterMonths 3 gives a moment three
            // months from now, and a negative count gives a past date.
            partnerOperationSettingsVem.LastDateToFilter = DateTime.Now.AddMonths((int) partnerOperationSettingsVem.FilterMonths);

        }

    }
}
