using System;
using System.Web;
using LS;
using LS.Controllers.Helpdesk;
using LS.WS.Exclude;

/// <summary>
/// Code-behind of Knowledgebase/KnowledgebasePageActions.aspx, whose markup writes the knowledge
/// base dialogs and menu from the categories the user may read (Session["kbcategories"]). The
/// menu's search posts its text here (setkbsearch: search, HTML- and URI-encoded by the script);
/// Knowledgebase/Default.aspx?srch=1 lists the articles it finds. The dialogs of a new article
/// (addknowledge) and of an article from ticket "tick"'s notes (addknowledgebytick) post back here.
/// </summary>
public class Knowledgebase_KnowledgebasePageActions : LS.NoViewStatePage
{
    /// <summary>
    /// The markup is compiled with AutoEventWireup="false", so the page loads here.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        Session["kbcategories"] = KBCategoryController.GetUserKbCategories();
        if (Request["action"] == "setkbsearch")
        {
            Session["kbsearch"] = HttpUtility.HtmlDecode(HttpUtility.UrlDecode(Request.Form["search"] ?? ""));
        }
        else if (IsPostBack && (Request["action"] == "addknowledge" || Request["action"] == "addknowledgebytick"))
        {
            General.ValidateCsrf();
            Response.Write(AddArticle().GetJson());
            Response.End();
        }
        base.OnLoad(e);
    }

    /// <summary>
    /// The new article dialogs' post (title, text, category) is stored as
    /// the knowledge base options' addkbarticle stores an article.
    /// </summary>
    private JsReturnObject AddArticle()
    {
        var result = new JsReturnObject();
        string title = (Request.Form["title"] ?? "").Trim();
        int category;
        if (title == "" || !int.TryParse(Request.Form["category"], out category))
        {
            result.Error = true;
            result.Emsg = Tr.Do("Please fill in a title and a category");
            return result;
        }
        int id = Knowledgebase_Knowledgebase_KnowledgebaseActions.InsertArticle(title, Request.Form["text"] ?? "", category);
        result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(title), id.ToString() });
        return result;
    }
}
