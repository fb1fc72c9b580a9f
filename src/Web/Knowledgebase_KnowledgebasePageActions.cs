using System;
using System.Web;
using LS.Controllers.Helpdesk;

/// <summary>
/// Code-behind of Knowledgebase/KnowledgebasePageActions.aspx, whose markup writes the knowledge
/// base dialogs and menu from the categories the user may read (Session["kbcategories"]). The
/// menu's search posts its text here (setkbsearch: search, HTML- and URI-encoded by the script);
/// Knowledgebase/Default.aspx?srch=1 lists the articles it finds.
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
        base.OnLoad(e);
    }
}
