using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// The website access page's requests, on the login settings (weblogin) and the allowed
    /// Windows groups (tsysconfig.WebsiteAccess): built-in admin login (customlogin), banner,
    /// login page layout, HTTPS and the groups.
    /// </summary>
    public static class WebUserActions
    {
        // The login layout settings the page may change (weblogin columns).
        private static readonly Regex LayoutColumns = new Regex(@"^(logo|loginheaderheight|loginheaderimg|loginheadercolor|loginfootertext|loginfootertextcolor|loginfooterheight|loginfooterimg|loginfootercolor|loginmessage|loginmessagecolor|loginCustomMessageVisible|showloginheader|showloginfooter|showloginmessage|loginmessageposition|OverrideLoginPage)$", RegexOptions.IgnoreCase);

        public static void Load(object sender, EventArgs e)
        {
            var page = (Page)sender;
            HttpRequest request = page.Request;
            string action = request["action"];
            if (request.HttpMethod != "POST" || string.IsNullOrEmpty(action))
            {
                return;
            }
            var result = new JsReturnObject();
            switch (action)
            {
                case "customlogin":
                    DB.ExecuteNonQuery("UPDATE weblogin SET adminlogin = @value", DB.NewDBParameter("@value", request["adm"] == "1"));
                    break;
                case "setbanner":
                    DB.ExecuteNonQuery("UPDATE weblogin SET showbanner = @show, banner = @banner",
                        DB.NewDBParameter("@show", request["showbanner"] == "1"), DB.NewDBParameter("@banner", request["banner"] ?? ""));
                    break;
                case "loginlayout":
                    string column = request["name"] ?? "";
                    if (!LayoutColumns.IsMatch(column))
                    {
                        result.Error = true;
                        result.Emsg = "Unknown setting";
                        break;
                    }
                    DB.ExecuteNonQuery("UPDATE weblogin SET [" + column + "] = @value", DB.NewDBParameter("@value", request["value"] ?? ""));
                    break;
                case "toggleHttps":
                    bool force = request["value"] == "1" || string.Equals(request["value"], "true", StringComparison.OrdinalIgnoreCase);
                    DB.ExecuteNonQuery("UPDATE weblogin SET ForceHttps = @value", DB.NewDBParameter("@value", force));
                    page.Application["forceHttps"] = force;
                    break;
                case "changeHttpsPort":
                    int port;
                    if (!int.TryParse(request["value"], out port) || port < 1 || port > 65535)
                    {
                        result.Error = true;
                        result.Emsg = "Please enter a valid port number.";
                        break;
                    }
                    DB.ExecuteNonQuery("UPDATE weblogin SET HttpsPort = @value", DB.NewDBParameter("@value", port));
                    page.Application["httpsPort"] = port;
                    break;
                case "changewebsiteaccess":
                    WebUserRoles.SetWebsiteAccess(request["selectedgroups"]);
                    break;
                case "clearwebsiteaccess":
                    WebUserRoles.SetWebsiteAccess("");
                    break;
                default:
                    return;
            }
            page.Response.Clear();
            page.Response.Write(result.GetJson());
        }
    }
}
