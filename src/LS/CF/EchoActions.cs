using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.Models.LsAgent;
using LS.Models.ViewModels;
using LS.WS.Exclude;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>
    /// The LsAgent page's requests. A first request (GET) of a dialog action fills the view
    /// model for the page's fragments; a post runs the action and answers with JSON.
    /// </summary>
    public class EchoActions
    {
        private const int PageSize = 100;
        private readonly LsAgentController _lsAgentController;
        private readonly ScanServerController _scanServerController;

        public EchoActions(LsAgentController lsAgentController, ScanServerController scanServerController)
        {
            _lsAgentController = lsAgentController;
            _scanServerController = scanServerController;
        }

        /// <summary>
        /// Fills the view model for a dialog (null answer), or runs a posted action and gives
        /// its JSON answer.
        /// </summary>
        public JsReturnObject Load(HttpContext context, bool isPostBack, EchoViewModel viewModel)
        {
            HttpRequest request = context.Request;
            string action = request["action"];
            Guid groupId;
            // The group's tabs (GroupInfo, GroupAssets) name it as id.
            Guid.TryParse(request["groupid"] ?? request["id"], out groupId);
            if (request.HttpMethod != "POST")
            {
                viewModel.Groups = _lsAgentController.GetGroups();
                viewModel.Scanservers = DB.GetDataFromCache(false, 30, "web60scanServers", "SELECT * FROM tsysASServers ORDER BY Servername");
                viewModel.Schedules = DB.ExecuteDataset("SELECT ScheduleID, ScheduleName FROM System_Schedule ORDER BY ScheduleName");
                if (groupId != Guid.Empty)
                {
                    viewModel.Group = _lsAgentController.GetGroup(groupId);
                    viewModel.GroupAssets = _lsAgentController.GetGroupAssetIds(groupId);
                    var used = viewModel.Group == null ? new string[0] : viewModel.Group.Urls.Select(u => u.ServerName).ToArray();
                    viewModel.Urls = _scanServerController.GetScanServers(0, 0).Where(s => !used.Contains(s.ServerName, StringComparer.OrdinalIgnoreCase)).ToList();
                }
                return null;
            }
            General.ValidateCsrf();
            var result = new JsReturnObject();
            switch (action)
            {
                case "AddGroup":
                    // The dialog's field; the answer is the groups table's new row (name, id, assets).
                    string name = request["echogroupname"];
                    result.ReturnValue = _lsAgentController.AddGroup(name, ParseInt(request["scheduleid"]));
                    result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(name), result.ReturnValue.ToString(), "0" });
                    break;
                case "EnableGroup":
                    _lsAgentController.SetGroupState(groupId, request["enabled"] == "1" || request["enabled"] == "true" ? LsAgentGroupState.enabled : LsAgentGroupState.disabled);
                    break;
                case "ChangeGroupSchedule":
                    _lsAgentController.SetGroupSchedule(groupId, ParseInt(request["scheduleid"]));
                    break;
                case "AddGroupUrls":
                    // The dialog's ticked servers (selectedexistingurls) follow the group's; each is a new list item.
                    var urls = GroupUrls(groupId);
                    foreach (string server in (request["selectedexistingurls"] ?? "").Split(',').Where(u => u != "" && !urls.Contains(u, StringComparer.OrdinalIgnoreCase)))
                    {
                        urls.Add(server);
                        result.AddedRows.Add(new[] { server, server });
                    }
                    _lsAgentController.SetGroupUrls(groupId, urls);
                    break;
                case "ChangeUrlOrder":
                    // sortings: {server: position}, the list as the user dragged it.
                    var sortings = JsonConvert.DeserializeObject<Dictionary<string, int>>(request["sortings"] ?? "{}");
                    _lsAgentController.SetGroupUrls(groupId, sortings.OrderBy(u => u.Value).Select(u => u.Key));
                    break;
                case "DeleteGroupUrl":
                    _lsAgentController.SetGroupUrls(groupId, GroupUrls(groupId).Where(u => !string.Equals(u, request["echoUrlID"], StringComparison.OrdinalIgnoreCase)));
                    break;
                case "DeleteGroup":
                    Guid newGroupId;
                    if (!Guid.TryParse(request["newgroupid"], out newGroupId))
                    {
                        newGroupId = _lsAgentController.GetGroups().Where(g => g.Default).Select(g => g.LsAgentGroupID).FirstOrDefault();
                    }
                    _lsAgentController.DeleteGroup(groupId, newGroupId);
                    // The page updates the row of the group that took the assets: its id and asset count.
                    result.ReturnValues = new Dictionary<string, object>
                    {
                        { "groupid", newGroupId.ToString() }, { "assets", _lsAgentController.CountAssets(newGroupId).ToString() }
                    };
                    break;
                case "DeleteAssets":
                    _lsAgentController.DeleteAssets(request["echoAssetIds"]);
                    break;
                case "EnableAssets":
                    // rel: 1 enable, 2 disable (LsAgentAssetState).
                    _lsAgentController.EnableAssets(request["echoAssetIds"], request["rel"] == ((int)LsAgentAssetState.Enabled).ToString());
                    break;
                case "MoveToGroup":
                    // The dialog's extra field Ok holds the assets as a JSON string ("id,id").
                    Guid targetGroupId;
                    if (Guid.TryParse(request["targetGroupId"], out targetGroupId))
                    {
                        _lsAgentController.MoveAssets(JsonConvert.DeserializeObject<string>(request["Ok"] ?? "null"), targetGroupId);
                    }
                    break;
                case "EnableRelay":
                    _lsAgentController.UpdateRelay("Enabled", request["enabled"] == "1" || request["enabled"] == "true");
                    break;
                case "ChangeRelayCommunicationServer":
                    // The relay talks to the scanning server that syncs with the cloud.
                    new CloudConfigurationController(new DAL.CloudConfigurationRepository()).SetScanningServer(request["server"]);
                    break;
                case "OverrideRelayAccess":
                    _lsAgentController.UpdateRelay("RequestOverride", true);
                    break;
                case "GetRelayStatus":
                    // The relay page reads the state as ReturnValues under these names.
                    LsAgentRelayConfig relay = _lsAgentController.GetLsAgentRelayConfig();
                    result.ReturnValues = new Dictionary<string, object>
                    {
                        { "enabled", relay.Enabled }, { "requestValidation", relay.RequestValidation }, { "requestOverride", relay.RequestOverride },
                        { "overrideAvailable", relay.OverrideAvailable }, { "relayErrorMessage", relay.RelayErrorMessage }, { "agentKey", relay.AgentKey }
                    };
                    break;
                default:
                    result.Error = true;
                    result.Emsg = "Unknown action";
                    break;
            }
            return result;
        }

        /// <summary>
        /// One page (request "page", from 1 as the list's page menu counts) of the agents' assets, sorted by the
        /// request's "sort" column and "order".
        /// </summary>
        public void GetAssets(EchoViewModel viewModel, HttpContext context)
        {
            HttpRequest request = context.Request;
            viewModel.Page = Math.Max(1, ParseInt(request["page"]) ?? 1);
            viewModel.Sort = ParseInt(request["sort"]) ?? 2;
            viewModel.Order = string.Equals(request["order"], "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            Guid groupId;
            Guid? group = Guid.TryParse(request["groupid"], out groupId) ? groupId : (Guid?)null;
            viewModel.Assets = _lsAgentController.GetAssets(viewModel.Page - 1, PageSize, viewModel.Sort, viewModel.Order == "ASC", group);
            viewModel.TotalAssets = _lsAgentController.CountAssets(group);
        }

        private List<string> GroupUrls(Guid groupId)
        {
            LsAgentGroup group = _lsAgentController.GetGroup(groupId);
            return group == null ? new List<string>() : group.Urls.Select(u => u.ServerName).ToList();
        }

        private static int? ParseInt(string value)
        {
            int number;
            return int.TryParse(value, out number) ? number : (int?)null;
        }
    }
}
