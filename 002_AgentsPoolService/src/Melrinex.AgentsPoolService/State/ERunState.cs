/*
 * Run states; Free is 0, Execution is 1 and Stopped is 2.
 */
namespace Melrinex.AgentsPoolService.State
{
    public enum ERunState
    {
        Free,
        Execution,
        Stopped
    }
}
