using System;
using LS.Controllers.Helpdesk;

/// <summary>
/// Code-behind of Knowledgebase/KnowledgebasePageActions.aspx, whose markup writes the knowledge
/// base dialogs and menu from the categories the user may read (Session["kbcategories"]).
/// </summary>
public class Knowledgebase_KnowledgebasePageActions : LS.NoViewStatePage
{
    /// <summary>
    /// The markup is compiled with AutoEventWireup="false", so the page loads here.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        Session["kbcategories"] = KBCategoryController.GetUserKbCategories();
        base.OnLoad(e);
    }
}
