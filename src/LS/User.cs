using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.SessionState;
using LS.Enums;

namespace LS
{
    /// <summary>
    /// The logged-in web console user, kept in the session ("Webuser"). The user is found in
    /// htblusers by domain and name; the role's permissions come from tsysrolepermissions, the
    /// helpdesk agent from htblagents. The built-in admin (domain "..", name
    /// "Unauthenticated") has every permission. Display settings (date format, language,
    /// first day of the week, ticket sorting) live in the user's settings cookie.
    /// </summary>
    [Serializable]
    public class User
    {
        public const string SessionKey = "Webuser";
        public const string BuiltInAdminDomain = "..";
        public const string BuiltInAdminName = "Unauthenticated";
        private const string DefaultDateFormat = "dd/MM/yyyy";

        private static readonly Dictionary<string, string> _acceptedDateFormats = new[]
        {
            "dd/MM/yyyy", "MM/dd/yyyy", "yyyy/MM/dd", "dd-MM-yyyy", "MM-dd-yyyy", "yyyy-MM-dd", "dd.MM.yyyy", "yyyy.MM.dd"
        }.ToDictionary(f => f, f => f);

        [NonSerialized]
        private object _tabsLock;

        [NonSerialized]
        private Dictionary<int, DataRow> _tabs;

        [NonSerialized]
        private List<Models.NewFeature> _newFeatures;

        public User()
        {
            WebRoles = new List<Permission>();
            MappedWindowsGroups = new List<string>();
            // "newticket": the number of the new ticket form in this session, which the pages put
            // on their NewTicket.aspx?tid= links.
            SessionObjects = new Dictionary<string, object> { { "newticket", 0 } };
            DateFormat = DefaultDateFormat;
            Lang = Enums.Language.English;
            Firstdayofweek = 1;
            TicketsSort = "";
            DefaultFilters = "";
            ConfigTableSecret = NewSecret();
            ClosedInfoBlocks = new List<int>();
            DismissedFeatures = new List<int>();
        }

        private Models.Helpdesk.CalendarSettings _calendarSettings;

        public int UserId { get; set; }
        public string UserName { get; set; }
        public string UserDomain { get; set; }
        public string Displayname { get; set; }
        public int AgentId { get; set; }

        /// <summary>
        /// Whether the user is a helpdesk agent whose agent account is switched off.
        /// </summary>
        public bool Inactive { get; set; }

        /// <summary>
        /// Whether the user signed in through the login form rather than Windows authentication.
        /// </summary>
        public bool CustomAuth { get; set; }

        public List<Permission> WebRoles { get; set; }

        /// <summary>
        /// Windows groups whose role gives this user's permissions (none: the user's own role).
        /// </summary>
        public List<string> MappedWindowsGroups { get; set; }

        public Dictionary<string, object> SessionObjects { get; set; }

        /// <summary>
        /// A random per-session value that the configuration tables send back with their edits.
        /// </summary>
        public string ConfigTableSecret { get; set; }

        /// <summary>
        /// Guards the user's dashboard tabs while they are changed.
        /// </summary>
        public object TabsLock
        {
            get
            {
                if (_tabsLock == null)
                {
                    System.Threading.Interlocked.CompareExchange(ref _tabsLock, new object(), null);
                }
                return _tabsLock;
            }
        }

        public string DateFormat { get; set; }
        public Enums.Language Lang { get; set; }
        public int Firstdayofweek { get; set; }
        public bool SortAscending { get; set; }
        public string TicketsSort { get; set; }
        public string DefaultFilters { get; set; }
        public bool NoMailAsUser { get; set; }

        /// <summary>
        /// The dashboard page the user works on; the dashboard sends it back with tab changes.
        /// </summary>
        public int PageId { get; set; }

        /// <summary>
        /// The calendar filters of this session.
        /// </summary>
        public Models.Helpdesk.CalendarSettings CalendarSettings
        {
            get { return _calendarSettings ?? (_calendarSettings = new Models.Helpdesk.CalendarSettings()); }
        }

        /// <summary>
        /// The page header's data for this user, read now.
        /// </summary>
        public WS.Exclude.JsHelpdeskCache Cache
        {
            get { return WS.Exclude.JsHelpdeskCache.Build(this); }
        }

        public string DateTimeFormat
        {
            get { return DateFormat + " HH:mm:ss"; }
        }

        public string ShortDateTimeFormat
        {
            get { return DateFormat + " HH:mm"; }
        }

        /// <summary>
        /// The date format in jQuery UI datepicker notation, e.g. "dd/mm/yy" for "dd/MM/yyyy".
        /// </summary>
        public string JDateFormat
        {
            get { return ToDatePicker(DateFormat); }
        }

        public Dictionary<string, string> AcceptedDateFormats
        {
            get { return _acceptedDateFormats; }
        }

        public string IP
        {
            get { return HttpContext.Current == null ? "" : HttpContext.Current.Request.UserHostAddress; }
        }

        /// <summary>
        /// Whether the browser is one the console no longer supports (Internet Explorer).
        /// </summary>
        public bool IsBrowserDeprecated
        {
            get
            {
                string agent = HttpContext.Current == null ? "" : HttpContext.Current.Request.UserAgent ?? "";
                return agent.Contains("MSIE ") || agent.Contains("Trident/");
            }
        }

        /// <summary>
        /// The look (helpdesk layout) being worked on in this session; 1 when none was chosen.
        /// </summary>
        public static int LookId
        {
            get
            {
                HttpSessionState session = HttpContext.Current == null ? null : HttpContext.Current.Session;
                return session != null && session["lookid"] != null ? Convert.ToInt32(session["lookid"], CultureInfo.InvariantCulture) : 1;
            }
        }

        public bool IsBuiltInAdmin
        {
            get { return UserDomain == BuiltInAdminDomain && UserName == BuiltInAdminName; }
        }

        /// <summary>
        /// The user of this session, loaded (User.Create) on first use.
        /// </summary>
        public static User Current()
        {
            HttpContext context = HttpContext.Current;
            User user = context != null && context.Session != null ? context.Session[SessionKey] as User : null;
            return user ?? Create();
        }

        /// <summary>
        /// Loads the request's Windows user (or the built-in admin when the request is not
        /// authenticated) and stores it in the session; a user signed in through the login page
        /// stays the session's user.
        /// </summary>
        public static User Create()
        {
            HttpContext context = HttpContext.Current;
            User signedIn = context != null && context.Session != null ? context.Session[SessionKey] as User : null;
            if (signedIn != null && signedIn.CustomAuth)
            {
                return signedIn;
            }
            string logon = context == null || context.User == null || !context.User.Identity.IsAuthenticated ? "" : context.User.Identity.Name;
            User user;
            if (string.IsNullOrEmpty(logon))
            {
                user = Load(BuiltInAdminDomain, BuiltInAdminName, false);
            }
            else
            {
                int slash = logon.IndexOf('\\');
                user = slash < 0 ? Load("", logon, false) : Load(logon.Substring(0, slash), logon.Substring(slash + 1), false);
            }
            if (context != null && context.Session != null)
            {
                context.Session[SessionKey] = user;
            }
            return user;
        }

        /// <summary>
        /// Reads a user with its role's permissions and agent state from the database and its
        /// display settings from the settings cookie.
        /// </summary>
        public static User Load(string domain, string username, bool customAuth)
        {
            User user = new User { UserDomain = domain, UserName = username, Displayname = username, CustomAuth = customAuth };
            if (user.IsBuiltInAdmin)
            {
                user.Displayname = "Admin";
                user.WebRoles = Enum.GetValues(typeof(Permission)).Cast<Permission>().ToList();
            }
            else
            {
                DataTable data = DB.ExecuteDataset("SELECT htblusers.userid, htblusers.name FROM htblusers WHERE htblusers.username = @username AND htblusers.userdomain = @userdomain", DB.NewDBParameter("@username", username), DB.NewDBParameter("@userdomain", domain));
                if (data.Rows.Count > 0)
                {
                    user.UserId = Convert.ToInt32(data.Rows[0]["userid"], CultureInfo.InvariantCulture);
                    if (data.Rows[0]["name"] != DBNull.Value && data.Rows[0]["name"].ToString() != "")
                    {
                        user.Displayname = data.Rows[0]["name"].ToString();
                    }
                    DataTable permissions = DB.ExecuteDataset(@"SELECT tsysrolepermissions.permissionid FROM tsysrolepermissions
                                                JOIN tsysroles ON tsysroles.roleid = tsysrolepermissions.roleid
                                                JOIN htblusers ON htblusers.roleid = tsysroles.roleid
                                                WHERE htblusers.userid = @userId", DB.NewDBParameter("@userId", user.UserId));
                    user.WebRoles = permissions.Rows.Cast<DataRow>().Select(r => (Permission)Convert.ToInt32(r["permissionid"], CultureInfo.InvariantCulture)).ToList();
                }
            }
            // The built-in admin is helpdesk user 0 (its UserId stays 0), the built-in agent.
            if (user.IsBuiltInAdmin || user.UserId > 0)
            {
                DataTable agent = DB.ExecuteDataset("SELECT agentid, active FROM htblagents WHERE userid = @userId", DB.NewDBParameter("@userId", user.UserId));
                if (agent.Rows.Count > 0)
                {
                    user.AgentId = Convert.ToInt32(agent.Rows[0]["agentid"], CultureInfo.InvariantCulture);
                    user.Inactive = !Convert.ToBoolean(agent.Rows[0]["active"], CultureInfo.InvariantCulture);
                }
            }
            HttpContext context = HttpContext.Current;
            if (user.IsAgent() && context != null && context.Session != null)
            {
                // The agent's helpdesk settings (e-mails, shortcuts), which the helpdesk pages read: its own row, else the defaults.
                context.Session["agentconfig"] = DB.ExecuteDataset("SELECT * FROM agentconfiguration WHERE agentid = @agentid OR agentid IS NULL ORDER BY agentid DESC", DB.NewDBParameter("@agentid", user.AgentId));
            }
            user.ReadSettings();
            return user;
        }

        public bool IsAgent()
        {
            return AgentId > 0 && !Inactive;
        }

        public bool IsInRole(Permission permission)
        {
            return permission == Permission.None || IsBuiltInAdmin || WebRoles.Contains(permission);
        }

        /// <summary>
        /// Whether the user has the level: Admin is a user with the Administrator permission.
        /// </summary>
        public bool IsInRole(UserLevel level)
        {
            return level == UserLevel.Admin ? IsInRole(Permission.Administrator) : IsBuiltInAdmin;
        }

        /// <summary>
        /// Whether the user has the permission for the given asset group.
        /// </summary>
        public bool Can(Permission permission, object target)
        {
            return IsInRole(permission);
        }

        /// <summary>
        /// Sends a user without the permission to the no-access page.
        /// </summary>
        public void CheckRoleRedirect(Permission permission)
        {
            if (!IsInRole(permission))
            {
                HttpContext.Current.Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + HttpUtility.UrlEncode(permission.ToString()));
            }
        }

        /// <summary>
        /// Sends a user who is not an active helpdesk agent to the no-access page.
        /// </summary>
        public void CheckAgentRedirect()
        {
            if (!IsAgent() && !IsBuiltInAdmin)
            {
                HttpContext.Current.Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=Agent");
            }
        }

        /// <summary>
        /// Sends the user to the no-access page when the web console is limited to the Windows
        /// groups listed in tsysconfig.WebsiteAccess and the user is in none of them.
        /// </summary>
        public void CheckUserWebsiteAccess()
        {
            if (IsBuiltInAdmin || CustomAuth)
            {
                return;
            }
            object access = DB.ExecuteScalar("SELECT WebsiteAccess FROM TsysConfig");
            string[] groups = (access == null || access == DBNull.Value ? "" : access.ToString()).Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            if (groups.Length == 0)
            {
                return;
            }
            HttpContext context = HttpContext.Current;
            if (!groups.Any(g => context.User != null && context.User.IsInRole(g.Trim())))
            {
                context.Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=2");
            }
        }

        /// <summary>
        /// A date/time format in moment.js notation (or datepicker notation for the date part
        /// when datePicker is set), e.g. "DD/MM/YYYY HH:mm" for DateAndTime.
        /// </summary>
        public string GetJMoment(DateTimeFormats format, bool datePicker = false, bool twentyFourHour = true, bool withSeconds = false)
        {
            string date = datePicker ? ToDatePicker(DateFormat) : ToMoment(DateFormat);
            string time = (twentyFourHour ? "HH:mm" : "hh:mm") + (withSeconds ? ":ss" : "") + (twentyFourHour ? "" : " A");
            switch (format)
            {
                case DateTimeFormats.TIME24:
                case DateTimeFormats.TimeOnly:
                    return time;
                case DateTimeFormats.DateAndTime:
                case DateTimeFormats.DateTime:
                    return date + " " + time;
                case DateTimeFormats.WeekAndTime:
                    return "dddd " + time;
                default:
                    return date;
            }
        }

        public static void SetDateFormat(string dateFormat)
        {
            if (_acceptedDateFormats.ContainsKey(dateFormat ?? ""))
            {
                Current().DateFormat = _acceptedDateFormats[dateFormat];
                SaveSetting("dateformat", dateFormat);
            }
        }

        public static void SetLanguage(string language)
        {
            int lang;
            if (int.TryParse(language, out lang))
            {
                Current().Lang = (Enums.Language)lang;
                SaveSetting("language", language);
            }
        }

        public static void SetNoteSorting(string sortAscending)
        {
            Current().SortAscending = sortAscending == "1" || string.Equals(sortAscending, "true", StringComparison.OrdinalIgnoreCase);
            SaveSetting("sortascending", Current().SortAscending ? "1" : "0");
        }

        public static void SetDefaultFilters(string filters)
        {
            Current().DefaultFilters = filters ?? "";
            SaveSetting("ticketfilters", Current().DefaultFilters);
        }

        public static void SetDefaultSorting(string sorting)
        {
            Current().TicketsSort = sorting ?? "";
            SaveSetting("ticketssort", Current().TicketsSort);
        }

        public static void SetFirstDayOfWeek(string firstDay)
        {
            int day;
            if (int.TryParse(firstDay, out day) && day >= 0 && day <= 6)
            {
                Current().Firstdayofweek = day;
                SaveSetting("firstdayoftheweek", firstDay);
            }
        }

        private void ReadSettings()
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
            {
                return;
            }
            HttpCookie cookie = context.Request.Cookies["UserSettings"];
            if (cookie == null)
            {
                return;
            }
            string value = cookie.Values["dateformat"];
            if (value != null && _acceptedDateFormats.ContainsKey(value))
            {
                DateFormat = _acceptedDateFormats[value];
            }
            int number;
            if (int.TryParse(cookie.Values["language"], out number))
            {
                Lang = (Enums.Language)number;
            }
            if (int.TryParse(cookie.Values["firstdayoftheweek"], out number) && number >= 0 && number <= 6)
            {
                Firstdayofweek = number;
            }
            SortAscending = cookie.Values["sortascending"] == "1";
            TicketsSort = cookie.Values["ticketssort"] ?? "";
            DefaultFilters = cookie.Values["ticketfilters"] ?? "";
        }

        private static void SaveSetting(string name, string value)
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
            {
                return;
            }
            HttpCookie cookie = General.GetUserCookie();
            cookie.Values[name] = value;
            cookie.Expires = DateTime.Now.AddYears(1);
            context.Response.Cookies.Add(cookie);
        }

        private static string ToMoment(string format)
        {
            return format.Replace("yyyy", "YYYY").Replace("dd", "DD");
        }

        private static string ToDatePicker(string format)
        {
            return format.Replace("yyyy", "yy").Replace("MM", "mm");
        }

        private static string NewSecret()
        {
            byte[] bytes = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            return BitConverter.ToString(bytes).Replace("-", "");
        }

        /// <summary>
        /// The asset state the asset lists start with (tsysconfig.assetstate, "1" active).
        /// </summary>
        public string AssetState
        {
            get
            {
                object state = DB.ExecuteScalar("SELECT TOP 1 assetstate FROM tsysconfig");
                return state == null || state == DBNull.Value ? "1" : Convert.ToString(state, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The agent's ticket tabs (helpdesk/Tickets.aspx?fid=), by tab id: tab 0 lists all tickets, the agent's saved
        /// filters (htblcustomticketfilters) follow; each holds the filter it shows (filterid, -2 for none), its title
        /// and its filter options. Read once per session. Guarded by TabsLock.
        /// </summary>
        public Dictionary<int, DataRow> Tabs
        {
            get
            {
                if (_tabs == null)
                {
                    _tabs = new Dictionary<int, DataRow>();
                    if (AgentId > 0)
                    {
                        DataTable filters = DB.ExecuteDataset("SELECT filterid, title, options FROM htblcustomticketfilters WHERE agentid = @agentId ORDER BY filterid", DB.NewDBParameter("@agentId", AgentId));
                        DataRow all = filters.NewRow();
                        all["filterid"] = -2;
                        all["title"] = Tr.Do("All tickets");
                        filters.Rows.InsertAt(all, 0);
                        for (int i = 0; i < filters.Rows.Count; i++)
                        {
                            _tabs[i] = filters.Rows[i];
                        }
                    }
                }
                return _tabs;
            }
        }

        /// <summary>
        /// The explanation blocks the user has not closed (InfoBlock.aspx): the catalogue less the
        /// ids closed in this session.
        /// </summary>
        public List<Models.InfoBlock> InfoBlocks
        {
            get
            {
                return Models.InfoBlock.All.Where(b => !ClosedInfoBlocks.Contains(b.InfoBlockId)).ToList();
            }
        }
        public List<int> ClosedInfoBlocks { get; set; }

        /// <summary>
        /// The features announced since the last update (table NewFeature) that the user has not
        /// dismissed in this session and whose permission the user has, newest version first.
        /// </summary>
        public List<Models.NewFeature> NewFeatures
        {
            get
            {
                if (_newFeatures == null)
                {
                    _newFeatures = DB.ExecuteDataset("SELECT Id, Name, Icon, Link, Version, IsGated, PermissionId FROM NewFeature ORDER BY Version DESC, Id").Rows.Cast<DataRow>()
                        .Select(r => new Models.NewFeature
                        {
                            FeatureId = Convert.ToInt32(r["Id"], CultureInfo.InvariantCulture),
                            Name = Convert.ToString(r["Name"], CultureInfo.InvariantCulture),
                            Icon = Convert.ToString(r["Icon"], CultureInfo.InvariantCulture),
                            Link = Convert.ToString(r["Link"], CultureInfo.InvariantCulture),
                            Version = Convert.ToString(r["Version"], CultureInfo.InvariantCulture),
                            IsGated = r["IsGated"] != DBNull.Value && Convert.ToBoolean(r["IsGated"], CultureInfo.InvariantCulture),
                            PermissionId = r["PermissionId"] == DBNull.Value ? (int?)null : Convert.ToInt32(r["PermissionId"], CultureInfo.InvariantCulture)
                        })
                        .Where(f => !f.PermissionId.HasValue || IsInRole((Permission)f.PermissionId.Value))
                        .ToList();
                }
                return _newFeatures.Where(f => !DismissedFeatures.Contains(f.FeatureId)).ToList();
            }
        }
        public List<int> DismissedFeatures { get; set; }
    }
}
