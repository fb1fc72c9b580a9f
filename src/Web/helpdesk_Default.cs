using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers;
using LS.Controllers.Helpdesk;
using LS.Models;
using LS.Models.Helpdesk;
using LS.WS.Exclude;

/// <summary>
/// Base of the compiled helpdesk start page (~/helpdesk/Default.aspx). Agents get their
/// helpdesk dashboard tab: the widgets on it (tsysWebTabControls) in their columns, the widgets
/// to add (tsysWebControls) and the tab's layout template. Other users get the client start
/// page: their ticket counts, their tickets by type and the newest knowledge base articles.
/// </summary>
public class helpdesk_Default : LS.NoViewStatePage
{
    protected HtmlGenericControl body;
    protected DataList listDiv;
    protected HtmlGenericControl mainWidgets;
    protected HtmlGenericControl pageHeader;
    protected RadioButtonList template;

    public int tabID;
    public int TemplateID = 1;
    public int NumberOfWidgets;
    /// <summary>
    /// Script run when the page is ready: loads each widget's content into its box.
    /// </summary>
    public string Loadertext = "";
    public bool kbenabled;
    /// <summary>
    /// The user's tickets: AddedRows[0] is { closed, open }.
    /// </summary>
    public JsReturnObject mytickets = new JsReturnObject();
    /// <summary>
    /// The user's number of tickets (total) for each ticket type (tid), most first.
    /// </summary>
    public DataTable clienttickettypes = new DataTable();
    /// <summary>
    /// The newest articles of the categories the user may read.
    /// </summary>
    public Dictionary<int, KBArticle> lastkb = new Dictionary<int, KBArticle>();

    private const int LastArticles = 10;

    protected void Page_Load(object sender, EventArgs e)
    {
        User user = User.Current();
        DataTable setup = Application["hdsetup"] as DataTable;
        kbenabled = setup != null && setup.Rows.Count > 0 && Utils.FixDbNull<bool>(setup.Rows[0]["kbenabled"]);
        Dictionary<int, bool> kbcategories = KBCategoryController.GetUserKbCategories();
        Session["kbcategories"] = kbcategories;
        if (user.IsAgent())
        {
            bool isGlobal = false;
            LS.WS.Dashboard.Init(true, ref tabID, ref TemplateID, ref isGlobal, ref NumberOfWidgets, ref Loadertext, template, listDiv, mainWidgets);
            return;
        }
        DataTable counts = DB.ExecuteDataset(@"SELECT SUM(CASE WHEN ticketstateid = 1 THEN 1 ELSE 0 END) AS closed, SUM(CASE WHEN ticketstateid <> 1 THEN 1 ELSE 0 END) AS opened
            FROM htblticket WHERE fromuserid = @userid", DB.NewDBParameter("@userid", user.UserId));
        if (counts.Rows.Count > 0)
        {
            mytickets.AddedRows.Add(new[] { Utils.FixDbNull<int>(counts.Rows[0]["closed"]).ToString(CultureInfo.InvariantCulture), Utils.FixDbNull<int>(counts.Rows[0]["opened"]).ToString(CultureInfo.InvariantCulture) });
        }
        clienttickettypes = DB.ExecuteDataset(@"SELECT CAST(htbltickettypes.tickettypeid AS int) AS tid, CAST(COUNT(htblticket.ticketid) AS int) AS total
            FROM htbltickettypes LEFT OUTER JOIN htblticket ON htblticket.tickettypeid = htbltickettypes.tickettypeid AND htblticket.fromuserid = @userid
            GROUP BY htbltickettypes.tickettypeid ORDER BY total DESC", DB.NewDBParameter("@userid", user.UserId));
        lastkb = KBArticleController.GetClonedCachedArticles().Values
            .Where(a => a.Category != null && kbcategories.ContainsKey(a.Category.KBCatergoryID))
            .OrderByDescending(a => a.Added).Take(LastArticles).ToDictionary(a => a.KBArticleID);
    }
}
