/*
 * Renders the markup for four popup forms of the helpdesk actions page: an agent picker for adding
 * a ticket subscriber, a welcome form asking for email and language, a ticket-number form, and a
 * template picker. Each build method creates an HtmlForm set to post with multipart encoding and
 * the frmConfigPopup class, then attaches the matching render method as its render delegate. The
 * form's content is therefore written only when the form itself renders. The render methods read
 * the current user, the application state, the session, the cache and the database at that moment,
 * and write HTML straight to the HtmlTextWriter.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS;
using LS.Controllers;
using Agent = LS.Models.Helpdesk.Agent;
using WebUser = LS.Models.WebUser;

namespace ASP {
public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
	/// <summary>
	/// Writes a "My teams" list and an "All agents" list of active agents, each row with avatar,
	/// online dot and a ticket count, followed by the three subscription types. The chosen agent
	/// and type go into the hidden agentid and subscr inputs.
	/// </summary>
	private void __RenderfrmSelectSubscriber(HtmlTextWriter __w, Control parameterContainer) {

		__w.Write(@"
");

			// Users with ViewAllTickets get only the userid filter, so the team query returns the
			// same agents as the all-agents query. Everyone else is limited to agents sharing at
			// least one team with the current agent (@aid). For example, an agent in teams 3 and 5
			// sees every agent in team 3 or 5, including themselves.
			string whereclause = (LS.User.Current().IsInRole(Enums.Permission.ViewAllTickets))
							   ? "WHERE htblusers.userid > 0 "
							   : @"INNER JOIN htblagentteam ON htblagentteam.agentid = htblagents.agentid WHERE htblagentteam.teamid IN
                                                                                  (SELECT DISTINCT teamid
                                                                                    FROM          htblagentteam AS htblagentteam_1
                                                                                    WHERE      (agentid = @aid)) AND htblusers.userid > 0 ";
			// Both where-clause branches end in a condition, so appending "AND htblagents.active =
			// 1" stays valid SQL. The @aid parameter is passed either way and is simply unused in
			// the ViewAllTickets branch. The left join on tickets adds no selected columns, and
			// the GROUP BY collapses each agent to one row.
			var dtteamagents = DB.ExecuteDataset(string.Format(@"SELECT DISTINCT htblagents.agentid, htblusers.name, htblusers.img, htblusers.username, htblusers.userdomain FROM htblagents INNER JOIN
                                                    htblusers ON htblagents.userid = htblusers.userid LEFT OUTER JOIN
                                                    htblticket ON htblagents.agentid = htblticket.agentid {0} AND htblagents.active = 1 AND htblusers.userid > 0 GROUP BY htblagents.agentid, htblusers.name, htblusers.img, htblusers.username, htblusers.userdomain ORDER BY htblusers.name ASC", whereclause), DB.NewDBParameter("@aid", LS.User.Current().AgentId));

			// Same columns, filters and name ordering as the team query, with no team restriction;
			// its row count is the baseline for deciding whether the team tab is shown.
			var dtallagents = DB.ExecuteDataset(@"SELECT DISTINCT htblagents.agentid, htblusers.name, htblusers.img, htblusers.username, htblusers.userdomain FROM htblagents INNER JOIN
                                                    htblusers ON htblagents.userid = htblusers.userid LEFT OUTER JOIN
                                                    htblticket ON htblagents.agentid = htblticket.agentid WHERE htblagents.active = 1 AND htblusers.userid > 0 GROUP BY htblagents.agentid, htblusers.name, htblusers.img, htblusers.username, htblusers.userdomain ORDER BY htblusers.name ASC");

			// Cached agents keyed by agent id; an agent missing here gets no status dot and is
			// never treated as online.
			var agentlist = Controllers.Helpdesk.AgentController.GetClonedCachedAgents();

			// Running sessions kept in application state; an agent counts as online when any
			// session's WebUser carries that agent id. It is only read when a cached agent exists,
			// because the && in the online test short-circuits.
			var wuser = (Dictionary<string, WebUser>)Application["runningSessions"];

		// The tab strip and team list appear only when the team query returned fewer rows than the
		// all-agents query. Example: 4 team agents against 10 active agents shows both tabs. With
		// ViewAllTickets, or when the user's teams already cover every agent, the counts match and
		// only the all-agents list is written.
		if (dtteamagents.Rows.Count < dtallagents.Rows.Count) {
			// The team tab is written with the selectedtab class and white-bordered tab images,
			// and the all-agents tab with unselectedtab and grey-bordered ones, so the team view
			// starts out active.
			__w.Write(@"
    <div class=""scanningblock"" style=""width:100%; padding: 0px;"">
        <div id=""SelectServerTab"" style=""margin-left: -9px; margin-top: 0px;width:100%"">
            <div class=""menubar"" style=""margin-left: 6px; position: relative; height: 30px;"">
                <div id=""menuheader"">
                    <div>
                        <div id=""selectserverd"" style=""float: left;"">
                            <div style=""width: 2px; float: left;"">
                            </div>
                            <div style=""float: left; margin-bottom: 2px;"" id=""myteamstab"" class=""selectedtab"">
                                <div style=""float: left; margin-left: 4px;"">
                                    <img src=""");
			__w.Write(General.PathPrefix() );
			__w.Write(@"images/tablw.png"" style=""border-bottom: 1px solid #FFFFFF;"" height=""21""
                                        width=""3""></div>
                                <div style=""float: left; height: 18px; background-image: url(");
			__w.Write(General.PathPrefix() );
			__w.Write(@"images/tabbackw.png);
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                     border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;"">
                                    <a href=""#"">");
			__w.Write(Tr.Do("My teams"));
			__w.Write(@"</a>
                                </div>
                                <div style=""float: left;"">
                                    <img src=""");
			__w.Write(General.PathPrefix() );
			__w.Write(@"images/tabrw.png"" style=""border-bottom: 1px solid #FFFFFF;""></div>
                            </div>
                            <div style=""float: left; margin-bottom: 2px;"" id=""allagentstab"" class=""unselectedtab"">
                                <div style=""float: left; margin-left: 4px;"">
                                    <img src=""");
			__w.Write(General.PathPrefix() );
			__w.Write(@"images/tabl.png"" style=""border-bottom: 1px solid #cccccc;"" height=""21""
                                        width=""3""></div>
                                <div style=""float: left; height: 18px; background-image: url(");
			__w.Write(General.PathPrefix() );
			__w.Write(@"images/tabback.png);
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;"">
                                    <a href=""#"">");
			__w.Write(Tr.Do("All agents"));
			__w.Write(@"</a>
                                </div>
                                <div style=""float: left;"">
                                    <img src=""");
			__w.Write(General.PathPrefix() );
			__w.Write(@"images/tabr.png"" style=""border-bottom: 1px solid #cccccc;""></div>
                            </div>
                        </div>
                    </div>
                    <div class=""clearall"">
                    </div>
                </div>
            </div>
        </div>
    </div>
    <br class=""clear""/>
    <br />

    <div id=""myteamsselect"">
        <div id=""usersearch2"">
            <input id=""usertxt2"" type=""text""/>
        </div>
        <dl id=""selectsub2"">
            ");
			// One dd per team agent, in the query's name order.
			foreach (DataRow dr in dtteamagents.Rows)
			{
				// The agent id column is parsed as int for both the lookup and the fetch; a value
				// that is not an integer would throw here.
				Agent curagent = agentlist.ContainsKey(int.Parse(dr["agentid"].ToString()))
									 ? agentlist[int.Parse(dr["agentid"].ToString())]
									 : null;
				// Any() scans every running session for each row, comparing its AgentId with the
				// cached agent's AgentID.
				bool isAgentOnline = curagent != null && wuser.Values.Any(z => z.AgentId == curagent.AgentID);
			__w.Write(@"
                <dd data-aid=""");
			// The agent id is carried in data-aid on the dd, HTML-encoded.
			__w.Write(HttpUtility.HtmlEncode(dr["agentid"]));
			__w.Write(@""" style=""position: relative;"">
                     <span>
                        ");
						// With an empty img column, the thumbnail URL also gets the suffix from
						// GetUserImageVersion for that domain and user. With a stored image, no
						// suffix is added. Username and domain are URL-encoded in both cases.
						if (dr["img"].ToString() == "") {
			__w.Write(@"
                            <img id=""userPicture"" class=""avatar"" src=""");
			__w.Write(General.PathPrefix() );
			__w.Write(@"Thumbnail.aspx?user=");
			__w.Write(HttpUtility.UrlEncode(dr["username"].ToString()));
			__w.Write(@"&domain=");
			__w.Write(HttpUtility.UrlEncode(dr["userdomain"].ToString()));
			__w.Write(@"&amp;size=25");
			__w.Write(WS.HelpdeskActions.GetUserImageVersion("", dr["userdomain"].ToString(), dr["username"].ToString()));
			__w.Write(@""" alt="""" width=""25"" height=""25"" hspace=""6"" />
                        ");
			} else {
			__w.Write(@"
                            <img id=""userPicture"" src=""");
			__w.Write(General.PathPrefix() );
			__w.Write(@"Thumbnail.aspx?user=");
			__w.Write(HttpUtility.UrlEncode(dr["username"].ToString()));
			__w.Write(@"&domain=");
			__w.Write(HttpUtility.UrlEncode(dr["userdomain"].ToString()));
			__w.Write(@"&amp;size=25"" alt="""" hspace=""6"" class=""avatar"" width=""25"" height=""25"" />
                        ");
			}

						// The status dot is drawn only for agents found in the cache; its offsets
						// place it over the avatar.
						if (curagent != null)
						{
			__w.Write(@"
                            <img alt="""" src=""");
			__w.Write(General.PathPrefix() );
			__w.Write(@"images/dot_");
			// Picks dot_green.png or dot_grey.png, and the matching translated Online or Offline
			// title.
			__w.Write(isAgentOnline ? "green" : "grey" );
			__w.Write(@".png"" class=""agentstatusicon"" style=""left: 24px; top: 18px;"" title=""");
			__w.Write(isAgentOnline ? Tr.Do("Online") : Tr.Do("Offline") );
			__w.Write(@""" width=""9"" height=""9""/>
                        ");
						}
						__w.Write(@"
                    </span>
                    <span style=""position: absolute; top: 8px; left: 70px; width: 175px;"">
                        ");
			// The display name is HTML-encoded before it is written.
			__w.Write(HttpUtility.HtmlEncode(dr["name"]));
			__w.Write(@"</span><span class=""agentassignedcount""><b>
                                ");
			// A separate scalar query per row counts this agent's tickets whose ticketstateid is
			// not 1. The result fills the agentassignedcount badge, so a list of N agents costs N
			// extra queries.
			__w.Write(DB.ExecuteScalar(@"SELECT COUNT(ticketid) FROM htblticket WHERE ticketstateid <> 1 AND agentid = @p1", DB.NewDBParameter("@p1", dr["agentid"])).ToString());
			__w.Write(@"</b>
                    </span>
                </dd>
            ");
			}
			__w.Write(@"
        </dl>
    </div>
");
			}
			// The all-agents list is always written; only its visibility varies.
			__w.Write(@"
<div id=""allagentsselect"" style=""");
			// It is hidden only when the team list above was written and the user lacks
			// ViewAllTickets. Whenever it is the only list, it stays visible.
			if (!LS.User.Current().IsInRole(Enums.Permission.ViewAllTickets) && dtteamagents.Rows.Count < dtallagents.Rows.Count) {
				__w.Write("display: none;");
			}
			__w.Write(@""">
    <div id=""usersearch"">
        <input id=""usertxt"" type=""text""/>
    </div>
    <dl id=""selectsub"">
        ");
			// Same row markup as the team loop, over every active agent; the search box and list
			// use the ids usertxt and selectsub instead of usertxt2 and selectsub2.
			foreach (DataRow dr in dtallagents.Rows)
			{
				Agent curagent = agentlist.ContainsKey(int.Parse(dr["agentid"].ToString()))
									 ? agentlist[int.Parse(dr["agentid"].ToString())]
									 : null;
				bool isAgentOnline = curagent != null && wuser.Values.Any(z => z.AgentId == curagent.AgentID);
			__w.Write(@"
            <dd data-aid=""");
			__w.Write(HttpUtility.HtmlEncode(dr["agentid"]));
			__w.Write(@""" style=""position: relative;"">
                <span>
                    ");
			if (dr["img"].ToString() == "") {
			__w.Write(@"
                        <img id=""userPicture"" class=""avatar"" src=""");
			__w.Write(General.PathPrefix() );
			__w.Write(@"Thumbnail.aspx?user=");
			__w.Write(HttpUtility.UrlEncode(dr["username"].ToString()));
			__w.Write("&domain=");
			__w.Write(HttpUtility.UrlEncode(dr["userdomain"].ToString()));
			__w.Write("&amp;size=25");
			__w.Write(WS.HelpdeskActions.GetUserImageVersion("", dr["userdomain"].ToString(), dr["username"].ToString()) );
			__w.Write(@""" alt="""" width=""25"" height=""25"" hspace=""6"" />
                    ");
			}
					else { 
			__w.Write(@"
                        <img id=""userPicture"" src=""");
			__w.Write(General.PathPrefix() );
			__w.Write(@"Thumbnail.aspx?user=");
			__w.Write(HttpUtility.UrlEncode(dr["username"].ToString()));
			__w.Write("&domain=");
			__w.Write(HttpUtility.UrlEncode(dr["userdomain"].ToString()));
			__w.Write(@"&amp;size=25"" alt="""" hspace=""6"" class=""avatar"" width=""25"" height=""25"" />
                    ");
			}
					if (curagent != null) {
			__w.Write(@"
                        <img alt="""" src=""");
			__w.Write(General.PathPrefix() );
			__w.Write(@"images/dot_");
			__w.Write(isAgentOnline ? "green" : "grey" );
			__w.Write(@".png"" class=""agentstatusicon"" style=""left: 24px; top: 18px;"" title=""");
			__w.Write(isAgentOnline ? Tr.Do("Online") : Tr.Do("Offline") );
			__w.Write(@""" width=""9"" height=""9""/>
                    ");
					}
					__w.Write(@"
                </span>
                <span style=""position: absolute; top: 8px; left: 70px; width: 175px;"">
                    ");
			__w.Write(HttpUtility.HtmlEncode(dr["name"]));
			__w.Write(@"</span><span class=""agentassignedcount""><b>
                            ");
			__w.Write(DB.ExecuteScalar(@"SELECT COUNT(ticketid) FROM htblticket WHERE ticketstateid <> 1 AND agentid = @p1", DB.NewDBParameter("@p1", dr["agentid"])).ToString());
			__w.Write(@"</b>
                </span>
            </dd>
        ");
			}
			// The subscription types are cells carrying data-type 1 (secondary agent), 2 (limited
			// to internal notes) and 3 (view only). Type 1 is drawn highlighted, matching the
			// hidden subscr input's default of 1.
			__w.Write(@"
    </dl>   
</div>
<div style=""margin-top: 7px; margin-bottom: 3px; float: left;"">
    <table style=""white-space: nowrap; margin-left: 25px;"">
        <tr>
            <td title=""");
			__w.Write(Tr.Do("Secondary agent"));
			__w.Write(@""" data-type=""1"" class=""subscriptionitempop"" style=""color: #ffffff; background-color: #39f;"">
                <img align=""absbottom"" alt="""" src=""");
			__w.Write(General.PathPrefix() );
			__w.Write(@"images/agent.png"" width=""16"" height=""16"" />&nbsp;");
			__w.Write(Tr.Do("Secondary agent"));
			__w.Write(@"
            </td>
        </tr>
        <tr>
            <td title=""");
			__w.Write(Tr.Do("Limited to internal notes"));
			__w.Write(@""" style=""color: #000000;"" data-type=""2"" class=""subscriptionitempop"">
                <img align=""absbottom"" alt="""" src=""");
			__w.Write(General.PathPrefix() );
			__w.Write(@"images/note.gif"" width=""16"" height=""16"" />&nbsp;");
			__w.Write(Tr.Do("Limited to internal notes"));
			__w.Write(@"
            </td>
        </tr>
        <tr>
            <td title=""");
			__w.Write(Tr.Do("Can only view ticket"));
			__w.Write(@""" style=""color: #000000;"" data-type=""3"" class=""subscriptionitempop"">
                <img align=""absbottom"" alt="""" src=""");
			__w.Write(General.PathPrefix() );
			__w.Write(@"images/eye.png"" width=""16"" height=""16"" />&nbsp;");
			__w.Write(Tr.Do("Can only view ticket"));
			__w.Write(@"
            </td>
        </tr>
    </table>
</div>
<input type=""hidden"" id=""agentid"" name=""agentid"" />
<input type=""hidden"" id=""subscr"" name=""subscr"" value=""1"" />
");
		}
	/// <summary>
	/// Builds the welcome form and stores it in the submitemailfrm field so page code can reach it
	/// by name. Its body comes from __Rendersubmitemailfrm through the render delegate.
	/// </summary>
	private HtmlForm __BuildControlsubmitemailfrm() {

		HtmlForm @__ctrl;
		@__ctrl = new HtmlForm();
		submitemailfrm = @__ctrl;
		@__ctrl.ID = @"submitemailfrm";
		@__ctrl.Method = @"post";
		((IAttributeAccessor)@__ctrl).SetAttribute("class", @"frmConfigPopup");
		@__ctrl.Enctype = @"multipart/form-data";
		@__ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Rendersubmitemailfrm));

		return @__ctrl;
	}

	/// <summary>
	/// Greets the current user by HTML-encoded display name, then asks for an email address and a
	/// language; the inputs post as email and language.
	/// </summary>
	private void __Rendersubmitemailfrm(HtmlTextWriter __w, Control parameterContainer) {

		__w.Write(@"
<table>
    <tr>
        <td colspan=""3"">
            <span>
                ");
			__w.Write(Tr.Do("Welcome"));
			__w.Write(@"
                ");
			__w.Write(HttpUtility.HtmlEncode(LS.User.Current().Displayname));
			__w.Write(@".</span><br />
            <span>
                ");
			__w.Write(Tr.Do("Before you can proceed we need to know a few things of you"));
			__w.Write(@".</span>
        </td>
    </tr>
    <tr>
        <td colspan=""3"">
            <div class=""lijntje"" style=""margin: 10px 0"">
            </div>
        </td>
    </tr>
    <tr>
        <td style=""padding-right: 50px;"">
            <span>
                ");
			__w.Write(Tr.Do("Email"));
			__w.Write(@"</span>
        </td>
        <td colspan=""2"">
            <input id=""email"" name=""email"" class=""email required"" type=""text"" style=""width: 300px;""
                autocomplete=""off"" />
        </td>
    </tr>
    <tr>
        <td>
        </td>
    </tr>
    <tr>       
        <td>
            ");
			__w.Write(Tr.Do("Language"));
			__w.Write(@"
        </td>
        <td>
            <select id=""language"" name=""language"">                
                ");
			// The default language is only used to pick which option starts selected.
			var deflang = TranslationController.GetDefaultLanguage();
			// The cached language dictionary is cast directly, so the cache entry must hold a
			// Dictionary<int, LanguageModel>. Disabled languages are skipped. Each option's value
			// is the language Id, while the selection compares Code, so a default whose code
			// matches no enabled language leaves nothing marked selected.
			foreach (var lang in ((Dictionary<int, Models.LanguageModel>)CacheController.GetFromCache(Enums.CacheItem.Languages)).Where(x => x.Value.Enabled))
			{
			__w.Write(@"
                <option value=""");
			__w.Write(lang.Value.Id);
			__w.Write(@""" ");
			if (lang.Value.Code == deflang.Code) {
			__w.Write(@"selected=""selected""
                    ");
			}
			__w.Write(@">
                    ");
			__w.Write(HttpUtility.HtmlEncode(lang.Value.Name));
			__w.Write(@"</option>
                ");
			}
			__w.Write(@"
            </select>
        </td>
    </tr>
</table>
");
		}
	/// <summary>
	/// Unlike the other builders, this form gets no ID and is not stored in a field, so it is
	/// reachable only through the control tree.
	/// </summary>
	private HtmlForm __BuildControl__control2() {

		HtmlForm @__ctrl;
		@__ctrl = new HtmlForm();
		@__ctrl.Method = @"post";
		@__ctrl.Enctype = @"multipart/form-data";
		((IAttributeAccessor)@__ctrl).SetAttribute("class", @"frmConfigPopup");
		@__ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control2));

		return @__ctrl;
	}

	/// <summary>
	/// Writes a single text input, ticknr, carrying the required class, with a translated label.
	/// </summary>
	private void __Render__control2(HtmlTextWriter __w, Control parameterContainer) {

		__w.Write(@"
<table>
    <tr>
        <td>
            <label for=""ticknr"">
                ");
			__w.Write(Tr.Do("Ticket number"));
			__w.Write(@":</label>
        </td>
        <td>
            <input type=""text"" class=""required"" id=""ticknr"" name=""ticknr"" />
        </td>
    </tr>
</table>
");
		}
	/// <summary>
	/// Builds the template picker form, stores it in selecttemplatefrm and fixes its width at 550px
	/// through a style attribute.
	/// </summary>
	private HtmlForm __BuildControlselecttemplatefrm() {

		HtmlForm @__ctrl;
		@__ctrl = new HtmlForm();
		selecttemplatefrm = @__ctrl;
		@__ctrl.ID = @"selecttemplatefrm";
		@__ctrl.Method = @"post";
		((IAttributeAccessor)@__ctrl).SetAttribute("class", @"frmConfigPopup");
		@__ctrl.Enctype = @"multipart/form-data";
		((IAttributeAccessor)@__ctrl).SetAttribute("style", @"width: 550px;");
		@__ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Renderselecttemplatefrm));

		return @__ctrl;
	}

	/// <summary>
	/// Writes a category dropdown, a search box and a list of every template. Each list item starts
	/// hidden, and its class is selectatemplate followed by the template's category id. Template
	/// management links appear only for users who may create templates.
	/// </summary>
	private void __Renderselecttemplatefrm(HtmlTextWriter __w, Control parameterContainer) {

		__w.Write("\r\n<div>\r\n    ");

			// Categories are sorted by name and copied into a new dictionary, which the dropdown
			// loop then enumerates.
			Dictionary<int, Models.Helpdesk.TemplateCategory> templatecategories =
				Controllers.Helpdesk.TemplateCategoryController.GetClonedCachedTemplateCategories().OrderBy(key => key.Value.Name).ToDictionary(
					key => key.Key, key => key.Value);

			// Templates are copied and ordered by their default name translation; the list loop
			// orders them again by the user's language.
			Dictionary<int, Models.Helpdesk.Template> templates =
				new Dictionary<int, Models.Helpdesk.Template>(Controllers.Helpdesk.TemplateController.GetCachedTemplates())
					.OrderBy(key => key.Value.GetNameTranslation()).ToDictionary(key => key.Key, key => key.Value);

		__w.Write("\r\n    <table style=\"width: 98%; border-bottom: 1px solid #ccc;\">\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"templatecategoryselect\">\r\n                    ");
		__w.Write(Tr.Do("Category"));
		__w.Write(":</label>\r\n            </td>\r\n            <td valign=\"top\">\r\n                <select id=\"templatecategoryselect\">\r\n                    ");

						// The preselected category comes from the hdtemplatescategory session
						// value, or "0" when unset. It is compared as a string against each
						// category id, so no option is selected when nothing matches.
						string catsel = Session["hdtemplatescategory"] == null ? "0" : Session["hdtemplatescategory"].ToString();
						foreach (KeyValuePair<int, Models.Helpdesk.TemplateCategory> catt in templatecategories) {
			__w.Write("\r\n                    <option data-content=\"<span><img alt='' src='");
			__w.Write( General.PathPrefix() );
			__w.Write("images/card-export.png' align='absbottom'/>&nbsp;");
			// The name is encoded twice because it sits inside the data-content attribute as HTML.
			// Parsing the attribute removes one layer, and the remaining encoded text keeps the
			// name from turning into markup when the content is inserted as HTML.
			__w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(catt.Value.Name)) );
			__w.Write("</span>\"\r\n                        value=\"");
			__w.Write(catt.Value.TemplateCatergoryID );
			__w.Write("\" ");
						if (catt.Value.TemplateCatergoryID.ToString() == catsel) {
							__w.Write("selected=\"selected\"");
						}
						__w.Write(">\r\n                        ");
			__w.Write(HttpUtility.HtmlEncode(catt.Value.Name) );
			__w.Write("</option>\r\n                    ");
			}
			__w.Write("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"templatefilter\">\r\n                    ");
			__w.Write(Tr.Do("Search"));
			__w.Write(":</label>\r\n            </td>\r\n            <td valign=\"top\">\r\n                <input id=\"templatefilter\" type=\"text\" style=\"margin-bottom: 7px; float: left; width: 252px;\"\r\n                    class=\"stylish\" />\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n<ul id=\"selecttemplatelist\" style=\"float: left; width: 90%; height: 350px; margin: 0px; padding: 0px 0px 0px 20px; overflow-y: auto; overflow-x: hidden;\">\r\n    ");
			// Sorts by the name translation for the user's Lang when one exists, otherwise by
			// Name. For example, a template named "Reset" with a translation "Zurücksetzen" for
			// the user's language sorts under Z.
			foreach (KeyValuePair<int, Models.Helpdesk.Template> att in templates.OrderBy(x => x.Value.NameTranslations.ContainsKey(LS.User.Current().Lang) ? x.Value.NameTranslations[LS.User.Current().Lang] : x.Value.Name)) {
			__w.Write("\r\n    <li style=\"display: none;\" data-templateid=\"");
			__w.Write( att.Value.TemplateID );
			__w.Write("\" class=\"selectatemplate");
			// Every template needs a non-null Category here, or rendering throws.
			__w.Write( att.Value.Category.TemplateCatergoryID );
			__w.Write("\">\r\n        <span title=\"");
			// The shown text and tooltip both use GetNameTranslation for the user's language,
			// HTML-encoded.
			__w.Write(HttpUtility.HtmlEncode(att.Value.GetNameTranslation(LS.User.Current().Lang)) );
			__w.Write("\">");
			__w.Write(HttpUtility.HtmlEncode(att.Value.GetNameTranslation(LS.User.Current().Lang)) );
			__w.Write("</span>\r\n        ");
			// Delete, translate and edit links are written for agents holding CreateTemplates, or
			// for administrators regardless of agent status; each link carries the template id in
			// data-id.
			if ((LS.User.Current().IsAgent() && LS.User.Current().IsInRole(Enums.Permission.CreateTemplates)) || LS.User.Current().IsInRole(Enums.Permission.Administrator)) {
			__w.Write("\r\n            <a class=\"deletetemplate\" data-id=\"");
			__w.Write( att.Value.TemplateID );
			__w.Write("\" href=\"#\">\r\n                <img width=\"16\" height=\"16\" src=\"");
			__w.Write( General.PathPrefix() );
			__w.Write("images/delete16.png\">\r\n            </a>\r\n            <a style=\"margin-right: 5px;\" class=\"altertextlanguages\" data-id=\"");
			__w.Write( att.Value.TemplateID );
			__w.Write("\" data-type=\"template\" href=\"#\">\r\n                <img width=\"16\" height=\"16\" src=\"");
			__w.Write( General.PathPrefix() );
			__w.Write("images/translate.png\" alt=\"lang\">\r\n            </a>\r\n            <a style=\"margin-right: 5px;\" class=\"edittemplate\" data-id=\"");
			__w.Write( att.Value.TemplateID );
			__w.Write("\">\r\n                <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
			__w.Write( General.PathPrefix() );
			__w.Write("images/edit.png\" />\r\n            </a>\r\n        ");
			}
			__w.Write("\r\n    </li>\r\n    ");
			}
			__w.Write("\r\n</ul>\r\n");
			// The same permission check gates the "Add new" button.
			if ((LS.User.Current().IsAgent() && LS.User.Current().IsInRole(Enums.Permission.CreateTemplates)) || LS.User.Current().IsInRole(Enums.Permission.Administrator)) {
			__w.Write("\r\n    <div style=\"margin-left: 20px; margin-top: 10px; float: left;\">\r\n        <a href=\"#\" class=\"btn\" id=\"newticktemplate\">\r\n            <img src=\"");
			__w.Write( General.PathPrefix() );
			__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top: 2px\" />&nbsp;");
			__w.Write(Tr.Do("Add new"));
			__w.Write("</a>\r\n    </div>\r\n");
			}
			// templateid starts empty. clientid echoes the request value HTML-encoded, or is empty
			// when the request has none.
			__w.Write("\r\n<input type=\"hidden\" name=\"templateid\" id=\"templateid\" value=\"\" />\r\n<input type=\"hidden\" value=\"");
			__w.Write(HttpUtility.HtmlEncode(Request["clientid"] ?? ""));
			__w.Write("\" name=\"clientid\"/>\r\n");
		}
}
}
