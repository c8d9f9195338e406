/*
 * Manages agent records for the agents pool: creating and editing them, switching their active,
 * debugging, run and status flags, recording run dates and notes, and storing per-agent settings
 * as XML through XmlCreator. Every method works on one AgentsPoolServiceEntities context created
 * with the instance and wrapped by an AgentRepository. Mutators load the entity through the
 * repository, edit it in place and then call UpdateAgent, which takes no entity. Calls that take a
 * LoggedInUserVem first pass it to UserBc.ReturnUserBasicsIfValid before touching data. Read
 * methods copy entity fields into AgentVem objects, leaving unmapped fields at their defaults.
 */
using System;
using System.Collections.Generic;
using Melrinex.AgentsPoolApplication.BC;
using Melrinex.AgentsPoolService.BC;
using Melrinex.AgentsPoolService.EDM;
using Melrinex.AgentsPoolService.Repositories;
using Melrinex.AgentsPoolService.State;
using Melrinex.AgentsPoolService.VEM;
using Melrinex.Security.BC;
using Melrinex.Security.VEM;

namespace Melrinex.AgentsPoolAgent.BC
{
    public class AgentBc
    {
        /// <summary>
        /// Created per AgentBc instance and shared with _agentRepository, so all reads and writes
        /// of one instance go through the same context.
        /// </summary>
        private readonly AgentsPoolServiceEntities _agentsPoolAgentContext;
        private readonly AgentRepository _agentRepository;

        public AgentBc()
        {
            _agentsPoolAgentContext = new AgentsPoolServiceEntities();
            _agentRepository = new AgentRepository(_agentsPoolAgentContext);
        }

        /// <summary>
        /// An Id of 0 means a new agent; any other id loads the existing one. ApplicationId and
        /// VerifyappInModule apply only on creation, so an update keeps the stored application even
        /// if agentVem names another. Name, Description, Path and SleepingTime are copied in both
        /// cases.
        /// </summary>
        public void AddOrUpdate(AgentVem agentVem, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            // Called for its checks only; the returned user basics are not used, and UserId comes
            // from loggedInUserVem instead.
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            
            var isNew = agentVem.Id == 0;
            Agent agent;
            if (!isNew)
            {
                agent = _agentRepository.GetAgentById(agentVem.Id);
            }
            else
            {
                // A new agent starts active, kept alive, not running, in the Free state and not
                // debugging, with the enums stored as their long values.
                agent = new Agent();
                agent.CreationDate = DateTime.Now;
                agent.CreationUserId = loggedInUserVem.UserId;
                agent.IsActive = true;
                agent.KeepAlive = true;
                agent.AgentRunState = (long)EAgentRunState.NotRunning;
                agent.State = (long)ERunState.Free;
                agent.ApplicationId = agentVem.ApplicationId;
                agent.IsDebugging = false;
                var applicationBc = new ApplicationBc();
                // Runs after the new entity is filled but before AddNewAgent, so nothing is added
                // if this call throws.
                applicationBc.VerifyappInModule(agentVem.ApplicationId, loggedInUserVem);
            }
            agent.UpdateDate = DateTime.Now;
            agent.UpdateUserId = loggedInUserVem.UserId;
            agent.Name = agentVem.Name;
            agent.Description = agentVem.Description;
            agent.Path = agentVem.Path;
            agent.SleepingTime = agentVem.SleepingTime;
            // New agents go through AddNewAgent; existing ones were loaded through the repository,
            // so UpdateAgent persists the in-place edits.
            if (isNew)
                _agentRepository.AddNewAgent(agent);
            else
                _agentRepository.UpdateAgent();

        }

        /// <summary>
        /// Unlike DeactivateAgentByAgentId, this has no missing-agent branch and ignores
        /// IsDebugging; it returns the agent's id.
        /// </summary>
        public long ActivateAgentByAgentId(long agentId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            var user = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var agent = _agentRepository.GetAgentById(agentId);
            agent.IsActive = true;
            agent.UpdateDate = DateTime.Now;
            agent.UpdateUserId = user.Id;
            _agentRepository.UpdateAgent();
            return agent.Id;
        }

        /// <summary>
        /// Returns the agent's id when it exists, even when it was left unchanged because it is
        /// debugging, and 0 when no agent has that id.
        /// </summary>
        public long DeactivateAgentByAgentId(long agentId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            var user = userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var agent = _agentRepository.GetAgentById(agentId);
            if (agent != null)
            {
                // IsDebugging is nullable, so a null value counts as not debugging and the agent
                // is deactivated.
                if (agent.IsDebugging != true)
                {
                    agent.IsActive = false;
                    agent.UpdateDate = DateTime.Now;
                    agent.UpdateUserId = user.Id;
                    _agentRepository.UpdateAgent();
                }
                return agent.Id;
            }
            return 0;
        }

        /// <summary>
        /// Nullable LastRunDate, AgentRunState and IsDebugging keep the AgentVem defaults
        /// (DateTime.MinValue, the enum's zero value, false) when null. CreatorName, UpdaterName
        /// and UpdateDate are not filled here.
        /// </summary>
        public AgentVem GetAgentById(long agentId)
        {
            var agent = _agentRepository.GetAgentById(agentId);
            var agentVem = new AgentVem();
            agentVem.CreationDate = agent.CreationDate;
            agentVem.IsActive = agent.IsActive;
            agentVem.Name = agent.Name;
            agentVem.Id = agent.Id;
            agentVem.ApplicationId = agent.ApplicationId;
            agentVem.Description = agent.Description;
            if (agent.LastRunDate.HasValue)
                agentVem.LastRunDate = agent.LastRunDate.Value;
            agentVem.SleepingTime = agent.SleepingTime;
            agentVem.Path = agent.Path;
            agentVem.KeepAlive = agent.KeepAlive;
            agentVem.State = (ERunState)agent.State;
            if (agent.AgentRunState.HasValue)
                agentVem.AgentRunState = (EAgentRunState)agent.AgentRunState.Value;
            if (agent.IsDebugging.HasValue)
                agentVem.IsDebugging = agent.IsDebugging.Value;
            return agentVem;
        }

        /// <summary>
        /// Returns whether the agent is active while syncing its run state. Inactive gives
        /// NotRunning and false, active gives Running (unless Suspended) and true, and a missing
        /// agent gives false with no change. UpdateAgentRunStateById loads the agent again before
        /// saving.
        /// </summary>
        public bool UpdateAgentByStateById(long agentId)
        {
            var agent = _agentRepository.GetAgentById(agentId);
            if (agent != null && agent.IsActive == false)
            {
                UpdateAgentRunStateById(agentId, EAgentRunState.NotRunning);
                return agent.IsActive;
            }
            else if (agent != null)
            {
                if (agent.AgentRunState != (long)EAgentRunState.Suspended)
                    UpdateAgentRunStateById(agentId, EAgentRunState.Running);
                return agent.IsActive;
            }
            return false;
        }

        /// <summary>
        /// Flags a forced restart and makes the agent active, kept alive and Free in one save. No
        /// user check is made and UpdateDate is left as it was.
        /// </summary>
        public void RestartAgent(long agentId)
        {
            var agent = _agentRepository.GetAgentById(agentId);
            agent.AgentRunState = (long)EAgentRunState.ForceRestart;
            agent.KeepAlive = true;
            agent.IsActive = true;
            agent.State = (long)ERunState.Free;
            _agentRepository.UpdateAgent();
        }

        /// <summary>
        /// Does nothing when no agent has that id.
        /// </summary>
        public void UpdateAgentRunStateById(long agentId, EAgentRunState agentRunState)
        {
            var agent = _agentRepository.GetAgentById(agentId);
            if (agent != null)
            {
                agent.AgentRunState = (long)agentRunState;
                _agentRepository.UpdateAgent();
            }
        }

        /// <summary>
        /// Replaces the whole Settings XML with the given groups; groups with an empty SettingList
        /// are dropped by CreateAppSetingXml.
        /// </summary>
        public void AddOrUpdateAppSettings(List<SettingGroupVem> keys, long agentId, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            var agent = _agentRepository.GetAgentById(agentId);
            if (agent != null)
            {
                var appSettingXml = XmlCreator.CreateAppSetingXml(keys);
                agent.Settings = appSettingXml;
                agent.UpdateDate = DateTime.Now;
                agent.UpdateUserId = loggedInUserVem.UserId;
                _agentRepository.UpdateAgent();
            }
        }

        /// <summary>
        /// Uses the grouped reading: settings from every group flattened into one list.
        /// </summary>
        public List<SettingVem> GetAppSettings(long agentId)
        {
            return GetAppSettings(agentId, true);
        }
        public List<SettingVem> GetAppSettingsWithRefresh(long agentId)
        {
            return GetAppSettingsWithRefresh(agentId, true);
        }
        /// <summary>
        /// With useCategories true, settings are read from inside each group element and flattened.
        /// With false, only Setting elements directly under the root are read, and XML written by
        /// AddOrUpdateAppSettings has none.
        /// </summary>
        public List<SettingVem> GetAppSettings(long agentId, bool useCategories)
        {
            var agent = _agentRepository.GetAgentById(agentId);
            var settingList = useCategories
                                  ? XmlCreator.GetAppSettingByCategories(agent.Settings)
                                  : XmlCreator.GetAppSetting(agent.Settings);

            return settingList;
        }
        /// <summary>
        /// Same as GetAppSettings except that the agent is loaded with GetAgentByIdWithRefresh.
        /// </summary>
        public List<SettingVem> GetAppSettingsWithRefresh(long agentId, bool useCategories)
        {
            var agent = _agentRepository.GetAgentByIdWithRefresh(agentId);
            var settingList = useCategories
                                  ? XmlCreator.GetAppSettingByCategories(agent.Settings)
                                  : XmlCreator.GetAppSetting(agent.Settings);

            return settingList;
        }

        public List<SettingGroupVem> GetAppSettingGroup(long agentId)
        {
            var agent = _agentRepository.GetAgentById(agentId);
            var settingList = XmlCreator.GetAppSettingGroup(agent.Settings);
            return settingList;
        }

        /// <summary>
        /// This overload also records who made the change; the one without userId leaves
        /// UpdateUserId as it was.
        /// </summary>
        public void UpdateAgentStatusByAgentId(long agentId, ERunState state, long userId)
        {
            var agent = _agentRepository.GetAgentById(agentId);
            // ERunState is cast to int here and widened back into the long State column.
            agent.State = (int)state;
            agent.UpdateUserId = userId;
            agent.UpdateDate = DateTime.Now;

            _agentRepository.UpdateAgent();
        }

        public void UpdateAgentStatusByAgentId(long agentId, ERunState state)
        {
            var agent = _agentRepository.GetAgentById(agentId);
            agent.State = (int)state;
            agent.UpdateDate = DateTime.Now;

            _agentRepository.UpdateAgent();
        }


        /// <summary>
        /// Lists agents from GetAgentsByAppId with the fuller field set; ApplicationId,
        /// AgentRunState and IsDebugging are not copied and stay at their defaults.
        /// </summary>
        public List<AgentVem> GetAllAvailableAgentsByAppId(long appId)
        {
            var agentList = _agentRepository.GetAgentsByAppId(appId);

            List<AgentVem> agentVems = new List<AgentVem>();
            AgentVem agentVem;
            foreach (var agent in agentList)
            {
                agentVem = new AgentVem();
                agentVem.CreationDate = agent.CreationDate;
                agentVem.IsActive = agent.IsActive;
                agentVem.Name = agent.Name;
                agentVem.Id = agent.Id;
                agentVem.Description = agent.Description;
                if (agent.LastRunDate != null)
                    agentVem.LastRunDate = agent.LastRunDate.Value;
                agentVem.SleepingTime = agent.SleepingTime;
                agentVem.Path = agent.Path;
                agentVem.State = (ERunState)agent.State;
                agentVem.UpdateDate = agent.UpdateDate;
                agentVem.KeepAlive = agent.KeepAlive;
                agentVems.Add(agentVem);
            }

            return agentVems;
        }

        /// <summary>
        /// Lists agents from GetAllAgentsByAppId with a short field set that includes IsDebugging;
        /// dates, description and state stay at their defaults.
        /// </summary>
        public List<AgentVem> GetAllAgentsByAppId(long appId)
        {
            var agentList = _agentRepository.GetAllAgentsByAppId(appId);

            List<AgentVem> agentVems = new List<AgentVem>();
            AgentVem agentVem;
            foreach (var agent in agentList)
            {
                agentVem = new AgentVem();
                agentVem.IsActive = agent.IsActive;
                agentVem.Name = agent.Name;
                agentVem.Id = agent.Id;
                agentVem.Path = agent.Path;
                agentVem.KeepAlive = agent.KeepAlive;
                if (agent.IsDebugging.HasValue)
                    agentVem.IsDebugging = agent.IsDebugging.Value;
                agentVems.Add(agentVem);
            }

            return agentVems;
        }


        /// <summary>
        /// Takes an agent id and sets that one agent's LastRunDate; a missing agent is ignored.
        /// </summary>
        public void UpdateLastRunAgentsByAppId(long agentId, DateTime date)
        {
            var agent = _agentRepository.GetAgentById(agentId);
            if (agent != null)
            {
                agent.LastRunDate = date;
                _agentRepository.UpdateAgent();
            }
        }
        public void UpdateCommentaries(long agentId, string commentaries, DateTime date)
        {
            var agent = _agentRepository.GetAgentById(agentId);
            if (agent != null)
            {
                // Overwrites any earlier text. The date is turned into a string in the current
                // culture's default format and placed before the text, separated by a space.
                agent.Commentaries = date + " " + commentaries;
                _agentRepository.UpdateAgent();
            }
        }

        /// <summary>
        /// Fills the caller's agentVem instead of returning one. Creator and updater names are
        /// built as first name, space, last name from two user lookups.
        /// </summary>
        public void GetAgentById(long agentId, AgentVem agentVem, LoggedInUserVem loggedInUserVem)
        {
            var userBc = new UserBc();
            userBc.ReturnUserBasicsIfValid(loggedInUserVem);
            var agent = _agentRepository.GetAgentById(agentId);
            agentVem.CreationDate = agent.CreationDate;
            agentVem.IsActive = agent.IsActive;
            agentVem.Name = agent.Name;
            agentVem.Id = agent.Id;
            agentVem.Description = agent.Description;
            agentVem.UpdateDate = agent.UpdateDate;

            var creatorNameUser = userBc.ReturnUserBasicsById(agent.CreationUserId);
            agentVem.CreatorName = creatorNameUser.FirstName + " " + creatorNameUser.LastName;

            var updaterNameUser = userBc.ReturnUserBasicsById(agent.UpdateUserId);
            agentVem.UpdaterName = updaterNameUser.FirstName + " " + updaterNameUser.LastName;
        }
        /// <summary>
        /// Returns 0 when no agent has that id; SleepingTime is stored as long and cast to int.
        /// </summary>
        public int GetSleepingTimeFromDataBase(long agentId)
        {
            var agent = _agentRepository.GetAgentById(agentId);
            
            if (agent != null)
                return (int)agent.SleepingTime;
            return 0;
        }
        /// <summary>
        /// DateTime.MinValue stands both for a missing agent and for an agent with no recorded run.
        /// </summary>
        public DateTime GetAgentLastRunDate(long agentId)
        {
            var agent = _agentRepository.GetAgentById(agentId);
            
            if (agent != null)
            {
                var lastRunDate = agent.LastRunDate;

                return lastRunDate.HasValue ? lastRunDate.GetValueOrDefault() : DateTime.MinValue;
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// IsActive follows isDebugging, so starting debugging activates the agent and stopping it
        /// deactivates it. While IsDebugging is true, DeactivateAgentByAgentId makes no change, so
        /// this method is how a debugging agent gets turned off.
        /// </summary>
        public void SetOrRemoveAgentDebugging(long agentId, bool isDebugging,
                                              LoggedInUserVem loggedInUserVem)
        {

            var userBc = new UserBc();
            var user = userBc.ReturnUserBasicsIfValid(loggedInUserVem);

            var agent = _agentRepository.GetAgentById(agentId);
            if (agent != null)
            {
                agent.IsDebugging = isDebugging;
                agent.IsActive = isDebugging;
                agent.UpdateDate = DateTime.Now;
                agent.UpdateUserId = user.Id;
                _agentRepository.UpdateAgent();
            }
        }
    }
}
