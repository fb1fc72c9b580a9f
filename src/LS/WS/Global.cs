using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using LS.Controllers;
using LS.Enums;
using LS.Models;

namespace LS.WS
{
    /// <summary>
    /// The web console's application and session events, called from global.asax once the
    /// database schema is current.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// Reads the database connection of web.config and logs which server and database the
        /// console works on.
        /// </summary>
        public static void SetDatabaseInfo()
        {
            try
            {
                var builder = new SqlConnectionStringBuilder(DataHandler.ConnectionString);
                ErrorLogging.Info("Database server: " + builder.DataSource + ", database: " + builder.InitialCatalog);
                HttpContext context = HttpContext.Current;
                if (context != null)
                {
                    context.Application["IsSqlServer"] = true;
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "SetDatabaseInfo");
                HttpContext context = HttpContext.Current;
                if (context != null)
                {
                    context.Application["error"] = ex;
                }
            }
        }

        /// <summary>
        /// Start-up work that needs the database: the licence, the login settings (weblogin), the
        /// translations' version (tsysconfig.language_update, which the masters put on the
        /// translated scripts' URLs), whether the menus hide the cloud platform's tab (appSettings
        /// "HideCloudTab"), the scanning servers' credential key (Application["CredentialEncryption"],
        /// as the upgrade page sets it once ready) and the helpdesk setup and look
        /// (Application["hdsetup"], ["hdlook"]) in application state; the sessions refused access (by session id, with the lock the
        /// no-access page takes on them) and that no reset of the reports is pending.
        /// </summary>
        public static void Application_Start(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            CacheController.SetCacheItem(CacheItem.License, License.Load());
            CacheController.SetCacheItem(CacheItem.NoAccessOnSessionSessionList, new object());
            CacheController.SetCacheItem(CacheItem.SessionIDToNoAccessOnSessionUsername, new Dictionary<string, string>());
            CacheController.SetCacheItem(CacheItem.ReportsResetRequired, false);
            CF.HelpdeskSetupActions.Load(sender, e);
            CF.HelpdeskLookActions.Load();
            DataTable login = DB.ExecuteDataset("Select id,showbanner,adminlogin,banner, ForceHttps from weblogin");
            object languageUpdate = DB.ExecuteScalar("SELECT language_update FROM tsysconfig");
            context.Application.Lock();
            try
            {
                context.Application["LanguageUpdate"] = languageUpdate == null || languageUpdate == DBNull.Value ? 0 : Convert.ToInt32(languageUpdate, CultureInfo.InvariantCulture);
                context.Application["HideCloudTab"] = ConfigurationManager.AppSettings["HideCloudTab"] == "true";
                bool hasLogin = login.Rows.Count > 0;
                context.Application["banner"] = hasLogin && IsTrue(login.Rows[0]["showbanner"]) ? Convert.ToString(login.Rows[0]["banner"], CultureInfo.InvariantCulture) : "";
                context.Application["forceHttps"] = hasLogin && IsTrue(login.Rows[0]["ForceHttps"]);
                context.Application["CredentialEncryption"] = new CredentialEncryption();
            }
            finally
            {
                context.Application.UnLock();
            }
        }

        public static void Application_BeginRequest(object sender, EventArgs e)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Loads the session's user and adds it to the running sessions
        /// (Application["runningSessions"], keyed by session id). The browser deprecation notice
        /// (main.master) is not yet shown in a new session.
        /// </summary>
        public static void Session_Start(object sender, EventArgs e)
        {
            User user = User.Create();
            HttpContext context = HttpContext.Current;
            if (context == null || context.Session == null)
            {
                return;
            }
            context.Session["browserdeprecationshown"] = false;
            Dictionary<string, WebUser> sessions = RunningSessions(context.Application);
            lock (sessions)
            {
                sessions[context.Session.SessionID] = new WebUser
                {
                    AgentId = user.AgentId,
                    UserName = user.UserName,
                    UserDomain = user.UserDomain,
                    Displayname = user.Displayname,
                    IP = context.Request.UserHostAddress,
                    WebRoles = new List<Permission>(user.WebRoles ?? new List<Permission>()),
                    WindowsGroups = new List<string>(user.MappedWindowsGroups ?? new List<string>())
                };
            }
        }

        private static Dictionary<string, WebUser> RunningSessions(HttpApplicationState application)
        {
            application.Lock();
            try
            {
                var sessions = application["runningSessions"] as Dictionary<string, WebUser>;
                if (sessions == null)
                {
                    sessions = new Dictionary<string, WebUser>();
                    application["runningSessions"] = sessions;
                }
                return sessions;
            }
            finally
            {
                application.UnLock();
            }
        }

        /// <summary>
        /// Takes an ended session off the running sessions and the session count.
        /// </summary>
        public static void Session_End(object sender, EventArgs e, HttpSessionState session, HttpApplicationState application, bool timedOut)
        {
            if (session != null && application != null)
            {
                Dictionary<string, WebUser> running = RunningSessions(application);
                lock (running)
                {
                    running.Remove(session.SessionID);
                }
            }
            object pollerQueue = CacheController.GetFromCache(CacheItem.PollerQueue);
            var sessions = CacheController.GetFromCache(CacheItem.SessionCount) as Dictionary<string, int>;
            if (pollerQueue == null || sessions == null || session == null)
            {
                return;
            }
            lock (pollerQueue)
            {
                int count;
                if (sessions.TryGetValue(session.SessionID, out count))
                {
                    if (count > 1)
                    {
                        sessions[session.SessionID] = count - 1;
                    }
                    else
                    {
                        sessions.Remove(session.SessionID);
                    }
                }
            }
        }

        /// <summary>
        /// Logs an unhandled error of a request.
        /// </summary>
        public static void Application_Error(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            Exception ex = context == null ? null : context.Server.GetLastError();
            if (ex != null)
            {
                ErrorLogging.LogToFile(ex.GetBaseException(), context.Request.RawUrl);
            }
        }

        private static bool IsTrue(object value)
        {
            return value != null && value != DBNull.Value && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }
    }
}
