using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using LS.Controllers;
using LS.Enums;
using LS.Models.Oid;
using Newtonsoft.Json;

namespace LS
{
    /// <summary>
    /// Helpers shared by every page of the web console: paths, versions, icons, CSRF, schema and
    /// scan server state.
    /// </summary>
    public static class General
    {
        private const string CsrfSessionKey = "CsrfToken";
        private const string CsrfFieldName = "__RequestVerificationToken";
        private static string _iisExpressVersion = "";

        /// <summary>
        /// The application's virtual root with a trailing slash: "/" at the site root, "/inv/"
        /// under a virtual directory.
        /// </summary>
        public static string PathPrefix()
        {
            string root = HttpRuntime.AppDomainAppVirtualPath;
            if (string.IsNullOrEmpty(root))
            {
                return "/";
            }
            return root.EndsWith("/") ? root : root + "/";
        }

        /// <summary>
        /// The class of a sub-menu link: "active" when the link's section is the one requested
        /// (subdet, case-insensitive), else empty.
        /// </summary>
        public static string getSubclass(string subdet)
        {
            HttpContext context = HttpContext.Current;
            string current = context == null ? null : context.Request["subdet"];
            return current != null && string.Equals(current, subdet, StringComparison.OrdinalIgnoreCase) ? "active" : "";
        }

        /// <summary>
        /// The version of the web console, appended to static file URLs so browsers reload them
        /// after an update. The short form is major.minor.build.
        /// </summary>
        public static string GetWebversion(bool full = true)
        {
            Version version = WebAssembly().GetName().Version;
            return full ? version.ToString() : version.ToString(3);
        }

        private static Assembly WebAssembly()
        {
            HttpContext context = HttpContext.Current;
            if (context != null && context.ApplicationInstance != null)
            {
                Type type = context.ApplicationInstance.GetType();
                // Under ASP.NET the instance is the compiled global.asax subclass; its base is
                // the application's own class.
                while (type.BaseType != null && type.BaseType != typeof(HttpApplication))
                {
                    type = type.BaseType;
                }
                return type.Assembly;
            }
            return typeof(General).Assembly;
        }

        public static string GetImagePath(string image)
        {
            return PathPrefix() + "images/" + image;
        }

        /// <summary>
        /// Sends a user without access to the web console to the no-access page.
        /// </summary>
        public static void CheckWebsiteAccess()
        {
            User.Current().CheckUserWebsiteAccess();
        }

        /// <summary>
        /// The icon file (under images/) for an attachment, chosen by its extension.
        /// </summary>
        public static string GetIcon(string filename)
        {
            string extension = Path.GetExtension(filename ?? "").TrimStart('.').ToLowerInvariant();
            switch (extension)
            {
                case "doc":
                case "docx":
                case "rtf":
                case "odt":
                    return "word16.png";
                case "xls":
                case "xlsx":
                case "csv":
                case "ods":
                    return "excel16.png";
                case "ppt":
                case "pptx":
                    return "powerpoint16.png";
                case "pdf":
                    return "pdf16.png";
                case "zip":
                case "rar":
                case "7z":
                case "gz":
                case "tar":
                    return "zip16.png";
                case "jpg":
                case "jpeg":
                case "png":
                case "gif":
                case "bmp":
                case "tif":
                case "tiff":
                    return "image16.png";
                case "txt":
                case "log":
                case "xml":
                    return "text16.png";
                case "eml":
                case "msg":
                    return "email16.png";
                default:
                    return "file16.png";
            }
        }

        /// <summary>
        /// The hidden form field that carries the session's CSRF token.
        /// </summary>
        public static string GetCsrfHtml()
        {
            return "<input type=\"hidden\" name=\"" + CsrfFieldName + "\" value=\"" + HttpUtility.HtmlAttributeEncode(GetCsrfToken()) + "\" />";
        }

        private static string GetCsrfToken()
        {
            HttpContext context = HttpContext.Current;
            string token = context.Session == null ? null : context.Session[CsrfSessionKey] as string;
            if (token == null)
            {
                byte[] bytes = new byte[32];
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(bytes);
                }
                token = Convert.ToBase64String(bytes);
                if (context.Session != null)
                {
                    context.Session[CsrfSessionKey] = token;
                }
            }
            return token;
        }

        /// <summary>
        /// Ends the request with 403 when the posted CSRF token (form field or X-CSRF-Token
        /// header) does not match the session's.
        /// </summary>
        public static void ValidateCsrf()
        {
            HttpContext context = HttpContext.Current;
            string expected = context.Session == null ? null : context.Session[CsrfSessionKey] as string;
            string posted = context.Request.Form[CsrfFieldName] ?? context.Request.Headers["X-CSRF-Token"];
            if (expected == null || posted == null || !string.Equals(expected, posted, StringComparison.Ordinal))
            {
                context.Response.StatusCode = 403;
                context.Response.Write("Invalid CSRF token");
                context.Response.End();
            }
        }

        /// <summary>
        /// A memory size as text, e.g. "1.5 GB". The value is in bytes, or in kilobytes when
        /// inBytes is false.
        /// </summary>
        public static string FormatMemory(string value, bool inBytes)
        {
            double size;
            if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out size))
            {
                return value;
            }
            if (!inBytes)
            {
                size *= 1024;
            }
            string[] units = { "bytes", "KB", "MB", "GB", "TB", "PB" };
            int unit = 0;
            while (Math.Abs(size) >= 1024 && unit < units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return (unit == 0 ? size.ToString("0", CultureInfo.InvariantCulture) : size.ToString("0.##", CultureInfo.InvariantCulture)) + " " + units[unit];
        }

        /// <summary>
        /// Whether a report lists the assets of an asset group (static "web50getassetgroups" or
        /// dynamic "dynamicGroup"); these take an @assetgroupid.
        /// </summary>
        public static bool IsGroup(string reportname)
        {
            return string.Equals(reportname, "web50getassetgroups", StringComparison.OrdinalIgnoreCase) || string.Equals(reportname, "dynamicGroup", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The browser mode of the request, e.g. "Internet Explorer 9" or "Chrome 120".
        /// </summary>
        public static string GetIEBrowserMode()
        {
            HttpRequest request = HttpContext.Current.Request;
            string agent = request.UserAgent ?? "";
            Match trident = Regex.Match(agent, @"MSIE (\d+)");
            if (trident.Success)
            {
                int version = int.Parse(trident.Groups[1].Value);
                return version <= 7 ? "IE" + version : "Internet Explorer " + version;
            }
            if (agent.Contains("Trident/7"))
            {
                return "Internet Explorer 11";
            }
            HttpBrowserCapabilities browser = request.Browser;
            return browser == null ? "" : browser.Browser + " " + browser.Version;
        }

        /// <summary>
        /// Runs a query on the web's database and returns the rows.
        /// </summary>
        public static DataTable DataTableQuery(string sql)
        {
            return DB.ExecuteDataset(sql);
        }

        /// <summary>
        /// Reads the schema version the database is at and tells whether it is the one this web
        /// console needs. iLocked receives the current version.
        /// </summary>
        public static bool SchemaVersionUpToDate(ref int iLocked)
        {
            object version = DB.ExecuteScalarNoErrorHandling("SELECT schemaversion FROM tsysconfig");
            iLocked = version == null || version == DBNull.Value ? 0 : Convert.ToInt32(version, CultureInfo.InvariantCulture);
            return iLocked >= GetRequiredSchemaVersion();
        }

        /// <summary>
        /// The schema version this web console is built for: the one the scanning service
        /// upgrades the database to (ServiceStart sets Schemaversion 295).
        /// </summary>
        public static int GetRequiredSchemaVersion()
        {
            return 295;
        }

        /// <summary>
        /// Whether at least one scan server's service has polled the database in the last 90
        /// seconds (the service's own test in StatusDbContext).
        /// </summary>
        public static bool ScanServerAvailable()
        {
            object count = DB.ExecuteScalar("SELECT COUNT(Servername) FROM tsysASServers WHERE (Servicelastpolled >= DATEADD(s, - 90, GETDATE()))");
            return count != null && count != DBNull.Value && Convert.ToInt32(count, CultureInfo.InvariantCulture) > 0;
        }

        /// <summary>
        /// Whether the scanning service is up and has finished its start-up work.
        /// </summary>
        public static bool ServiceReady()
        {
            return ScanServerAvailable();
        }

        /// <summary>
        /// Whether a scan server's service has not polled the database for over 90 seconds.
        /// </summary>
        public static bool ServiceDown(string servername)
        {
            DataTable up = DB.ExecuteDataset("SELECT Servername FROM tsysASServers WHERE (Servicelastpolled >= DATEADD(s, - 90, GETDATE())) AND (Servername = @servername)", DB.NewDBParameter("@servername", servername));
            return up.Rows.Count == 0;
        }

        public static void SetIISExpressVersion(bool debugging)
        {
            _iisExpressVersion = debugging ? System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName).FileVersion : "";
        }

        /// <summary>
        /// Text from the database for display: null and DBNull become empty, an empty value
        /// becomes "(none)".
        /// </summary>
        public static string MakeTextok(object value)
        {
            string text = value == null || value == DBNull.Value ? "" : value.ToString().Trim();
            return text == "" ? "(none)" : text;
        }

        /// <summary>
        /// The icon of a Windows event type (1 error, 2 warning, 3 information, 4 audit success,
        /// 5 audit failure).
        /// </summary>
        public static string getEventIcon(object eventtype)
        {
            switch (Convert.ToString(eventtype, CultureInfo.InvariantCulture))
            {
                case "1":
                    return "error.png";
                case "2":
                    return "warning.png";
                case "4":
                    return "auditsuccess.png";
                case "5":
                    return "auditfailure.png";
                default:
                    return "info.png";
            }
        }

        /// <summary>
        /// The choices for a ticket type field's mandatory and read-only settings.
        /// </summary>
        public static Dictionary<int, string> TicketTypeSettings
        {
            get
            {
                return new Dictionary<int, string>
                {
                    { 0, Tr.Do("No") },
                    { 1, Tr.Do("Yes") },
                    { 2, Tr.Do("Agents only") },
                    { 3, Tr.Do("Users only") }
                };
            }
        }

        /// <summary>
        /// An operating system name without trademark signs and vendor noise.
        /// </summary>
        public static string RemoveJunk(string text)
        {
            if (text == null)
            {
                return "";
            }
            string[] junk = { "(R)", "(TM)", "®", "™", "Microsoft", "microsoft" };
            foreach (string j in junk)
            {
                text = text.Replace(j, "");
            }
            return Regex.Replace(text, @"\s{2,}", " ").Trim();
        }

        /// <summary>
        /// An asset action's command line with the asset's names, addresses and the actions
        /// path filled in (the placeholders of the other assets' values stay empty).
        /// </summary>
        public static string Getaction(string action, string computer, string domain, string user, string userdomain, string serial, string ip, string fqdn, string actionpath)
        {
            return Getaction(action, computer, domain, user, userdomain, serial, ip, fqdn, "", "", "", "", actionpath, "", false);
        }

        /// <summary>
        /// An asset action's command line with its placeholders (e.g. {computer}, {domain},
        /// {user}, {ipaddress}, {scanserver}, {mac}, {assetid}) filled from the asset. With
        /// urlEncode the values are URL-encoded, for actions that are links.
        /// </summary>
        public static string Getaction(string action, string computer, string domain, string user, string userdomain, string serial, string ip, string fqdn,
            string scanserver, string mac, string dnsname, string assettype, string actionpath, string assetid, bool urlEncode)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "{computer}", computer },
                { "{domain}", domain },
                { "{user}", user },
                { "{userdomain}", userdomain },
                { "{serialnumber}", serial },
                { "{ipaddress}", ip },
                { "{fqdn}", fqdn },
                { "{scanserver}", scanserver },
                { "{mac}", mac },
                { "{dnsname}", dnsname },
                { "{assettype}", assettype },
                { "{actionpath}", actionpath },
                { "{assetid}", assetid },
                { "{smartname}", string.IsNullOrEmpty(fqdn) ? computer : fqdn }
            };
            string result = action ?? "";
            foreach (KeyValuePair<string, string> value in values)
            {
                string text = value.Value ?? "";
                if (urlEncode && value.Key != "{actionpath}")
                {
                    text = HttpUtility.UrlEncode(text);
                }
                result = Regex.Replace(result, Regex.Escape(value.Key), text.Replace("$", "$$"), RegexOptions.IgnoreCase);
            }
            return result;
        }

        /// <summary>
        /// Compares two dotted version strings: positive when a is newer than b, 0 when equal.
        /// </summary>
        public static int CompareVersions(object a, object b)
        {
            string[] left = Convert.ToString(a, CultureInfo.InvariantCulture).Split('.');
            string[] right = Convert.ToString(b, CultureInfo.InvariantCulture).Split('.');
            for (int i = 0; i < Math.Max(left.Length, right.Length); i++)
            {
                long l, r;
                long.TryParse(i < left.Length ? left[i] : "0", out l);
                long.TryParse(i < right.Length ? right[i] : "0", out r);
                if (l != r)
                {
                    return l > r ? 1 : -1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Whether the manufacturer is one whose warranty can be looked up.
        /// </summary>
        public static bool ValidManufacturer(string manufacturer)
        {
            string m = (manufacturer ?? "").ToLowerInvariant();
            return m.Contains("dell") || m.Contains("hewlett") || m.Contains("hp") || m.Contains("lenovo") || m.Contains("ibm") || m.Contains("toshiba") || m.Contains("apple");
        }

        /// <summary>
        /// The logged-in web user's name.
        /// </summary>
        public static string UserName
        {
            get { return User.Current().UserName; }
        }

        /// <summary>
        /// A relative path from its parts, with forward slashes, e.g. "userpictures/CORP/jdoe".
        /// </summary>
        public static string PathCombine(params string[] parts)
        {
            return string.Join("/", parts.Where(p => !string.IsNullOrEmpty(p)).Select(p => p.Trim('/', '\\')));
        }

        /// <summary>
        /// What the upload frames' closeIframe scripts answer an upload with: no file, or one over their 4 MB; null when
        /// the file may be stored.
        /// </summary>
        public static string UploadError(HttpPostedFile file)
        {
            if (file == null || file.ContentLength == 0)
            {
                return "error: no file selected";
            }
            return file.ContentLength > 4 * 1024 * 1024 ? "Error: filesize exeeded" : null;
        }

        /// <summary>
        /// Reads a CSV stream into rows of fields (quoted fields may hold separators and quotes).
        /// More than maxLines - 1 lines gives an empty list.
        /// </summary>
        public static List<string[]> ParseCSV(Stream stream, int maxLines)
        {
            var result = new List<string[]>();
            using (var reader = new StreamReader(stream, Encoding.UTF8, true))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim() == "")
                    {
                        continue;
                    }
                    if (result.Count >= maxLines - 1)
                    {
                        return new List<string[]>();
                    }
                    char separator = line.Contains(';') && !line.Contains(',') ? ';' : ',';
                    var fields = new List<string>();
                    var field = new StringBuilder();
                    bool quoted = false;
                    for (int i = 0; i < line.Length; i++)
                    {
                        char c = line[i];
                        if (quoted)
                        {
                            if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                            {
                                field.Append('"');
                                i++;
                            }
                            else if (c == '"')
                            {
                                quoted = false;
                            }
                            else
                            {
                                field.Append(c);
                            }
                        }
                        else if (c == '"')
                        {
                            quoted = true;
                        }
                        else if (c == separator)
                        {
                            fields.Add(field.ToString());
                            field.Clear();
                        }
                        else
                        {
                            field.Append(c);
                        }
                    }
                    fields.Add(field.ToString());
                    result.Add(fields.ToArray());
                }
            }
            return result;
        }

        /// <summary>
        /// The image of a quick search result: the asset type icon for assets (type 1), else the
        /// icon of the result type.
        /// </summary>
        public static string MakeSearchImageOK(string thumbnail, int type)
        {
            if (!string.IsNullOrEmpty(thumbnail) && (thumbnail.EndsWith(".png", StringComparison.OrdinalIgnoreCase) || thumbnail.EndsWith(".gif", StringComparison.OrdinalIgnoreCase) || thumbnail.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase)))
            {
                return PathPrefix() + "images/" + thumbnail;
            }
            switch (type)
            {
                case 2:
                    return PathPrefix() + "images/user48.png";
                case 3:
                    return PathPrefix() + "images/software48.png";
                case 4:
                    return PathPrefix() + "images/ip48.png";
                default:
                    return PathPrefix() + "images/pc48.png";
            }
        }

        /// <summary>
        /// A quick search result line, HTML-encoded, with the searched text in bold.
        /// </summary>
        public static string MakeLineok(object line, string search)
        {
            string text = HttpUtility.HtmlEncode(Convert.ToString(line, CultureInfo.InvariantCulture));
            if (string.IsNullOrEmpty(search))
            {
                return text;
            }
            string encoded = HttpUtility.HtmlEncode(search);
            return Regex.Replace(text, Regex.Escape(encoded), m => "<b>" + m.Value + "</b>", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// The quick search suggestions for q as the XML the autosuggest script reads: one r
        /// element per result with t (type), i (image), s (search field), l (line) and e (extra).
        /// </summary>
        public static string GetXML(string q)
        {
            var settings = new XmlWriterSettings { OmitXmlDeclaration = false, Encoding = Encoding.UTF8 };
            var builder = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(builder, settings))
            {
                writer.WriteStartElement("results");
                if (!string.IsNullOrEmpty(q))
                {
                    DataTable results = DB.ExecuteObject("web50fullsearch", false, DB.NewDBParameter("@q", q + "%"), DB.NewDBParameter("@qf", "%" + q + "%"));
                    foreach (DataRow row in results.Rows.Cast<DataRow>().Take(15))
                    {
                        writer.WriteStartElement("r");
                        writer.WriteElementString("t", row["type"].ToString());
                        writer.WriteElementString("i", MakeSearchImageOK(row["thumbnail"].ToString(), Convert.ToInt32(row["type"], CultureInfo.InvariantCulture)));
                        writer.WriteElementString("s", row["searchfield"].ToString());
                        writer.WriteElementString("l", row["line1"].ToString());
                        writer.WriteElementString("e", row.Table.Columns.Contains("line2") ? row["line2"].ToString() : "");
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
            }
            return builder.ToString();
        }

        /// <summary>
        /// The cookie that holds the browser's web console settings (date format, last login).
        /// </summary>
        public static HttpCookie GetUserCookie()
        {
            HttpContext context = HttpContext.Current;
            return context.Request.Cookies["UserSettings"] ?? new HttpCookie("UserSettings");
        }

        /// <summary>
        /// The URL of a picture thumbnail: type 1 is a user's picture, else an asset's.
        /// </summary>
        public static string GetThumbnail(int type, int size, int version, string domain, string user, string assetid)
        {
            if (type == 1)
            {
                return PathPrefix() + "Thumbnail.aspx?user=" + HttpUtility.UrlEncode(user ?? "") + "&domain=" + HttpUtility.UrlEncode(domain ?? "") + "&size=" + size + "&temp=0&v=" + version;
            }
            return PathPrefix() + "Thumbnail.aspx?assetid=" + HttpUtility.UrlEncode(assetid ?? "") + "&size=" + size + "&temp=0&v=" + version;
        }

        /// <summary>
        /// A comment for display: line breaks become &lt;br /&gt; and web addresses links. The
        /// text must already be HTML-encoded.
        /// </summary>
        public static string FixMessage(string encodedText)
        {
            string text = (encodedText ?? "").Replace("\r\n", "\n").Replace("\n", "<br />");
            return Regex.Replace(text, @"(https?://[^\s<]+)", "<a href=\"$1\" target=\"_blank\">$1</a>", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// The polling interval (seconds) of the helpdesk's Exchange mailbox (appSettings
        /// "ExchangeInterval"), 0 when not set.
        /// </summary>
        public static int ExchangeInterval
        {
            get
            {
                int interval;
                return int.TryParse(System.Configuration.ConfigurationManager.AppSettings["ExchangeInterval"], out interval) ? interval : 0;
            }
        }

        /// <summary>
        /// The asset's name as its unique key shows it: "DOMAIN\\NAME" for a Windows key
        /// "DOMAIN\\NAME\\site", the key itself otherwise.
        /// </summary>
        public static string GetAssetID(string assetUnique)
        {
            string[] parts = (assetUnique ?? "").Split('\\');
            return parts.Length >= 3 ? string.Join("\\", parts.Take(parts.Length - 1)) : assetUnique ?? "";
        }

        /// <summary>
        /// Sends a user without administrator rights to the start page. userid is the web user
        /// (htblusers.userid) the page checks; the controls are those of the page.
        /// </summary>
        public static void AdminRights(System.Web.UI.ControlCollection controls, int userid)
        {
            User user = User.Current();
            if (user.UserId != userid || !user.IsInRole(Permission.Administrator))
            {
                HttpContext.Current.Response.Redirect(PathPrefix());
            }
        }

        /// <summary>
        /// Sends a file of the given type as a download (exportfile.aspx?type=): "oid", the custom
        /// OID scanning targets with the OIDs chosen in their export form (selectedTargets:
        /// "targetid|oidkeyid" of each), as the .ls.oid file their import reads.
        /// </summary>
        public static void ExportFile(string type)
        {
            HttpContext context = HttpContext.Current;
            switch ((type ?? "").ToLowerInvariant())
            {
                case "oid":
                    List<string[]> chosen = (context.Request["selectedTargets"] ?? "").Split(',').Select(s => s.Split('|')).Where(p => p.Length == 2).ToList();
                    List<OIDTarget> targets = new OIDTargetController().GetAllOidTargetsWithOidKeys(string.Join(",", chosen.Select(p => p[0]).Distinct()));
                    foreach (OIDTarget target in targets)
                    {
                        string targetId = target.TargetID.ToString(CultureInfo.InvariantCulture);
                        target.OidKeys = target.OidKeys.Where(k => chosen.Any(p => p[0] == targetId && p[1] == k.OIDKeyID.ToString(CultureInfo.InvariantCulture))).ToList();
                    }
                    context.Response.Clear();
                    context.Response.ContentType = "application/octet-stream";
                    context.Response.AddHeader("Content-Disposition", "attachment; filename=\"OidTargets.ls.oid\"");
                    context.Response.Write(JsonConvert.SerializeObject(targets));
                    break;
            }
        }
    }
}
