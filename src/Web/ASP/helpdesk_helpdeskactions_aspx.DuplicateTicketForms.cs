/*
 * Renders the markup of three helpdesk popup forms and a custom-field picker for a ticket, writing
 * HTML straight to the writer instead of building child controls. Each __BuildControl method
 * creates an HtmlForm, stores it in a page field and hooks a private render method through
 * SetRenderMethodDelegate, so the database queries behind a form run only when that form is
 * rendered. The render methods read the ticket id from the request (tid for the field picker, id
 * for the forms), query the database through LS.DB, and emit table or list markup whose ids and
 * data attributes carry record ids. Labels go through LS.Tr.Do, and database text is mostly passed
 * through HtmlEncode before it is written.
 */
using System;
using System.Web;
using System.Data;
using LS;
using LS.Enums;
using LS.Models.Helpdesk;
using LS.Controllers.Helpdesk;

namespace ASP
{
public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler
{

    /// <summary>
    /// Lists the custom fields not yet attached to the ticket named by the tid request value, one
    /// dd element per field. int.Parse throws when tid is missing or not a number, so in that case
    /// only the hidden fieldid input has been written. With no free fields the dl is written empty.
    /// </summary>
    private void __Rendercustomfieldselect(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
    {
        // The fieldid input is written with no value; nothing in this method sets one.
        __w.Write("\r\n<input type=\"hidden\" id=\"fieldid\" name=\"fieldid\" />\r\n");

        // The subquery drops every field id already linked to this ticket in
        // htblticketcustomfield, so a field already on the ticket is never offered again.
        DataTable dt = LS.DB.ExecuteDataset("SELECT fieldid,name,type,labeltext FROM htblcustomfields WHERE fieldid NOT IN (SELECT fieldid FROM htblticketcustomfield WHERE ticketid=@tid)",
            LS.DB.NewDBParameter("@tid", int.Parse(Request["tid"]))
        );
        __w.Write("\r\n<dl>\r\n    ");
        foreach (DataRow dr in dt.Rows)
        {
            __w.Write("\r\n    <dd data-aid=\"");
            // The field id goes into data-aid, and the name and label text are shown encoded.
            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["fieldid"]));
            __w.Write("\">\r\n        ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["name"]));
            __w.Write("\r\n        (");
            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["labeltext"]));
            __w.Write(")</dd>\r\n    ");
        }
        __w.Write("\r\n</dl>\r\n");

    }
    /// <summary>
    /// Creates the duplicate-ticket form and stores it in the duplicateticketfrm field. The form
    /// tag carries the attributes set here, while its inner HTML comes from
    /// __Renderduplicateticketfrm at render time; multipart/form-data lets the post carry file
    /// content.
    /// </summary>
    System.Web.UI.HtmlControls.HtmlForm __BuildControlduplicateticketfrm()
    {
        System.Web.UI.HtmlControls.HtmlForm __ctrl;
        this.duplicateticketfrm = __ctrl = new System.Web.UI.HtmlControls.HtmlForm();
        __ctrl.ID = "duplicateticketfrm";
        __ctrl.Method = "post";
        __ctrl.Attributes["class"] = "frmConfigPopup";
        __ctrl.Enctype = "multipart/form-data";
        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderduplicateticketfrm));
        return __ctrl;
    }
    /// <summary>
    /// Renders the fields for copying the ticket named by the id request value, each prefilled from
    /// that ticket. The order matters: the ticket row is read and adjusted (default agent,
    /// rewritten inline images) before any markup that uses it is written.
    /// </summary>
    private void __Renderduplicateticketfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
    {
        __w.Write("\r\n");

        // Loads the ticket with its sender, its optional team (left join, so teamid may be DBNull)
        // and its note of type 3, which serves as the description. Every later use reads Rows[0]:
        // if the ticket or such a note is missing, that lookup throws, and if the joins yield
        // several rows only the first is used.
        DataTable dt = LS.DB.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.tickettypeid, htblticket.ticketstateid, htblticket.subject, htblnotes.note AS description, htblnotes.noteid, htblticket.fromuserid, htblusers.name,
                                                    htblticket.agentid, htblusers.userdomain, htblticketteam.teamid, htblticket.priority FROM htblticket INNER JOIN htblusers ON htblusers.userid = htblticket.fromuserid LEFT OUTER JOIN 
                                                    htblticketteam ON htblticket.ticketid = htblticketteam.ticketid INNER JOIN htblnotes ON htblnotes.ticketid = htblticket.ticketid 
                                                    WHERE htblticket.ticketid = @p1 AND htblnotes.notetype = 3", LS.DB.NewDBParameter("@p1", Request["id"]));

        // An unassigned ticket has a DBNull agentid, whose ToString is empty; the current user's
        // agent id is put in its place so the agent list below preselects that agent. The change
        // stays in this in-memory DataTable.
        if (dt.Rows[0]["agentid"].ToString() == "")
        {
            dt.Rows[0]["agentid"] = LS.User.Current().AgentId;
        }
        // Active agents with a positive user id, sorted by name; the outer SELECT wraps the
        // filtered set so ORDER BY applies to it.
        DataTable dtAgents = LS.DB.ExecuteDataset(@"SELECT * FROM (SELECT htblagents.agentid, htblusers.name FROM htblagents
                                                    INNER JOIN htblusers ON htblusers.userid = htblagents.userid WHERE htblusers.userid > 0 AND active = 1 ) as results ORDER BY results.name");

        // Users linked to the ticket as CC; each becomes a checked checkbox below, and the CC row
        // is left out entirely when there are none.
        DataTable dtCCusers = LS.DB.ExecuteDataset(@"SELECT htblusers.name, htblusers.userid FROM htblticketuserrelation INNER JOIN htblusers ON htblticketuserrelation.userid = htblusers.userid WHERE htblticketuserrelation.ticketid = @ticketid", LS.DB.NewDBParameter("@ticketid", Request["id"]));

        // The loop below rebuilds the description in data, replacing each inline image reference
        // src="cid:..." with a link to the getattachement action. start marks how much of noteow
        // has already been copied.
        string data = "";
        string noteow = dt.Rows[0]["description"].ToString();
        string uid = "";
        int start = 0;

        // The loop runs while the uncopied tail still contains src="cid:; a note without one skips
        // the loop and is copied whole after it.
        while (noteow.Substring(start, noteow.Length - start).IndexOf("src=\"cid:") > -1)
        {
            // pos is the absolute index of the next match, found in the tail and shifted back by
            // start. end is the index of the closing quote after the 9-character src="cid: prefix,
            // so the content id lies between pos+9 and end.
            int pos = noteow.Substring(start, noteow.Length - start).IndexOf("src=\"cid:") + start;
            int end = noteow.Substring(pos + 9).IndexOf('"') + pos + 9;

            try
            {
                // Looks up the file uid of the attachment with this content id on the same note.
                // Any failure, including no matching row, is caught and ignored, and the rewrite
                // goes on.
                uid = LS.DB.ExecuteDataset("select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2", LS.DB.NewDBParameter("@p1", noteow.Substring(pos + 9, end - pos - 9)),
                    LS.DB.NewDBParameter("@p2", dt.Rows[0]["noteid"])).Rows[0][0].ToString();
            }
            catch { }

            // Copies text up to and including src=" (pos+5), then the attachment URL with uid and
            // note id, then a closing quote; start then skips the old quote. Example: for <img
            // src="cid:abc"> pos is 5, end is 17, the content id is abc, the copied prefix is <img
            // src=" and start becomes 18, so only the final > is left to append after the loop.
            data += noteow.Substring(start, pos + 5 - (start)) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + uid + "&nid=" + dt.Rows[0]["noteid"] + "\"";
            start = end + 1;
        }
        // Appends whatever follows the last match, or the whole note when it had no cid reference.
        data += noteow.Substring(start, noteow.Length - start);

        // The rewritten text replaces the description in the row and is HTML-encoded into the
        // textarea below.
        dt.Rows[0]["description"] = data;

        // One row per distinct file attached to any note of the ticket, skipping files listed in
        // htblfooterattachements. Grouping by fileid collapses a file attached to several notes
        // into its highest attachment id and file name, and rows come in ascending attachment id
        // order.
        DataTable dtattachments = LS.DB.ExecuteDataset("SELECT MAX(htblattachements.attachmentid) AS attachmentid, MAX(htblattachements.filename) AS filename FROM htblnotes INNER JOIN htblattachements ON htblnotes.noteid = htblattachements.noteid INNER JOIN htblfiles ON htblattachements.fileid = htblfiles.fileid WHERE (htblnotes.ticketid = @tid) AND htblfiles.fileid NOT IN (SELECT fileid FROM htblfooterattachements) GROUP BY htblattachements.fileid ORDER BY attachmentid ASC",
                                                       LS.DB.NewDBParameter("@tid", Request["id"]));

        // Subject and description are HTML-encoded so quotes and angle brackets in them cannot
        // close the attribute or the textarea early.
        __w.Write("\r\n<table cellpadding=\"1\">\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label>\r\n                ");
        __w.Write(LS.Tr.Do("Subject"));
        __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" style=\"width: 350px; padding: 3px 10px;\" value=\"");
        __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["subject"]));
        __w.Write("\"\r\n                id=\"subject\" name=\"subject\" class=\"type stylish\" />\r\n        </td>\r\n    </tr>\r\n    <tr id=\"duplicatedescriptiontr\">\r\n        <td valign=\"top\">\r\n            <label>\r\n                ");
        __w.Write(LS.Tr.Do("Description"));
        __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <textarea id=\"duplicatedescription\" name=\"duplicatedescription\">");
        __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["description"]));
        __w.Write("</textarea>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label style=\"margin-top: 5px;\">\r\n                ");
        __w.Write(LS.Tr.Do("User for ticket copy"));
        __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <div id=\"clientforcopy\" style=\"float: left; margin-top: 5px; margin-bottom: 15px;\">\r\n                ");
        // Shows the ticket's original sender; that user's id goes into the clientforcopydata
        // hidden input at the end of the form.
        __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["name"]));
        __w.Write("<span style=\"font-size: 11px; margin-left: 3px;\">(");
        __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["userdomain"]));
        __w.Write(")</span></div>\r\n            <a href=\"#\" id=\"changeclientforcopy\" class=\"btn\" style=\"float: left; margin-left: 5px\">\r\n                <img alt=\"\" src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/edit.png\" align=\"absbottom\" />&nbsp;");
        __w.Write(LS.Tr.Do("Change user"));
        __w.Write("</a>\r\n        </td>\r\n    </tr>\r\n    ");

        if (dtCCusers.Rows.Count > 0)
        {
            __w.Write("\r\n        <tr>\r\n            <td valign=\"top\"><label>");
            __w.Write(LS.Tr.Do("CC users"));
            __w.Write(":</label>\r\n            </td>\r\n            <td>\r\n                <a style=\"margin-left: 5px;\" href=\"#\" id=\"unselectdupccusers\">");
            __w.Write(LS.Tr.Do("Unselect all"));
            __w.Write("</a>\r\n                <br />\r\n                <ul style=\"list-style: none; margin: 0px; padding: 0px;\" id=\"dupccuserslist\">\r\n                    ");
            // Each CC user's id appears in the checkbox id, the label's for and data-uid, and
            // every box starts checked.
            foreach (DataRow r in dtCCusers.Rows)
            {
                __w.Write("\r\n                    <li style=\"float: left; margin-right: 10px;\">\r\n                        <table>\r\n                            <tr>\r\n                                <td><input id=\"dupccuser");
                __w.Write(System.Web.HttpUtility.HtmlEncode(r["userid"]));
                __w.Write("\" type=\"checkbox\" checked=\"checked\" data-uid=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(r["userid"]));
                __w.Write("\"/></td>\r\n                                <td><label for=\"dupccuser");
                __w.Write(System.Web.HttpUtility.HtmlEncode(r["userid"]));
                __w.Write("\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(r["name"]));
                __w.Write("</label></td>\r\n                            </tr> \r\n                        </table>\r\n                    </li>\r\n                    ");
            }
            __w.Write("\r\n                </ul>\r\n            </td>\r\n        </tr>\r\n    ");
        }
        __w.Write("\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"agentforcopy\">\r\n                ");
        __w.Write(LS.Tr.Do("Agent for ticket copy"));
        // Value 0 means no agent; since a select shows its first option when none is marked, this
        // one appears when no listed agent matches the ticket's agent id.
        __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <select id=\"agentforcopy\" name=\"agentforcopy\" class=\"selectp\">\r\n                <option value=\"0\">");
        __w.Write(LS.Tr.Do("None selected"));
        __w.Write("...</option>\r\n                ");
        foreach (DataRow dr in dtAgents.Rows)
        {
            __w.Write("\r\n                <option value=\"");
            __w.Write(dr["agentid"]);
            __w.Write("\" ");
            // Ids are compared as strings because the row value may be the original column value
            // or the current user's agent id set above.
            if (dt.Rows[0]["agentid"].ToString() == dr["agentid"].ToString())
            {
                __w.Write("selected=\"selected\"\r\n                    ");
            }
            __w.Write(">\r\n                    ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["name"]));
            __w.Write("</option>\r\n                ");
        }
        __w.Write("\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"type\">\r\n                ");
        __w.Write(LS.Tr.Do("Type"));
        __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <select id=\"type\" name=\"type\" class=\"selectp\">\r\n                ");
        // Types, states, priorities and teams come from the controllers' cached, cloned
        // collections rather than from queries in this method.
        foreach (TicketType tt in TicketTypeController.GetClonedCachedTicketTypes().Values)
        {
            // data-content holds HTML for a styled option, so the translated name is encoded
            // twice: once for that inner HTML and once for the attribute around it. The visible
            // option text is encoded once.
            __w.Write("\r\n                <option data-content=\"<img align='absbottom' src='");
            __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/icons/");
            __w.Write(tt.Icon);
            __w.Write("'>  ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(tt.GetNameTranslation(LS.User.Current().Lang))));
            __w.Write("\"\r\n                    value=\"");
            __w.Write(tt.TicketTypeID);
            __w.Write("\" ");
            // The unboxing cast needs tickettypeid to hold an int; a DBNull or any other type
            // throws InvalidCastException.
            if (tt.TicketTypeID == (int)dt.Rows[0]["tickettypeid"])
            {
                __w.Write("selected=\"selected\" ");
            }
            __w.Write(">\r\n                    ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(tt.GetNameTranslation(LS.User.Current().Lang)));
            __w.Write("</option>\r\n                ");
        }
        __w.Write("\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"state\">\r\n                ");
        __w.Write(LS.Tr.Do("State"));
        __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <select id=\"state\" name=\"state\" class=\"selectp\">\r\n                ");
        foreach (State st in StateController.GetClonedCachedStates().Values)
        {
            __w.Write("\r\n                <option data-content=\"<span style='color: ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(st.Color));
            __w.Write(";'>");
            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(st.GetNameTranslation(LS.User.Current().Lang))));
            __w.Write("</span>\"\r\n                    value=\"");
            __w.Write(st.StateID);
            __w.Write("\" ");
            // Same unboxing rule as the type list: ticketstateid must hold an int.
            if (st.StateID == (int)dt.Rows[0]["ticketstateid"])
            {
                __w.Write("selected=\"selected\"\r\n                    ");
            }
            __w.Write(">\r\n                    ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(st.GetNameTranslation(LS.User.Current().Lang)));
            __w.Write("</option>\r\n                ");
        }
        __w.Write("\r\n\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"priority\">\r\n                ");
        __w.Write(LS.Tr.Do("Priority"));
        __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <select id=\"priority\" name=\"priority\" class=\"selectp\">\r\n                ");
        foreach (Priority pr in PriorityController.GetClonedCachedPriorities().Values)
        {
            __w.Write("\r\n                <option value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(pr.PriorityID));
            __w.Write("\" data-content=\"<span style='color: ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(pr.Color));
            __w.Write(";'>");
            // UCaseFirst runs on the translated name before both encodings, the same way as for
            // the option text.
            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(LS.Strings.UCaseFirst(pr.GetNameTranslation(LS.User.Current().Lang)))));
            __w.Write("</span>\"\r\n                    ");
            // priority is unboxed to int as well, so a null or non-int value throws here.
            if (pr.PriorityID == (int)dt.Rows[0]["priority"])
            {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(">\r\n                    ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.UCaseFirst(pr.GetNameTranslation(LS.User.Current().Lang))));
            __w.Write("</option>\r\n                ");
        }
        __w.Write("\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"team\">\r\n                ");
        __w.Write(LS.Tr.Do("Team"));
        __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <select id=\"team\" name=\"team\" class=\"selectp\">\r\n                ");
        foreach (Team team in TeamController.GetClonedCachedTeams().Values)
        {
            __w.Write("\r\n                <option value=\"");
            __w.Write(team.TeamID);
            __w.Write("\" data-content=\"<span style='color: ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(team.Color));
            __w.Write(";'>");
            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(team.GetNameTranslation(LS.User.Current().Lang))));
            __w.Write("</span>\"\r\n                    ");
            // teamid is DBNull when the ticket has no team; the check runs first so the int cast
            // is skipped, and then no team option is marked selected.
            if (!(dt.Rows[0]["teamid"] is DBNull) && team.TeamID == (int)dt.Rows[0]["teamid"])
            {
                __w.Write("selected=\"selected\"\r\n                    ");
            }
            __w.Write(">\r\n                    ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(team.GetNameTranslation(LS.User.Current().Lang)));
            __w.Write("</option>\r\n                ");
        }
        __w.Write("\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    ");
        // The follow-up row appears only for users holding CanUseFollowUpOnTickets.
        if (LS.User.Current().IsInRole(LS.Enums.Permission.CanUseFollowUpOnTickets))
        {
            __w.Write("\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"followup\">");
            __w.Write(LS.Tr.Do("Follow up"));
            // Option values encode the choice: -3 none, 0 today, 7, 15 or 30 days, -1 no date and
            // -2 custom, alongside the hidden followuptable whose custfol input starts at 7 days.
            __w.Write(":</label>\r\n            </td>\r\n            <td>\r\n                <select id=\"followuptype\" name=\"followuptype\" class=\"selectp\" style=\"float: left;\">\r\n                    <option value=\"-3\">");
            __w.Write(LS.Tr.Do("None"));
            __w.Write("</option>\r\n                    <option value=\"0\" data-content=\"<img align='absbottom' src='");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/flag_red.png'> ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Tr.Do("Today")));
            __w.Write("\">");
            __w.Write(LS.Tr.Do("Today"));
            __w.Write("</option>\r\n                    <option value=\"7\" data-content=\"<img align='absbottom' src='");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/flag_orange.png'> 7 ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Tr.Do("days")));
            __w.Write("\">7 ");
            __w.Write(LS.Tr.Do("days"));
            __w.Write("</option>\r\n                    <option value=\"15\" data-content=\"<img align='absbottom' src='");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/flag_yellow.png'> 15 ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Tr.Do("days")));
            __w.Write("\">15 ");
            __w.Write(LS.Tr.Do("days"));
            __w.Write("</option>\r\n                    <option value=\"30\" data-content=\"<img align='absbottom' src='");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/flag_yellow.png'> 30 ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Tr.Do("days")));
            __w.Write("\">30 ");
            __w.Write(LS.Tr.Do("days"));
            __w.Write("</option>\r\n                    <option value=\"-1\" data-content=\"<img align='absbottom' src='");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/flag_blue.png'> ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Tr.Do("No date")));
            __w.Write("\">");
            __w.Write(LS.Tr.Do("No date"));
            __w.Write("</option>\r\n                    <option value=\"-2\" data-content=\"<img align='absbottom' src='");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/flag_purple.png'> ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Tr.Do("Custom...")));
            __w.Write("\">");
            __w.Write(LS.Tr.Do("Custom..."));
            __w.Write("</option>\r\n                </select>\r\n                <table id=\"followuptable\" style=\"display: none; float: left; margin-left: 10px;\">\r\n                    <tr>\r\n                        <td>\r\n                            <label>\r\n                                ");
            __w.Write(LS.Tr.Do("Follow up within"));
            __w.Write("</label>\r\n                        </td>\r\n                        <td>\r\n                            <input type=\"text\" class=\"number stylish required\" id=\"custfol\" name=\"custfol\" style=\"width: 50px;\" value=\"7\" />\r\n                        </td>\r\n                        <td>\r\n                            <label>\r\n                                ");
            __w.Write(LS.Tr.Do("days"));
            __w.Write("</label>\r\n                        </td>\r\n                        <td>\r\n                            <input type=\"hidden\" id=\"followupdate\" />\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n    ");
        }
        __w.Write("\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"team\">\r\n                ");
        __w.Write(LS.Tr.Do("Included attachments"));
        __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <a style=\"margin-left: 5px;\" href=\"#\" id=\"unselectdupattach\">");
        __w.Write(LS.Tr.Do("Unselect all"));
        __w.Write("</a>\r\n            <br />\r\n            <ul id=\"dupattachtbl\" style=\"list-style: none; margin: 0px; padding: 0px;\">\r\n                ");
        // Each checkbox carries its attachment id in data-id and in the id its label points to;
        // all start checked, and the icon file name comes from LS.General.GetIcon for the file
        // name.
        foreach (DataRow dr in dtattachments.Rows)
        {
            __w.Write("\r\n                    <li style=\"float: left; margin-right: 10px;\">\r\n                        <table>\r\n                            <tr>\r\n                                <td><input type=\"checkbox\" data-id=\"");
            __w.Write(dr["attachmentid"]);
            __w.Write("\" id=\"dupattachid");
            __w.Write(dr["attachmentid"]);
            __w.Write("\" checked=\"checked\" />\r\n                                </td>\r\n                                <td>\r\n                                    <label for=\"dupattachid");
            __w.Write(dr["attachmentid"]);
            __w.Write("\">\r\n                                        <img align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetIcon(dr["filename"].ToString())));
            __w.Write("\" alt=\"\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["filename"]));
            __w.Write("\r\n                                    </label>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </li>\r\n                ");
        }
        // clientforcopydata starts as the source ticket's sender id; dupattach and dupccusers are
        // written empty and nothing in this method fills them.
        __w.Write("\r\n            </ul>\r\n        </td>\r\n    </tr>\r\n</table>\r\n<input type=\"hidden\" id=\"clientforcopydata\" name=\"clientforcopydata\" value=\"");
        __w.Write(dt.Rows[0]["fromuserid"]);
        __w.Write("\" />\r\n<input type=\"hidden\" id=\"dupattach\" name=\"dupattach\" />\r\n<input type=\"hidden\" id=\"dupccusers\" name=\"dupccusers\" />\r\n");

    }
    /// <summary>
    /// Builds the form for adding outside users to the ticket in the same way as the duplicate
    /// form, with a 500px maximum width; its content comes from __Renderaddfromoutsidefrm.
    /// </summary>
    System.Web.UI.HtmlControls.HtmlForm __BuildControladdfromoutsidefrm()
    {
        System.Web.UI.HtmlControls.HtmlForm __ctrl;
        this.addfromoutsidefrm = __ctrl = new System.Web.UI.HtmlControls.HtmlForm();
        __ctrl.ID = "addfromoutsidefrm";
        __ctrl.Method = "post";
        __ctrl.Attributes["class"] = "frmConfigPopup";
        __ctrl.Enctype = "multipart/form-data";
        __ctrl.Attributes["style"] = "max-width: 500px;";
        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddfromoutsidefrm));
        return __ctrl;
    }
    /// <summary>
    /// Lists the ticket's known users, then offers as checkboxes the note authors the ticket does
    /// not yet recognize.
    /// </summary>
    private void __Renderaddfromoutsidefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
    {
        __w.Write("\r\n");

        // Known users: distinct note authors on this ticket who are its sender or are linked in
        // htblticketuserrelation. A linked user with no note on the ticket is not listed, because
        // the query starts from notes.
        DataTable currentusers = LS.DB.ExecuteDataset(@"SELECT DISTINCT htblnotes.userid, htblusers.name, htblusers.email FROM htblnotes INNER JOIN 
                                                        htblusers ON htblusers.userid = htblnotes.userid INNER JOIN htblticket ON htblticket.ticketid = htblnotes.ticketid 
                                                        WHERE htblnotes.ticketid = @p1 AND (htblticket.fromuserid = htblnotes.userid OR htblusers.userid IN (SELECT userid FROM htblticketuserrelation WHERE ticketid = @p1))",
            LS.DB.NewDBParameter("@p1", Request["id"]));

        // Unrecognized users: distinct note authors who are not the sender, not linked to the
        // ticket and not agents. The two lists cannot overlap, since the first requires sender or
        // link and the second excludes both.
        DataTable dt = LS.DB.ExecuteDataset(@"SELECT DISTINCT htblnotes.userid, htblusers.name, htblusers.email
                                                        FROM htblnotes INNER JOIN htblticket ON htblticket.ticketid = htblnotes.ticketid INNER JOIN 
                                                        htblusers ON htblusers.userid = htblnotes.userid 
                                                        WHERE htblticket.ticketid = @p1 AND htblticket.fromuserid <> htblnotes.userid AND htblnotes.userid NOT IN 
                                                        (SELECT userid FROM htblticketuserrelation WHERE ticketid = @p1)
                                                        AND htblnotes.userid NOT IN (SELECT userid FROM htblagents)",
            LS.DB.NewDBParameter("@p1", Request["id"]));

        __w.Write("\r\n<p>\r\n    <b>\r\n        ");
        __w.Write(LS.Tr.Do("Current users"));
        __w.Write(":</b></p>\r\n<ul style=\"margin: 0px;\">\r\n    ");
        foreach (DataRow dr in currentusers.Rows)
        {
            __w.Write("\r\n        <li style=\"padding-top: 3px;\" class=\"popup\" rel=\"hdu||");
            __w.Write(dr["userid"]);
            __w.Write("\">\r\n            <span>");
            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["name"]));
            __w.Write("</span>\r\n            <br />\r\n            <span style=\"color: #888;\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["email"]));
            __w.Write("</span>\r\n        </li>\r\n    ");
        }
        __w.Write("\r\n</ul>\r\n<br />\r\n<p>\r\n    <b>\r\n        ");
        // The plural wording is used only when more than one user is found; zero or one uses the
        // singular, and with zero the table below stays empty.
        __w.Write(dt.Rows.Count > 1 ? LS.Tr.Do("Add these unrecognized users to the ticket") : LS.Tr.Do("Add this unrecognized user to the ticket"));
        __w.Write("?</b></p>\r\n<table style=\"margin-left: 20px; width: 480px;\">\r\n    <tbody>\r\n        ");
        // Each row's checkbox starts checked and carries the user id in its id and data-uid; the
        // cctoadd hidden input after the table is written empty.
        foreach (DataRow dr in dt.Rows)
        {
            __w.Write("\r\n        <tr class=\"popup\" rel=\"hdu||");
            __w.Write(dr["userid"]);
            __w.Write("\">\r\n            <td valign=\"top\">\r\n                <input checked=\"checked\" type=\"checkbox\" id=\"outsideuser");
            __w.Write(dr["userid"]);
            __w.Write("\" data-uid=\"");
            __w.Write(dr["userid"]);
            __w.Write("\" />\r\n            </td>\r\n            <td valign=\"top\">\r\n                <label for=\"outsideuser");
            __w.Write(dr["userid"]);
            __w.Write("\">\r\n                    <span>");
            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["name"]));
            __w.Write("</span>\r\n                    <br />\r\n                    <span style=\"color: #888;\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["email"]));
            __w.Write("</span>\r\n                </label>\r\n            </td>\r\n        </tr>\r\n        ");
        }
        __w.Write("\r\n    </tbody>\r\n</table>\r\n<input type=\"hidden\" id=\"cctoadd\" name=\"cctoadd\" />\r\n");

    }
    /// <summary>
    /// Builds the asset form for a new ticket with a fixed size. Unlike the other builders it sets
    /// no method or enctype, so HtmlForm's defaults apply; its content comes from
    /// __Renderaddassetnewticketfrm.
    /// </summary>
    System.Web.UI.HtmlControls.HtmlForm __BuildControladdassetnewticketfrm()
    {
        System.Web.UI.HtmlControls.HtmlForm __ctrl;
        this.addassetnewticketfrm = __ctrl = new System.Web.UI.HtmlControls.HtmlForm();
        __ctrl.ID = "addassetnewticketfrm";
        __ctrl.Attributes["class"] = "frmConfigPopup";
        __ctrl.Attributes["style"] = "min-height: 350px; *height: 350px; width: 440px;";
        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddassetnewticketfrm));
        return __ctrl;
    }
}
}
