using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// The relation type table's requests: add (the addrelationtype form's postback), change a
    /// cell (action relationtypestable) and remove (removerelationtype). Standard relation types
    /// cannot be changed or removed. Answers are the table's JSON.
    /// </summary>
    public static class RelationalMappingActions
    {
        public static void Load(object sender, EventArgs e)
        {
            var page = (Page)sender;
            HttpRequest request = page.Request;
            string action = request["action"];
            JsReturnObject result = null;
            if (action == "addrelationtype" && page.IsPostBack)
            {
                General.ValidateCsrf();
                string name = Field(page, "name");
                string reverse = Field(page, "reversename");
                string icon10 = Field(page, "icon10");
                string icon16 = Field(page, "icon16");
                object id = DB.ExecuteScalar(@"INSERT INTO tsysAssetRelationTypes (Name, ReverseName, RelationTypeIcon10, RelationTypeIcon16, Standard)
VALUES (@name, @reverse, @icon10, @icon16, 0); SELECT CAST(SCOPE_IDENTITY() AS int)",
                    DB.NewDBParameter("@name", name), DB.NewDBParameter("@reverse", reverse), DB.NewDBParameter("@icon10", icon10), DB.NewDBParameter("@icon16", icon16));
                result = new JsReturnObject();
                result.AddedRows.Add(new[]
                {
                    "<img src=\"../../images/" + HttpUtility.HtmlAttributeEncode(icon16) + "\"/>",
                    HttpUtility.HtmlEncode(name), HttpUtility.HtmlEncode(reverse), Convert.ToString(id), HttpUtility.HtmlEncode(icon10), HttpUtility.HtmlEncode(icon16),
                    "<a href=\"" + General.PathPrefix() + "configuration/RelationalMapping/RelationalMappingActions.aspx\" rel=\"removerelationtype\" class=\"table-action-deletelink\"><img src=\"../../images/delete16.png\" /></a>"
                });
            }
            else if (action == "relationtypestable")
            {
                General.ValidateCsrf();
                // The edited cell is the one not posted by name; its new value comes as "value" (and is the answer).
                string value = request["value"];
                int changed = DB.ExecuteNonQuery(@"UPDATE tsysAssetRelationTypes SET Name = @name, ReverseName = @reverse, RelationTypeIcon10 = @icon10, RelationTypeIcon16 = @icon16
WHERE RelationTypeID = @id AND Standard = 0",
                    DB.NewDBParameter("@name", request["RelationTypename"] ?? value), DB.NewDBParameter("@reverse", request["RelationTypenameReverse"] ?? value),
                    DB.NewDBParameter("@icon10", request["RelationTypeIcon10"] ?? value), DB.NewDBParameter("@icon16", request["RelationTypeIcon16"] ?? value),
                    DB.NewDBParameter("@id", RowId(request)));
                result = new JsReturnObject { Error = changed <= 0, Emsg = changed <= 0 ? Tr.Do("Standard relation types cannot be changed.") : "" };
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(value) });
            }
            else if (action == "removerelationtype")
            {
                General.ValidateCsrf();
                int id = RowId(request);
                object used = DB.ExecuteScalar("SELECT (SELECT COUNT(1) FROM tblAssetRelations WHERE Type = @id) + (SELECT COUNT(1) FROM tblAssetUserRelations WHERE Type = @id)", DB.NewDBParameter("@id", id));
                if (used != null && Convert.ToInt32(used) > 0)
                {
                    result = new JsReturnObject { Error = true, Emsg = Tr.Do("This relation type is in use and cannot be removed.") };
                }
                else
                {
                    int removed = DB.ExecuteNonQuery("DELETE FROM tsysAssetRelationTypes WHERE RelationTypeID = @id AND Standard = 0", DB.NewDBParameter("@id", id));
                    result = new JsReturnObject { Error = removed <= 0, Emsg = removed <= 0 ? Tr.Do("Standard relation types cannot be removed.") : "" };
                }
            }
            if (result != null)
            {
                page.Response.Clear();
                page.Response.Write(result.GetJson());
                page.Response.End();
            }
        }

        private static int RowId(HttpRequest request)
        {
            int id;
            int.TryParse(request["RelationType"] ?? request["row_id"], out id);
            return id;
        }

        private static string Field(Page page, string id)
        {
            var box = page.FindControl(id) as TextBox;
            return box == null ? page.Request.Form[id] ?? "" : box.Text.Trim();
        }
    }
}
