/*
 * Carries an application's id, name and active flag.
 */
namespace Melrinex.AgentsPoolService.VEM
{
    public class ApplicationVem
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
    }
}
