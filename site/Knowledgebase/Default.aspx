<%@ Page Language="C#" MasterPageFile="~/helpdesk/helpdesk.master" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Controllers.Helpdesk" %>
<%@ Import Namespace="LS.Models.Helpdesk" %>
<script runat="server">
    // The knowledge base as the console's menus and pages link it: the categories the user may read (Session["kbcategories"],
    // every category for knowledge base administrators) with their articles; kbid: an article, in the user's language;
    // srch=1: the articles whose title or text holds the search the menu stored (KnowledgebasePageActions.aspx
    // ?action=setkbsearch); new=1 and tickart (a ticket's id): the new article dialogs of KnowledgebasePageActions.aspx.
    protected List<KBCategory> Categories;
    protected List<KBArticle> Articles;
    protected KBArticle Article;
    protected string Search;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User user = LS.User.Current();
        if (!RalvorixKData.Knowledgebase.IsKBEnabled() || !RalvorixKData.Knowledgebase.UserHasAccessToKb(user))
        {
            Response.Redirect(General.PathPrefix());
        }
        Dictionary<int, bool> readable = KBCategoryController.GetUserKbCategories();
        Session["kbcategories"] = readable;
        bool admin = user.IsInRole(LS.Enums.Permission.AllowAccessKnowledgebaseAdmin);
        Categories = KBCategoryController.GetClonedCachedKbCategories().Values.Where(c => admin || readable.ContainsKey(c.KBCatergoryID)).ToList();
        Articles = KBArticleController.GetClonedCachedArticles().Values.Where(a => Categories.Any(c => c.KBCatergoryID == a.Category.KBCatergoryID)).ToList();
        int kbid;
        if (int.TryParse(Request["kbid"], out kbid))
        {
            Article = Articles.FirstOrDefault(a => a.KBArticleID == kbid);
        }
        if (Request["srch"] == "1")
        {
            Search = Session["kbsearch"] as string ?? "";
            Articles = Articles.Where(a => a.GetNameTranslation().IndexOf(Search, StringComparison.OrdinalIgnoreCase) >= 0
                || (a.GetMessageTranslation() ?? "").IndexOf(Search, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }
    }
</script>
<asp:Content ID="HeadBlock" ContentPlaceHolderID="helpdeskhead" runat="server">
    <title>Knowledgebase | Helpdesk</title>
    <link rel="stylesheet" type="text/css" href="<%= General.PathPrefix() %>css/Knowledgebase.css.aspx?<%: General.GetWebversion(false) %>" />
    <script type="text/javascript">
        $(document).ready(function () {
            <% if (Request["new"] == "1") { %>
            StandardDialog('<%= General.PathPrefix() %>Knowledgebase/KnowledgebasePageActions.aspx?action=addknowledge', '<%= Tr.Do("New Article", LS.Tr.TranslationEncoding.Javascript) %>', function () { window.location = '<%= General.PathPrefix() %>Knowledgebase/Default.aspx'; });
            <% } else if (!string.IsNullOrEmpty(Request["tickart"])) { %>
            StandardDialog('<%= General.PathPrefix() %>Knowledgebase/KnowledgebasePageActions.aspx?action=addknowledgebytick&tick=<%= HttpUtility.UrlEncode(Request["tickart"]) %>', '<%= Tr.Do("New Article", LS.Tr.TranslationEncoding.Javascript) %>', function () { window.location = '<%= General.PathPrefix() %>Knowledgebase/Default.aspx'; });
            <% } %>
        });
    </script>
</asp:Content>
<asp:Content ID="ContentBlock" ContentPlaceHolderID="helpdeskcontent" runat="server">
<div id="kbcontainer">
    <div id="kbheader"><%= Tr.Do("Knowledgebase") %><% if (Search != null) { %>: <%= Tr.Do("Search") %> &quot;<%: Search %>&quot;<% } %></div>
    <% if (Article != null) { %>
    <div id="kbtitle"><a href="<%= General.PathPrefix() %>Knowledgebase/Default.aspx?kbid=<%= Article.KBArticleID %>"><%: Article.GetNameTranslation() %></a></div>
    <div class="kbPostB" id="kbarticle">
        <p><%: Article.Category.GetNameTranslation() %> - <%: Article.Altered.ToString(LS.User.Current().DateTimeFormat) %></p>
        <div><%= Article.GetMessageTranslation() %></div>
    </div>
    <% } else if (Search != null) { %>
    <div id="kbsearchresults">
        <% foreach (KBArticle found in Articles) { %>
        <div class="kbPost"><a class="kblink" href="<%= General.PathPrefix() %>Knowledgebase/Default.aspx?kbid=<%= found.KBArticleID %>"><%: found.GetNameTranslation() %></a></div>
        <% } %>
        <% if (Articles.Count == 0) { %><p><%= Tr.Do("No articles found") %></p><% } %>
    </div>
    <% } else { %>
    <div id="kbCategoriesWrapper">
        <div id="kbCategories">
        <% foreach (KBCategory category in Categories) { %>
            <div class="kbCategoriesItem" data-id="<%= category.KBCatergoryID %>">
                <div class="kbCategoriesTitle" style="background-color: <%: category.Color %>;"><a class="catlink" href="#"><span><%: category.GetNameTranslation() %></span> <span>(<%= Articles.Count(a => a.Category.KBCatergoryID == category.KBCatergoryID) %>)</span></a></div>
                <table>
                <% foreach (KBArticle item in Articles.Where(a => a.Category.KBCatergoryID == category.KBCatergoryID)) { %>
                    <tr><td class="kbPost"><a class="kblink" href="<%= General.PathPrefix() %>Knowledgebase/Default.aspx?kbid=<%= item.KBArticleID %>"><%: item.GetNameTranslation() %></a></td></tr>
                <% } %>
                </table>
            </div>
        <% } %>
        </div>
    </div>
    <% } %>
</div>
</asp:Content>
