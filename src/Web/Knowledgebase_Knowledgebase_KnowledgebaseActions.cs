using System;
using System.Web;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.WS.Exclude;

/// <summary>
/// Code-behind of Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx, whose markup writes
/// the knowledge base options' dialogs. Their forms post back here: a category (addkbcategory:
/// title, color) and an article of a category (addkbarticle: title, kbtext, catid). The reply's
/// AddedRows is the row the options page adds to its category or article table.
/// </summary>
public class Knowledgebase_Knowledgebase_KnowledgebaseActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            return;
        }
        if (Request["action"] == "addkbcategory")
        {
            Response.Write(AddCategory().GetJson());
        }
        else if (Request["action"] == "addkbarticle")
        {
            General.ValidateCsrf();
            Response.Write(AddArticle().GetJson());
        }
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
        int id = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO htblknowledgebase (name, message, kbcategoryid, position, createdby, added, alteredby, altered)
            VALUES (@name, @message, @category, (SELECT COALESCE(MAX(position), 0) + 1 FROM htblknowledgebase WHERE kbcategoryid = @category), @userid, GETDATE(), @userid, GETDATE());
            SELECT CAST(SCOPE_IDENTITY() AS int)",
            DB.NewDBParameter("@name", title), DB.NewDBParameter("@message", Request.Form["kbtext"] ?? ""), DB.NewDBParameter("@category", category), DB.NewDBParameter("@userid", user.UserId)));
        CacheController.SetCacheItem(CacheItem.KbArticles, null);
        CacheController.SetCacheItem(CacheItem.KbCategories, null);
        result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(title), id.ToString(), HttpUtility.HtmlEncode(user.Displayname), DateTime.Now.ToString(user.DateTimeFormat), "", "", "", "", "" });
        return result;
    }
}
