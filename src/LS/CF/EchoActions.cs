using System;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.Models.ViewModels;
using LS.WS.Exclude;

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
            Guid.TryParse(request["groupid"] ?? request["groupId"], out groupId);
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
                    result.ReturnValue = _lsAgentController.AddGroup(request["name"], ParseInt(request["scheduleid"]));
                    break;
                case "EnableGroup":
                    _lsAgentController.SetGroupState(groupId, request["enabled"] == "1" || request["enabled"] == "true" ? LsAgentGroupState.enabled : LsAgentGroupState.disabled);
                    break;
                case "ChangeGroupSchedule":
                    _lsAgentController.SetGroupSchedule(groupId, ParseInt(request["scheduleid"]));
                    break;
                case "AddGroupUrls":
                case "ChangeUrlOrder":
                case "DeleteGroupUrl":
                    // The page posts the group's full, ordered list of scanning servers.
                    _lsAgentController.SetGroupUrls(groupId, (request["urls"] ?? "").Split(','));
                    break;
                case "DeleteGroup":
                    Guid newGroupId;
                    if (!Guid.TryParse(request["newgroupid"], out newGroupId))
                    {
                        newGroupId = _lsAgentController.GetGroups().Where(g => g.Default).Select(g => g.LsAgentGroupID).FirstOrDefault();
                    }
                    _lsAgentController.DeleteGroup(groupId, newGroupId);
                    break;
                case "DeleteAssets":
                    _lsAgentController.DeleteAssets(request["assets"]);
                    break;
                case "EnableAssets":
                    _lsAgentController.EnableAssets(request["assets"], request["enabled"] != "0" && request["enabled"] != "false");
                    break;
                case "MoveToGroup":
                    Guid targetGroupId;
                    if (Guid.TryParse(request["targetGroupId"], out targetGroupId))
                    {
                        _lsAgentController.MoveAssets(request["assets"], targetGroupId);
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
                    result.ReturnObject = _lsAgentController.GetLsAgentRelayConfig();
                    break;
                default:
                    result.Error = true;
                    result.Emsg = "Unknown action";
                    break;
            }
            return result;
        }

        /// <summary>
        /// One page (request "page", from 0) of the agents' assets, sorted by the request's
        /// "sort" column and "order".
        /// </summary>
        public void GetAssets(EchoViewModel viewModel, HttpContext context)
        {
            HttpRequest request = context.Request;
            viewModel.Page = ParseInt(request["page"]) ?? 0;
            viewModel.Sort = ParseInt(request["sort"]) ?? 2;
            viewModel.Order = string.Equals(request["order"], "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            Guid groupId;
            Guid? group = Guid.TryParse(request["groupid"], out groupId) ? groupId : (Guid?)null;
            viewModel.Assets = _lsAgentController.GetAssets(viewModel.Page, PageSize, viewModel.Sort, viewModel.Order == "ASC", group);
            viewModel.TotalAssets = _lsAgentController.CountAssets(group);
        }

        private static int? ParseInt(string value)
        {
            int number;
            return int.TryParse(value, out number) ? number : (int?)null;
        }
    }
}
