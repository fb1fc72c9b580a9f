using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// The custom scanning lists: files to look for (tsysFiles) and registry values to read
    /// (tsysRegistry). The add forms post back (addfile, addregistry); the tables' edits switch
    /// an entry on or off (CHK…) and their delete links remove it (deletefile, deleteregistry).
    /// </summary>
    public static class CustomScanningActions
    {
        public static void Load(object sender, EventArgs e)
        {
            var page = (Page)sender;
            HttpRequest request = page.Request;
            string action = request["action"] ?? "";
            JsReturnObject result = null;
            if (page.IsPostBack && action == "addfile")
            {
                General.ValidateCsrf();
                string file = Text(page, "txtfilename");
                DB.ExecuteNonQuery("INSERT INTO tsysFiles (Searchfile, Enabled) VALUES (@file, @enabled)",
                    DB.NewDBParameter("@file", file), DB.NewDBParameter("@enabled", Checked(page, "fEnabled")));
                result = new JsReturnObject();
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(file), Checked(page, "fEnabled").ToString() });
            }
            else if (page.IsPostBack && action == "addregistry")
            {
                General.ValidateCsrf();
                var rootkey = page.FindControl("Rrootkey") as DropDownList;
                DB.ExecuteNonQuery("INSERT INTO tsysRegistry (Rootkey, Regpath, Regvalue, Enabled) VALUES (@root, @path, @value, @enabled)",
                    DB.NewDBParameter("@root", rootkey == null ? request.Form["Rrootkey"] : rootkey.SelectedValue), DB.NewDBParameter("@path", Text(page, "txtRegpath")),
                    DB.NewDBParameter("@value", Text(page, "txtRegvalue")), DB.NewDBParameter("@enabled", Checked(page, "REnabled")));
                result = new JsReturnObject();
            }
            else if (action == "deletefile" || action == "CHKfiletable")
            {
                General.ValidateCsrf();
                if (action == "deletefile")
                {
                    DB.ExecuteNonQuery("DELETE FROM tsysFiles WHERE Searchfile = @file", DB.NewDBParameter("@file", request["Searchfile"]));
                }
                else
                {
                    DB.ExecuteNonQuery("UPDATE tsysFiles SET Enabled = @enabled WHERE Searchfile = @file", DB.NewDBParameter("@enabled", IsOn(request["Enabled"])), DB.NewDBParameter("@file", request["Searchfile"]));
                }
                result = new JsReturnObject();
            }
            else if (action == "deleteregistry" || action == "CHKregistrytable")
            {
                General.ValidateCsrf();
                if (action == "deleteregistry")
                {
                    DB.ExecuteNonQuery("DELETE FROM tsysRegistry WHERE Regpath = @path AND Regvalue = @value", DB.NewDBParameter("@path", request["Regpath"]), DB.NewDBParameter("@value", request["Regvalue"]));
                }
                else
                {
                    DB.ExecuteNonQuery("UPDATE tsysRegistry SET Enabled = @enabled WHERE Regpath = @path AND Regvalue = @value",
                        DB.NewDBParameter("@enabled", IsOn(request["Enabled"])), DB.NewDBParameter("@path", request["Regpath"]), DB.NewDBParameter("@value", request["Regvalue"]));
                }
                result = new JsReturnObject();
            }
            if (result != null)
            {
                page.Response.Clear();
                page.Response.Write(result.GetJson());
                page.Response.End();
            }
        }

        private static bool IsOn(string value)
        {
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(value, "on", StringComparison.OrdinalIgnoreCase);
        }

        private static string Text(Page page, string id)
        {
            var box = page.FindControl(id) as TextBox;
            return box == null ? page.Request.Form[id] ?? "" : box.Text.Trim();
        }

        private static bool Checked(Page page, string id)
        {
            var box = page.FindControl(id) as CheckBox;
            return box == null ? IsOn(page.Request.Form[id]) : box.Checked;
        }
    }
}
