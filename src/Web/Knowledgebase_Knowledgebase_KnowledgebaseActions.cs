using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.WS.Exclude;
using Newtonsoft.Json;

/// <summary>
/// Code-behind of Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx, whose markup writes
/// the knowledge base options' dialogs. Their forms post back here: a category (addkbcategory:
/// title, color), an article of a category (addkbarticle: title, kbtext, catid) and an edited
/// article (editkbarticle&amp;id=: name, kbtext, category). The reply's AddedRows is the row the
/// options page adds to (or changes in) its category or article table. The options page's own
/// posts: a category's colour (changekbcolor&amp;id=: color), the order of the categories and
/// articles (catsort, artsort: ids), the teams that may read and edit a category
/// (kbteampermissions: id, teams as {"teamid": "11"}, read and edit), and its tables' edits
/// (ConfigTable: editcategories and editarticles: value, CHKeditcategories: useraccess, delCat and
/// delkbarticle; the row's categoryid or kbid).
/// </summary>
public class Knowledgebase_Knowledgebase_KnowledgebaseActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.HttpMethod != "POST")
        {
            return;
        }
        switch (Request["action"])
        {
            case "addkbcategory":
                if (IsPostBack)
                {
                    Response.Write(AddCategory().GetJson());
                }
                break;
            case "addkbarticle":
                if (IsPostBack)
                {
                    General.ValidateCsrf();
                    Response.Write(AddArticle().GetJson());
                }
                break;
            case "editkbarticle":
                if (IsPostBack)
                {
                    General.ValidateCsrf();
                    Response.Write(EditArticle().GetJson());
                }
                break;
            case "changekbcolor":
            case "catsort":
            case "artsort":
            case "kbteampermissions":
            case "editcategories":
            case "editarticles":
            case "CHKeditcategories":
            case "delCat":
            case "delkbarticle":
                General.ValidateCsrf();
                Response.Write(Change(Request["action"]).GetJson());
                CacheController.SetCacheItem(CacheItem.KbArticles, null);
                CacheController.SetCacheItem(CacheItem.KbCategories, null);
                break;
        }
    }

    private JsReturnObject Change(string action)
    {
        var result = new JsReturnObject();
        int id = ToInt(Request["id"]);
        int category = ToInt(Request.Form["categoryid"]);
        int article = ToInt(Request.Form["kbid"]);
        string name = (Request.Form["value"] ?? "").Trim();
        switch (action)
        {
            case "changekbcolor":
                DB.ExecuteNonQuery("UPDATE htblkbcategories SET color = @color WHERE kbcategoryid = @id", DB.NewDBParameter("@color", Request.Form["color"] ?? "#000000"), DB.NewDBParameter("@id", id));
                break;
            case "catsort":
            case "artsort":
                string[] ids = (Request.Form["ids"] ?? "").Split(',');
                for (int i = 0; i < ids.Length; i++)
                {
                    DB.ExecuteNonQuery(action == "catsort" ? "UPDATE htblkbcategories SET position = @position WHERE kbcategoryid = @id" : "UPDATE htblknowledgebase SET position = @position WHERE kbid = @id",
                        DB.NewDBParameter("@position", i + 1), DB.NewDBParameter("@id", ToInt(ids[i])));
                }
                break;
            case "kbteampermissions":
                DB.ExecuteNonQuery("DELETE FROM htblkbcategoryteams WHERE kbcategoryid = @id", DB.NewDBParameter("@id", id));
                foreach (KeyValuePair<string, string> team in JsonConvert.DeserializeObject<Dictionary<string, string>>(Request.Form["teams"] ?? "{}") ?? new Dictionary<string, string>())
                {
                    if (team.Value.StartsWith("1", StringComparison.Ordinal))
                    {
                        DB.ExecuteNonQuery("INSERT INTO htblkbcategoryteams (kbcategoryid, teamid, editaccess) VALUES (@id, @team, @edit)",
                            DB.NewDBParameter("@id", id), DB.NewDBParameter("@team", ToInt(team.Key)), DB.NewDBParameter("@edit", team.Value == "11"));
                    }
                }
                break;
            case "editcategories":
            case "editarticles":
                if (name == "")
                {
                    result.Error = true;
                    result.Emsg = Tr.Do("Please fill in a title");
                    return result;
                }
                if (action == "editcategories")
                {
                    DB.ExecuteNonQuery("UPDATE htblkbcategories SET name = @name WHERE kbcategoryid = @id", DB.NewDBParameter("@name", name), DB.NewDBParameter("@id", category));
                }
                else
                {
                    DB.ExecuteNonQuery("UPDATE htblknowledgebase SET name = @name, alteredby = @userid, altered = GETDATE() WHERE kbid = @id",
                        DB.NewDBParameter("@name", name), DB.NewDBParameter("@userid", LS.User.Current().UserId), DB.NewDBParameter("@id", article));
                }
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(name) });
                break;
            case "CHKeditcategories":
                DB.ExecuteNonQuery("UPDATE htblkbcategories SET useraccess = @access WHERE kbcategoryid = @id", DB.NewDBParameter("@access", Request.Form["useraccess"] == "1"), DB.NewDBParameter("@id", category));
                break;
            case "delCat":
                DB.ExecuteNonQuery(@"DELETE FROM htblknowledgebaseLang WHERE kbid IN (SELECT kbid FROM htblknowledgebase WHERE kbcategoryid = @id);
                    DELETE FROM htblknowledgebaseattachments WHERE kbid IN (SELECT kbid FROM htblknowledgebase WHERE kbcategoryid = @id);
                    DELETE FROM htblknowledgebase WHERE kbcategoryid = @id; DELETE FROM htblkbcategoryteams WHERE kbcategoryid = @id; DELETE FROM htblkbcategories WHERE kbcategoryid = @id",
                    DB.NewDBParameter("@id", category));
                break;
            case "delkbarticle":
                DB.ExecuteNonQuery("DELETE FROM htblknowledgebaseLang WHERE kbid = @id; DELETE FROM htblknowledgebaseattachments WHERE kbid = @id; DELETE FROM htblknowledgebase WHERE kbid = @id",
                    DB.NewDBParameter("@id", article));
                break;
        }
        return result;
    }

    private static int ToInt(string value)
    {
        int number;
        return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : 0;
    }

    private JsReturnObject AddCategory()
    {
        var result = new JsReturnObject();
        string title = (Request.Form["title"] ?? "").Trim();
        string color = Request.Form["color"] ?? "#000000";
        if (title == "")
        {
            result.Error = true;
            result.Emsg = Tr.Do("Please fill in a title");
            return result;
        }
        int id = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO htblkbcategories (name, color, useraccess, position)
            VALUES (@name, @color, 0, (SELECT COALESCE(MAX(position), 0) + 1 FROM htblkbcategories)); SELECT CAST(SCOPE_IDENTITY() AS int)",
            DB.NewDBParameter("@name", title), DB.NewDBParameter("@color", color)));
        CacheController.SetCacheItem(CacheItem.KbCategories, null);
        string encodedColor = HttpUtility.HtmlEncode(color);
        result.AddedRows.Add(new[]
        {
            HttpUtility.HtmlEncode(title), id.ToString(),
            "<input style=\"width: 20px; background-color: " + encodedColor + "; color: " + encodedColor + ";\" type=\"text\" data-id=\"" + id + "\" class=\"kbcolor\"/>",
            "<input type=\"checkbox\" title=\"useraccess\" name=\"useraccess\"/>", "",
            "<a href=\"#\" class=\"alteritemlanguages\" data-type=\"kbcategory\" data-id=\"" + id + "\"><img alt=\"lang\" src=\"" + General.PathPrefix() + "images/translate.png\" width=\"16\" height=\"16\"/></a>"
        });
        return result;
    }

    private JsReturnObject AddArticle()
    {
        var result = new JsReturnObject();
        string title = (Request.Form["title"] ?? "").Trim();
        int category;
        if (title == "" || !int.TryParse(Request.Form["catid"], out category))
        {
            result.Error = true;
            result.Emsg = Tr.Do("Please fill in a title");
            return result;
        }
        User user = LS.User.Current();
        int id = InsertArticle(title, Request.Form["kbtext"] ?? "", category);
        result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(title), id.ToString(), HttpUtility.HtmlEncode(user.Displayname), DateTime.Now.ToString(user.DateTimeFormat), "", "", "", "", "" });
        return result;
    }

    /// <summary>
    /// Adds an article by the current user at the end of its category; its id.
    /// </summary>
    public static int InsertArticle(string title, string message, int category)
    {
        int id = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO htblknowledgebase (name, message, kbcategoryid, position, createdby, added, alteredby, altered)
            VALUES (@name, @message, @category, (SELECT COALESCE(MAX(position), 0) + 1 FROM htblknowledgebase WHERE kbcategoryid = @category), @userid, GETDATE(), @userid, GETDATE());
            SELECT CAST(SCOPE_IDENTITY() AS int)",
            DB.NewDBParameter("@name", title), DB.NewDBParameter("@message", message), DB.NewDBParameter("@category", category), DB.NewDBParameter("@userid", LS.User.Current().UserId)));
        CacheController.SetCacheItem(CacheItem.KbArticles, null);
        CacheController.SetCacheItem(CacheItem.KbCategories, null);
        return id;
    }

    /// <summary>
    /// Saves the edit dialog of article "id": its title, text (the default language's) and
    /// category. The row: title, id, who changed it last and when.
    /// </summary>
    private JsReturnObject EditArticle()
    {
        var result = new JsReturnObject();
        string title = (Request.Form["name"] ?? "").Trim();
        int id = ToInt(Request["id"]);
        int category;
        if (title == "" || !int.TryParse(Request.Form["category"], out category))
        {
            result.Error = true;
            result.Emsg = Tr.Do("Please fill in a title");
            return result;
        }
        User user = LS.User.Current();
        DB.ExecuteNonQuery("UPDATE htblknowledgebase SET name = @name, message = @message, kbcategoryid = @category, alteredby = @userid, altered = GETDATE() WHERE kbid = @id",
            DB.NewDBParameter("@name", title), DB.NewDBParameter("@message", Request.Form["kbtext"] ?? ""), DB.NewDBParameter("@category", category),
            DB.NewDBParameter("@userid", user.UserId), DB.NewDBParameter("@id", id));
        CacheController.SetCacheItem(CacheItem.KbArticles, null);
        CacheController.SetCacheItem(CacheItem.KbCategories, null);
        result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(title), id.ToString(), HttpUtility.HtmlEncode(user.Displayname), DateTime.Now.ToString(user.DateTimeFormat) });
        return result;
    }
}
