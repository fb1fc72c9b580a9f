using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.LsAgent;

namespace LS.Controllers
{
    /// <summary>
    /// The LsAgent groups, their assets and the cloud relay.
    /// </summary>
    public class LsAgentController
    {
        private readonly LsAgentRepository _repository;

        public LsAgentController(LsAgentRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// The groups as rows (GroupID, Name, Default, ScheduleId, Status, Assets) and as groups.
        /// </summary>
        public LsAgentGroupTable GetLsAgentGroups()
        {
            var groups = new LsAgentGroupTable();
            groups.Merge(_repository.GetGroups());
            groups.Groups.AddRange(groups.Rows.Cast<DataRow>().Select(ToGroup));
            return groups;
        }

        public List<LsAgentGroup> GetGroups()
        {
            return _repository.GetGroups().Rows.Cast<DataRow>().Select(ToGroup).ToList();
        }

        /// <summary>
        /// The group with its scanning servers in their order, or null.
        /// </summary>
        public LsAgentGroup GetGroup(Guid groupId)
        {
            LsAgentGroup group = GetGroups().FirstOrDefault(g => g.LsAgentGroupID == groupId);
            if (group != null)
            {
                group.Urls = _repository.GetGroupUrls(groupId).Rows.Cast<DataRow>()
                    .Select(r => new ScanServer { ServerName = r.Value<string>("Servername") }).ToList();
            }
            return group;
        }

        public List<int> GetGroupAssetIds(Guid groupId)
        {
            return _repository.GetGroupAssetIds(groupId).Rows.Cast<DataRow>().Select(r => r.Value<int>("AssetID")).ToList();
        }

        public Guid AddGroup(string name, int? scheduleId)
        {
            Guid id = Guid.NewGuid();
            _repository.InsertGroup(id, name, scheduleId);
            return id;
        }

        public void SetGroupState(Guid groupId, LsAgentGroupState state)
        {
            _repository.UpdateGroup(groupId, "Status", (int)state);
        }

        public void SetGroupSchedule(Guid groupId, int? scheduleId)
        {
            _repository.UpdateGroup(groupId, "ScheduleId", scheduleId);
        }

        public void SetGroupUrls(Guid groupId, IEnumerable<string> serverNames)
        {
            _repository.SetGroupUrls(groupId, serverNames.Where(s => !string.IsNullOrWhiteSpace(s)).ToArray());
        }

        /// <summary>
        /// Deletes a group that is not the default group; its assets move to newGroupId.
        /// </summary>
        public void DeleteGroup(Guid groupId, Guid newGroupId)
        {
            _repository.DeleteGroup(groupId, newGroupId);
        }

        public DataTable GetAssets(int page, int pageSize, int sort, bool ascending, Guid? groupId)
        {
            return _repository.GetAssets(page, pageSize, sort, ascending, groupId);
        }

        public int CountAssets(Guid? groupId)
        {
            return _repository.CountAssets(groupId);
        }

        public void DeleteAssets(string assetIds)
        {
            _repository.SetAssetsDeleted(assetIds);
        }

        public void EnableAssets(string assetIds, bool enable)
        {
            _repository.SetAssetsStatus(assetIds, (int)(enable ? LsAgentAssetState.Enabled : LsAgentAssetState.Disabled));
        }

        public void MoveAssets(string assetIds, Guid groupId)
        {
            _repository.MoveAssets(assetIds, groupId);
        }

        /// <summary>
        /// The cloud relay's settings; a disabled relay when none is stored.
        /// </summary>
        public LsAgentRelayConfig GetLsAgentRelayConfig()
        {
            LsAgentRelayConfig relay = ModelLoader.Load<LsAgentRelayConfig>(_repository.GetRelayConfig()).FirstOrDefault() ?? new LsAgentRelayConfig();
            var cloud = new CloudConfigurationController(new CloudConfigurationRepository()).GetConfiguration();
            relay.ServerName = cloud == null ? null : cloud.ScanningServerName;
            return relay;
        }

        public void UpdateRelay(string setting, object value)
        {
            switch (setting)
            {
                case "Enabled":
                case "RequestValidation":
                case "RequestOverride":
                case "RequestDisable":
                    _repository.UpdateRelayConfig(setting, value);
                    break;
                default:
                    throw new ArgumentException("Unknown relay setting: " + setting);
            }
        }

        private static LsAgentGroup ToGroup(DataRow row)
        {
            return new LsAgentGroup
            {
                LsAgentGroupID = row.Value<Guid>("GroupID"),
                Name = row.Value<string>("Name"),
                Default = row.Value<bool>("Default"),
                ScheduleID = row.Value<int?>("ScheduleId"),
                Status = row.Value<LsAgentGroupState>("Status"),
                NumberOfAssets = row.Value<int>("Assets")
            };
        }
    }
}
