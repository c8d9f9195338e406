/*
 * One setting as a key/value pair of strings, and either may be null.
 */
namespace Melrinex.AgentsPoolService.VEM
{
    public class SettingVem
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
