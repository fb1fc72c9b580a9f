using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Newtonsoft.Json;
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
        /// the helpdesk mailboxes (tsysASServers.Mailserver) and answers a JsReturnObject; action
        /// editsetting stores a knowledge base setting (EditSetting), reads the row and answers so.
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
            // At the application's start (Global.Application_Start) there is no page request.
            if (context.Request["action"] == "editsetting" && context.Handler is System.Web.UI.Page)
            {
                General.ValidateCsrf();
                JsReturnObject reply = EditSetting(context.Request["field"], context.Request["type"], context.Request.Form["value"]);
                context.Application["hdsetup"] = DB.ExecuteDataset("SELECT * FROM htblSystemSettings");
                context.Response.Clear();
                context.Response.Write(reply.GetJson());
                context.Response.End();
                return;
            }
            context.Application["hdsetup"] = DB.ExecuteDataset("SELECT * FROM htblSystemSettings");
        }

        /// <summary>
        /// The knowledge base settings the knowledge base options page posts.
        /// </summary>
        private static readonly string[] Settings = { "maxkbarticles", "kbattachmentstop", "kbsort", "kbagentonly", "kbenabled", "showkbembeddedimages" };

        /// <summary>
        /// Stores setting "field" of htblSystemSettings from the posted JSON {"field": "value"}: a
        /// check box (type 2) as "on" or "", a list (type 3) as its number.
        /// </summary>
        private static JsReturnObject EditSetting(string field, string type, string json)
        {
            var reply = new JsReturnObject();
            string column = Settings.FirstOrDefault(s => s == field);
            Dictionary<string, string> posted = null;
            try
            {
                posted = JsonConvert.DeserializeObject<Dictionary<string, string>>(json ?? "");
            }
            catch (JsonException)
            {
            }
            string value;
            int number = 0;
            if (column == null || posted == null || !posted.TryGetValue(column, out value) || (type != "2" && !int.TryParse(value, out number)))
            {
                reply.Error = true;
                reply.Emsg = "Unknown setting: " + HttpUtility.HtmlEncode(field);
                return reply;
            }
            object stored = type == "2" ? (object)(value == "on") : column == "kbattachmentstop" ? (object)(number != 0) : number;
            DB.ExecuteNonQuery("UPDATE htblSystemSettings SET [" + column + "] = @value", DB.NewDBParameter("@value", stored));
            return reply;
        }
    }
}
