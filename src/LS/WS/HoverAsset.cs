using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using LS.Controllers;
using LS.Controllers.ChromeOs;
using LS.Controllers.Helpdesk;
using LS.Controllers.HyperV;
using LS.Controllers.WindowsCluster;
using LS.DAL;
using LS.DAL.HyperV;
using LS.DAL.Windows;
using LS.Enums;
using LS.Models;
using LS.Models.ChromeOs;
using LS.Models.Helpdesk;
using LS.Models.HyperV;
using LS.Models.WindowsCluster;

namespace LS.WS
{
    /// <summary>
    /// The hover popup (hoverasset.aspx?comp=...). comp names what is shown: an asset id, a
    /// directory user ("u||domain||user"), a helpdesk user ("hdu||userid"), a ticket
    /// ("hdi||ticketid"), a calendar event ("cal||eventid") or an explanation ("i||text").
    /// ItemData is the one row the popup reads; the other values complete it per kind.
    /// </summary>
    public static class HoverAsset
    {
        private const string AssetQuery = @"SELECT tblAssets.AssetID, tblAssets.AssetName AS Assetname, tblAssets.Assettype, tblAssets.Assettype AS assettype, tsysAssetTypes.AssetTypename AS assettypename,
    tsysAssetTypes.AssetTypeIcon16 AS AssettypeIcon16, tsysAssetTypes.AssetTypeIcon48 AS AssettypeIcon48, tblAssets.Domain, tblAssets.Domain AS domain,
    tblAssets.Username, tblAssets.Username AS username, tblAssets.Userdomain, tblAssets.Userdomain AS userdomain, tblADusers.Displayname, tblAssets.IPAddress AS [IP Address],
    tblAssets.Description, tblAssets.Firstseen AS [first seen], tblAssets.Lastseen AS lastseen, tblAssets.Lasttried, ISNULL(tblAssets.fqdn, '') AS fqdn, ISNULL(tblAssets.mac, '') AS mac,
    tblAssets.Version, tblAssets.SP, tblAssets.buildnumber AS Build, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssetCustom.State AS state, tblState.Statename,
    tsysIPLocations.IPLocation AS iplocation, tsysOS.OSname, tsysOS.OSname AS OSName, tsysOS.OSname AS OS, '' AS OSRelease, '' AS systemtype, 1 AS IsEnabled, 0 AS Sortorder,
    tblAssets.esxiid AS esxihostassetid, tblAssets.esxihostname AS esxihostname, NULL AS vcenterassetid, '' AS vcentername,
    '' AS AndroidOsName, '' AS IosName, '' AS MobileOsVersion, '' AS SystemVersion,
    host.AssetId AS HostAssetID, host.HostId, host.Name AS HostName, pool.AssetID AS PoolAssetID, pool.Name AS PoolName
FROM tblAssets
INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
LEFT OUTER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID
LEFT OUTER JOIN tblState ON tblState.State = tblAssetCustom.State
LEFT OUTER JOIN tsysIPLocations ON tsysIPLocations.LocationID = tblAssets.LocationID
LEFT OUTER JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode
LEFT OUTER JOIN tblADusers ON tblADusers.Username = tblAssets.Username AND tblADusers.Userdomain = tblAssets.Userdomain
LEFT OUTER JOIN assetbasicinfo.CitrixGuests guest ON guest.AssetId = tblAssets.AssetID
LEFT OUTER JOIN dbo._CitrixHosts host ON host.HostId = guest.HostInstanceId
LEFT OUTER JOIN citrix.Pool pool ON pool.PoolID = host.PoolId
WHERE tblAssets.AssetID = @id";

        private const string UserQuery = @"SELECT TOP 1 tblADusers.Username, tblADusers.Userdomain, tblADusers.Displayname, tblADusers.Description, tblADusers.OU, tblADusers.Telephone,
    tblADusers.Email AS email, tblADusers.IsEnabled, tblADusers.whenCreated, tblADusers.whenChanged, htblusers.userid AS UserID,
    (SELECT TOP 1 1 FROM tsysExchangeUsers WHERE tsysExchangeUsers.Username = tblADusers.Username) AS Exchangeuser, NULL AS office365user
FROM tblADusers LEFT OUTER JOIN htblusers ON htblusers.username = tblADusers.Username AND htblusers.userdomain = tblADusers.Userdomain
WHERE tblADusers.Userdomain = @domain AND tblADusers.Username = @user";

        private const string ContactQuery = "SELECT userid, username, userdomain, name, email, telephone, mobile, fax, company, address, description, description AS Description, info, img FROM htblusers WHERE userid = @id";

        private const string TicketQuery = @"SELECT htblticket.ticketid, htblticket.subject, htblticket.date, htblticket.date AS updated, htblticket.ticketstateid, htblticket.tickettypeid,
    htblticket.slaname, htblticket.resolvecalc AS slatype, CASE WHEN htblticket.resolvecalc = 0 THEN htblticket.slainitial ELSE htblticket.slaresolved END AS slatime,
    htblpriorities.color AS prioritycolor, htblsource.icon AS sourceicon, CAST(0 AS bit) AS ispersonal, CAST(0 AS bit) AS flagged, '' AS flagcolor, '' AS fld,
    htblticket.fromuserid, fromuser.name AS fromname, fromuser.username AS fromusername, fromuser.userdomain AS fromuserdomain,
    agentuser.userid AS agentuserid, agentuser.name AS agentname, agentuser.username AS agentusername, agentuser.userdomain AS agentuserdomain,
    htblticketteam.teamid, htblteams.color AS teamcolor
FROM htblticket
LEFT OUTER JOIN htblpriorities ON htblpriorities.priority = htblticket.priority
LEFT OUTER JOIN htblsource ON htblsource.sourceid = htblticket.sourceid
LEFT OUTER JOIN htblusers fromuser ON fromuser.userid = htblticket.fromuserid
LEFT OUTER JOIN htblagents ON htblagents.agentid = htblticket.agentid
LEFT OUTER JOIN htblusers agentuser ON agentuser.userid = htblagents.userid
LEFT OUTER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid
LEFT OUTER JOIN htblteams ON htblteams.teamid = htblticketteam.teamid
WHERE htblticket.ticketid = @id";

        public static void Load(object sender, EventArgs e, ref DataTable ItemData, ref Event ev, ref int children, ref HoverType type, ref DataTable lastlogon, ref int assetid,
            ref DataTable dsAssetRelations, ref int tasks, ref int notes, ref int agentnotes, ref string[] metroimgs, ref string lastnote, ref DataTable subscribers, ref int subtype,
            ref HtmlTableRow assetrelationsdiv, ref HtmlTableRow userrelationsdiv, ref bool showpriority, ref License License, ref string FeatureGatingQuerystring,
            ref List<AssetUserRelation> AssetUserRelations, ref ChromeOsEntity ChromeOs, ref WindowsClusterNode WindowsClusterNode, ref bool HasWindowsClusterLog, ref bool HasHyperVLog,
            ref bool ExistsInDatabase, ref List<AssetMenuItem> MenuItems, ref HyperVGuest HyperVGuest, ref ChromeOsRecentUser ChromeOsLastUser, ref string MobileOsImage)
        {
            string comp = HttpContext.Current.Request["comp"] ?? "";
            License = (License)CacheController.GetFromCache(CacheItem.License);
            FeatureGatingQuerystring = Convert.ToBase64String(Encoding.UTF8.GetBytes("pid=" + License.OrderReference + "&email=" + License.Orderedby + "&licensetype=" + License.Edition + "&assetlimit=" + License.Assets));
            metroimgs = new[] { "", "", "", "" };
            MobileOsImage = "";
            string[] parts = comp.Split(new[] { "||" }, StringSplitOptions.None);
            int id;
            if (parts.Length == 1 && int.TryParse(comp, out id))
            {
                type = HoverType.Device;
                assetid = id;
                LoadAsset(id, ref ItemData, ref children, ref dsAssetRelations, ref AssetUserRelations, ref ChromeOs, ref ChromeOsLastUser, ref WindowsClusterNode, ref HasWindowsClusterLog,
                    ref HasHyperVLog, ref HyperVGuest, ref MenuItems, assetrelationsdiv, userrelationsdiv);
                return;
            }
            switch (parts[0])
            {
                case "u":
                    type = HoverType.User;
                    string domain = parts.Length > 1 ? HttpUtility.UrlDecode(parts[1]) : "";
                    string user = parts.Length > 2 ? HttpUtility.UrlDecode(parts[2]) : "";
                    ItemData = DB.ExecuteDataset(UserQuery, DB.NewDBParameter("@domain", domain), DB.NewDBParameter("@user", user));
                    ExistsInDatabase = ItemData.Rows.Count > 0;
                    if (!ExistsInDatabase)
                    {
                        ItemData = DB.ExecuteDataset("SELECT @user AS Username, @domain AS Userdomain, @user AS Displayname, '' AS Description, '' AS OU, '' AS Telephone, '' AS email, 1 AS IsEnabled, NULL AS whenCreated, NULL AS whenChanged, NULL AS UserID, NULL AS Exchangeuser, NULL AS office365user",
                            DB.NewDBParameter("@domain", domain), DB.NewDBParameter("@user", user));
                    }
                    lastlogon = new ActiveDirectoryRepository().GetLastComputerLogons(domain, user);
                    // The assets related to the user, directly or through the user's OU (as the user's Relations tab lists them).
                    AssetUserRelations = new AssetRelationController(new AssetRelationRepository()).GetAssetUserRelations(user, domain,
                        Convert.ToString(ItemData.Rows[0]["OU"], CultureInfo.InvariantCulture), null);
                    if (userrelationsdiv != null)
                    {
                        userrelationsdiv.Visible = AssetUserRelations.Count > 0;
                    }
                    break;
                case "hdu":
                    type = HoverType.Contact;
                    int.TryParse(parts.Length > 1 ? parts[1] : "", out id);
                    ItemData = DB.ExecuteDataset(ContactQuery, DB.NewDBParameter("@id", id));
                    break;
                case "hdi":
                    type = HoverType.Ticket;
                    int.TryParse(parts.Length > 1 ? parts[1] : "", out id);
                    LoadTicket(id, ref ItemData, ref children, ref tasks, ref notes, ref agentnotes, ref metroimgs, ref lastnote, ref subscribers, ref subtype, ref showpriority);
                    break;
                case "cal":
                    type = HoverType.Event;
                    int.TryParse(parts.Length > 1 ? parts[1] : "", out id);
                    ev = EventController.GetCachedEvent(id);
                    ItemData = new DataTable();
                    break;
                case "i":
                    type = HoverType.Steps;
                    ItemData = new DataTable();
                    ItemData.Columns.Add("text");
                    ItemData.Rows.Add(HttpUtility.HtmlEncode(comp.Substring(3)));
                    break;
                default:
                    type = HoverType.None;
                    break;
            }
        }

        private static void LoadAsset(int assetId, ref DataTable itemData, ref int children, ref DataTable dsAssetRelations, ref List<AssetUserRelation> assetUserRelations,
            ref ChromeOsEntity chromeOs, ref ChromeOsRecentUser chromeOsLastUser, ref WindowsClusterNode windowsClusterNode, ref bool hasWindowsClusterLog, ref bool hasHyperVLog,
            ref HyperVGuest hyperVGuest, ref List<AssetMenuItem> menuItems, HtmlTableRow assetrelationsdiv, HtmlTableRow userrelationsdiv)
        {
            itemData = DB.ExecuteDataset(AssetQuery, DB.NewDBParameter("@id", assetId));
            if (itemData.Rows.Count == 0)
            {
                return;
            }
            dsAssetRelations = DB.ExecuteDataset(@"SELECT r.RelationID, r.ParentAssetID, r.ChildAssetID, p.AssetName AS ParentAssetName, c.AssetName AS ChildAssetName, t.Name, t.ReverseName, t.RelationTypeIcon16
FROM tblAssetRelations r INNER JOIN tblAssets p ON p.AssetID = r.ParentAssetID INNER JOIN tblAssets c ON c.AssetID = r.ChildAssetID
LEFT OUTER JOIN tsysAssetRelationTypes t ON t.RelationTypeID = r.Type WHERE r.ParentAssetID = @id OR r.ChildAssetID = @id", DB.NewDBParameter("@id", assetId));
            object childCount = DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssetRelations WHERE ParentAssetID = @id", DB.NewDBParameter("@id", assetId));
            children = childCount == null || childCount == DBNull.Value ? 0 : Convert.ToInt32(childCount, CultureInfo.InvariantCulture);
            assetUserRelations = new AssetRelationController(new AssetRelationRepository()).GetAssetUserRelations(assetId, (RelationType)(-1), false, "");
            if (assetrelationsdiv != null)
            {
                assetrelationsdiv.Visible = dsAssetRelations.Rows.Count > 0;
            }
            if (userrelationsdiv != null)
            {
                userrelationsdiv.Visible = assetUserRelations.Count > 0;
            }
            var chromeOsController = new ChromeOsController(new ChromeOsRepository());
            chromeOs = chromeOsController.GetChromeOsByAssetId(assetId);
            if (chromeOs != null)
            {
                List<ChromeOsRecentUser> users = chromeOsController.GetRecentUsersByAssetId(assetId);
                chromeOsLastUser = users.Count > 0 ? users[0] : null;
            }
            windowsClusterNode = new WindowsClusterNodeController(new WindowsClusterNodeRepository()).GetWindowsClusterNodeByAssetId(assetId, true);
            hasWindowsClusterLog = windowsClusterNode != null;
            hyperVGuest = new HyperVGuestController(new HyperVGuestRepository(), new WindowsClusterLogRepository(), new HyperVLogRepository()).GetHyperVGuestByGuestAssetId(assetId);
            hasHyperVLog = hyperVGuest != null;
            menuItems = AssetMaster.GetMenuItems(assetId, Convert.ToString(itemData.Rows[0]["Assettype"], CultureInfo.InvariantCulture), "");
        }

        private static void LoadTicket(int ticketId, ref DataTable itemData, ref int children, ref int tasks, ref int notes, ref int agentnotes, ref string[] metroimgs, ref string lastnote,
            ref DataTable subscribers, ref int subtype, ref bool showpriority)
        {
            itemData = DB.ExecuteDataset(TicketQuery, DB.NewDBParameter("@id", ticketId));
            subscribers = DB.ExecuteDataset(@"SELECT htblticketsubscribers.type, htblusers.name FROM htblticketsubscribers
INNER JOIN htblagents ON htblagents.agentid = htblticketsubscribers.agentid INNER JOIN htblusers ON htblusers.userid = htblagents.userid
WHERE htblticketsubscribers.ticketid = @id ORDER BY htblticketsubscribers.type, htblusers.name", DB.NewDBParameter("@id", ticketId));
            if (itemData.Rows.Count == 0)
            {
                return;
            }
            User user = User.Current();
            subtype = user.IsAgent() ? (TicketController.HasEditRights(ticketId) ? 0 : 1) : 2;
            showpriority = user.IsAgent();
            notes = Count("SELECT COUNT(*) FROM htblnotes WHERE ticketid = @id AND notetype = 1", ticketId);
            agentnotes = Count("SELECT COUNT(*) FROM htblnotes WHERE ticketid = @id AND notetype <> 1", ticketId);
            tasks = 0;
            children = 0;
            object last = DB.ExecuteScalar("SELECT TOP 1 note FROM htblnotes WHERE ticketid = @id AND (notetype = 1 OR @agent = 1) ORDER BY date DESC",
                DB.NewDBParameter("@id", ticketId), DB.NewDBParameter("@agent", user.IsAgent() ? 1 : 0));
            lastnote = last == null || last == DBNull.Value ? "" : last.ToString();
            TicketType ticketType = TicketTypeController.GetCachedTicketType(Convert.ToInt32(itemData.Rows[0]["tickettypeid"], CultureInfo.InvariantCulture));
            if (ticketType != null)
            {
                metroimgs[0] = General.PathPrefix() + "helpdesk/icons/" + ticketType.Icon;
            }
        }

        private static int Count(string query, int ticketId)
        {
            object count = DB.ExecuteScalar(query, DB.NewDBParameter("@id", ticketId));
            return count == null || count == DBNull.Value ? 0 : Convert.ToInt32(count, CultureInfo.InvariantCulture);
        }
    }
}
