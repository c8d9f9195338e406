/*
 * Exposes branch operations over one shared SecurityEntities context: each method looks up Branch
 * entities through BranchRepository and either copies them into BranchVem objects or changes them
 * in place and asks a repository to persist. Most methods first pass the caller's LoggedInUserVem
 * to UserBc.ReturnUserBasicsIfValid and discard its result. The Public* methods and the partner-id
 * overload of GetAllBranchesByPartnerId skip that call. A missing branch is handled differently
 * per method: a SecurityFriendlyException with a dictionary code, a null result, an empty
 * BranchVem, or no action.
 */
using System.Collections.Generic;
using Melrinex.Security.EDM;
using Melrinex.Security.Repositories;
using Melrinex.Security.VEM;
using Melrinex.Security.Exception;
using Melrinex.Security.Dictionary;

namespace Melrinex.Security.BC
{
    public class BranchBc
    {

        private BranchRepository _branchRepository;
        private SecurityEntities _securityContext;
        private UserRepository _userRepository;
        private PartnerRepository _partnerRepository;

        /// <summary>
        /// All three repositories get the same context, so a Partner or User loaded through one
        /// repository can be linked to a Branch loaded through another. Each BranchBc instance
        /// creates its own context.
        /// </summary>
        public BranchBc()
        {
            _securityContext = new SecurityEntities();
            _branchRepository = new BranchRepository(_securityContext);
            _userRepository = new UserRepository(_securityContext);
            _partnerRepository = new PartnerRepository(_securityContext);
        }

        /// <summary>
        /// PartnerBc's result is used only to check the partner and take its Id; the Partner entity
        /// attached to the branch comes from _partnerRepository, which shares the context with
        /// _branchRepository. A new branch always starts active and takes its Id from the caller.
        /// If PartnerBc returns null, code 201 is thrown and nothing is created.
        /// </summary>
        public void CreateNewBranch(BranchVem branchVem, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var branches = _branchRepository.GetAllBranches();
            var partnerBc = new PartnerBc();
            var partnerVem = partnerBc.GetPartnerById(branchVem.PartnerId);
            if (partnerVem != null)
            {
                var branch = new EDM.Branch
                                 {
                                     Id = branchVem.Id, Name = branchVem.Name, IsActive = true, PartnerId = partnerVem.Id,
                                     Partner = _partnerRepository.GetPartnerById(partnerVem.Id)
                                 };
                _branchRepository.CreateBranch(branch);
            }
            else
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(201, loggedInUserVem));
        }

        public List<BranchVem> GetAllOutletBranch(LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var branches = _branchRepository.GetAllBranches();
            var branchVems = new List<BranchVem>();
            foreach (var branch in branches)
            {
                var branchVem = new BranchVem();
                branchVem.Id = branch.Id;
                branchVem.IsActive = branch.IsActive;
                branchVem.Name = branch.Name;
                branchVems.Add(branchVem);
            }
            return branchVems;
        }

        /// <summary>
        /// When no branch matches, the caller still gets a BranchVem with Id 0, a null Name and
        /// IsActive false, so a null check cannot detect a missing branch here, unlike
        /// GetBranchById.
        /// </summary>
        public BranchVem GetOutletBranchById(long branchId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var branch = _branchRepository.GetBranchById(branchId);
            var branchVem = new BranchVem();
            if (branch != null)
            {
                branchVem.Name = branch.Name;
                branchVem.Id = branch.Id;
                branchVem.IsActive = branch.IsActive;
                branchVem.Name = branch.Name;
            }
            return branchVem;
        }

        /// <summary>
        /// The name is written onto the fetched entity, and UpdateBranch is called with no
        /// argument. When no branch matches, the method simply returns, unlike the activate and
        /// deactivate methods.
        /// </summary>
        public void UpdateBranchById(long branchId, string name, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var branch = _branchRepository.GetBranchWithoutIsActivateById(branchId);
            if (branch != null)
            {
                branch.Name = name;
                _branchRepository.UpdateBranch();
            }
        }

        /// <summary>
        /// Only the IsActive flag is cleared, so ActivateBranchById can restore the branch. A
        /// missing branch throws code 202, the same code ActivateBranchById uses.
        /// </summary>
        public void DeactivateBranchById(long branchId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var branch = _branchRepository.GetBranchWithoutIsActivateById(branchId);
            if (branch != null)
            {
                branch.IsActive = false;
                _branchRepository.UpdateBranch();
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(202, loggedInUserVem));
            }
        }

        public void ActivateBranchById(long branchId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var branch = _branchRepository.GetBranchWithoutIsActivateById(branchId);
            if (branch != null)
            {
                branch.IsActive = true;
                _branchRepository.UpdateBranch();
            }
            else
            {
                throw new SecurityFriendlyException(SecurityDictionary.GetExceptionByCode(202, loggedInUserVem));
            }
        }

        /// <summary>
        /// Adds the branch to the Branches collection of each user returned by
        /// GetActiveSystemUsers, then makes one UpdateUser call for all of them. With three such
        /// users, three additions precede that single call. If the branch is not found, no user is
        /// touched.
        /// </summary>
        public void AddBranchToSystemUsers(long branchId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var users = _userRepository.GetActiveSystemUsers();
            var branch = _branchRepository.GetBranchById(branchId);
            if (branch != null)
            {
                foreach (var user in users)
                {
                    user.Branches.Add(branch);
                }
                _userRepository.UpdateUser();
            }
        }

        /// <summary>
        /// Returns null for a missing branch and looks the branch up with
        /// GetBranchWithoutIsActivateById; PartnerId is left at 0.
        /// </summary>
        public BranchVem GetBranchById(long branchId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var branch = _branchRepository.GetBranchWithoutIsActivateById(branchId);
            if (branch != null)
            {
                return new BranchVem {Id = branch.Id, IsActive = branch.IsActive, Name = branch.Name};
            }
            else return null;
        }

        /// <summary>
        /// Same lookup as GetBranchById but with no logged-in user call, and it also copies
        /// PartnerId.
        /// </summary>
        public BranchVem PublicGetBranchById(long branchId)
        {
            var branch = _branchRepository.GetBranchWithoutIsActivateById(branchId);
            if (branch != null)
            {
                return new BranchVem
                {
                    Id = branch.Id,
                    IsActive = branch.IsActive,
                    Name = branch.Name,
                    PartnerId =  branch.PartnerId
                };
            }
            else return null;
        }

        /// <summary>
        /// This method and the next pass straight through to the repository, with no logged-in user
        /// call.
        /// </summary>
        public string PublicGetBranchNameById(long branchId)
        {
            return _branchRepository.GetBranchNameById(branchId);
        }

        public List<BranchVem> PublicGetBranchNamesByPartnerId(long partnerId)
        {
            return _branchRepository.GetBranchNameByPartnerId(partnerId);
        }

        /// <summary>
        /// Appends to the caller's list without clearing it, so a reused list accumulates results.
        /// The partner comes from loggedInUserVem.PartnerId, and isActive and name are passed on
        /// unchanged.
        /// </summary>
        public void GetAllBranchesByPartnerId(bool isActive, string name, LoggedInUserVem loggedInUserVem,
                                              List<BranchVem> branchVems)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var branches = _branchRepository.GetAllBranchesByPartnerId(isActive, name,loggedInUserVem.PartnerId);
            foreach (var branch in branches)
            {
                var branchVem = new BranchVem();
                branchVem.Id = branch.Id;
                branchVem.IsActive = branch.IsActive;
                branchVem.Name = branch.Name;
                branchVems.Add(branchVem);
            }
        }

        /// <summary>
        /// Fixes the repository arguments to true and an empty name, takes partnerId directly and
        /// skips the logged-in user call. Results are appended as in the other overload.
        /// </summary>
        public void GetAllBranchesByPartnerId(long partnerId, List<BranchVem> branchVems)
        {
            var branches = _branchRepository.GetAllBranchesByPartnerId(true, string.Empty, partnerId);
            foreach (var branch in branches)
            {
                var branchVem = new BranchVem();
                branchVem.Id = branch.Id;
                branchVem.IsActive = branch.IsActive;
                branchVem.Name = branch.Name;
                branchVems.Add(branchVem);
            }
        }
    }
}
