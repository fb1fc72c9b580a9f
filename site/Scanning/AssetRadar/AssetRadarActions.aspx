<%@ Page Language="C#" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="Newtonsoft.Json" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.DAL" %>
<%@ Import Namespace="LS.WS.Exclude" %><%
    // The actions of the Asset Radar pages. A scan server's page (SingleServer.aspx) polls its state (getdataforservers:
    // ReturnValues by server name, the flags as '0'/'1' and the mode as a number), sets its mode (enableassetradar, mode
    // 0 disabled, 1 logging only, 2 enabled), asks the service to check the server's compatibility or install the driver
    // (checkcompatibility, installdriver) and turns its network interfaces on and off (enableassetradarinterface(s));
    // tsysupdate.AssetRadarInterfaces moves so the service reloads them. The Asset Radar log (Scanning/report.aspx) adds
    // its devices to the scanning queue (addtoqueue: an asset is rescanned, an address without one is scanned) and deletes
    // log rows (deletelogswithoutassets, deletelogs with its dialog, deletealllogs, deletelogsforserver). The page of all
    // servers (Servers.aspx) names the ticked servers in servernames (JSON, server: '' or '1' to enable its interfaces too)
    // for those actions and for getmissingenabledinterfaces (Columns: the servers without an enabled interface),
    // enableassetradars (mode) and disableassetradars. A change of a server moves tsysupdate.AsServers, the mark the
    // service reloads tsysASServers by.
    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Administrator);
    var result = new JsReturnObject();
    string action = Request["action"], server = Request["servername"] ?? Request["server"] ?? "";
    Dictionary<string, string> servers = Request["servernames"] != null ? JsonConvert.DeserializeObject<Dictionary<string, string>>(Request["servernames"])
        : new Dictionary<string, string> { { server, Request["enableinterfaces"] } };
    short mode = 0;
    switch (action)
    {
        case "getmissingenabledinterfaces":
            result.Columns = servers.Keys.Where(s => Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(1) FROM SystemInitialNetworkInterface WHERE ScanServer = @server AND enabledForAssetRadar = 1",
                DB.NewDBParameter("@server", s))) == 0).ToList();
            break;
        case "getdataforservers":
            result.Columns = new List<string>();
            result.ReturnValues = new Dictionary<string, object>();
            foreach (LS.Models.AssetRadar.AssetRadarServer radar in LS.Linq.Database.Current.AssetRadarServers.Where(s => server == "" || string.Equals(s.ServerName, server, StringComparison.OrdinalIgnoreCase)))
            {
                result.Columns.Add(radar.ServerName);
                result.ReturnValues[radar.ServerName] = new Dictionary<string, object>
                {
                    { "IsAssetRadarEnabled", (int)radar.IsAssetRadarEnabled }, { "IsAssetRadarCompatible", radar.IsAssetRadarCompatible ? "1" : "0" },
                    { "IsServiceRunning", radar.IsServiceRunning ? "1" : "0" }, { "CheckAssetRadarCompatibilityNow", radar.CheckAssetRadarCompatibilityNow ? "1" : "0" },
                    { "InstallAssetRadarDriverNow", radar.InstallAssetRadarDriverNow ? "1" : "0" },
                    { "AssetRadarCompatibleLastScanned", radar.AssetRadarCompatibleLastScanned.HasValue ? radar.AssetRadarCompatibleLastScanned.Value.ToString(LS.User.Current().DateTimeFormat) : "" }
                };
            }
            break;
        case "enableassetradar":
        case "enableassetradars":
            if (!short.TryParse(Request["mode"], out mode) || mode < 0 || mode > 2)
            {
                result.Error = true;
                result.Emsg = Tr.Do("Unknown Asset Radar mode.");
                break;
            }
            goto case "disableassetradars";
        case "disableassetradars":
            foreach (KeyValuePair<string, string> s in servers)
            {
                DB.ExecuteNonQuery("UPDATE tsysASServers SET IsAssetRadarEnabled = @mode WHERE Servername = @server", DB.NewDBParameter("@mode", mode), DB.NewDBParameter("@server", s.Key));
                if (s.Value == "1")
                {
                    DB.ExecuteNonQuery("UPDATE SystemInitialNetworkInterface SET enabledForAssetRadar = 1 WHERE ScanServer = @server AND COALESCE(Description, '') NOT LIKE '%loopback%'", DB.NewDBParameter("@server", s.Key));
                    DB.ExecuteNonQuery("UPDATE tsysupdate SET AssetRadarInterfaces = GETDATE()");
                }
            }
            DB.ExecuteNonQuery("UPDATE tsysupdate SET AsServers = GETDATE()");
            break;
        case "checkcompatibility":
        case "installdriver":
            foreach (string s in servers.Keys)
            {
                DB.ExecuteNonQuery("UPDATE tsysASServers SET " + (action == "installdriver" ? "InstallAssetRadarDriverNow" : "CheckAssetRadarCompatibilityNow") + " = 1 WHERE Servername = @server",
                    DB.NewDBParameter("@server", s));
            }
            DB.ExecuteNonQuery("UPDATE tsysupdate SET AsServers = GETDATE()");
            break;
        case "enableassetradarinterfaces":
            foreach (string s in servers.Keys)
            {
                DB.ExecuteNonQuery("UPDATE SystemInitialNetworkInterface SET enabledForAssetRadar = @enabled WHERE ScanServer = @server AND (@enabled = 0 OR COALESCE(Description, '') NOT LIKE '%loopback%')",
                    DB.NewDBParameter("@enabled", Request["enabled"] == "1"), DB.NewDBParameter("@server", s));
            }
            DB.ExecuteNonQuery("UPDATE tsysupdate SET AssetRadarInterfaces = GETDATE()");
            break;
        case "enableassetradarinterface":
            DB.ExecuteNonQuery("UPDATE SystemInitialNetworkInterface SET enabledForAssetRadar = @enabled WHERE SystemInitialNetworkInterfaceId = @id",
                DB.NewDBParameter("@enabled", Request["enabled"] == "1" || Request["enabled"] == "true"), DB.NewDBParameter("@id", Request["interfaceid"]));
            DB.ExecuteNonQuery("UPDATE tsysupdate SET AssetRadarInterfaces = GETDATE()");
            break;
        case "addtoqueue":
            var repository = new ScanningTargetRepository();
            foreach (KeyValuePair<string, string> target in JsonConvert.DeserializeObject<Dictionary<string, string>>(Request.Form["targets"] ?? "{}"))
            {
                string[] parts = (target.Value ?? "").Split(new[] { "|||" }, StringSplitOptions.None);
                int assetId;
                if (int.TryParse(parts[0], out assetId))
                {
                    repository.QueueScan(parts.Length > 1 ? parts[1] : "", 1, assetId.ToString());
                }
                else
                {
                    repository.QueueScan(parts.Length > 1 ? parts[1] : "", 3, target.Key.Trim());
                }
            }
            break;
        case "deletelogs":
            if (Request.HttpMethod != "POST")
            { %><form id="deleteassetradarlogsfrm" method="post" class="frmConfigPopup"><p><%: Request["assets"] %> <%= Tr.Do("of the selected logs belong to assets. The logs are deleted; the assets are kept.") %></p></form><%
                return;
            }
            goto case "deletelogswithoutassets";
        case "deletelogswithoutassets":
            foreach (string device in JsonConvert.DeserializeObject<Dictionary<string, string>>(Request.Form["Ok"] ?? "{}").Keys)
            {
                DB.ExecuteNonQuery("DELETE FROM Recognition.radar_device WHERE assetid = @id", DB.NewDBParameter("@id", device));
            }
            break;
        case "deletealllogs":
            DB.ExecuteNonQuery("DELETE FROM Recognition.radar_device");
            break;
        case "deletelogsforserver":
            DB.ExecuteNonQuery("DELETE FROM Recognition.radar_device WHERE RTRIM(username) = @server", DB.NewDBParameter("@server", server));
            break;
        default:
            result.Error = true;
            result.Emsg = Tr.Do("Unknown action.");
            break;
    }
    Response.Write(result.GetJson());
%>
