using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// The safe ActiveX table (tblSafeguids: guid, Remark) of Software Authorization: add (the
    /// frmaddactivex form's postback with guid and remark), change a cell and remove (the
    /// configuration table's edittblSafeguid and deltblSafeguid requests). Answers are the table's JSON.
    /// </summary>
    public static class ActiveX_ActivexActions
    {
        public static void Load(object sender, EventArgs e)
        {
            var page = (Page)sender;
            HttpRequest request = page.Request;
            string action = request["action"];
            JsReturnObject result = null;
            if (action == "frmaddactivex" && page.IsPostBack)
            {
                General.ValidateCsrf();
                string guid = Field(page, "guid");
                string remark = Field(page, "remark");
                int added = DB.ExecuteNonQuery("INSERT INTO tblSafeguids (guid, Remark) VALUES (@guid, @remark)", DB.NewDBParameter("@guid", guid), DB.NewDBParameter("@remark", remark));
                result = new JsReturnObject { Error = added <= 0, Emsg = added <= 0 ? Tr.Do("The ActiveX control could not be added.") : "" };
                if (added > 0)
                {
                    result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(guid), HttpUtility.HtmlEncode(remark) });
                }
            }
            else if (action == "edittblSafeguid")
            {
                General.ValidateCsrf();
                // The edited cell is the one not posted by name; its new value comes as "value" (and is the answer). The
                // script has already set the row id to the new value, so an edited GUID is found by its original value.
                string value = request["value"];
                int changed = DB.ExecuteNonQuery("UPDATE tblSafeguids SET guid = @guid, Remark = @remark WHERE guid = @originalguid",
                    DB.NewDBParameter("@guid", request["guid"] ?? value), DB.NewDBParameter("@remark", request["Remark"] ?? value),
                    DB.NewDBParameter("@originalguid", request["guid"] ?? request["originalvalue"]));
                result = new JsReturnObject { Error = changed <= 0 };
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(value) });
            }
            else if (action == "delete" || action == "deletetblSafeguid" || action == "deltblSafeguid")
            {
                General.ValidateCsrf();
                int removed = DB.ExecuteNonQuery("DELETE FROM tblSafeguids WHERE guid = @guid", DB.NewDBParameter("@guid", request["row_id"] ?? request["guid"]));
                result = new JsReturnObject { Error = removed <= 0 };
            }
            if (result != null)
            {
                page.Response.Clear();
                page.Response.Write(result.GetJson());
                page.Response.End();
            }
        }

        private static string Field(Page page, string id)
        {
            TextBox box = page.FindControl(id) as TextBox;
            return box != null ? box.Text : page.Request[id];
        }
    }
}
