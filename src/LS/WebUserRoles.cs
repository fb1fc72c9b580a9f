using System.Collections.Generic;
using System.Web;
using LS.Models;

namespace LS
{
    /// <summary>
    /// Who may use the web console: the Windows groups allowed in (tsysconfig.WebsiteAccess,
    /// comma-separated; empty lets everyone in) and the users signed in now.
    /// </summary>
    public static class WebUserRoles
    {
        public static string GetWebsiteAccess()
        {
            object access = DB.ExecuteScalar("SELECT WebsiteAccess FROM TsysConfig");
            return access == null || access == System.DBNull.Value ? "" : access.ToString();
        }

        public static void SetWebsiteAccess(string groups)
        {
            DB.ExecuteNonQuery("UPDATE TsysConfig SET WebsiteAccess = @access", DB.NewDBParameter("@access", groups ?? ""));
        }

        /// <summary>
        /// The signed-in users of the running sessions (Application["runningSessions"], keyed
        /// by session id); a copy, empty when there are none.
        /// </summary>
        public static Dictionary<string, WebUser> GetCurrentWebSessions()
        {
            HttpContext context = HttpContext.Current;
            var sessions = context == null ? null : context.Application["runningSessions"] as Dictionary<string, WebUser>;
            if (sessions == null)
            {
                return new Dictionary<string, WebUser>();
            }
            lock (sessions)
            {
                return new Dictionary<string, WebUser>(sessions);
            }
        }
    }
}
