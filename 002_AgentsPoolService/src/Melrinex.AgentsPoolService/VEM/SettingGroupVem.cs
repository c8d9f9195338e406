/*
 * A named group of key/value settings; SettingList is null until assigned.
 */
using System.Collections.Generic;

namespace Melrinex.AgentsPoolService.VEM
{
    public class SettingGroupVem
    {
        public string Name { get; set; }
        public List<SettingVem> SettingList { get; set; }
    }
}
