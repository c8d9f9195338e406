/*
 * Carries branch data to callers; BranchBc fills Id, Name, IsActive and sometimes PartnerId.
 */
namespace Melrinex.Security.VEM
{
    public class BranchVem
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public long BranchId { get; set; }
        public long PartnerId { get; set; }
    }
}
