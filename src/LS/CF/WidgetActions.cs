using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// The widget table's requests: add a web page widget (the addWidget form: controlname,
    /// pagename, icon, AssetManagement/Helpdesk categories), change a cell (widgettable: rid,
    /// controlname, path, icon) and delete (delwidgets). Only widgets users added can change.
    /// </summary>
    public static class WidgetActions
    {
        /// <summary>
        /// The widget icons: the image files in ~/images/widgets/.
        /// </summary>
        public static List<string> GetIcons()
        {
            string folder = HttpContext.Current.Server.MapPath("~/images/widgets/");
            return Directory.Exists(folder) ? Directory.GetFiles(folder).Select(Path.GetFileName).Where(f => !f.Equals("Thumbs.db", StringComparison.OrdinalIgnoreCase)).OrderBy(f => f).ToList() : new List<string>();
        }

        public static void Load(ref List<string> icons)
        {
            icons = GetIcons();
            HttpContext context = HttpContext.Current;
            HttpRequest request = context.Request;
            if (request.HttpMethod != "POST")
            {
                return;
            }
            var result = new JsReturnObject();
            int id;
            switch (request["action"])
            {
                case "addWidget":
                    General.ValidateCsrf();
                    int category = (request["AssetManagement"] == "on" ? (int)WidgetCategory.AssetManagement : 0) | (request["Helpdesk"] == "on" ? (int)WidgetCategory.Helpdesk : 0);
                    object newId = DB.ExecuteScalar(@"INSERT INTO tsysWebControls (ControlName, Path, Icon, Category, CanEdit) VALUES (@name, @path, @icon, @category, 1);
SELECT CAST(SCOPE_IDENTITY() AS int)", DB.NewDBParameter("@name", request["controlname"]), DB.NewDBParameter("@path", "WidgetsCustom/" + request["pagename"]),
                        DB.NewDBParameter("@icon", "images/widgets/" + request["icon"]), DB.NewDBParameter("@category", category));
                    result.AddedRows.Add(new[] { Convert.ToString(newId), HttpUtility.HtmlEncode(request["controlname"]), HttpUtility.HtmlEncode(request["pagename"]), HttpUtility.HtmlEncode(request["icon"]) });
                    break;
                case "widgettable":
                    General.ValidateCsrf();
                    if (int.TryParse(request["rid"], out id))
                    {
                        // The edited cell is the one not posted by name; its new value comes as "value" (and is the answer).
                        string icon = request["icon"], name = request["controlname"] ?? request["value"], path = request["path"] ?? request["value"];
                        DB.ExecuteNonQuery("UPDATE tsysWebControls SET ControlName = @name, Path = @path, Icon = COALESCE(@icon, Icon) WHERE ControlID = @id AND Path LIKE 'WidgetsCustom/%'",
                            DB.NewDBParameter("@name", name), DB.NewDBParameter("@path", "WidgetsCustom/" + path),
                            DB.NewDBParameter("@icon", string.IsNullOrEmpty(icon) ? null : "images/widgets/" + icon), DB.NewDBParameter("@id", id));
                        result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(request["value"]) });
                    }
                    break;
                case "delwidgets":
                    General.ValidateCsrf();
                    if (int.TryParse(request["rid"], out id))
                    {
                        DB.ExecuteNonQuery("DELETE FROM tsysWebTabControls WHERE ControlID = @id; DELETE FROM tsysWebControls WHERE ControlID = @id AND Path LIKE 'WidgetsCustom/%'", DB.NewDBParameter("@id", id));
                    }
                    break;
                default:
                    return;
            }
            context.Response.Clear();
            context.Response.Write(result.GetJson());
            context.Response.End();
        }
    }
}
