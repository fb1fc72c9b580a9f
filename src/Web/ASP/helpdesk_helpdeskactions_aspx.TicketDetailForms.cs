/*
 * Builds the markup for several ticket popup forms on the helpdesk actions page: picking a new
 * team and subscription type, editing a ticket's subject and description, reading the subject
 * change history, setting time worked on a note, and choosing which ticket and custom fields are
 * shown. Each __BuildControl method creates an HtmlForm, stores it in a page field, sets post and
 * multipart attributes and points its render delegate at a matching __Render method, which then
 * writes HTML straight to the HtmlTextWriter. The render methods take their input from request
 * values (tid, id, nid, current), from parameterized queries and from cached team and custom-field
 * dictionaries. They also read the current user's language, permissions and date format, and write
 * hidden inputs that carry the chosen values back when the form is posted.
 */
namespace ASP {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    
    
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Writes the team picker as a list of li items, each carrying its TeamID in data-tid and
        /// its color inline, then an optional block of subscription choices, then two hidden
        /// inputs. The hidden teamid input starts empty and subscr starts at 1, so what is posted
        /// depends on what sets those inputs in the browser before submit.
        /// </summary>
        private void __RenderfrmChangeteams(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<p style=\"margin-top: -10px; font-weight: bold; margin-bottom: 5px;\">");
            
            __w.Write(LS.Tr.Do("Select new ticket team", LS.Tr.TranslationEncoding.Html));
            
            __w.Write("</p>\r\n");
            
            // activeteam stays 0 when the request has no tid, and also when the lookup or the
            // int.Parse throws, because the empty catch swallows every exception. With 0, no li
            // gets the selectedteam class unless a team really has TeamID 0.
            int activeteam = 0;
            if (this.Request["tid"] != null) {
                try {
                    activeteam = int.Parse(LS.DB.ExecuteScalar("SELECT teamid FROM htblticketteam WHERE ticketid = @p1", new System.Data.IDbDataParameter[] {
                                    LS.DB.NewDBParameter("@p1", this.Request["tid"])}).ToString());
                }
                catch {
                }
            }
            
            __w.Write("\r\n<ul id=\"selectteam\">\r\n    ");
            
            var teams = LS.Controllers.Helpdesk.TeamController.GetClonedCachedTeams();
            // Sorts teams by their name in the current user's language, falling back to Name when
            // there is no translation for that language. Example: for a user whose Lang is "nl", a
            // team named "Support" with an "nl" entry "Ondersteuning" sorts under "Ondersteuning",
            // while a team "Network" with no translations sorts under "Network", so "Network"
            // comes first. The sorted pairs are rebuilt into a new dictionary, and the loop below
            // writes teams in that dictionary's enumeration order.
            teams = teams.OrderBy(kvp => kvp.Value.NameTranslations.ContainsKey(LS.User.Current().Lang) ? kvp.Value.NameTranslations[LS.User.Current().Lang] : kvp.Value.Name).ToDictionary(x => x.Key, x => x.Value);
            
            foreach (var team in teams.Values) {
                
                __w.Write("\r\n        <li data-tid=\"");
                
                __w.Write(team.TeamID);
                
                __w.Write("\" style=\"color: ");
                
                __w.Write(team.Color);
                
                __w.Write("\" ");
                
                // Marks only the team whose ID equals the team looked up for tid, so at most one
                // team is highlighted when team IDs are distinct.
                if (activeteam == team.TeamID) {
                    
                    __w.Write("class=\"selectedteam\"");
                    
                }
                
                __w.Write(">\r\n            <span>");
                
                // The shown label comes from GetNameTranslation for the user's language rather
                // than from the key used for sorting above. It gets its first letter upper-cased
                // and is then HTML-encoded, so team names cannot inject markup.
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.UCaseFirst(team.GetNameTranslation(LS.User.Current().Lang))));
                
                __w.Write("</span>\r\n        </li>\r\n    ");
                
            }
            
            __w.Write("\r\n</ul>\r\n<br class=\"clear\"/>\r\n");
            
            // Only users with the ForceChangeTeam permission see the subscription choices. For
            // everyone else the form holds just the team list and the hidden inputs, so subscr
            // keeps its default of 1.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.ForceChangeTeam)) {
                
                // Four cells with class subscriptionitempop carry data-type values 1, 2, 3 and 0
                // for secondary agent, internal notes only, view only and no subscription. The
                // first cell's data-type matches the subscr default of 1.
                __w.Write("\r\n<div style=\" margin-top: 7px; margin-bottom: 3px;\">\r\n    <p style=\"margin-bottom: 5px; margin-top: 0px; font-weight: bold; padding-right: 5px;\">\r\n       ");
                
                __w.Write(LS.Tr.Do("Set self as subscriber type", LS.Tr.TranslationEncoding.Html));
                
                __w.Write("</p>\r\n    <table style=\"white-space: nowrap; margin-left: 10px;\">\r\n        <tr>\r\n            <td title=\"");
                
                __w.Write(LS.Tr.Do("Secondary agent", LS.Tr.TranslationEncoding.Html));
                
                __w.Write("\" data-type=\"1\"  class=\"subscriptionitempop\" style=\"color: #fff; background-color: #39F;\">\r\n               " +
                        " <img align=\"absbottom\" alt=\"\" src=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("images/agent.png\" width=\"16\" height=\"16\" />&nbsp;");
                
                __w.Write(LS.Tr.Do("Secondary agent", LS.Tr.TranslationEncoding.Html));
                
                __w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td title=\"");
                
                __w.Write(LS.Tr.Do("Limited to internal notes", LS.Tr.TranslationEncoding.Html));
                
                __w.Write("\" style=\"color: #000000;\" data-type=\"2\" class=\"subscriptionitempop\">\r\n               " +
                        " <img align=\"absbottom\" alt=\"\" src=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("images/note.gif\" width=\"16\" height=\"16\" />&nbsp;");
                
                __w.Write(LS.Tr.Do("Limited to internal notes", LS.Tr.TranslationEncoding.Html));
                
                __w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td title=\"");
                
                __w.Write(LS.Tr.Do("Can only view ticket", LS.Tr.TranslationEncoding.Html));
                
                __w.Write("\" style=\"color: #000000;\" data-type=\"3\" class=\"subscriptionitempop\">\r\n               " +
                        " <img align=\"absbottom\" alt=\"\" src=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("images/eye.png\" width=\"16\" height=\"16\" />&nbsp;");
                
                __w.Write(LS.Tr.Do("Can only view ticket", LS.Tr.TranslationEncoding.Html));
                
                __w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td title=\"");
                
                __w.Write(LS.Tr.Do("Don\'t subscribe", LS.Tr.TranslationEncoding.Html));
                
                __w.Write("\" style=\"color: #000000;\" data-type=\"0\" class=\"subscriptionitempop\">\r\n               " +
                        " <img align=\"absbottom\" alt=\"\" src=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("images/delete16.png\" width=\"16\" height=\"16\" />&nbsp;");
                
                __w.Write(LS.Tr.Do("Don\'t subscribe", LS.Tr.TranslationEncoding.Html));
                
                __w.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n\r\n");
                
            }
            
            __w.Write("\r\n<input type=\"hidden\" id=\"teamid\" name=\"teamid\" />\r\n<input type=\"hidden\" id=\"subscr\" name=\"subscr\" value=\"1\" />\r\n");

        }
        
        /// <summary>
        /// Creates the edit-description form and assigns it to the frmEditDescription field before
        /// configuring it. Multipart encoding is set, and the render delegate sends its output
        /// through __RenderfrmEditDescription instead of rendering child controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmEditDescription() {
            global::System.Web.UI.HtmlControls.HtmlForm ctrl;
            @ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmEditDescription = @ctrl;
            @ctrl.ID = "frmEditDescription";
            @ctrl.Method = "post";
            ((System.Web.UI.IAttributeAccessor)(@ctrl)).SetAttribute("class", "frmConfigPopup");
            @ctrl.Enctype = "multipart/form-data";
            @ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmEditDescription));
            return @ctrl;
        }
        
        /// <summary>
        /// Writes a subject input filled from the ticket in the id request value. A description
        /// editor row is added unless the ticket type's initialdescription setting is "3" and
        /// strdata has no visible content.
        /// </summary>
        private void __RenderfrmEditDescription(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");


            string subject = (LS.DB.ExecuteScalar("SELECT subject FROM htblticket WHERE ticketid = @p1", new System.Data.IDbDataParameter[] {
                                LS.DB.NewDBParameter("@p1", this.Request["id"])}).ToString());
            // The LEFT JOIN starts from htbltickettypes, but the WHERE on htblticket.ticketid
            // keeps only the type linked to that ticket. The result is turned into a string and
            // compared as text with "3" below.
            string initialdescription = LS.DB.ExecuteScalar("SELECT htbltickettypes.initialdescription FROM htbltickettypes LEFT JOIN htblticket ON htbltickettypes.tickettypeid = htblticket.tickettypeid WHERE htblticket.ticketid = @p1",
                                            LS.DB.NewDBParameter("@p1", Request["id"])).ToString();

            __w.Write("\r\n<table>\r\n    <tr>\r\n        <td><label>");

            __w.Write(LS.Tr.Do("Subject", LS.Tr.TranslationEncoding.Html));

            __w.Write(":</label></td>\r\n        <td>\r\n            <input type=\"text\" value=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(subject));

            __w.Write("\" id=\"subject\" name=\"subject\" class=\"required\" style=\"width: 894px;\"/>\r\n        </td>" +
                    "\r\n    </tr>\r\n    ");

            // The description row is skipped only when all three tests fail: initialdescription is
            // "3", strdata is blank once tags and entities are removed, and strdata contains no
            // <img. Example: strdata "<p>&nbsp;</p>" reduces to "" and has no image, so under
            // setting "3" no editor is written. "<p><img src=a.png></p>" also reduces to "", but
            // its "<img" still forces the row. Any other setting always shows it.
            if (initialdescription != "3" || !string.IsNullOrEmpty(System.Text.RegularExpressions.Regex.Replace(strdata, "<.*?>|&.*?;", string.Empty).Trim()) || strdata.ToLowerInvariant().Contains("<img")) {

                // On document ready the script calls createCLeditor for the textarea with id text,
                // using a width of 890 and a height of the window height minus 210.
                __w.Write("\r\n    <script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        create" +
                        "CLeditor(\'text\', \'\', \'\', 890, parseInt($(window).height()) - 210);\r\n        });\r" +
                        "\n    </script>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"te" +
                        "xt\">");

                __w.Write(LS.Tr.Do("Description", LS.Tr.TranslationEncoding.Html));

                __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <textarea id=\"text\" name" +
                        "=\"text\" cols=\"110\" rows=\"10\">");

                // strdata is a class member, HTML-encoded here so its markup appears as text
                // inside the textarea.
                __w.Write(System.Web.HttpUtility.HtmlEncode(strdata));

                __w.Write("</textarea>\r\n        </td>\r\n    </tr>\r\n    ");

            }

            __w.Write("\r\n    \r\n</table>\r\n<input type=\"hidden\" id=\"id\" name=\"id\" value=\"");

            // Echoes the request id into a hidden field, HTML-encoded, so the post names the same
            // ticket the subject was read from.
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));

            __w.Write("\" />\r\n");




        }
        
        /// <summary>
        /// Creates the subject-history form and stores it in editsubjecthistoryfrm. It adds a style
        /// attribute with a width limit and routes rendering to __Rendereditsubjecthistoryfrm.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControleditsubjecthistoryfrm() {
            global::System.Web.UI.HtmlControls.HtmlForm ctrl;
            @ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.editsubjecthistoryfrm = @ctrl;
            @ctrl.ID = "editsubjecthistoryfrm";
            @ctrl.Method = "post";
            ((System.Web.UI.IAttributeAccessor)(@ctrl)).SetAttribute("class", "frmConfigPopup");
            @ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@ctrl)).SetAttribute("style", "max-width:1165px; min-width:102%;");
            @ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendereditsubjecthistoryfrm));
            return @ctrl;
        }
        
        /// <summary>
        /// Lists each change to a ticket's subject as a numbered block showing who made it, when,
        /// the subject before the change and the subject after it. Output is only written when
        /// HasTicketAccess allows the ticket that id names.
        /// </summary>
        private void __Rendereditsubjecthistoryfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n\r\n    \r\n   ");
            
            // Each row holds a subject as it was before a change, plus the changing user and the
            // change time, oldest first. The "after" text of a change is therefore the next row's
            // subject, or the ticket's current subject for the last row.
            System.Data.DataTable dt = LS.DB.ExecuteDataset(@"SELECT htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain, htbloldticketsubjects.subject, htbloldticketsubjects.changed
                                            FROM htbloldticketsubjects INNER JOIN htblusers ON htbloldticketsubjects.userid = htblusers.userid
                                            WHERE htbloldticketsubjects.ticketid = @p1 ORDER BY htbloldticketsubjects.changed ASC",
                                            LS.DB.NewDBParameter("@p1", this.Request["id"]));

            // Supplies the ticket's current subject and its ticketid. The ticketid is used for the
            // access check, and the subject is used as the result of the most recent change.
            System.Data.DataTable ticket = LS.DB.ExecuteDataset(@"SELECT htblticket.subject, htblusers.name, htblusers.username, htblusers.userdomain,htblticket.ticketid FROM htblticket INNER JOIN
                                                    htblusers ON htblusers.userid = htblticket.fromuserid WHERE htblticket.ticketid = @p1",
                                            LS.DB.NewDBParameter("@p1", this.Request["id"]));
            
            // Without access the method writes nothing beyond its leading whitespace; no message
            // is shown.
            if (LS.Controllers.Helpdesk.TicketController.HasTicketAccess((int)ticket.Rows[0]["ticketid"])) {
                
                // A ticket with no rows in htbloldticketsubjects gets a single "not altered"
                // paragraph, and the method returns.
                if (dt.Rows.Count == 0) {
                    
                    __w.Write("<p style=\"float: left;\">\r\n    ");
                    
                    __w.Write(LS.Tr.Do("This subject has not been altered", LS.Tr.TranslationEncoding.Html));
                    
                    __w.Write(".</p>\r\n");
                    
                    return;
                }
                
                for (int i = 0; i < dt.Rows.Count; i++) {
                    
                    __w.Write("\r\n        <div class=\u0022stippel\u0022 style=\u0022float: left; padding-bottom: 10px;\u0022>\r\n          " +
                            "  <p style=\u0022float: left; font-weight: bold; margin-bottom: 10px;\u0022>\r\n      " +
                            "          <img alt=\u0022\u0022 src=\u0022");
                    
                    __w.Write(LS.General.PathPrefix());
                    
                    __w.Write("images/user_edit.gif\u0022 align=\u0022absbottom\u0022 width=\u002216\u0022\r\n           " +
                            "         height=\u002216\u0022 />&nbsp;");
                    
                    __w.Write(LS.Tr.Do("Change", LS.Tr.TranslationEncoding.Html));
                    
                    __w.Write("\r\n                ");
                    
                    // Numbers the blocks from 1. With three changes the headers read 1/3, 2/3 and
                    // 3/3, in the oldest-first order of the query.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(i + 1));
                    
                    __w.Write("/");
                    
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows.Count));
                    
                    __w.Write("\r\n                ");
                    
                    __w.Write(LS.Tr.Do("by", LS.Tr.TranslationEncoding.Html));
                    
                    __w.Write("\r\n                ");
                    
                    // Users holding the Permissions role get a link to user.aspx for the changing
                    // user. The exception is the account with domain ".." and username
                    // "Unauthenticated", which, like every user for viewers without the role, is
                    // shown as a span with rel "hdu||" followed by the userid.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.Permissions)) {
                        
                        if (!(dt.Rows[i]["userdomain"].ToString() == ".." &&(dt.Rows[i]["username"].ToString() == "Unauthenticated"))) {
                            
                            __w.Write("\r\n                <a style=\u0022color: #0084B4;\u0022 class=\u0022popup\u0022 rel=\u0022u||");
                            
                            __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["userdomain"]));
                            
                            __w.Write("||");
                            
                            __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["username"]));
                            
                            __w.Write("\u0022\r\n                    href=\u0022");
                            
                            __w.Write(LS.General.PathPrefix());
                            
                            __w.Write("user.aspx?username=");
                            
                            // The username and domain are URL-encoded for the query string and
                            // then HTML-encoded for the href attribute. Both steps are needed: the
                            // first keeps characters such as & and spaces from breaking the query
                            // string, and the second keeps the attribute well-formed.
                            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(dt.Rows[i]["username"].ToString())));
                            
                            __w.Write("&userdomain=");
                            
                            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(dt.Rows[i]["userdomain"].ToString())));
                            
                            __w.Write("\u0022>\r\n                    ");
                            
                            __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["name"]));
                            
                            __w.Write("</a>\r\n                ");
                            
                        }
                        else {
                            
                            __w.Write("\r\n                <span style=\u0022color: #0084B4;\u0022 class=\u0022popup\u0022 rel=\u0022hdu||");
                            
                            __w.Write(dt.Rows[i]["userid"]);
                            
                            __w.Write("\u0022\r\n                    href=\u0022#\u0022>\r\n                    ");
                            
                            __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["name"]));
                            
                            __w.Write("</span>\r\n                ");
                            
                        }
                        
                    }
                    else {
                        
                        __w.Write("\r\n                <span style=\u0022color: #0084B4;\u0022 class=\u0022popup\u0022 rel=\u0022hdu||");
                        
                        __w.Write(dt.Rows[i]["userid"]);
                        
                        __w.Write("\u0022\r\n                    href=\u0022#\u0022>\r\n                    ");
                        
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["name"]));
                        
                        __w.Write("</span>\r\n                ");
                        
                    }
                    
                    __w.Write(LS.Tr.Do("on", LS.Tr.TranslationEncoding.Html));
                    
                    __w.Write("\r\n                ");
                    
                    // Formats the change time with the user's own DateTimeFormat pattern but the
                    // invariant culture, so month and day names come out in the invariant
                    // (English) form whatever the server culture.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)(dt.Rows[i]["changed"])).ToString(LS.User.Current().DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture)));
                    
                    __w.Write("\r\n            </p>\r\n            <br class=\u0022clear\u0022 />\r\n            <div>\r\n            <span" +
                            " style=\u0022font-style: italic;color: gray;\u0022>Original</span>\r\n                <" +
                            "div style=\u0022padding: 3px;margin: 15px;overflow-x: auto;max-width: 900px\u0022>\r\n  " +
                            "                  ");
                    
                    // This row's subject is the text that was replaced by the change being shown.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["subject"]));
                    
                    __w.Write("\r\n                </div>\r\n                <br />\r\n                <span style=\u0022f" +
                            "ont-style: italic;color: gray;\u0022>Changed</span>\r\n                <div style=\u0022p" +
                            "adding: 3px; margin: 15px;overflow-x: auto;max-width: 900px\u0022>\r\n            \r\n      " +
                            "          ");
                    
                    // Example: a subject renamed A to B, then B to C, leaves rows A and B, and the
                    // ticket now holds C. Change 1/2 shows A then B, taken from the next row.
                    // Change 2/2 shows B then C, taken from the ticket because it is the last row.
                    if (i == dt.Rows.Count - 1) {
                        
                        __w.Write(System.Web.HttpUtility.HtmlEncode(ticket.Rows[0]["subject"]));
                        
                        __w.Write("\r\n                    ");
                        
                    }
                    else {
                        
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[i + 1]["subject"]));
                        
                        __w.Write("\r\n                    ");
                        
                    }
                    
                    __w.Write("\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <br />\r\n    " +
                            "    <br class=\u0022clear\u0022 />\r\n    ");
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Creates the time-worked form, stores it in settimeworkedfrm and routes rendering to
        /// __Rendersettimeworkedfrm.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlsettimeworkedfrm() {
            global::System.Web.UI.HtmlControls.HtmlForm ctrl;
            @ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.settimeworkedfrm = @ctrl;
            @ctrl.ID = "settimeworkedfrm";
            @ctrl.Method = "post";
            @ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@ctrl)).SetAttribute("style", "position: relative;");
            @ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendersettimeworkedfrm));
            return @ctrl;
        }
        
        /// <summary>
        /// Shows the time worked on the note named by nid as editable days, hours and minutes. When
        /// the note already has time, it also offers to remove it.
        /// </summary>
        private void __Rendersettimeworkedfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        ");

            // The stored value is read as a string from the first row and parsed below, so an
            // empty or non-numeric value is handled by TryParse, not by an exception here.
            string timeworked = LS.DB.ExecuteDataset("SELECT timeworked FROM htblnotes WHERE noteid = @p1",
    LS.DB.NewDBParameter("@p1", this.Request["nid"])).Rows[0][0].ToString();
            double timeworkeddouble = 0;
            
            __w.Write("\r\n        <table style=\"white-space: nowrap; table-layout: fixed;\">\r\n            ");
            
            // TryParse sets timeworkeddouble to 0 when it fails, so unparsable and zero values
            // both take the else branch. Only a positive value gets the remove1/remove2 radio
            // pair, with remove2, "new time worked", preselected.
            if (double.TryParse(timeworked, out timeworkeddouble) && timeworkeddouble > 0) {
                
                __w.Write("\r\n                <tr>\r\n                    <td><input type=\"radio\" name=\"remove\" id=\u0022remove1\u0022 v" +
                        "alue=\u0022remove1\u0022 style=\u0022margin-top: 0px;\u0022/></td>\r\n                    <td><" +
                        "label for=\u0022remove1\u0022>");
                
                __w.Write(LS.Tr.Do("Remove time worked", LS.Tr.TranslationEncoding.Html));
                
                __w.Write("</label></td>\r\n                    <td>&nbsp;</td>\r\n                </tr>\r\n               " +
                        " <tr style=\u0022height: 35px;\u0022>\r\n                    <td><input type=\u0022radio\u0022 name=\u0022r" +
                        "emove\u0022 id=\u0022remove2\u0022 value=\u0022remove2\u0022 style=\u0022margin-top: 0px;\u0022 checked" +
                        "=\u0022checked\u0022/></td>\r\n                    <td><label for=\u0022remove2\u0022>");
                
                __w.Write(LS.Tr.Do("New time worked", LS.Tr.TranslationEncoding.Html));
                
                __w.Write(":</label></td>\r\n            ");
                
            }
            else {
                
                __w.Write("\r\n                <tr>\r\n                    <td><label>");
                
                __w.Write(LS.Tr.Do("Time worked", LS.Tr.TranslationEncoding.Html));
                
                __w.Write(":</label></td> \r\n            ");
                
            }
            
            // Treats the stored value as minutes and splits it into whole days, remaining hours
            // and remaining minutes. Example: 1530 gives 1530/60/24 = 1.06, so days = 1. Then
            // floor(1530/60) = 25 and 25 - 24 = 1 hour. Finally 1530 - 60 - 1440 = 30 minutes. A
            // fractional value such as 90.5 gives 1 hour and 30 minutes, because the cast drops
            // the fraction.
            int timeworkeddays = (int)Math.Floor(timeworkeddouble / 60 / 24);
            int timeworkedhours = (int)(Math.Floor(timeworkeddouble / 60) - timeworkeddays * 24);
            int timeworkedminutes = (int)(timeworkeddouble - timeworkedhours * 60 - timeworkeddays * 24 * 60);
            
            __w.Write("\r\n                        <td>\r\n                        <table id=\"edittimeworked\">\r\n          " +
                    "                  <tr>\r\n                                <td><input type=\"text\" class=\"" +
                    "number required\" id=\"days\" name=\"days\" style=\"width: 50px; height: 24px;\" value=\"");
            
            __w.Write(timeworkeddays);
            
            __w.Write("\"/></td>\r\n                                <td>");
            
            __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.Html));
            
            __w.Write("</td>\r\n                                <td><input type=\"text\" class=\"number required\" " +
                    "id=\"hours\" name=\"hours\" style=\"width: 50px; height: 24px;\" value=\"");
            
            // When the value is exactly 0, whether stored as 0 or unparsable, the hours box is
            // prefilled with 1 instead of 0. The days and minutes boxes still show 0, so a new
            // entry starts at one hour.
            __w.Write(timeworkeddouble == 0 ? 1 : timeworkedhours);
            
            __w.Write("\"/></td>\r\n                                <td>");
            
            __w.Write(LS.Tr.Do("hours", LS.Tr.TranslationEncoding.Html));
            
            __w.Write("</td>\r\n                                <td><input type=\"text\" class=\"number required\" " +
                    "id=\"minutes\" name=\"minutes\" style=\"width: 50px; height: 24px;\" value=\"");
            
            __w.Write(timeworkedminutes);
            
            __w.Write("\"/></td>\r\n                                <td>");
            
            __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html));
            
            __w.Write("</td>\r\n                            </tr>\r\n                        </table>\r\n                " +
                    "    </td>\r\n                </tr>\r\n                \r\n        </table>\r\n    ");

        }
        
        /// <summary>
        /// Creates the field-selection form, stores it in selectcustomfieldsfrm and routes
        /// rendering to __Renderselectcustomfieldsfrm.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlselectcustomfieldsfrm() {
            global::System.Web.UI.HtmlControls.HtmlForm ctrl;
            @ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.selectcustomfieldsfrm = @ctrl;
            @ctrl.ID = "selectcustomfieldsfrm";
            @ctrl.Method = "post";
            @ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@ctrl)).SetAttribute("style", "position: relative;");
            @ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderselectcustomfieldsfrm));
            return @ctrl;
        }
        
        /// <summary>
        /// Writes three multi-select lists: available ticket fields, available custom fields, and
        /// the currently shown fields in their current order. The addcf, remcf, btn-up and btn-down
        /// buttons sit between them, and a hidden selectedcustomfields input starts with the
        /// incoming list.
        /// </summary>
        private void __Renderselectcustomfieldsfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        ");


            // current is a '|' separated list of tokens. Each token is a one-character kind
            // followed by a number: '1' means a FilterType value and '2' means a custom field ID.
            // Example: "15|23|17" yields FilterType 5, custom field 3 and FilterType 7, in that
            // order. Empty pieces such as those from "||" are dropped.
            List<string> current = Request["current"].Split(new char[] { '|' },
              StringSplitOptions.RemoveEmptyEntries).ToList();

            var customfields = LS.Controllers.Helpdesk.HDCustomFieldController.GetClonedCachedCustomFields();

            __w.Write("\r\n        <table border=\"0\" cellspacing=\"0\" cellpadding=\"10\" style=\"border-right: 1" +
                    "px dotted #E1E1E1;\">\r\n            <tr>\r\n                <td valign=\"top\">\r\n                  " +
                    "  <table>\r\n                        <tr>\r\n                            <td>\r\n             " +
                    "                   <strong><img src=\u0022");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/layout.png\u0022 width=\u002216\u0022 height=\u002216\u0022 hspace=\u00221\u0022 align=\u0022absbot" +
                    "tom\u0022 /> ");

            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Available ticket fields", LS.Tr.TranslationEncoding.Html)));

            __w.Write("</strong>\r\n                            </td>\r\n                        </tr>\r\n                   " +
                    "     <tr>\r\n                            <td>\r\n                                <select name=\u0022t" +
                    "icketfieldslist\u0022 id=\u0022ticketfieldslist\u0022 size=\u002211\u0022 multiple=\u0022multiple\u0022>\r\n       " +
                    "                             ");

            // Sorts every FilterType member by its translated description, so the available list
            // is alphabetical in the user's language rather than in enum order.
            IEnumerable<LS.Enums.FilterType> values = Enum.GetValues(typeof(LS.Enums.FilterType)).Cast<LS.Enums.FilterType>().OrderBy(x => LS.Tr.Do(LS.Extensions.EnumExtension.GetDescription(x), LS.Tr.TranslationEncoding.Html));
            foreach (LS.Enums.FilterType item in values.ToList()) {
                // CustomFields and Folders are never offered as ticket fields. Each other member
                // is left out when its token, "1" plus its integer value, is already in current,
                // which keeps a field from appearing as both available and shown.
                if (item != LS.Enums.FilterType.CustomFields && item != LS.Enums.FilterType.Folders) {
                    if (!current.Contains("1" + ((int)item).ToString())) {

                        __w.Write("\r\n                                        <option rel=\u00221\u0022 value=\u0022");
                        __w.Write((int)item);
                        __w.Write("\u0022>");
                        __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do(LS.Extensions.EnumExtension.GetDescription(item), LS.Tr.TranslationEncoding.Html)));
                        __w.Write("</option>\r\n                                    ");

                    }
                }
            }
            
            __w.Write("\r\n                                </select>\r\n                            </td>\r\n        " +
                    "                </tr>\r\n                        <tr>\r\n                            <td>\r" +
                    "\n                                <strong style=\u0022margin-top: 5px;\u0022><img src=\u0022");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/customfields.png\u0022 width=\u002216\u0022 height=\u002216\u0022 hspace=\u00221\u0022 align=\u0022absb" +
                    "ottom\u0022 /> ");

            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Available custom fields", LS.Tr.TranslationEncoding.Html)));

            __w.Write("</strong>\r\n                            </td>\r\n                        </tr>\r\n                  " +
                    "      <tr>\r\n                            <td>\r\n                                <select name" +
                    "=\u0022customfieldslist\u0022 id=\u0022customfieldslist\u0022 size=\u002211\u0022 multiple=\u0022multiple\u0022>\r" +
                    "\n                                    ");


            // Custom fields are listed in the cached dictionary's order, skipping any whose token
            // "2" plus the ID is already shown. Names are HTML-encoded for both the title and the
            // text.
            foreach (KeyValuePair<int, LS.Models.Helpdesk.HDCustomField> customfield in customfields) {
                if (!current.Contains("2" + customfield.Value.HDCustomFieldID.ToString())) {

                    __w.Write("\r\n                                        <option rel=\u00222\u0022 value=\u0022");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(customfield.Value.HDCustomFieldID));
                    __w.Write("\u0022 title=\u0022");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(customfield.Value.GetNameTranslation(LS.User.Current().Lang)));
                    __w.Write("\u0022>");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(customfield.Value.GetNameTranslation(LS.User.Current().Lang)));
                    __w.Write("</option>\r\n                                    ");

                }
            }
            
            __w.Write("\r\n                                </select>\r\n                            </td>\r\n        " +
                    "                </tr>\r\n                        <tr>\r\n                            <td>\r" +
                    "\n                                \r\n                            </td>\r\n                  " +
                    "      </tr>\r\n                    </table>\r\n                </td>\r\n                <td>\r" +
                    "\n                    <a href=\u0022#\u0022 class=\u0022btn\u0022 id=\u0022addcf\u0022>&#9658;</a><br />\r\n                    " +
                    "<br />\r\n                    <a href=\u0022#\u0022 class=\u0022btn\u0022 id=\u0022remcf\u0022>&#9668;</a>\r\n              " +
                    "  </td>\r\n                <td valign=\u0022top\u0022>\r\n                    <table>\r\n            " +
                    "            <tr>\r\n                            <td>\r\n                                <strong>" +
                    "<img src=\u0022");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/layout.png\u0022 width=\u00228\u0022 height=\u002216\u0022 hspace=\u00221\u0022 align=\u0022absbottom\u0022 /><" +
                    "img src=\u0022");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/customfields.png\u0022 width=\u00228\u0022 height=\u002216\u0022 hspace=\u00221\u0022 align=\u0022absb" +
                    "ottom\u0022 /> ");

            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Shown fields", LS.Tr.TranslationEncoding.Html)));

            __w.Write("</strong>\r\n                            </td>\r\n                        </tr>\r\n              " +
                    "          <tr>\r\n                            <td>\r\n                                <select " +
                    "name=\u0022customfieldsshown\u0022 id=\u0022customfieldsshown\u0022 size=\u002224\u0022 multiple=\u0022multiple\u0022>" +
                    "\r\n                                    ");

            // Builds the shown list in the exact order of current, so moving items up or down only
            // changes the token order. A '2' token appears only if its ID still exists in the
            // custom-field cache, so IDs that have left the cache are silently dropped. A '1'
            // token is cast straight to FilterType, and tokens starting with any other character
            // are ignored.
            foreach (string field in current) {
                if (field[0] == '2' && customfields.ContainsKey(int.Parse(field.Substring(1)))) {

                    __w.Write("\r\n                                            <option rel=\u00222\u0022 value=\u0022" +
                            "");
                    
                    __w.Write(System.Web.HttpUtility.HtmlEncode(customfields[int.Parse(field.Substring(1))].HDCustomFieldID));
                    
                    __w.Write("\u0022 title=\u0022");
                    
                    __w.Write(System.Web.HttpUtility.HtmlEncode(customfields[int.Parse(field.Substring(1))].GetNameTranslation(LS.User.Current().Lang)));
                    
                    __w.Write("\u0022>");
                    
                    // For shown custom fields, the title uses the name in the user's language
                    // while the visible text uses GetNameTranslation with no argument. The two can
                    // differ, unlike the available list, which uses the user's language for both.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(customfields[int.Parse(field.Substring(1))].GetNameTranslation()));
                    
                    __w.Write("</option>\r\n                                        ");
                    
                }
                else if (field[0] == '1') {

                    __w.Write("\r\n                                            <option rel=\u00221\u0022 value=\u0022");
                    
                    __w.Write(System.Web.HttpUtility.HtmlEncode(int.Parse(field.Substring(1))));
                    
                    __w.Write("\u0022>");
                    
                    __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do(LS.Extensions.EnumExtension.GetDescription((LS.Enums.FilterType)(int.Parse(field.Substring(1)))), LS.Tr.TranslationEncoding.Html)));
                    
                    __w.Write("</option>\r\n                                        ");
                    
                }
            }
            
            __w.Write("\r\n                                </select>\r\n                            </td>\r\n        " +
                    "                </tr>\r\n                    </table>\r\n                </td>\r\n      " +
                    "      </tr>\r\n            <tr>\r\n                <td>&nbsp;</td>\r\n                <td>&nbsp;</td" +
                    ">\r\n                <td align=\u0022center\u0022>\r\n                    <a href=\u0022\u0022 id=\u0022btn-up\u0022 cla" +
                    "ss=\u0022btn\u0022>&#9650;</a>\r\n                    &nbsp;\r\n                    <a href=\u0022\u0022 id=\u0022btn-do" +
                    "wn\u0022 class=\u0022btn\u0022>&#9660;</a>\r\n                </td>\r\n            </tr>\r\n        </tab" +
                    "le>\r\n        <input type=\u0022hidden\u0022 id=\u0022selectedcustomfields\u0022 name=\u0022selectedcustomfields\u0022" +
                    " value=\u0022");

            // The hidden field starts as the raw incoming list, HTML-encoded for the attribute.
            // Until something on the page rewrites it, posting the form sends back the same
            // selection.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["current"]));

            __w.Write("\u0022/>\r\n    ");


        }
        
        /// <summary>
        /// Creates the template-text form, stores it in frmchangetemplatetext, sets post and
        /// multipart encoding and routes rendering to __Renderfrmchangetemplatetext.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmchangetemplatetext() {
            global::System.Web.UI.HtmlControls.HtmlForm ctrl;
            @ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmchangetemplatetext = @ctrl;
            @ctrl.ID = "frmchangetemplatetext";
            @ctrl.Method = "post";
            @ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@ctrl)).SetAttribute("class", "frmConfigPopup");
            @ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmchangetemplatetext));
            return @ctrl;
        }
    }
}
