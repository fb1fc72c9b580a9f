using System;
using System.Globalization;
using System.Web;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.WS.Exclude;

/// <summary>
/// Code-behind of ~/configuration/MainPage/NewsActions.aspx, the News Page's actions on htblnews: the add dialog
/// (addnews) and its post, the table's edits (tblnews: the text; SELECTtblnews: the type; CHKtblnews: enabled) and
/// deletes (deltblnews), answered as the config tables' script reads them. Each change empties the console's cache of
/// the news, which the helpdesk start page reads.
/// </summary>
public class configuration_MainPage_NewsActions : NoViewStatePage
{
    public string Action;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        Action = Request["action"] ?? "";
        if (Request.HttpMethod != "POST")
        {
            return;
        }
        var result = new JsReturnObject();
        string id = HttpUtility.HtmlDecode(Request.Form["newsid"] ?? "").Trim();
        int type;
        switch (Action)
        {
            case "addnews":
                string text = (Request.Form["text"] ?? "").Trim();
                int.TryParse(Request.Form["type"], out type);
                bool enabled = Request.Form["enabled"] != null;
                object newsId = DB.ExecuteScalar("INSERT INTO htblnews (type, enabled, text) VALUES (@type, @enabled, @text); SELECT CAST(SCOPE_IDENTITY() AS int)",
                    DB.NewDBParameter("@type", type), DB.NewDBParameter("@enabled", enabled), DB.NewDBParameter("@text", text));
                result.AddedRows.Add(new[] { configuration_MainPage_Default.TypeIcon(type), Convert.ToString(newsId, CultureInfo.InvariantCulture),
                    configuration_MainPage_Default.TypeSelect(type), "<input title=\"enabled\" type=\"checkbox\"" + (enabled ? " checked=\"checked\"" : "") + " />", HttpUtility.HtmlEncode(text) });
                break;
            case "tblnews":
                string value = (Request.Form["value"] ?? "").Trim();
                DB.ExecuteNonQuery("UPDATE htblnews SET text = @text WHERE newsid = @id", DB.NewDBParameter("@text", value), DB.NewDBParameter("@id", id));
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(value) });
                break;
            case "SELECTtblnews":
                int.TryParse(Request.Form["type"], out type);
                DB.ExecuteNonQuery("UPDATE htblnews SET type = @type WHERE newsid = @id", DB.NewDBParameter("@type", type), DB.NewDBParameter("@id", id));
                break;
            case "CHKtblnews":
                DB.ExecuteNonQuery("UPDATE htblnews SET enabled = @enabled WHERE newsid = @id", DB.NewDBParameter("@enabled", Request.Form["enabled"] == "1"), DB.NewDBParameter("@id", id));
                break;
            case "deltblnews":
                DB.ExecuteNonQuery("DELETE FROM htblnews WHERE newsid = @id", DB.NewDBParameter("@id", id));
                break;
        }
        CacheController.SetCacheItem(CacheItem.HelpdeskNews, null);
        Response.Clear();
        Response.Write(result.GetJson());
        Response.End();
    }
}
