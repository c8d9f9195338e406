/*
 * Manages sub-permission records: creating them, listing them, reading one into a view model,
 * editing them, switching their active flag, and detaching them from a permission. Most methods
 * first check the caller with UserBc.ReturnUserBasicsIfValid, then reload the caller through
 * UserRepository and require IsSystemUser and IsActive before touching data. Entities are copied
 * by hand to and from SubPermissionVem or SubPermissionLiteVem. All three repositories share one
 * SecurityEntities context. UpdateSubpermission takes no entity, so the write methods rely on the
 * loaded SubPermission being tracked by that shared context. Failures are raised as
 * SecurityFriendlyException built from SecurityDictionary codes.
 */
using System;
using System.Collections.Generic;
using Melrinex.Security.VEM;
using Melrinex.Security.Repositories;
using Melrinex.Security.EDM;
using Melrinex.Security.Exception;
using Melrinex.Security.Dictionary;

namespace Melrinex.Security.BC
{
    /// <summary>
    /// Each public method works on the repositories created in the constructor. Data goes out
    /// either as new view-model lists or by filling a SubPermissionVem supplied by the caller.
    /// </summary>
    public class SubPermissionBc
    {
        /// <summary>
        /// One context per instance; the constructor passes this same instance to every repository,
        /// so reads and writes go through a single context.
        /// </summary>
        private readonly SecurityEntities _securityContext;
        private readonly UserRepository _userRepository;
        private readonly SubPermissionRepository _subPermissionRepository;
        private readonly PermissionRepository _permissionRepository;

        /// <summary>
        /// Builds a fresh context on every construction, so separate SubPermissionBc instances do
        /// not share loaded entities.
        /// </summary>
        public SubPermissionBc()
        {
            this._securityContext = new SecurityEntities();
            this._subPermissionRepository = new SubPermissionRepository(_securityContext);
            this._userRepository = new UserRepository(_securityContext);
            this._permissionRepository = new PermissionRepository(_securityContext);
        }
        /// <summary>
        /// Returns the Id of the stored entity. It throws code 702 when the caller is not an active
        /// system user and code 701 when the code name is already taken.
        /// </summary>
        public Int64 CreateNewSubPermission(SubPermissionVem subPermissionVem, LoggedInUserVem loggedInUserVem)
        {

            // The value returned by ReturnUserBasicsIfValid is discarded; the call is kept only
            // for its check of loggedInUserVem.
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            User creatorUser = _userRepository.GetUserById(loggedInUserVem.UserId);

            if (creatorUser.IsSystemUser && creatorUser.IsActive)
            {
                // Creation goes ahead only when this lookup returns null, which keeps CodeName
                // unique among sub-permissions added through this method.
                var subPermissionWithCodeName = _subPermissionRepository.GetSubPermissionsByCodeName(subPermissionVem.CodeName);
                if (subPermissionWithCodeName == null)
                {

                    // IsActive is forced to true whatever the view model says. Both dates come
                    // from the same local DateTime.Now, and the caller is recorded as both creator
                    // and updater. Id is copied from the view model as given.
                    SubPermission subPermission = new SubPermission()
                    {
                        CodeName = subPermissionVem.CodeName,
                        Description = subPermissionVem.Description,
                        Id = subPermissionVem.Id,
                        Name = subPermissionVem.Name,
                        FrName = subPermissionVem.FrName,
                        PtName = subPermissionVem.PtName,
                        EnName = subPermissionVem.EnName,
                        CreationDate = DateTime.Now,
                        UpdateDate = DateTime.Now,
                        CreationUserId = creatorUser.Id,
                        UpdaterUserId = creatorUser.Id,
                        IsSystemPermission = subPermissionVem.IsSubpermissionSystem,
                        IsActive = true

                    };

                    _subPermissionRepository.AddNewSubPermission(subPermission);

                    // The Id is read after the add, so it reflects whatever value the entity holds
                    // once the repository has stored it.
                    return subPermission.Id;

                }
                else
                {
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(701, loggedInUserVem));
                }
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(702, loggedInUserVem));
            }
        }


        /// <summary>
        /// The three filters go to the repository unchanged. Only Id, Name, CodeName, IsActive,
        /// Description and the system flag are copied, so the localized names and audit fields stay
        /// at their defaults. No matches gives an empty list, not an exception.
        /// </summary>
        public List<SubPermissionVem> GetSubPermissionsByFilters(string name, string codeName, bool isActive, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            User loggedInUser = _userRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedInUser.IsSystemUser && loggedInUser.IsActive)
            {

                List<SubPermissionVem> subPermissions = new List<SubPermissionVem>();

                List<SubPermission> getSubPermissions = _subPermissionRepository.GetSubPermissionsByFilters(name, codeName, isActive);

                // Results are added in the order the repository returns them.
                foreach (var subPermission in getSubPermissions)
                {

                    SubPermissionVem subPermissionVem = new SubPermissionVem();

                    subPermissionVem.Id = subPermission.Id;
                    subPermissionVem.Name = subPermission.Name;
                    subPermissionVem.CodeName = subPermission.CodeName;
                    subPermissionVem.IsActive = subPermission.IsActive;
                    subPermissionVem.Description = subPermission.Description;
                    subPermissionVem.IsSubpermissionSystem = subPermission.IsSystemPermission;
                    subPermissions.Add(subPermissionVem);

                }
                return subPermissions;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(702, loggedInUserVem));
            }
        }



        /// <summary>
        /// Same access rule and the same six-field mapping as GetSubPermissionsByFilters. The
        /// repository's ordering is kept as returned.
        /// </summary>
        public List<SubPermissionVem> GetSubPermissionsInApplications(LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            User loggedInUser = _userRepository.GetUserById(loggedInUserVem.UserId);

            if (loggedInUser.IsSystemUser && loggedInUser.IsActive)
            {

                List<SubPermissionVem> subPermissions = new List<SubPermissionVem>();

                List<SubPermission> getSubPermissions = _subPermissionRepository.GetOrderedSubPermissionsInApplications();

                foreach (var subPermission in getSubPermissions)
                {

                    SubPermissionVem subPermissionVem = new SubPermissionVem();

                    subPermissionVem.Id = subPermission.Id;
                    subPermissionVem.Name = subPermission.Name;
                    subPermissionVem.CodeName = subPermission.CodeName;
                    subPermissionVem.IsActive = subPermission.IsActive;
                    subPermissionVem.Description = subPermission.Description;
                    subPermissionVem.IsSubpermissionSystem = subPermission.IsSystemPermission;

                    subPermissions.Add(subPermissionVem);

                }
                return subPermissions;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(702, loggedInUserVem));
            }
        }

        /// <summary>
        /// Writes its result into the caller's subPermissionVem instead of returning a value.
        /// Deactivated records are included, and a missing id raises code 703 with the id as text.
        /// </summary>
        public void GetSubpermissionById(long subPermissionId, SubPermissionVem subPermissionVem, LoggedInUserVem loggedInUserVem)
        {

            var userBc = new UserBc();

            var user = _userRepository.GetUserById(loggedInUserVem.UserId);

            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            // The lookup runs before the access check and also finds deactivated records.
            SubPermission subPermission = _subPermissionRepository.GetSubPermissionOrDeactivatedSubpermissionById(subPermissionId);
            if (user.IsSystemUser && user.IsActive)
            {
                if (subPermission != null)
                {

                    // Creator and updater are loaded by the ids stored on the record, so that
                    // their names can be shown.
                    var creator = _userRepository.GetUserById(subPermission.CreationUserId);
                    var updater = _userRepository.GetUserById(subPermission.UpdaterUserId);

                    subPermissionVem.IsSubpermissionSystem = subPermission.IsSystemPermission;
                    subPermissionVem.Name = subPermission.Name;
                    subPermissionVem.CodeName = subPermission.CodeName;
                    subPermissionVem.Description = subPermission.Description;
                    subPermissionVem.FrName = subPermission.FrName;
                    subPermissionVem.PtName = subPermission.PtName;
                    subPermissionVem.EnName = subPermission.EnName;
                    subPermissionVem.Id = subPermission.Id;
                    subPermissionVem.IsActive = subPermission.IsActive;
                    subPermissionVem.CreationDate = subPermission.CreationDate;
                    subPermissionVem.UpdateDate = subPermission.UpdateDate;
                    // The display name is FirstName, a space, then LastName. For example, first
                    // name "A" and last name "B" give "A B".
                    subPermissionVem.CreatorName = creator.FirstName + " " + creator.LastName;
                    subPermissionVem.UpdaterName = updater.FirstName + " " + updater.LastName;
                }
                else
                {
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(703, subPermissionId.ToString(), loggedInUserVem));
                }
            }
        }

        /// <summary>
        /// Overwrites the editable fields of an existing sub-permission, including inactive ones,
        /// stamps the update, and returns its Id. It throws code 702 for a caller who is not an
        /// active system user and code 703 when the id is not found.
        /// </summary>
        public Int64 UpdateSubpermissionInfo(SubPermissionVem subPermissionVem, LoggedInUserVem loggedInUserVem)
        {

            var userBc = new UserBc();
            // The returned UserVem supplies the updater id written further down.
            UserVem userVem = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            User user = _userRepository.GetUserById(loggedInUserVem.UserId);
            // The guard sits before the lookup, so an unauthorized caller never loads the record.
            if (!(user.IsSystemUser && user.IsActive))
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(702, loggedInUserVem));

            SubPermission subPermission = _subPermissionRepository.GetSubPermissionOrDeactivatedSubpermissionById(subPermissionVem.Id);
            if (subPermission != null)
            {

                // Every field in this block is replaced even when the incoming value is null; only
                // Description is protected, just below. IsActive is not touched here and changes
                // only through the activate and deactivate methods.
                subPermission.IsSystemPermission = subPermissionVem.IsSubpermissionSystem;
                subPermission.Name = subPermissionVem.Name;
                subPermission.FrName = subPermissionVem.FrName;
                subPermission.PtName = subPermissionVem.PtName;
                subPermission.EnName = subPermissionVem.EnName;
                subPermission.CodeName = subPermissionVem.CodeName;
                // A null Description keeps the stored text, so a caller can leave the description
                // out without erasing it.
                if (subPermissionVem.Description != null)
                    subPermission.Description = subPermissionVem.Description;
                subPermission.UpdateDate = DateTime.Now;
                subPermission.UpdaterUserId = userVem.Id;
                // No entity is passed, so the changes above reach the store only through the
                // shared context that loaded subPermission.
                _subPermissionRepository.UpdateSubpermission();
                return subPermission.Id;
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(703, subPermissionVem.Id.ToString(), loggedInUserVem));
            }
        }

        /// <summary>
        /// Clears IsActive instead of deleting, so the record stays readable through the
        /// deactivated-inclusive lookups. It raises code 704 when the caller is not an active
        /// system user, instead of the 702 used elsewhere.
        /// </summary>
        public void DeactivateSubPermissionById(Int64 subPermissionId, LoggedInUserVem loggedInUserVem)
        {

            User user = _userRepository.GetUserById(loggedInUserVem.UserId);
            if (user.IsSystemUser && user.IsActive)
            {
                // The lookup includes inactive records, so deactivating one that is already
                // inactive still succeeds and refreshes UpdateDate and UpdaterUserId.
                SubPermission subPermission = _subPermissionRepository.GetSubPermissionOrDeactivatedSubpermissionById(subPermissionId);

                if (subPermission != null)
                {
                    subPermission.IsActive = false;
                    subPermission.UpdateDate = DateTime.Now;
                    subPermission.UpdaterUserId = user.Id;
                    _subPermissionRepository.UpdateSubpermission();
                }
                else
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(703, subPermissionId.ToString(), loggedInUserVem));
            }
            else
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(704, loggedInUserVem));
        }

        /// <summary>
        /// Mirror of DeactivateSubPermissionById that sets IsActive back to true. Its access
        /// failure raises code 705, and a missing id raises 703.
        /// </summary>
        public void ActivateSubPermissionById(Int64 subPermissionId, LoggedInUserVem loggedInUserVem)
        {

            User user = _userRepository.GetUserById(loggedInUserVem.UserId);
            if (user.IsSystemUser && user.IsActive)
            {

                // Finds inactive records too; without that, an inactive record could not be
                // reactivated.
                SubPermission subPermission = _subPermissionRepository.GetSubPermissionOrDeactivatedSubpermissionById(subPermissionId);

                if (subPermission != null)
                {
                    subPermission.IsActive = true;
                    subPermission.UpdateDate = DateTime.Now;
                    subPermission.UpdaterUserId = user.Id;
                    _subPermissionRepository.UpdateSubpermission();
                }
                else
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(703, subPermissionId.ToString(), loggedInUserVem));
            }
            else
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(705, loggedInUserVem));
        }

        /// <summary>
        /// Fills subPermissionVem with the same fields as GetSubpermissionById, in a different
        /// order, using the same lookup that includes deactivated records and the same 703 failure.
        /// </summary>
        public void GetSubpermissionOrDeactivatedSubpermissionById(long subPermissionId, SubPermissionVem subPermissionVem, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();

            var user = _userRepository.GetUserById(loggedInUserVem.UserId);

            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            // Loaded before the access check, as in GetSubpermissionById.
            SubPermission subPermission = _subPermissionRepository.GetSubPermissionOrDeactivatedSubpermissionById(subPermissionId);
            if (user.IsSystemUser && user.IsActive)
            {
                if (subPermission != null)
                {

                    var creator = _userRepository.GetUserById(subPermission.CreationUserId);
                    var updater = _userRepository.GetUserById(subPermission.UpdaterUserId);

                    subPermissionVem.IsSubpermissionSystem = subPermission.IsSystemPermission;
                    subPermissionVem.Name = subPermission.Name;
                    subPermissionVem.EnName = subPermission.EnName;
                    subPermissionVem.FrName = subPermission.FrName;
                    subPermissionVem.PtName = subPermission.PtName;
                    subPermissionVem.CodeName = subPermission.CodeName;
                    subPermissionVem.Description = subPermission.Description;
                    subPermissionVem.Id = subPermission.Id;
                    subPermissionVem.IsActive = subPermission.IsActive;
                    subPermissionVem.CreationDate = subPermission.CreationDate;
                    subPermissionVem.UpdateDate = subPermission.UpdateDate;
                    subPermissionVem.CreatorName = creator.FirstName + " " + creator.LastName;
                    subPermissionVem.UpdaterName = updater.FirstName + " " + updater.LastName;
                }
                else
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(703, subPermissionId.ToString(), loggedInUserVem));
            }
        }

        /// <summary>
        /// Lists the sub-permissions returned for permissionId, passing permissionIsActive on to
        /// the repository. It checks the caller only through ReturnUserBasicsIfValid.
        /// </summary>
        public List<SubPermissionLiteVem> GetSubPermissonListByAppId(long permissionId, long partnerId, bool permissionIsActive, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            List<SubPermissionLiteVem> subPermissionsVem = new List<SubPermissionLiteVem>();

            // The repository call receives permissionId and permissionIsActive only.
            List<SubPermission> subPermissions = _subPermissionRepository.GetSubPermissionsByPermissionId(permissionId, permissionIsActive);

            foreach (var item in subPermissions)
            {
                // The lite model carries the system flag as IsSystem rather than
                // IsSubpermissionSystem.
                SubPermissionLiteVem subPermissionVem = new SubPermissionLiteVem();

                subPermissionVem.Name = item.Name;
                subPermissionVem.Id = item.Id;
                subPermissionVem.IsActive = item.IsActive;
                subPermissionVem.Description = item.Description;
                subPermissionVem.CodeName = item.CodeName;
                subPermissionVem.IsSystem = item.IsSystemPermission;
                subPermissionsVem.Add(subPermissionVem);

            }

            return subPermissionsVem;
        }

        /// <summary>
        /// Removes the link between one permission and one sub-permission. Neither record is
        /// deleted. A missing sub-permission raises code 703.
        /// </summary>
        public void DeassignateSubPermissionFromPermission(long permissionId, long subPermissionId, LoggedInUserVem loggedInUserVem)
        {

            var userBc = new UserBc();

            var user = _userRepository.GetUserById(loggedInUserVem.UserId);

            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            // Uses GetSubPermissionsBySubpermissionId, not the deactivated-inclusive lookup used
            // by the other single-record methods.
            SubPermission subPermission = _subPermissionRepository.GetSubPermissionsBySubpermissionId(subPermissionId);

            if (user.IsSystemUser && user.IsActive)
            {
                if (subPermission != null)
                {
                    // When the permission id matches nothing, the method returns without error and
                    // nothing changes.
                    var permissionToDeassignate = _permissionRepository.GetPermissionsById(permissionId);

                    if (permissionToDeassignate != null)
                    {
                        // Removing from the navigation collection changes only the relationship.
                        // If the permission was not linked, Remove finds nothing to take out.
                        subPermission.Permissions.Remove(permissionToDeassignate);
                        _subPermissionRepository.UpdateSubpermission();
                    }
                }
                else
                {
                    throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(703, subPermissionId.ToString(), loggedInUserVem));
                }
            }
        }

    }
}
