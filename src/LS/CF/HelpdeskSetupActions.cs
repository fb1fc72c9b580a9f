using System;
using System.Web;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// The request handler of the helpdesk setup actions page.
    /// </summary>
    public static class HelpdeskSetupActions
    {
        /// <summary>
        /// Reads the helpdesk setup row (htblSystemSettings) again into Application["hdsetup"];
        /// action savemailserver makes the posted scanning server ("server") the one that polls
        /// the helpdesk mailboxes (tsysASServers.Mailserver) and answers a JsReturnObject.
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            if (context.Request["action"] == "savemailserver")
            {
                DB.ExecuteNonQuery("UPDATE tsysASServers SET Mailserver = CASE WHEN Servername = @server THEN 1 ELSE 0 END",
                    DB.NewDBParameter("@server", context.Request["server"] ?? ""));
                DB.ExecuteNonQuery("UPDATE tsysupdate SET AsServers = GETDATE()");
                context.Response.Clear();
                context.Response.Write(new JsReturnObject().GetJson());
                context.Response.End();
                return;
            }
            context.Application["hdsetup"] = DB.ExecuteDataset("SELECT * FROM htblSystemSettings");
        }
    }
}
