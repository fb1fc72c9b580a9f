using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS.Enums;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// The request handler of the helpdesk look actions page: "editlook" stores one setting of
    /// the look (id: the look's column, color: its value), "deletelogo" removes the helpdesk
    /// logo; both answer in JSON. "hdlogo" is the logo upload frame (UploadLogo).
    /// </summary>
    public static class HelpdeskLookActions
    {
        /// <summary>
        /// The look's settings the page edits; the yes/no ones are posted as 1 or 0.
        /// </summary>
        private static readonly string[] Settings = { "name", "font", "colorbg", "colorgradient1", "colorgradient2", "colortext", "tabcolor", "tabtext", "selectedtabcolor", "selectedtabtext" };

        private static readonly string[] Switches = { "customheader", "showname", "nameshadow", "singlebg" };

        /// <summary>
        /// Runs the request's action, then reads the look of the session (User.LookId, table
        /// look) into Application["hdlook"].
        /// </summary>
        public static void Load()
        {
            HttpContext context = HttpContext.Current;
            // At the application's start there is no page request and no action.
            string action = context.Handler is Page ? context.Request["action"] : null;
            if (action == "editlook")
            {
                context.Response.Write(EditLook(context.Request["id"], context.Request["color"]).GetJson());
            }
            else if (action == "hdlogo")
            {
                UploadLogo(context);
            }
            else if (action == "deletelogo")
            {
                var reply = new JsReturnObject();
                try
                {
                    foreach (FileInfo logo in new DirectoryInfo(FolderMethods.GetPath(LSFolder.HelpdeskLogo)).GetFiles())
                    {
                        logo.Delete();
                    }
                }
                catch (IOException ex)
                {
                    reply.Error = true;
                    reply.Emsg = ex.Message;
                }
                context.Response.Write(reply.GetJson());
            }
            context.Application["hdlook"] = DB.ExecuteDataset("SELECT * FROM look WHERE look.lookid = @lookid", DB.NewDBParameter("@lookid", User.LookId));
        }


        /// <summary>
        /// The logo dialog's frame: the upload form (its hidden #btnOK is what the dialog's Ok
        /// clicks), and on its post the logo stored as the only file of the logo folder, which
        /// the header example and the client master show; the answer calls the page's closeIframe.
        /// </summary>
        private static void UploadLogo(HttpContext context)
        {
            if (context.Request.HttpMethod != "POST")
            {
                context.Response.Write("<html><body style=\"font-family: Arial, Helvetica, sans-serif; font-size: 12px;\"><form method=\"post\" enctype=\"multipart/form-data\" action=\""
                    + HttpUtility.HtmlAttributeEncode(context.Request.RawUrl) + "\">" + General.GetCsrfHtml()
                    + Tr.Do("Accepted file extensions") + ": .jpg, .png, .gif and .bmp<br/><br/><input type=\"file\" name=\"logo\" id=\"logo\"/>"
                    + "<div style=\"visibility: hidden\"><input type=\"submit\" id=\"btnOK\" value=\"OK\"/></div>"
                    + "<div style=\"visibility: hidden; text-align: center;\" id=\"loading\"><img src=\"" + General.PathPrefix() + "images/loading.gif\" width=\"24\" height=\"24\"/></div>"
                    + "</form></body></html>");
                return;
            }
            General.ValidateCsrf();
            HttpPostedFile file = context.Request.Files["logo"];
            string answer = General.UploadError(file);
            if (answer == null)
            {
                string folder = FolderMethods.GetPath(LSFolder.HelpdeskLogo);
                Directory.CreateDirectory(folder);
                foreach (FileInfo logo in new DirectoryInfo(folder).GetFiles())
                {
                    logo.Delete();
                }
                answer = Path.GetFileName(file.FileName);
                file.SaveAs(Path.Combine(folder, answer));
            }
            context.Response.Write("<script type=\"text/javascript\">parent.closeIframe(" + HttpUtility.JavaScriptStringEncode(answer, true) + ");</script>");
        }

        private static JsReturnObject EditLook(string setting, string value)
        {
            var reply = new JsReturnObject();
            string column = Settings.Concat(Switches).FirstOrDefault(s => string.Equals(s, setting, StringComparison.OrdinalIgnoreCase));
            if (column == null)
            {
                reply.Error = true;
                reply.Emsg = "Unknown setting: " + HttpUtility.HtmlEncode(setting);
                return reply;
            }
            object stored = Switches.Contains(column) ? (object)(value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase)) : (column == "name" ? (value ?? "").Trim() : value);
            if (DB.ExecuteNonQuery("UPDATE look SET [" + column + "] = @value WHERE lookid = @lookid", DB.NewDBParameter("@value", stored), DB.NewDBParameter("@lookid", User.LookId)) < 0)
            {
                reply.Error = true;
                reply.Emsg = "The setting could not be saved.";
            }
            return reply;
        }
    }
}
