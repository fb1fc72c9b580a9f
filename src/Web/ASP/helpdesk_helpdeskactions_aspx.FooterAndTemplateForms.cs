namespace ASP {
    using System.Collections.Generic;
    using System.Linq;
    
    
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Creates the footer editing form and assigns it to changefooterfrm so other page code can
        /// reach it. Its body comes only from __Renderchangefooterfrm through the render delegate
        /// set below. The multipart/form-data enctype lets the post carry file parts as well as
        /// ordinary fields.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlchangefooterfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            #line 321 "HelpdeskActions.aspx"


    changefooterfrm = @__ctrl;
    @__ctrl.ID = "changefooterfrm";
    @__ctrl.Method = "post";
    ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
    @__ctrl.Enctype = "multipart/form-data";
    @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderchangefooterfrm));

            return @__ctrl;
        }
        
        /// <summary>
        /// Writes one textarea whose content is the current agent's footer, with every src="cid:ID"
        /// reference replaced by a URL to the footer attachment action. parameterContainer is not
        /// read.
        /// </summary>
        private void __Renderchangefooterfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            #line 321 "HelpdeskActions.aspx"
__w.Write("\r\n");
            
            #line default
            #line hidden
            
            #line 322 "HelpdeskActions.aspx"

    // Reads the footer column of the htblagents row whose agentid is the current user's AgentId
    // and turns the scalar into a string. All rewriting below works on this string.
    string text = LS.DB.ExecuteScalar("SELECT footer FROM htblagents WHERE agentid = @agentId", LS.DB.NewDBParameter("@agentId", LS.User.Current().AgentId)).ToString();
    // result collects the rewritten footer piece by piece. position is the index in text just
    // after the last reference handled, and uid holds the file uid found for the current
    // reference.
    string result = "";
    string uid = "";
    int position = 0;
    int ix;
    // Searches only the part of text from position onward for the 9-character marker src="cid:.
    // IndexOf therefore returns an offset relative to position, and the loop stops once no marker
    // remains. Example: for text <img src="cid:abc"> and position 0, the marker is found at offset
    // 5.
    while ((ix = text.Substring(position, text.Length - position).IndexOf(@"src=""cid:")) > -1)
    {
        // Converts the offset back to an absolute index in text. Without this, a second reference
        // found after position 18 would be treated as if it sat near the start of the string.
        ix = ix + position;
        // ind is the absolute index of the quote that closes the content id, searched from just
        // past the marker (ix + 9). In the example, ix is 5, the text from index 14 is abc">, its
        // quote is at offset 3, so ind is 17 and the content id is Substring(14, 17 - 5 - 9) =
        // "abc".
        int ind = text.Substring(ix + 9).IndexOf('"') + ix + 9;

        // Resets uid on each pass so a failed lookup below yields an empty fileuid instead of
        // reusing the previous reference's uid.
        uid = "";
        try
        {
            // Looks up the uid of the file linked in htblfooterattachements to this content id and
            // to the current user's UserId; note this uses UserId, while the footer itself was
            // read by AgentId. When no row matches, Rows[0] throws and the empty catch leaves uid
            // as "", so the URL is still written with an empty fileuid.
            uid = LS.DB.ExecuteDataset("select uid from htblfiles inner join htblfooterattachements on htblfooterattachements.fileid = htblfiles.fileid where htblfooterattachements.contentid = @contentId AND htblfooterattachements.userid = @userId", LS.DB.NewDBParameter("@contentId", text.Substring(ix + 9, ind - ix - 9)), LS.DB.NewDBParameter("@userId", LS.User.Current().UserId)).Rows[0][0].ToString();
        }
        catch { }

        // Copies text from position up to and including src=" (ix + 5 keeps the five characters
        // src=") and then appends the action URL, the uid and a closing quote. In the example this
        // copies <img src=" (length 10) followed by the prefixed URL ending in fileuid=uid".
        result += text.Substring(position, ix + 5 - position) +
            LS.General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid=" + uid + @"""";

        // Skips past the original closing quote, which was replaced by the quote appended above.
        // In the example position becomes 18, so only > is left for the tail.
        position = ind + 1;
    }
    // Appends everything after the last reference. When the footer has no cid: references, the
    // loop never runs and result equals text.
    result += text.Substring(position, text.Length - position);

            
            #line default
            #line hidden
            // The textarea is named footertext, so the possibly edited footer is posted back under
            // that field name.
            __w.Write("\r\n<textarea id=\"footertext\" name=\"footertext\" cols=\"110\" rows=\"10\">");
            
            #line 355 "HelpdeskActions.aspx"
// HtmlEncode turns the footer's markup into escaped text. The browser then shows it as the
// textarea's content, and a </textarea> inside the footer cannot end the element early.
__w.Write(System.Web.HttpUtility.HtmlEncode(result));
            
            #line default
            #line hidden
            __w.Write("</textarea>\r\n");
        }
        
        /// <summary>
        /// Creates the subscription form and assigns it to frmAddSubscription. Unlike the footer
        /// form, it leaves Method and Enctype at their HtmlForm defaults and only sets the ID,
        /// class and render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmAddSubscription() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            #line 359 "HelpdeskActions.aspx"


    frmAddSubscription = @__ctrl;
    @__ctrl.ID = "frmAddSubscription";
    ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
    @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmAddSubscription));

            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the agent picker. It shows a team tab and a team list only when the team query
        /// returns fewer rows than the full query, and it always writes the full list, hidden when
        /// the tabs are shown. A hidden agentid input follows the lists.
        /// </summary>
        private void __RenderfrmAddSubscription(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            #line 359 "HelpdeskActions.aspx"
__w.Write("\r\n");
            
            #line default
            #line hidden
            
            #line 360 "HelpdeskActions.aspx"

    // Selects active agents whose user id is above 0, with display name, image, username and
    // domain, ordered by display name. Only when Request["action"] is "addsubscription", two extra
    // clauses drop the agent assigned to the htblticket row with ticketid Request["id"] and any
    // agent already in htblticketsubscribers for it. @p1 is passed in both cases even when no
    // clause uses it.
    System.Data.DataTable dtAll = LS.DB.ExecuteDataset("SELECT * FROM (SELECT DISTINCT htblagents.agentid, htblusers.name AS dname, htblusers.img, htblusers.username, htblusers.userdomain" +
                                               @" FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid
                                               WHERE htblusers.userid > 0 AND htblagents.active = 1 " + (Request["action"] == "addsubscription" ? "AND htblagents.agentid NOT IN (SELECT agentid FROM htblticket WHERE ticketid = @p1 AND agentid IS NOT NULL) " +
                                               "AND htblagents.agentid NOT IN (SELECT agentid FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid IS NOT NULL) " : "") +
                                               @"GROUP BY htblagents.agentid, htblusers.name, htblusers.username, htblusers.userdomain, htblusers.img) as results ORDER BY results.dname", LS.DB.NewDBParameter("@p1", Request["id"]));

    // Uses the same query with an extra join to htblagentteam, limited to agents in any team the
    // current agent belongs to, so it can never return an agent the full query leaves out. The
    // addsubscription exclusions and the ordering match the full query.
    System.Data.DataTable dtTeam = LS.DB.ExecuteDataset("SELECT * FROM (SELECT DISTINCT htblagents.agentid, htblusers.name AS dname, htblusers.img, htblusers.username, htblusers.userdomain" +
                                                   @" FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid INNER JOIN htblagentteam ON htblagents.agentid = htblagentteam.agentid
                                                WHERE htblusers.userid > 0 AND htblagents.active = 1 AND htblagentteam.teamid IN (SELECT teamid FROM htblagentteam WHERE agentid = @agentid)" + (Request["action"] == "addsubscription" ? "AND htblagents.agentid NOT IN (SELECT agentid FROM htblticket WHERE ticketid = @p1 AND agentid IS NOT NULL) " +
                                                "AND htblagents.agentid NOT IN (SELECT agentid FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid IS NOT NULL) " : "") +
                                               @"GROUP BY htblagents.agentid, htblusers.name, htblusers.username, htblusers.userdomain, htblusers.img) as results ORDER BY results.dname", LS.DB.NewDBParameter("@p1", Request["id"]), LS.DB.NewDBParameter("@agentid", LS.User.Current().AgentId));

    // Dictionary of agents keyed by integer agent id. An agent missing from it is drawn without a
    // status dot.
    var cachedAgents = LS.Controllers.Helpdesk.AgentController.GetClonedCachedAgents();
    // Sessions stored in application state under "runningSessions", keyed by string. An agent
    // counts as online when any of these sessions has a matching AgentId.
    Dictionary<string, LS.Models.WebUser> currentWebUsers = (Dictionary<string, LS.Models.WebUser>)Application["runningSessions"];

    // The team row count is never above the full count, since the team query only adds a filter.
    // Example: 3 team agents and 10 agents in total means tabs plus a team list, with the full
    // list hidden; 10 and 10 means no tabs, and only the full list is shown and visible.
    if (dtTeam.Rows.Count < dtAll.Rows.Count)
    {
        
            
            #line default
            #line hidden
            // Tab bar with two tabs, teamagents starting with class selectedtab and allagents with
            // unselectedtab. The image files and border colours differ to match each starting
            // state.
            __w.Write("\r\n    <div style=\"margin-bottom: 4px;margin-top: 4px;border-bottom: 1px solid #C9C9C9;" +
                    "\">\r\n        <div style=\"display: inline-block; vertical-align: bottom;\" id=\"teamagents\"" +
                    " class=\"selectedtab\">\r\n            <div style=\"float: left; margin-left: 4px;\">\r\n      " +
                    "          <img src=\"");
            
            #line 385 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\"\r\n         " +
                    "           width=\"3\"></div>\r\n            <div style=\"float: left; height: 18px; back" +
                    "ground-image: url(");
            
            #line 387 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tabbackw.png);");
__w.Write("                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;\">\r\n                <a href=\"#\"><img src=\"");
            
            #line 388 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/group.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            
            #line 388 "HelpdeskActions.aspx"
// The tab label is passed through LS.Tr.Do in Html mode rather than written as a literal.
__w.Write(LS.Tr.Do("My teams", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write("</a>\r\n            </div>\r\n            <div style=\"float: left;\">\r\n                <" +
                    "img src=\"");
            
            #line 390 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\"></div>\r\n        </div>\r\n " +
                    "       <div style=\"display: inline-block; vertical-align: bottom;\" id=\"allagents\" cla" +
                    "ss=\"unselectedtab\">\r\n            <div style=\"float: left; margin-left: 4px;\">\r\n   " +
                    "             <img src=\"");
            
            #line 394 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\"\r\n              " +
                    "      width=\"3\"></div>\r\n            <div style=\"float: left; height: 18px; background" +
                    "-image: url(");
            
            #line 396 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tabback.png);");
__w.Write("\r\n                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;\">\r\n                <a href=\"#\"><img src=\"");
            
            #line 397 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/agent.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            
            #line 397 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("All agents", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write("</a>\r\n            </div>\r\n            <div style=\"float: left;\">\r\n                <" +
                    "img src=\"");
            
            #line 399 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Closes the tab bar and opens agentslist1 with its own search box usertxt2 and list
            // selectagent2. Their ids differ from the full list's usertxt and selectagent, so both
            // sets can exist on the page together.
            __w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"></div>\r\n        </div>\r\n " +
                    "   </div>\r\n    <div id=\"agentslist1\">\r\n        <div id=\"usersearch2\">\r\n            " +
                    "<input id=\"usertxt2\" type=\"text\" style=\"margin-left: 3px;\" />\r\n        </div>\r\n   " +
                    "     <br/>\r\n        <dl id=\"selectagent2\">\r\n            ");
            
            #line 407 "HelpdeskActions.aspx"
 
            // One dd per team agent. The agentid column is parsed to int for both the cache check
            // and the lookup; curagent is null when the agent is not cached. isOnline is true only
            // for a cached agent that has a running session.
            foreach (System.Data.DataRow dr in dtTeam.Rows)
            {
                var curagent = cachedAgents.ContainsKey(int.Parse(dr["agentid"].ToString())) ? cachedAgents[int.Parse(dr["agentid"].ToString())] : null;
                bool isOnline = curagent != null && currentWebUsers.Values.Any(z => z.AgentId == curagent.AgentID);
                
            
            #line default
            #line hidden
            __w.Write("\r\n                <dd data-aid=\"");
            
            #line 410 "HelpdeskActions.aspx"
// data-aid carries the agent id, HTML-encoded, on each list entry.
__w.Write(System.Web.HttpUtility.HtmlEncode(dr["agentid"]));
            
            #line default
            #line hidden
            __w.Write("\" style=\"position: relative;\">\r\n                    <span>\r\n                        " +
                    "");
            
            #line 412 "HelpdeskActions.aspx"
  // An empty img column selects a thumbnail URL built from the URL-encoded username and domain, a
  // size of 25 and the value from GetUserImageVersion. Any other value selects a thumbnail URL
  // built from the URL-encoded display name alone.
  if (dr["img"].ToString() == "")
                        { 
            
            #line default
            #line hidden
            __w.Write("\r\n                            <img id=\"userPicture\" class=\"avatar\" src=\"");
            
            #line 413 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("Thumbnail.aspx?user=");
            
            #line 413 "HelpdeskActions.aspx"
__w.Write(System.Web.HttpUtility.UrlEncode(dr["username"].ToString()));
            
            #line default
            #line hidden
            __w.Write("&domain=");
            
            #line 413 "HelpdeskActions.aspx"
__w.Write(System.Web.HttpUtility.UrlEncode(dr["userdomain"].ToString()));
            
            #line default
            #line hidden
            __w.Write("&amp;size=25");
            
            #line 413 "HelpdeskActions.aspx"
__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", dr["userdomain"].ToString(), dr["username"].ToString()));
            
            #line default
            #line hidden
            __w.Write("\" alt=\"\" width=\"25\" height=\"25\" hspace=\"6\" />\r\n                        ");
            
            #line 414 "HelpdeskActions.aspx"
 } 
                        else
                        { 
            
            #line default
            #line hidden
            __w.Write("\r\n                            <img id=\"userPicture\" src=\"");
            
            #line 416 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("Thumbnail.aspx?user=");
            
            #line 416 "HelpdeskActions.aspx"
__w.Write(System.Web.HttpUtility.UrlEncode(dr["dname"].ToString()));
            
            #line default
            #line hidden
            __w.Write("&amp;size=25\" alt=\"\" hspace=\"6\" class=\"avatar\" width=\"25\" height=\"25\" />\r\n           " +
                    "             ");
            
            #line 417 "HelpdeskActions.aspx"
 } 
                        // The status dot is written only for cached agents. It uses dot_green or
                        // dot_grey and an Online or Offline title depending on isOnline.
                        if (curagent != null)
                        {
            
            #line default
            #line hidden
            __w.Write("\r\n                            <img alt=\"\" src=\"");
            
            #line 419 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/dot_");
            
            #line 419 "HelpdeskActions.aspx"
__w.Write(isOnline ? "green" : "grey");
            
            #line default
            #line hidden
            __w.Write(".png\" class=\"agentstatusicon\" style=\"left: 24px; top: 18px;\" title=\"");
            
            #line 419 "HelpdeskActions.aspx"
__w.Write(isOnline ? LS.Tr.Do("Online", LS.Tr.TranslationEncoding.Html) : LS.Tr.Do("Offline", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write("\" width=\"9\" height=\"9\"/>\r\n                        ");
            
            #line 420 "HelpdeskActions.aspx"
 } 
            
            #line default
            #line hidden
            __w.Write("\r\n                    </span>\r\n                    <span style=\"position: absolute" +
                    "; top: 8px; left: 55px; width: 190px;\">\r\n                        ");
            
            #line 423 "HelpdeskActions.aspx"
// The display name is HTML-encoded, so names holding markup characters appear as text.
__w.Write(System.Web.HttpUtility.HtmlEncode(dr["dname"]));
            
            #line default
            #line hidden
            __w.Write("</span><span class=\"agentassignedcount\"><b>\r\n                                ");
            
            #line 424 "HelpdeskActions.aspx"
// Counts the htblticket rows assigned to this agent whose ticketstateid is not 1. This is one
// query per row, so an agent who appears in both lists is counted once for each list.
__w.Write(LS.DB.ExecuteScalar("SELECT COUNT(ticketid) FROM htblticket WHERE ticketstateid <> 1 AND agentid = @p1", LS.DB.NewDBParameter("@p1", dr["agentid"])));
            
            #line default
            #line hidden
            __w.Write("</b>\r\n                    </span>\r\n                </dd>\r\n            ");
            
            #line 427 "HelpdeskActions.aspx"
} 
            
            #line default
            #line hidden
            __w.Write("\r\n        </dl>\r\n    </div>\r\n");
            
            #line 429 "HelpdeskActions.aspx"
}
            
            #line default
            #line hidden
            // agentslist2 is the full agent list. It gets display: none under the same row-count
            // test as the tabs, so when tabs are shown only the team list is visible at first.
            __w.Write("\r\n<div id=\"agentslist2\" ");
            
            #line 430 "HelpdeskActions.aspx"
if (dtTeam.Rows.Count < dtAll.Rows.Count) { 
            
            #line default
            #line hidden
            __w.Write("style=\"display: none;\"");
            
            #line 430 "HelpdeskActions.aspx"
 } 
            __w.Write(">\r\n    <div id=\"usersearch\">\r\n        <input id=\"usertxt\" type=\"text\" />\r\n    </div" +
                    ">\r\n    <br/>\r\n    <dl id=\"selectagent\">\r\n        ");
            
            #line 437 "HelpdeskActions.aspx"
 
        // Repeats the team loop's entry markup for every row of the full query, including the
        // per-row count query and the status dot only for cached agents.
        foreach (System.Data.DataRow dr in dtAll.Rows)
        {
            var curagent = cachedAgents.ContainsKey(int.Parse(dr["agentid"].ToString())) ? cachedAgents[int.Parse(dr["agentid"].ToString())] : null;
            bool isOnline = curagent != null && currentWebUsers.Values.Any(z => z.AgentId == curagent.AgentID);
            
        
            
            #line default
            #line hidden
            __w.Write("\r\n            <dd data-aid=\"");
            
            #line 440 "HelpdeskActions.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(dr["agentid"]));
            
            #line default
            #line hidden
            __w.Write("\" style=\"position: relative;\">\r\n                <span>\r\n                    ");
            
            #line 442 "HelpdeskActions.aspx"
 // Same avatar choice as in the team list: username and domain with a version value when img is
 // empty, otherwise the display name.
 if (dr["img"].ToString() == "")
                    {
            
            #line default
            #line hidden
            __w.Write("\r\n                        <img id=\"userPicture\" class=\"avatar\" src=\"");
            
            #line 443 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("Thumbnail.aspx?user=");
            
            #line 443 "HelpdeskActions.aspx"
__w.Write(System.Web.HttpUtility.UrlEncode(dr["username"].ToString()));
            
            #line default
            #line hidden
            __w.Write("&domain=");
            
            #line 443 "HelpdeskActions.aspx"
__w.Write(System.Web.HttpUtility.UrlEncode(dr["userdomain"].ToString()));
            
            #line default
            #line hidden
            __w.Write("&amp;size=25");
            
            #line 443 "HelpdeskActions.aspx"
__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", dr["userdomain"].ToString(), dr["username"].ToString()));
            
            #line default
            #line hidden
            __w.Write("\" alt=\"\" width=\"25\" height=\"25\" hspace=\"6\" />\r\n                    ");
            
            #line 444 "HelpdeskActions.aspx"
 } 
                    else
                    {
            
            #line default
            #line hidden
            __w.Write("\r\n                        <img id=\"userPicture\" src=\"");
            
            #line 446 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("Thumbnail.aspx?user=");
            
            #line 446 "HelpdeskActions.aspx"
__w.Write(System.Web.HttpUtility.UrlEncode(dr["dname"].ToString()));
            
            #line default
            #line hidden
            __w.Write("&amp;size=25\" alt=\"\" hspace=\"6\" class=\"avatar\" width=\"25\" height=\"25\" />\r\n               " +
                    "     ");
            
            #line 447 "HelpdeskActions.aspx"
 } 
                    // As in the team list, agents missing from the cache get no online or offline
                    // dot.
                    if(curagent!=null)
                    {
            
            #line default
            #line hidden
            __w.Write("\r\n                        <img alt=\"\" src=\"");
            
            #line 449 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/dot_");
            
            #line 449 "HelpdeskActions.aspx"
__w.Write(isOnline ? "green" : "grey");
            
            #line default
            #line hidden
            __w.Write(".png\" class=\"agentstatusicon\" style=\"left: 24px; top: 18px;\" title=\"");
            
            #line 449 "HelpdeskActions.aspx"
__w.Write(isOnline ? LS.Tr.Do("Online", LS.Tr.TranslationEncoding.Html) : LS.Tr.Do("Offline", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write("\" width=\"9\" height=\"9\"/>\r\n                    ");
            
            #line 450 "HelpdeskActions.aspx"
 } 
            
            #line default
            #line hidden
            __w.Write("\r\n                </span>\r\n                <span style=\"position: absolute; top: 8" +
                    "px; left: 55px; width: 190px;\">\r\n                    ");
            
            #line 453 "HelpdeskActions.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(dr["dname"]));
            
            #line default
            #line hidden
            __w.Write("</span><span class=\"agentassignedcount\"><b>\r\n                            ");
            
            #line 454 "HelpdeskActions.aspx"
__w.Write(LS.DB.ExecuteScalar("SELECT COUNT(ticketid) FROM htblticket WHERE ticketstateid <> 1 AND agentid = @p1", LS.DB.NewDBParameter("@p1", dr["agentid"])));
            
            #line default
            #line hidden
            __w.Write("</b>\r\n                </span>\r\n            </dd>\r\n        ");
            
            #line 457 "HelpdeskActions.aspx"
} 
            
            #line default
            #line hidden
            // The hidden agentid input is written empty and is posted with the form under the name
            // agentid.
            __w.Write("\r\n    </dl>\r\n</div>\r\n<input type=\"hidden\" id=\"agentid\" name=\"agentid\" />\r\n");
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Creates the custom follow-up form and assigns it to frmAddCustomFollowup, with the
        /// default method and no enctype set.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmAddCustomFollowup() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            #line 1847 "HelpdeskActions.aspx"


    frmAddCustomFollowup = @__ctrl;
    @__ctrl.ID = "frmAddCustomFollowup";
    ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
    @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmAddCustomFollowup));

            return @__ctrl;
        }
        
        /// <summary>
        /// Writes a one-row table holding the days input custfol between two labels. The hidden
        /// followupdate input has an id but no name, so by HTML rules it is not sent when the form
        /// is submitted.
        /// </summary>
        private void __RenderfrmAddCustomFollowup(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<table>\r\n    <tr>\r\n        <td>\r\n            <label>\r\n                ");
            
            #line 1856 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("Follow up within", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write("</label>\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" class=\"digit" +
                    "s stylish required\" id=\"custfol\" name=\"custfol\" style=\"width: 50px;\" />\r\n        </" +
                    "td>\r\n        <td>\r\n            <label>\r\n                ");
            
            #line 1861 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write("</label>\r\n        </td>\r\n        <td>\r\n            <input type=\"hidden\" id=\"followu" +
                    "pdate\" />\r\n        </td>\r\n    </tr>\r\n</table>\r\n");
            
            #line 1868 "HelpdeskActions.aspx"
        }
        
        /// <summary>
        /// Creates the template form and assigns it to addtemplatefrm. It uses post with
        /// multipart/form-data so the templatefiles file input can be uploaded with the name, text
        /// and category fields.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdtemplatefrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            #line 1897 "HelpdeskActions.aspx"


    addtemplatefrm = @__ctrl;
    @__ctrl.ID = "addtemplatefrm";
    @__ctrl.Method = "post";
    @__ctrl.Enctype = "multipart/form-data";
    ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
    @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddtemplatefrm));

            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the name and text fields, a hint listing the %...% placeholders, a category
        /// select and a file picker. The hint text is shown as written and is not processed here.
        /// </summary>
        private void __Renderaddtemplatefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            #line 1897 "HelpdeskActions.aspx"
__w.Write("\r\n");
            
            #line default
            #line hidden
            
            #line 1898 "HelpdeskActions.aspx"

    // Loads all template categories once before the markup. Each row becomes one option below, and
    // an empty table gives a select with no options.
    System.Data.DataTable dtTemplateCategories = LS.DB.ExecuteDataset("SELECT * FROM htbltemplatecategories");

            
            #line default
            #line hidden
            __w.Write("\r\n<table cellpadding=\"2\" style=\"font-family: Arial, Helvetica, sans-serif; font-size" +
                    ": 12px\">\r\n    <tr>\r\n        <td>\r\n            ");
            
            #line 1903 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("Name", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write(":\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" id=\"name\" name=" +
                    "\"name\" style=\"width: 300px;\" class=\"required\" />\r\n        </td>\r\n    </tr>\r\n    <t" +
                    "r>\r\n        <td valign=\"top\">\r\n            ");
            
            #line 1909 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("Text", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write(":\r\n        </td>\r\n        <td>\r\n            <textarea rows=\"10\" cols=\"170\" s" +
                    "tyle=\"resize: none;\" id=\"templatetext\" name=\"text\" class=\"text required\"></textarea" +
                    ">\r\n        </td>\r\n    </tr>\r\n    <tr><td></td><td><img src=\"");
            
            #line 1912 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/lightbulb.png\"/><span style=\"color: blue\"> &nbsp;");
            
            #line 1912 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("Hint: You can add following variables to automatically insert user and/or agent information", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write(" : <br/><br/>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;%USERNAME% , %USERCOMPANY% , %USERE" +
                    "MAIL% , %AGENTNAME% , %AGENTEMAIL%</span></td></tr>\r\n    <tr>\r\n        <td>\r\n          " +
                    "  <label for=\"category\">\r\n                ");
            
            #line 1915 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("Category", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <select id=\"category\" name=\"c" +
                    "ategory\">\r\n                ");
            
            #line 1918 "HelpdeskActions.aspx"
                foreach (System.Data.DataRow dr in dtTemplateCategories.Rows)
                {
            
            #line default
            #line hidden
            __w.Write("\r\n                <option value=\"");
            
            #line 1920 "HelpdeskActions.aspx"
// The option value is the HTML-encoded categoryid, and the visible text is the encoded category
// name. The form therefore posts the id under category, not the name.
__w.Write(System.Web.HttpUtility.HtmlEncode(dr["categoryid"]));
            
            #line default
            #line hidden
            __w.Write("\">\r\n                    ");
            
            #line 1921 "HelpdeskActions.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(dr["name"]));
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                ");
            
            #line 1922 "HelpdeskActions.aspx"
                }
            
            #line default
            #line hidden
            __w.Write("\r\n            </select>\r\n        </td>\r\n    </tr>\r\n</table>\r\n<table>\r\n    <tbody>\r\n " +
                    "       <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"templatefil" +
                    "es\" style=\"width: 55px;\">\r\n                    ");
            
            #line 1933 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("Files", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write(":</label>\r\n            </td>\r\n            <td>\r\n                <a id=\"ButtonBrow" +
                    "seOverlap\" title=\"");
            
            #line 1937 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write(".\" class=\"btn infoIcon\" style=\"min-width: 105px;margin-left:0px;margin-bottom: 5px;" +
                    "\"><img alt=\"\" src=\"");
            
            #line 1937 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            
            #line 1937 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("Add attachment", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            // The hidden input's id is inlineattachmentsadded but its name is inlineattachments,
            // so it is found in the page by the id and posted under the name. It starts at "0".
            __w.Write("</a>\r\n                <input type=\"file\" name=\"templatefiles\" id=\"templatefiles\" /" +
                    ">\r\n            </td>\r\n            <td>\r\n                &nbsp;\r\n            </td>" +
                    "\r\n        </tr>\r\n    </tbody>\r\n</table>\r\n<input type=\"hidden\" id=\"inlineattachmen" +
                    "tsadded\" name=\"inlineattachments\" value=\"0\" />\r\n");
            
            #line 1948 "HelpdeskActions.aspx"
        }
        
        /// <summary>
        /// Creates the client form and assigns it to addclientfrm, posting as multipart/form-data
        /// like the template form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdclientfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            #line 2027 "HelpdeskActions.aspx"


    addclientfrm = @__ctrl;
    @__ctrl.ID = "addclientfrm";
    @__ctrl.Method = "post";
    @__ctrl.Enctype = "multipart/form-data";
    ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
    @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddclientfrm));

            return @__ctrl;
        }
        
        /// <summary>
        /// Writes fixed client fields: name, e-mail, picture, description, address, phone numbers,
        /// company and department. No data is read while rendering, and only name and e-mail carry
        /// the required class.
        /// </summary>
        private void __Renderaddclientfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<table cellpadding=\"2\" style=\"font-family: Arial, Helvetica, sans-serif; font-" +
                    "size: 12px\">\r\n    <tr>\r\n        <td>\r\n            ");
            
            #line 2032 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("Name", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write(":\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" id=\"name\" name=" +
                    "\"name\" class=\"required nospecialsigns\" />\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n  " +
                    "      <td>\r\n            ");
            
            #line 2038 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("E-mail", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write(":\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" id=\"email\" name=\"" +
                    "email\" class=\"required email nospecialsigns\" style=\"width: 240px;\" />\r\n        </td>" +
                    "\r\n    </tr>\r\n    <tr>\r\n        <td>\r\n            ");
            
            #line 2044 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("Picture", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write(":\r\n        </td>\r\n        <td>\r\n            <img width=\"100\" height=\"100\" class" +
                    "=\"picbox\" alt=\"\" src=\"");
            
            #line 2046 "HelpdeskActions.aspx"
// The preview thumbnail is requested with empty user, domain and name at size 100. Next to it is a
// text input named picture, hidden by style but still posted because it has a name.
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("Thumbnail.aspx?user=&domain=&name=&size=100\" />\r\n            <input type=\"text\" id=\"p" +
                    "icture\" name=\"picture\" style=\"display: none;\" />\r\n        </td>\r\n    </tr>\r\n    <tr>" +
                    "\r\n        <td>\r\n        </td>\r\n        <td>\r\n            <a class=\"btn\" id=\"newuse" +
                    "rpic\" href=\"#\">\r\n                <img width=\"16\" height=\"16\" src=\"");
            
            #line 2052 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/108.png\" border=\"0\" style=\"margin-left: -3px;\" align=\"absbottom\"/>&nbsp;");
            
            #line 2052 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("New picture", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write("</a>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            ");
            
            #line 2055 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("Description", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write(":\r\n        </td>\r\n        <td>\r\n            <textarea id=\"description\" name=\"des" +
                    "cription\" rows=\"3\" cols=\"40\" class=\"nospecialsigns\"></textarea>\r\n        </td>\r\n    <" +
                    "/tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            ");
            
            #line 2060 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("Address", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write(":\r\n        </td>\r\n        <td>\r\n            <textarea id=\"address\" name=\"addre" +
                    "ss\" rows=\"3\" cols=\"40\" class=\"nospecialsigns\"></textarea>\r\n        </td>\r\n    </tr>" +
                    "\r\n    <tr>\r\n        <td>\r\n            ");
            
            #line 2065 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("Telephone", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write(":\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" id=\"telephone\" na" +
                    "me=\"telephone\" class=\"nospecialsigns\"/>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        " +
                    "<td>\r\n            ");
            
            #line 2071 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("Mobile", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write(":\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" id=\"mobile\" name=" +
                    "\"mobile\" class=\"nospecialsigns\"/>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td" +
                    ">\r\n            ");
            
            #line 2077 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("Fax", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write(":\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" id=\"fax\" name=\"fax" +
                    "\" class=\"nospecialsigns\" />\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td>\r\n     " +
                    "       ");
            
            #line 2083 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("Company", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write(":\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" id=\"company\" name" +
                    "=\"company\" class=\"nospecialsigns\"/>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td" +
                    " valign=\"top\">\r\n            ");
            
            #line 2089 "HelpdeskActions.aspx"
__w.Write(LS.Tr.Do("Department", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write(":\r\n        </td>\r\n        <td>\r\n            <textarea id=\"department\" name=\"dep" +
                    "artment\" rows=\"2\" cols=\"40\" class=\"nospecialsigns\"></textarea>\r\n        </td>\r\n    <" +
                    "/tr>\r\n</table>\r\n");
            
            #line 2094 "HelpdeskActions.aspx"
        }
        
        /// <summary>
        /// Creates the team change form and assigns it to frmChangeteams. It sets only the ID, the
        /// popup class and the __RenderfrmChangeteams delegate, leaving the method at its HtmlForm
        /// default.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmChangeteams() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            #line 988 "HelpdeskActions.aspx"


    frmChangeteams = @__ctrl;
    @__ctrl.ID = "frmChangeteams";
    ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
    @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmChangeteams));

            return @__ctrl;
        }
    }
}
