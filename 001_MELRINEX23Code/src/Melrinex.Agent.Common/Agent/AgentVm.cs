/*
 * Holds a managed agent's name, executable path and the Process started for it.
 */
using System.Diagnostics;

namespace Melrinex.Agent.Common.Agent
{
    class AgentVm
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _path;
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        /// <summary>
        /// Stays null until AgentManagerBase finds the executable and starts it.
        /// </summary>
        public Process ProcessAgent;
    }
}
