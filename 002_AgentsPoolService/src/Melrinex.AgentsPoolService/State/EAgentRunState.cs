/*
 * Agent run states; the members take the values 0 to 4 in declaration order.
 */
namespace Melrinex.AgentsPoolService.State
{
    public enum EAgentRunState
    {
        NotRunning,
        Running,
        Sleeping,
        Suspended,
        ForceRestart
    }
}
