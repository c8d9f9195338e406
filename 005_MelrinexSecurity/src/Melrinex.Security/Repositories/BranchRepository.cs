/*
 * Reads and writes Branch records through a SecurityEntities context that the caller supplies,
 * using Entity Framework's ObjectContext API. Some lookups keep only active branches and others
 * ignore IsActive, so the method name shows which rows come back. Changes are written only by
 * SaveChanges, so an edit must load the branch through this repository, change its properties, and
 * then call UpdateBranch on the same context.
 */
using System.Collections.Generic;
using System.Linq;
using Melrinex.Security.EDM;
using Melrinex.Security.VEM;

namespace Melrinex.Security.Repositories
{
    public class BranchRepository
    {
        private readonly SecurityEntities _securityContext;

        internal BranchRepository(SecurityEntities context)
        {
            _securityContext = context;
            // This changes the setting on the passed context itself, so any other code sharing
            // that instance also gets lazy loading.
            _securityContext.ContextOptions.LazyLoadingEnabled = true;
        }

        internal List<Branch> GetAllBranches()
        {
            List<Branch> branches = _securityContext.Branches.Where(s => s.IsActive).ToList();
            return branches;
        }

        internal Branch GetBranchById(long branchId)
        {
            // Returns null both when no branch has this id and when the branch is inactive.
            Branch branch = _securityContext.Branches.Where(s => s.Id == branchId && s.IsActive).FirstOrDefault();
            return branch;
        }

        internal Branch GetBranchWithoutIsActivateById(long branchId)
        {
            Branch branch = _securityContext.Branches.Where(s => s.Id == branchId).FirstOrDefault();
            return branch;
        }

        internal string GetBranchNameById(long branchId)
        {
            // Returns null only when the id does not exist; inactive branches still yield their
            // name.
            string branchName = _securityContext.Branches.Where(s => s.Id == branchId).Select(s => s.Name).FirstOrDefault();
            return branchName;
        }

        internal List<BranchVem> GetBranchNameByPartnerId(long partnerId)
        {
         // Projects only Id and Name and includes inactive branches.
         List<BranchVem> branches =   _securityContext.Branches.Where(s => s.PartnerId == partnerId).Select(s => new BranchVem{Name = s.Name, Id = s.Id}).ToList();
         return branches;

        }

        internal void CreateBranch(Branch branch)
        {
            _securityContext.Branches.AddObject(branch);
            _securityContext.SaveChanges();
        }

        internal void UpdateBranch()
        {
            // Takes no argument: it saves every pending change the shared context tracks, not just
            // branch edits.
            _securityContext.SaveChanges();
        }

        internal List<Branch> GetAllBranchesByPartnerId(bool isActive, string name, long partnerId)
        {
            List<Branch> branches = _securityContext.Branches.Where(s => s.IsActive == isActive && s.PartnerId == partnerId && s.Name.Contains(name)).ToList();
            return branches;
        }

        internal List<Branch> GetAllBranchesByPartnerId(long partnerId)
        {
            // Unlike the three-argument overload, this returns active and inactive branches alike.
            List<Branch> branches = _securityContext.Branches.Where(s => s.PartnerId == partnerId).ToList();
            return branches;
        }

        internal Branch GetBranchByIdWithoutStatus(long branchId)
        {
            Branch branch = _securityContext.Branches.Where(s => s.Id == branchId).FirstOrDefault();
            return branch;
        }
    }

}
