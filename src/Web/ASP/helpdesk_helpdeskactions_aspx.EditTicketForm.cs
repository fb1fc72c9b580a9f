/*
 * Builds the HTML body of the edit-ticket form for the ticket whose id arrives in Request["id"],
 * writing each piece straight to the supplied HtmlTextWriter. One query loads the ticket row
 * first, and every later block reads its fields to preselect an option, hide a button or decide
 * whether to show a section at all. The type, state, priority, team, agent, SLA and subscriber
 * blocks are each gated by the current user's permissions, and the team and SLA blocks also
 * consult htblagentteam membership for the ticket's team. Selectable values come from cached
 * controller dictionaries rather than extra queries, custom-field rows are produced by a nested
 * Server.Execute of the same page, and the form ends with hidden inputs that start empty or at
 * fixed values.
 */
#pragma warning disable 1591

namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LS;
    using LS.Enums;
    using LS.Models.Helpdesk;
    using LS.Controllers.Helpdesk;
    using LS.Controllers;
    using LS.Models;
    using System.Web.UI.WebControls.WebParts;

    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Output is written strictly in call order, so the order of the blocks below is the order
        /// of the rows in the form. Request["id"] is read many times; it is passed as a bound
        /// parameter in every query and HTML-encoded or URL-encoded every time it is echoed, so it
        /// never reaches SQL or markup raw.
        /// </summary>
        private void @__Renderedittickfrm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {

            @__w.Write("\r\n        ");
            // Loads the ticket together with its team through a left join, so a ticket without a
            // team row still returns one row with teamid as DBNull. The CASE picks the
            // initial-response deadline while resolvecalc is 0 and the resolve deadline otherwise,
            // and subtracts the current time from it in SQL; the result is decoded into days,
            // hours and minutes in the SLA block. Rows[0] takes the first row, and if the id
            // matches no ticket the indexer throws before any markup past this point is written.
            DataRow dtTick = LS.DB.ExecuteDataset(@"SELECT htblticket.*, GETDATE() AS datenow, CASE WHEN htblticket.resolvecalc = 0 THEN htblticket.slainitial - GETDATE() ELSE htblticket.slaresolved - GETDATE() END AS slatime, 
                                                    htblticket.resolvecalc AS slatype, htblticketteam.teamid FROM htblticket LEFT OUTER JOIN htblticketteam ON htblticket.ticketid = htblticketteam.ticketid WHERE htblticket.ticketid = @p1", LS.DB.NewDBParameter("@p1", Request["id"])).Rows[0];

            @__w.Write("\r\n        <input type=\"hidden\" name=\"sendingNote\" value=\"");
            // The comparison yields a bool, and HtmlEncode on an object writes its ToString, so
            // the hidden value is the text True or False rather than 1 or 0.
            @__w.Write(HttpUtility.HtmlEncode((Request["sendingNote"] == "1")));
            @__w.Write("\"/>\r\n        <div style=\"display: inline-block; margin-bottom: 20px;\">\r\n            <input" +
            " type=\"text\" style=\"width: 0; height: 0; border: none; visibility:hidden\" />\r\n  " +
            "          <table data-tick=\"");
            // The ticket id is exposed on the table as data-tick so markup and script on the page
            // can find which ticket the form belongs to.
            @__w.Write(HttpUtility.HtmlEncode(Request["id"]));
            @__w.Write("\" id=\"newtickettable\">\r\n                ");

            // With ChangeTicketType the user gets a dropdown of types; without it the else branch
            // still posts the current type through a hidden ttype input, so the form always sends
            // a ttype value either way.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.ChangeTicketType))
            {
                @__w.Write("\r\n                        <tr>\r\n                            <td>\r\n        " +
                "                        <label for=\"type\">");
                @__w.Write(LS.Tr.Do("Type"));
                @__w.Write(":</label>\r\n                            </td>\r\n                            <td>\r\n        " +
                "                        <select id=\"ttype\" name=\"ttype\" style=\"float: left;\" class=\"sele" +
                "ctp\">\r\n                                    ");

                // The cloned cache is enumerated, so the loop reads its own copy of the type
                // dictionary rather than the shared cached instance.
                foreach (TicketType tt in TicketTypeController.GetClonedCachedTicketTypes().Values)
                {
                    // Disabled types are skipped, except the one the ticket already has, so the
                    // current value stays selectable and preselected even after its type has been
                    // switched off. For example, with type 4 disabled and the ticket on type 4,
                    // option 4 still appears and is marked selected.
                    if (tt.Enabled || tt.TicketTypeID  == (int)dtTick["tickettypeid"])
                    {
                        @__w.Write("\r\n                                            <option style=\"color: ");
                        // The option text colour is looked up per type from the translation cache
                        // by the type id as a string; the result is encoded because it lands
                        // inside a style attribute.
                        @__w.Write(HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Color, tt.TicketTypeID.ToString(), null)));
                        @__w.Write("\"\r\n                                                data-content=\"<img align=" +
                        "\'absbottom\' width=\'16\' height=\'16\' src=\'");
                        // data-content holds the rich label for the select plugin: the type's icon
                        // image followed by its name, built from the site path prefix and the
                        // type's icon file name.
                        @__w.Write(LS.General.PathPrefix() + "helpdesk/icons/" + tt.Icon);
                        @__w.Write("\'> ");
                        // The name is encoded twice on purpose. The browser removes one layer when
                        // it parses the attribute, and the plugin then inserts the remaining text
                        // as HTML. Encoding it only once would let markup in a translated name
                        // render. For example, "A&B" is written as "A&amp;amp;B", the attribute
                        // value becomes "A&amp;B", and the page shows "A&B".
                        @__w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(Strings.UCaseFirst(tt.GetNameTranslation(LS.User.Current().Lang)))));
                        @__w.Write("\"\r\n                                                ");
                        // Only the type matching the ticket's tickettypeid gets selected, so at
                        // most one option is preselected provided type ids are unique in the
                        // cache.
                        if (tt.TicketTypeID == (int)dtTick["tickettypeid"]) { 
                            @__w.Write(" selected=\"selected\"\r\n                                                ");
                        }
                        @__w.Write(" value=\"");
                        @__w.Write(HttpUtility.HtmlEncode(tt.TicketTypeID));
                        @__w.Write("\">\r\n                                                ");
                        // The plain option text is encoded only once, because it is element
                        // content parsed a single time by the browser, unlike the doubly encoded
                        // data-content value.
                        @__w.Write(HttpUtility.HtmlEncode(Strings.UCaseFirst(tt.GetNameTranslation(LS.User.Current().Lang))));
                        @__w.Write("\r\n                                            </option>\r\n                      " +
                        "                      ");
                    }
                }
                @__w.Write("\r\n                                </select>\r\n                            </td>\r" +
                "\n                        </tr>\r\n                        ");
            }
            else
            {
                @__w.Write("\r\n                           <input type=\"hidden\"id=\"ttype\" name=\"ttype\" value=\"");
                // The current type id is written as a hidden field so a user lacking
                // ChangeTicketType still submits the ticket's existing type unchanged.
                @__w.Write(HttpUtility.HtmlEncode((int)dtTick["tickettypeid"]));
                @__w.Write("\">\r\n                       ");
            }

            // The State row appears only for users who may change status and who either may view
            // other agents' tickets or are the ticket's own agent. The agent check compares
            // strings, so a ticket with a DBNull agentid gives an empty string and matches no
            // agent.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.ChangeStatusOnTicket) && (LS.User.Current().IsInRole(LS.Enums.Permission.ViewOtherAgentTickets) || 
                LS.User.Current().AgentId.ToString() == dtTick["agentid"].ToString()))
            {
                @__w.Write("\r\n                        <tr>\r\n                            <td>\r\n               " +
                "                 <label for=\"state\">\r\n                                    ");
                @__w.Write(LS.Tr.Do("State"));
                @__w.Write(":</label>\r\n                            </td>\r\n                            <td>\r\n " +
                "                               ");
                // When the request carries closing=1 the state is fixed to the cached state with
                // id 1: its translated name is shown in that state's colour and a hidden state
                // input posts 1, so no dropdown is offered in that mode.
                if (Request["closing"] == "1") { 
                    State stToEnter = LS.Controllers.Helpdesk.StateController.GetCachedState(1);
                    @__w.Write("\r\n                                    <span style=\"color: ");
                    @__w.Write(HttpUtility.HtmlEncode(stToEnter.Color));
                    @__w.Write("\">");
                    @__w.Write(HttpUtility.HtmlEncode(Strings.UCaseFirst(stToEnter.GetNameTranslation(LS.User.Current().Lang))));
                    @__w.Write("</span>\r\n                                    <input type=\"hidden\" id=\"state\" name" +
                    "=\"state\" value=\"1\"/>\r\n                                ");
                } else { 
                    @__w.Write("\r\n\r\n                                <select id=\"state\" name=\"state\" class=\"" +
                    "selectp\">\r\n                                    ");
                    // Every cached state is offered here, without the Enabled filter the type list
                    // applies.
                    foreach (State st in StateController.GetClonedCachedStates().Values)
                    {
                        @__w.Write("\r\n                                    <option data-content=\"<span style=\'color:" +
                        " ");
                        @__w.Write(HttpUtility.HtmlEncode(st.Color));
                        @__w.Write(";\'>");
                        // The state label inside data-content gets the same two layers of encoding
                        // as the type names, because it is also parsed once as an attribute and
                        // once more by the plugin.
                        @__w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(Strings.UCaseFirst(st.GetNameTranslation(LS.User.Current().Lang)))));
                        @__w.Write("</span>\"\r\n                                        ");
                        // In this branch closing is never 1, so the first test decides the outcome
                        // and the option equal to the ticket's ticketstateid is preselected.
                        if (((Request["closing"] != "1" && st.StateID == (int)dtTick["ticketstateid"])
                               || (Request["closing"] == "1" && st.StateID == 1))) {
                            @__w.Write("\r\n                                        selected=\"selected\" ");
                        }
                        @__w.Write(" value=\"");
                        @__w.Write(HttpUtility.HtmlEncode(st.StateID));
                        @__w.Write("\">\r\n                                        ");
                        @__w.Write(HttpUtility.HtmlEncode(Strings.UCaseFirst(st.GetNameTranslation(LS.User.Current().Lang))));
                        @__w.Write("\r\n                                    </option>\r\n                                " +
                        "    ");
                    }
                    @__w.Write("\r\n                                </select>\r\n                                ");
                }
                @__w.Write("\r\n                            </td>\r\n                        </tr>\r\n         " +
                "               ");
            }

            // The priority dropdown is shown only with PriorityOnTicket; without it no priority
            // field is written at all, unlike the type field, which falls back to a hidden input.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.PriorityOnTicket))
            {
                @__w.Write("\r\n                        <tr>\r\n                            <td>\r\n               " +
                "                 <label for=\"priority\">\r\n                                    ");
                @__w.Write(LS.Tr.Do("Priority"));
                @__w.Write(":</label>\r\n                            </td>\r\n                            <td>\r\n " +
                "                               <select id=\"priority\" name=\"priority\" class=\"selectp\">\r" +
                "\n                                    ");
                foreach (Priority p in PriorityController.GetClonedCachedPriorities().Values)
                {
                    @__w.Write("\r\n                                    <option data-content=\"<span style=\'color:" +
                    " ");
                    @__w.Write(HttpUtility.HtmlEncode(p.Color));
                    @__w.Write(";\'>");
                    // The coloured priority label is encoded twice for the data-content attribute,
                    // for the same reason as the type and state labels.
                    @__w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(Strings.UCaseFirst(p.GetNameTranslation(LS.User.Current().Lang)))));
                    @__w.Write("</span>\"\r\n                                        ");
                    // The option whose id equals the ticket's priority column is preselected.
                    if (p.PriorityID == (int)dtTick["priority"]) { 
                        @__w.Write(" selected=\"selected\"\r\n                                        ");
                    }
                    @__w.Write(" value=\"");
                    @__w.Write(HttpUtility.HtmlEncode(p.PriorityID));
                    @__w.Write("\">\r\n                                        ");
                    @__w.Write(HttpUtility.HtmlEncode(Strings.UCaseFirst(p.GetNameTranslation(LS.User.Current().Lang))));
                    @__w.Write("\r\n                                    </option>\r\n                                " +
                    "    ");
                }
                @__w.Write("\r\n                                </select>\r\n                            </td>\r" +
                "\n                        </tr>\r\n                        ");
            }

            // The Team row needs AssignTicketToTeam plus either RolesEditAllTickets or a row in
            // htblagentteam linking the current agent to the ticket's team. The queries run only
            // when the permission checks before them fail, because || short-circuits. When the
            // ticket has no team, teamid is DBNull, and under standard SQL null comparison "teamid
            // = NULL" matches no rows, so only the RolesEditAllTickets path can show the row.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.AssignTicketToTeam) && (LS.User.Current().IsInRole(LS.Enums.Permission.RolesEditAllTickets)
                || DB.ExecuteDataset(@"SELECT webroleid FROM htblagentteam WHERE teamid = @teamId AND agentid = @agentId", LS.DB.NewDBParameter("@teamId", dtTick["teamid"]), LS.DB.NewDBParameter("@agentId", LS.User.Current().AgentId)).Rows.Count > 0
                || DB.ExecuteDataset(@"SELECT webroleid FROM htblagentteam WHERE teamid = @teamId AND agentid = @agentId AND webroleid = 2", LS.DB.NewDBParameter("@teamId", dtTick["teamid"]), LS.DB.NewDBParameter("@agentId", LS.User.Current().AgentId)).Rows.Count > 0))
            {
                @__w.Write("\r\n                        <tr>\r\n                            <td>\r\n               " +
                "                 <label for=\"team\">\r\n                                    ");
                @__w.Write(LS.Tr.Do("Team"));
                @__w.Write(":</label>\r\n                            </td>\r\n                            <td>\r\n " +
                "                               <select id=\"team\" name=\"team\" class=\"selectp\">\r\n       " +
                "                             ");
                // Teams come from the cloned cache and are then rebuilt as a new dictionary in
                // name order for display.
                Dictionary<int, Team> teams = TeamController.GetClonedCachedTeams();
                // The sort key is the team name in the current user's language when a translation
                // exists and the base Name otherwise. For example, with the user in a language
                // that translates only one of two teams, that team sorts by its translated name
                // and the other sorts by its base name.
                teams = teams.OrderBy(kvp => (kvp.Value.NameTranslations.ContainsKey(LS.User.Current().Lang))
                                                 ? kvp.Value.NameTranslations[LS.User.Current().Lang]
                                                 : kvp.Value.Name).ToDictionary(x => x.Key, x => x.Value);
                foreach (Team t in teams.Values)
                {
                    @__w.Write("\r\n                                    <option data-content=\"<span style=\'color:" +
                    " ");
                    @__w.Write(HttpUtility.HtmlEncode(t.Color));
                    @__w.Write(";\'>");
                    // The team label inside data-content is encoded twice, matching the other rich
                    // option labels.
                    @__w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(Strings.UCaseFirst(t.GetNameTranslation(LS.User.Current().Lang)))));
                    @__w.Write("</span>\"\r\n                                        ");
                    // A ticket with no row in htblticketteam gives DBNull here, and then no team
                    // is selected.
                    if (dtTick["teamid"] != DBNull.Value && t.TeamID == (int)dtTick["teamid"]) { 
                        @__w.Write(" selected=\"selected\"\r\n                                        ");
                    }
                    @__w.Write(" value=\"");
                    @__w.Write(HttpUtility.HtmlEncode(t.TeamID));
                    @__w.Write("\">\r\n                                        ");
                    @__w.Write(HttpUtility.HtmlEncode(Strings.UCaseFirst(t.GetNameTranslation(LS.User.Current().Lang))));
                    @__w.Write("</option>\r\n                                    ");
                }
                @__w.Write("\r\n                                </select>\r\n                            </td>" +
                "\r\n                        </tr>\r\n                        ");
            }

            // The Agent block appears with either ChangeReportingAgentOnTicket or
            // ModifyTicketAgent, but the Set self button further down needs ModifyTicketAgent
            // specifically.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.ChangeReportingAgentOnTicket) || LS.User.Current().IsInRole(LS.Enums.Permission.ModifyTicketAgent))
            {
                @__w.Write("\r\n                            <tr>\r\n                                <td valign=\"top\"" +
                ">\r\n                                    <label for=\"agent\">");
                @__w.Write(LS.Tr.Do("Agent"));
                @__w.Write(":</label>\r\n                                </td>\r\n                                <td>" +
                "\r\n                                    ");
                int agentId = -10;
                // Int32.TryParse always assigns its out value, so the -10 start value is
                // overwritten in every case; a DBNull agentid becomes an empty string, fails to
                // parse and leaves agentId at 0.
                Int32.TryParse(dtTick["agentid"].ToString(), out agentId);
                // The cached agent may come back null, and both the name span and the Unassign
                // button below depend on that, so a null result renders an empty name box with a
                // hidden Unassign link.
                Agent assignedAgent = AgentController.GetCachedAgent(agentId);
                @__w.Write("\r\n                                        <table>\r\n                           " +
                "                 <tr>\r\n                                                <td>\r\n           " +
                "                                         <div id=\"agentselecteddiv\">");
                // The assigned agent's client name is shown only when the lookup found an agent.
                if(assignedAgent != null) { 
                    @__w.Write("<span>");
                    @__w.Write(HttpUtility.HtmlEncode(assignedAgent.Client.Name));
                    @__w.Write("</span>");
                } 
                @__w.Write("</div>\r\n                                                    <div id=\"agentselec" +
                "tdiv\">\r\n                                                        <a class=\"delassigned b" +
                "tn\" href=\"#\" ");
                // Unassign is hidden when nobody is assigned, leaving Select agent as the only
                // visible action.
                if (assignedAgent == null) { 
                    @__w.Write("style=\"display: none;\"");
                }
                @__w.Write("><img width=\"16\" height=\"16\" alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/agent--minus.png\" align=\"absbottom\"/>&nbsp;");
                @__w.Write(LS.Tr.Do("Unassign"));
                @__w.Write("</a>\r\n                                                        <a id=\"agentassignb" +
                "tn\" class=\"btn\"><img width=\"16\" height=\"16\" alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/agent.png\" align=\"absbottom\"/>&nbsp;");
                @__w.Write(LS.Tr.Do("Select agent"));
                @__w.Write("</a>\r\n                                                        ");
                if(LS.User.Current().IsInRole(LS.Enums.Permission.ModifyTicketAgent)) { 
                    @__w.Write("\r\n                                                            <a id=\"assigntose" +
                    "lfeddit\" class=\"btn\" ");
                    // Set self is hidden when the ticket is already assigned to the current agent,
                    // since assigning it again would change nothing.
                    if(agentId == LS.User.Current().AgentId) { 
                        @__w.Write("style=\"display: none;\"");
                    } 
                    @__w.Write("><img width=\"16\" height=\"16\" alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/user--arrow.png\" align=\"absbottom\"/>&nbsp;");
                    @__w.Write(LS.Tr.Do("Set self"));
                    @__w.Write("</a>\r\n                                                        ");
                } 
                @__w.Write("\r\n                                                    </div>\r\n                  " +
                "                              </td>\r\n                                            </tr>" +
                "\r\n                                        </table>\r\n                                </" +
                "td>\r\n                            </tr>\r\n                        ");
            }

            // A four-cell row of non-breaking spaces in white text sits after the agent row and
            // before the custom-field rows; its id lets page styles or script find it.
            @__w.Write("\r\n                        <tr style=\"color: white;\" id=\"whiterow\">\r\n          " +
            "                  <td>\r\n                                &nbsp;\r\n                       " +
            "     </td>\r\n                            <td>\r\n                                &nbsp;\r" +
            "\n                            </td>\r\n                            <td>\r\n                 " +
            "               &nbsp;\r\n                            </td>\r\n                            <" +
            "td>\r\n                                &nbsp;\r\n                            </td>\r\n      " +
            "                  </tr>\r\n                \r\n                ");
            // Server.Execute runs the same page with action=getcustfields for this ticket and
            // writes that request's output into the current response, placing the custom-field
            // rows before the table is closed by the next write. The id is URL-encoded so it stays
            // one query-string value.
            Server.Execute(LS.General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getcustfields&ticketid=" + HttpUtility.UrlEncode(Request["id"]));
            @__w.Write("\r\n            </table>\r\n        </div>\r\n        <div style=\"display: inline-bl" +
            "ock; vertical-align: top;\">\r\n            ");

            // The SLA fieldset is shown with WorkWithSLA or when the current agent holds webrole 2
            // in the ticket's team. With a DBNull teamid the team query matches nothing, so only
            // the permission can show it.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.WorkWithSLA) || DB.ExecuteDataset(@"SELECT webroleid FROM htblagentteam WHERE agentid = @p1 AND teamid = @p2 AND webroleid = 2", DB.NewDBParameter("@p1", LS.User.Current().AgentId), DB.NewDBParameter("@p2", dtTick["teamid"])).Rows.Count > 0)
            {
                @__w.Write("\r\n            <fieldset>\r\n                <legend><b>\r\n                    " +
                "");
                @__w.Write(LS.Tr.Do("Service-level agreement"));
                @__w.Write("</b></legend>\r\n                <table width=\"100%\" id=\"secondtickettable\" st" +
                "yle=\"margin-top: 5px;\">\r\n                    ");
                // Both DBNull and an empty string render as an empty string here, so the
                // current-SLA rows, the New SLA time inputs and the Remove SLA checkbox are all
                // skipped when the ticket has no SLA name.
                if(dtTick["slaname"].ToString() != "") { 
                    @__w.Write("\r\n                    <tr>\r\n                        <td valign=\"top\" style=\"" +
                    "margin-bottom: 10px;\">\r\n                            <label>\r\n                            " +
                    "    ");
                    @__w.Write(LS.Tr.Do("Current SLA"));
                    @__w.Write(":</label>\r\n                        </td>\r\n                        <td valig" +
                    "n=\"top\" style=\"margin-bottom: 10px;\">\r\n                            ");
                    // SQL Server returns a datetime difference as an offset from 1900-01-01, so
                    // subtracting that date turns it back into the signed time left. For example,
                    // a deadline 2 h 15 m ahead comes back as 1900-01-01 02:15 and gives +02:15,
                    // while a deadline missed by 1 h 5 m comes back as 1899-12-31 22:55 and gives
                    // -01:05.
                    TimeSpan ts = ((DateTime)dtTick["slatime"]) - (DateTime.Parse("1900-01-01 00:00:00.000"));
                    // TimeSpan components carry the sign of the whole span, so mod is -1 for an
                    // overdue deadline and multiplying each component by it makes all of them
                    // non-negative for display.
                    int mod = ts.Ticks < 0 ? -1 : 1;
                       
                    // Red marks an overdue SLA or one with no days, no hours and at most 30
                    // minutes left; anything else is black. For example, 0 d 0 h 20 m is red, 0 d
                    // 0 h 31 m is black, 0 d 1 h 5 m is black, and any negative span is red
                    // whatever its size.
                    string color = ((ts.Days * mod == 0 && ts.Hours*mod == 0 && ts.Minutes*mod < 31) || mod == -1) ? "#ff0000" : "#000000";
                    @__w.Write("\r\n                            <span title=\" ");
                    // slatype mirrors resolvecalc: false means the countdown is to initial
                    // response and true means it is to resolution, the same switch the query used
                    // to choose the deadline column.
                    @__w.Write(!bool.Parse(dtTick["slatype"].ToString()) ? LS.Tr.Do("Initial response time") : LS.Tr.Do("Resolve time"));
                    @__w.Write("\"\r\n                                style=\"color: ");
                    @__w.Write(HttpUtility.HtmlEncode(color));
                    @__w.Write(";\">\r\n                                ");
                    @__w.Write(HttpUtility.HtmlEncode(dtTick["slaname"].ToString()));
                    @__w.Write(":&nbsp;<img style=\"margin-right: 5px;\" align=\"absbottom\" alt=\"\"\r\n           " +
                    "                         src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/");
                    // The icon follows the same switch as the title: the green clock while the
                    // initial response is pending, the alarm clock once the countdown is to
                    // resolution.
                    @__w.Write(!bool.Parse(dtTick["slatype"].ToString()) ? "clock_green" : "alarm-clock-select-remain");
                    @__w.Write(".png\"\r\n                                    width=\"16\" height=\"16\" /><b style" +
                    "=\"margin-right: 2px;\">");
                    // The minus sign is written separately and the components are made positive by
                    // mod. For the overdue example of -01:05 this prints "- 0d 1h 5m", and for
                    // +02:15 it prints "0d 2h 15m".
                    @__w.Write((mod < 0 ? "- " : "") + (ts.Days * mod) + "d " + (ts.Hours * mod) + "h " + (ts.Minutes * mod) + "m");
                    @__w.Write("</b></span>\r\n                        </td>\r\n                    </tr>\r\n  " +
                    "                  <tr>\r\n                        <td>\r\n                            <td>" +
                    "\r\n                            </td>\r\n                        </td>\r\n                 " +
                    "   </tr>\r\n                    <tr>\r\n                        <td valign=\"top\">\r\n      " +
                    "                      <label style=\"margin-left: 10px;\">\r\n                              " +
                    "  <input type=\"checkbox\" id=\"changeslatime\" name=\"changeslatime\" style=\"margin-top: 2px" +
                    "\" />&nbsp;");
                    @__w.Write(LS.Tr.Do("New SLA time"));
                    @__w.Write(":</label>\r\n                        </td>\r\n                        <td>\r\n       " +
                    "                     &nbsp;\r\n                        </td>\r\n                    </tr>" +
                    "\r\n                </table>\r\n                <br class=\"clear\" />\r\n                <d" +
                    "iv id=\"changeslatimeinput\" style=\"margin-left: 45px;\">\r\n                    <select c" +
                    "lass=\"selectp2\" name=\"sladay\" id=\"sladay\" data-width=\"65px\">\r\n                     " +
                    "   ");
                    // Days run from 0 to 30 with 1 preselected, so an untouched New SLA time input
                    // defaults to one day, zero hours and zero minutes.
                    for (int i = 0; i < 31; i++)
                    {
                        @__w.Write("\r\n                        <option value=\"");
                        @__w.Write(i);
                        @__w.Write("\" ");
                        if (i == 1) { 
                            @__w.Write("selected=\"selected\" ");
                        }
                        @__w.Write(">\r\n                            ");
                        @__w.Write(i);
                        @__w.Write("</option>\r\n                        ");
                    }
                    @__w.Write("\r\n                    </select>\r\n                    <span style=\"float: left" +
                    "; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                        " +
                    "");
                    @__w.Write(LS.Tr.Do("days"));
                    @__w.Write("\r\n                    </span>\r\n                    <select class=\"selectp2" +
                    "\" name=\"slahour\" id=\"slahour\" data-width=\"65px\">\r\n                        ");
                    // Hours run from 0 to 23 and minutes from 0 to 59, so together with days any
                    // time up to 30 d 23 h 59 m can be chosen, and no hour or minute option is
                    // preselected, leaving the first option at 0.
                    for (int i = 0; i < 24; i++)
                    {
                        @__w.Write("\r\n                        <option value=\"");
                        @__w.Write(i);
                        @__w.Write("\">\r\n                            ");
                        @__w.Write(i);
                        @__w.Write("</option>\r\n                        ");
                    }
                    @__w.Write("\r\n                    </select>\r\n                    <span style=\"float: lef" +
                    "t; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                        " +
                    "");
                    @__w.Write(LS.Tr.Do("hours"));
                    @__w.Write("\r\n                    </span>\r\n                    <select class=\"selectp2" +
                    "\" name=\"slaminute\" id=\"slaminute\" data-width=\"65px\">\r\n                        ");
                    for (int i = 0; i < 60; i++)
                    {
                        @__w.Write("\r\n                        <option value=\"");
                        @__w.Write(i);
                        @__w.Write("\">\r\n                            ");
                        @__w.Write(i);
                        @__w.Write("</option>\r\n                        ");
                    }
                    @__w.Write("\r\n                    </select>\r\n                    <span style=\"float: lef" +
                    "t; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                        " +
                    "");
                    @__w.Write(LS.Tr.Do("minutes"));
                    @__w.Write("</span>\r\n                </div>\r\n                <br class=\"clear\" />\r\n     " +
                    "           <table>\r\n                    <tr>\r\n                        <td valign=\"to" +
                    "p\">\r\n                            <label style=\"margin-left: 10px;\">\r\n                  " +
                    "              <input type=\"checkbox\" id=\"removeticketsla\" name=\"removeticketsla\" styl" +
                    "e=\"margin-top: 2px\" />&nbsp;");
                    // Remove SLA is offered only inside the block for tickets that already carry
                    // an SLA name.
                    @__w.Write(LS.Tr.Do("Remove SLA"));
                    @__w.Write("</label>\r\n                        </td>\r\n                        <td>\r\n       " +
                    "                     &nbsp;\r\n                        </td>\r\n                    </tr>\r" +
                    "\n                    ");
                }
                // The Create custom SLA checkbox and its inputs are written for every user who may
                // see the fieldset, whether or not the ticket already has an SLA.
                @__w.Write("\r\n                    <tr>\r\n                        <td valign=\"top\">\r\n       " +
                "                     <label style=\"margin-left: 10px;\">\r\n                              " +
                "  <input type=\"checkbox\" id=\"customticketsla\" name=\"customticketsla\" style=\"margin-top:" +
                " 2px\" />&nbsp;");
                @__w.Write(LS.Tr.Do("Create custom SLA"));
                @__w.Write(":</label>\r\n                        </td>\r\n                        <td>\r\n       " +
                "                     &nbsp;\r\n                        </td>\r\n                    </tr>" +
                "\r\n                </table>\r\n                <table id=\"customticketslainput\" style" +
                "=\"margin-left: 45px;\">\r\n                    <tr>\r\n                        <td>\r\n    " +
                "                        ");
                @__w.Write(LS.Tr.Do("Name"));
                @__w.Write(":\r\n                        </td>\r\n                        <td>\r\n          " +
                "                  <input type=\"text\" id=\"slaname\" name=\"slaname\" class=\"stylish\" value" +
                "=\"");
                // The custom SLA name field is prefilled with the translated text Custom SLA.
                @__w.Write(LS.Tr.Do("Custom SLA"));
                @__w.Write("\"\r\n                                style=\"width: 198px;\" />\r\n                  " +
                "      </td>\r\n                    </tr>\r\n                    <tr>\r\n                    " +
                "    <td>\r\n                            ");
                @__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Hours")));
                @__w.Write(":\r\n                        </td>\r\n                        <td>\r\n            " +
                "                <select class=\"selectp\" name=\"hours\" id=\"hours\">\r\n                    " +
                "            <option value=\"0\">");
                // The hours select posts 0 for calendar hours and 1 for business hours.
                @__w.Write(LS.Tr.Do("Calendar hours"));
                @__w.Write("</option>\r\n                                <option value=\"1\">");
                @__w.Write(LS.Tr.Do("Business hours"));
                @__w.Write("</option>\r\n                            </select>\r\n                        </" +
                "td>\r\n                    </tr>\r\n                    <tr>\r\n                        <t" +
                "d>\r\n                            ");
                @__w.Write(LS.Tr.Do("Initial response time"));
                @__w.Write(":\r\n                        </td>\r\n                        <td>\r\n              " +
                "              <div class=\"slashuve\">\r\n                                <select class" +
                "=\"selectp2\" id=\"sladay1\" name=\"sladay1\" data-width=\"65px\">\r\n                        " +
                "            ");
                // The initial-response picker uses the suffix 1 on its field names and the resolve
                // picker uses the suffix 2, so both can post at once; each defaults to one day
                // through the preselected day 1.
                for (int i = 0; i < 31; i++)
                {
                    @__w.Write("\r\n                                    <option value=\"");
                    @__w.Write(i);
                    @__w.Write("\" ");
                    if (i == 1) { 
                        @__w.Write("selected=\"selected\" ");
                    }
                    @__w.Write(">\r\n                                        ");
                    @__w.Write(i);
                    @__w.Write("</option>\r\n                                    ");
                }
                @__w.Write("\r\n                                </select>\r\n                                <" +
                "span style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n      " +
                "                              ");
                @__w.Write(LS.Tr.Do("days"));
                @__w.Write("\r\n                                </span>\r\n                                <selec" +
                "t class=\"selectp2\" id=\"slahour1\" name=\"slahour1\" data-width=\"65px\">\r\n                 " +
                "                   ");
                for (int i = 0; i < 24; i++)
                {
                    @__w.Write("\r\n                                    <option value=\"");
                    @__w.Write(i);
                    @__w.Write("\">\r\n                                        ");
                    @__w.Write(i);
                    @__w.Write("</option>\r\n                                    ");
                }
                @__w.Write("\r\n                                </select>\r\n                                <" +
                "span style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n      " +
                "                              ");
                @__w.Write(LS.Tr.Do("hours"));
                @__w.Write("\r\n                                </span>\r\n                                <selec" +
                "t class=\"selectp2\" id=\"slaminute1\" name=\"slaminute1\" data-width=\"65px\">\r\n              " +
                "                      ");
                for (int i = 0; i < 60; i++)
                {
                    @__w.Write("\r\n                                    <option value=\"");
                    @__w.Write(i);
                    @__w.Write("\">\r\n                                        ");
                    @__w.Write(i);
                    @__w.Write("</option>\r\n                                    ");
                }
                @__w.Write("\r\n                                </select>\r\n                                <" +
                "span style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n      " +
                "                              ");
                @__w.Write(LS.Tr.Do("minutes"));
                @__w.Write("</span>\r\n                            </div>\r\n                        </td>\r\n" +
                "                    </tr>\r\n                    <tr>\r\n                        <td>\r\n" +
                "                            ");
                @__w.Write(LS.Tr.Do("Resolve time"));
                @__w.Write(":\r\n                        </td>\r\n                        <td>\r\n              " +
                "              <div class=\"slashuve\">\r\n                                <select class" +
                "=\"selectp2\" id=\"sladay2\" name=\"sladay2\" data-width=\"65px\">\r\n                        " +
                "            ");
                // Same day range and default as the initial-response picker, posted under the
                // sladay2, slahour2 and slaminute2 names.
                for (int i = 0; i < 31; i++)
                {
                    @__w.Write("\r\n                                    <option value=\"");
                    @__w.Write(i);
                    @__w.Write("\" ");
                    if (i == 1) { 
                        @__w.Write("selected=\"selected\" ");
                    }
                    @__w.Write(">\r\n                                        ");
                    @__w.Write(i);
                    @__w.Write("</option>\r\n                                    ");
                }
                @__w.Write("\r\n                                </select>\r\n                                <" +
                "span style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n      " +
                "                              ");
                @__w.Write(LS.Tr.Do("days"));
                @__w.Write("\r\n                                </span>\r\n                                <selec" +
                "t class=\"selectp2\" id=\"slahour2\" name=\"slahour2\" data-width=\"65px\">\r\n                 " +
                "                   ");
                for (int i = 0; i < 24; i++)
                {
                    @__w.Write("\r\n                                    <option value=\"");
                    @__w.Write(i);
                    @__w.Write("\">\r\n                                        ");
                    @__w.Write(i);
                    @__w.Write("</option>\r\n                                    ");
                }
                @__w.Write("\r\n                                </select>\r\n                                <" +
                "span style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n      " +
                "                              ");
                @__w.Write(LS.Tr.Do("hours"));
                @__w.Write("\r\n                                </span>\r\n                                <selec" +
                "t class=\"selectp2\" id=\"slaminute2\" name=\"slaminute2\" data-width=\"65px\">\r\n              " +
                "                      ");
                for (int i = 0; i < 60; i++)
                {
                    @__w.Write("\r\n                                    <option value=\"");
                    @__w.Write(i);
                    @__w.Write("\">\r\n                                        ");
                    @__w.Write(i);
                    @__w.Write("</option>\r\n                                    ");
                }
                @__w.Write("\r\n                                </select>\r\n                                <" +
                "span style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n      " +
                "                              ");
                @__w.Write(LS.Tr.Do("minutes"));
                @__w.Write("</span>\r\n                            </div>\r\n                        </td>\r\n" +
                "                    </tr>\r\n                    <tr>\r\n                        <td>\r\n" +
                "                            <label style=\"font-weight: normal;\" for=\"nowdate\">\r\n        " +
                "                        ");
                // nowdate is checked by default, so the form posts it unless the user clears the
                // box.
                @__w.Write(LS.Tr.Do("Use now as start date"));
                @__w.Write("</label>\r\n                        </td>\r\n                        <td>\r\n        " +
                "                    <input type=\"checkbox\" checked=\"checked\" id=\"nowdate\" name=\"nowdate\"" +
                " />\r\n                        </td>\r\n                    </tr>\r\n                </tab" +
                "le>\r\n            </fieldset>\r\n            <br class=\"clear\" />\r\n            ");
            }

            // The Subscribers fieldset, including its existing rows, is written only for users
            // with TicketManageSubscribers.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.TicketManageSubscribers))
            {
                @__w.Write("\r\n            <fieldset>\r\n                <legend><b>\r\n                    " +
                "");
                @__w.Write(LS.Tr.Do("Subscribers"));
                @__w.Write("</b></legend>\r\n                ");
                // The inner joins keep only subscribers whose agent row and user row both exist,
                // so a subscription pointing at a missing agent or user is not listed.
                DataTable dtSubscribers = DB.ExecuteDataset(@"SELECT htblusers.name, htblagents.agentid, htblticketsubscribers.type FROM htblticketsubscribers 
                                                                        INNER JOIN htblagents ON htblagents.agentid = htblticketsubscribers.agentid INNER JOIN 
                                                                        htblusers ON htblusers.userid = htblagents.userid 
                                                                        WHERE htblticketsubscribers.ticketid = @p1", LS.DB.NewDBParameter("@p1", Request["id"]));
                @__w.Write("\r\n                <table id=\"editfrmsubscriberstable\" width=\"540\">\r\n                    <thead>\r\n                        <tr>\r\n                   " +
                "         <th width=\"222\" style=\"white-space: nowrap; padding-right: 7px;\">\r\n            " +
                "                    ");
                @__w.Write(LS.Tr.Do("Agent"));
                @__w.Write("\r\n                            </th>\r\n                            <th width=\"" +
                "70\" style=\"white-space: nowrap; padding-right: 7px;\">\r\n                                " +
                "");
                @__w.Write(LS.Tr.Do("Secondary agent"));
                @__w.Write("\r\n                            </th>\r\n                            <th width=\"" +
                "70\" style=\"white-space: nowrap; padding-right: 7px;\">\r\n                                " +
                "");
                @__w.Write(LS.Tr.Do("Internal notes only"));
                @__w.Write("\r\n                            </th>\r\n                            <th width=\"" +
                "70\" style=\"white-space: nowrap; padding-right: 7px;\">\r\n                                " +
                "");
                @__w.Write(LS.Tr.Do("Watch Only"));
                @__w.Write("\r\n                            </th>\r\n                            <th width=\"" +
                "70\" style=\"white-space: nowrap; padding-right: 7px;\">\r\n                                " +
                "&nbsp;\r\n                            </th>\r\n                        </tr>\r\n                 " +
                "   </thead>\r\n                    <tbody>\r\n                        ");
                foreach (DataRow dr in dtSubscribers.Rows)
                {
                    // Each subscriber row carries its agent id and subscription type as data
                    // attributes, and each icon cell below carries the type it stands for.
                    @__w.Write("\r\n                        <tr data-aid=\"");
                    @__w.Write(HttpUtility.HtmlEncode(dr["agentid"].ToString()));
                    @__w.Write("\" data-type=\"");
                    @__w.Write(HttpUtility.HtmlEncode(dr["type"].ToString()));
                    @__w.Write("\">\r\n                            <td style=\"white-space: nowrap;\">\r\n              " +
                    "                  ");
                    @__w.Write(HttpUtility.HtmlEncode(dr["name"].ToString()));
                    @__w.Write("\r\n                            </td>\r\n                            <td style=\"t" +
                    "ext-align: center; ");
                    // Of the three type cells only the one matching the row's type keeps full
                    // opacity; the others are dimmed to a quarter. For example, a type 2
                    // subscriber shows the note icon bright and the agent and eye icons dimmed.
                    if (dr["type"].ToString() != "1") { 
                        @__w.Write("opacity: 0.25; filter: alpha(opacity=25); ");
                    }
                    @__w.Write("\" data-type=\"1\" class=\"editfrmsubscriptionitem\">\r\n                              " +
                    "  <img alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/agent.png\" width=\"16\" height=\"16\" />\r\n                            </td" +
                    ">\r\n                            <td style=\"text-align: center; ");
                    if (dr["type"].ToString() != "2") { 
                        @__w.Write("opacity: 0.25; filter: alpha(opacity=25); ");
                    }
                    @__w.Write("\" data-type=\"2\" class=\"editfrmsubscriptionitem\">\r\n                              " +
                    "  <img alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/note.gif\" width=\"16\" height=\"16\" />\r\n                            </td>" +
                    "\r\n                            <td style=\"text-align: center; ");
                    if (dr["type"].ToString() != "3") { 
                        @__w.Write("opacity: 0.25; filter: alpha(opacity=25); ");
                    }
                    @__w.Write("\" data-type=\"3\" class=\"editfrmsubscriptionitem\">\r\n                              " +
                    "  <img alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/eye.png\" width=\"16\" height=\"16\" />\r\n                            </td>" +
                    "\r\n                            <td style=\"text-align: center;\" data-type=\"0\" class=\"rem" +
                    "editfrmsubscriber\">\r\n                                <img alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/delete.png\" width=\"10\" height=\"10\" />\r\n                            </" +
                    "td>\r\n                        </tr>\r\n                        ");
                }
                // The hidden template row starts as type 1, so its agent icon is bright and the
                // note and eye icons are dimmed, matching the data-type on the row.
                @__w.Write("\r\n                        <tr id=\"addsubscriptiontr\" data-type=\"1\" style=\"displa" +
                "y: none;\">\r\n                            <td style=\"white-space: nowrap;\">\r\n            " +
                "                    <select>\r\n                                    <option value=\"\">\r" +
                "\n                                    ");
                @__w.Write(LS.Tr.Do("None selected"));
                @__w.Write("...</option>\r\n                                    ");
                foreach (Agent agent in AgentController.GetClonedCachedAgents().Values)
                {
                    // Only active agents whose client id is above 0 are offered as new
                    // subscribers; the first option has an empty value and reads None selected.
                    if (agent.Active && agent.Client.ClientID > 0)
                    {
                        @__w.Write("\r\n                                            <option value=\"");
                        @__w.Write(agent.AgentID);
                        @__w.Write("\">");
                        @__w.Write(HttpUtility.HtmlEncode(agent.Client.Name));
                        @__w.Write("</option>\r\n                                        ");
                    }
                }
                @__w.Write("\r\n                                </select>\r\n                            </td" +
                ">\r\n                            <td style=\"text-align: center;\" data-type=\"1\" class=\"ed" +
                "itfrmsubscriptionitem\">\r\n                                <img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/agent.png\" width=\"16\" height=\"16\" />\r\n                            </" +
                "td>\r\n                            <td style=\"text-align: center; opacity: 0.25; filter: " +
                "alpha(opacity=25);\" data-type=\"2\"\r\n                                class=\"editfrmsubscri" +
                "ptionitem\">\r\n                                <img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/note.gif\" width=\"16\" height=\"16\" />\r\n                            </" +
                "td>\r\n                            <td style=\"text-align: center; opacity: 0.25; filter: " +
                "alpha(opacity=25);\" data-type=\"3\"\r\n                                class=\"editfrmsubscri" +
                "ptionitem\">\r\n                                <img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/eye.png\" width=\"16\" height=\"16\" />\r\n                            </" +
                "td>\r\n                            <td style=\"text-align: center; data-type=\"0\" class=\"r" +
                "emeditfrmsubscriber\">\r\n                                <img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/delete.png\" width=\"10\" height=\"10\" />\r\n                            </" +
                "td>\r\n                        </tr>\r\n                    </tbody>\r\n                " +
                "</table>\r\n                <div style=\"margin-top: 10px; margin-bottom: 5px;\">\r\n          " +
                "          <a style=\"margin-left: 3px; margin-top: -4px;\" href=\"#\" id=\"addeditfrmsubscri" +
                "ber\"\r\n                        class=\"btn\" title=\"");
                @__w.Write(LS.Tr.Do("add subscriber"));
                @__w.Write("\">\r\n                        <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/plus.png\" alt=\"");
                @__w.Write(LS.Tr.Do("add subscriber"));
                @__w.Write("\" /></a>\r\n                </div>\r\n            </fieldset>\r\n            ");
            }

            @__w.Write("\r\n        </div>\r\n        <br class=\"clear\" />\r\n        <input type=\"hidden\" na" +
            "me=\"editfrmsubscribers\" id=\"editfrmsubscribers\" value=\"\" />\r\n        <input type=\"h" +
            "idden\" name=\"editfrmsubscribersremove\" id=\"editfrmsubscribersremove\" value=\"\" />\r\n  " +
            "      <input type=\"hidden\" name=\"tid\" id=\"tid\" value=\"");
            // tid repeats the ticket id, HTML-encoded, so the posted form identifies which ticket
            // it edits.
            @__w.Write(HttpUtility.HtmlEncode(Request["id"]));
            // The custom-field, subscriber and removal inputs are written with empty values here,
            // and the agent input starts at -2.
            @__w.Write("\" />\r\n        <div style=\"display: none;\" id=\"ticketisbeingedited\">\r\n        </" +
            "div>\r\n        <input type=\"hidden\" id=\"customfields\" name=\"customfields\" />\r\n       " +
            " <input type=\"hidden\" id=\"customfieldsIndependant\" name=\"customfieldsIndependant\" />\r\n " +
            "       <input type=\"hidden\" id=\"deletedCustomFields\" name=\"deletedCustomFields\" />\r\n   " +
            "     <input type=\"hidden\" id=\"agent\" name=\"agent\" value=\"-2\"/>\r\n        ");
        }
    }
}

#pragma warning restore 1591
