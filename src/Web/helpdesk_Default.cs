using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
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
    private const int MinimumColumns = 3;

    protected void Page_Load(object sender, EventArgs e)
    {
        User user = User.Current();
        DataTable setup = Application["hdsetup"] as DataTable;
        kbenabled = setup != null && setup.Rows.Count > 0 && Utils.FixDbNull<bool>(setup.Rows[0]["kbenabled"]);
        Dictionary<int, bool> kbcategories = KBCategoryController.GetUserKbCategories();
        Session["kbcategories"] = kbcategories;
        if (user.IsAgent())
        {
            LoadDashboard(user);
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

    /// <summary>
    /// The agent's helpdesk tab ("tabID", else his first; a new one when he has none) with its
    /// widgets, written as boxes into the page's columns.
    /// </summary>
    private void LoadDashboard(User user)
    {
        var tabs = new WebTabController();
        DataTable userTabs = tabs.GetTabs(user.UserId, true);
        int requested;
        DataRow tab = userTabs.Rows.Cast<DataRow>().FirstOrDefault(r => int.TryParse(Request["tabID"], out requested) && Convert.ToInt32(r["TabID"]) == requested)
                      ?? userTabs.Rows.Cast<DataRow>().FirstOrDefault();
        tabID = tab != null ? Convert.ToInt32(tab["TabID"]) : tabs.AddTab(user.UserId, Tr.Do("Dashboard"), true);
        WebTab current = tabs.GetWebTabByTabId(tabID);
        if (current != null && current.TemplateID > 0)
        {
            TemplateID = current.TemplateID;
        }
        ListItem selected = template.Items.FindByValue(TemplateID.ToString(CultureInfo.InvariantCulture));
        if (selected != null)
        {
            selected.Selected = true;
        }

        DataTable controls = DB.ExecuteDataset("SELECT ControlID, ControlName, Icon FROM tsysWebControls ORDER BY ControlName");
        foreach (DataRow control in controls.Rows)
        {
            control["ControlName"] = Tr.Do(Convert.ToString(control["ControlName"]));
        }
        listDiv.DataSource = controls;
        listDiv.DataBind();

        DataTable widgets = DB.ExecuteDataset(@"SELECT tsysWebTabControls.TabControlID, tsysWebTabControls.ColumnNr, tsysWebTabControls.RowNr, tsysWebControls.ControlName,
            tsysWebControls.Path, tsysWebControls.Icon, tsysWebControls.CanEdit
            FROM tsysWebTabControls INNER JOIN tsysWebControls ON tsysWebControls.ControlID = tsysWebTabControls.ControlID
            WHERE tsysWebTabControls.TabID = @tabId ORDER BY tsysWebTabControls.ColumnNr, tsysWebTabControls.RowNr", DB.NewDBParameter("@tabId", tabID));
        NumberOfWidgets = widgets.Rows.Count;
        int columns = Math.Max(MinimumColumns, widgets.Rows.Cast<DataRow>().Select(w => Convert.ToInt32(w["ColumnNr"])).DefaultIfEmpty(0).Max());
        var html = new StringBuilder();
        var loader = new StringBuilder();
        html.Append("<div class=\"template").Append(TemplateID).Append("\">");
        for (int column = 1; column <= columns; column++)
        {
            html.Append("<div id=\"column").Append(column).Append("\" class=\"column\" xml:lang=\"").Append(column).Append("\">");
            foreach (DataRow widget in widgets.Rows.Cast<DataRow>().Where(w => Convert.ToInt32(w["ColumnNr"]) == column))
            {
                string id = Convert.ToString(widget["TabControlID"], CultureInfo.InvariantCulture);
                string icon = Strings.StripLeftSlash(Convert.ToString(widget["Icon"]));
                html.Append("<div class=\"dragbox drbox\" xml:lang=\"").Append(id).Append("\"><div class=\"box_top\" style=\"padding-left:4px;\"> <div><img id=\"WIcon").Append(id)
                    .Append("\" src=\"").Append(HttpUtility.HtmlAttributeEncode(General.PathPrefix() + icon)).Append("\" style=\"margin-bottom:-4px;\" height=\"16\" width=\"16\"/></div><span id=\"WTitle").Append(id).Append("\"> ")
                    .Append(HttpUtility.HtmlEncode(Tr.Do(Convert.ToString(widget["ControlName"])))).Append(" </span><img class=\"DeleteWidget\" src=\"").Append(General.PathPrefix())
                    .Append("images/close.png\" height=\"16\" width=\"16\" title=\"").Append(Tr.Do("Delete", Tr.TranslationEncoding.Html)).Append("\" onclick=\"DeleteWidget(this)\"/><img class=\"arrow-4\" src=\"")
                    .Append(General.PathPrefix()).Append("images/move.png\" height=\"16\" width=\"16\" title=\"").Append(Tr.Do("Move", Tr.TranslationEncoding.Html)).Append("\"/>");
                if (Utils.FixDbNull<bool>(widget["CanEdit"]))
                {
                    html.Append("<img class=\"editb\" src=\"").Append(General.PathPrefix()).Append("images/edit.png\" title=\"").Append(Tr.Do("Edit", Tr.TranslationEncoding.Html)).Append("\" onclick=\"EditWidget(this)\"/>");
                }
                html.Append("</div><div id=\"drbox").Append(id).Append("\" class=\"box_main\"><div style=\"text-align:center\"><img src=\"").Append(General.PathPrefix())
                    .Append("images/loading.gif\" width=\"32\" height=\"32\"/></div></div></div>");
                string url = General.PathPrefix() + Strings.StripLeftSlash(Convert.ToString(widget["Path"])) + "?tabcontrolid=" + id;
                loader.Append("$('#drbox").Append(id).Append("').load('").Append(HttpUtility.JavaScriptStringEncode(url)).Append("', function () { WidgetLoaded('drbox").Append(id).Append("'); });\r\n");
            }
            html.Append("</div>");
        }
        html.Append("</div>");
        mainWidgets.Controls.Add(new LiteralControl(html.ToString()));
        Loadertext = loader.ToString();
    }
}
