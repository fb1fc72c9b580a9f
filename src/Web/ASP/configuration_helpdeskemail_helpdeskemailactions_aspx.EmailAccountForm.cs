/*
 * Renders the edit form for one stored e-mail account as three tab panels: general settings,
 * incoming server and outgoing server. The single render method writes the tab strip first. It
 * then reads the account row and its alias rows once, using the request's id value. From there it
 * interleaves fixed markup with values from those two results. Stored values decide which options
 * are preselected, which boxes are checked, and which sections start hidden or disabled. No state
 * is kept between calls; each render works only from the two query results.
 */
namespace ASP {
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.Profile;
using System.Web.Routing;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.Adapters;
using System.Web.UI.HtmlControls;
using System.Web.UI.MobileControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class configuration_helpdeskemail_helpdeskemailactions_aspx : global::configuration_HelpdeskEmail_HelpdeskEmailActions, IHttpHandler {
    
    /// <summary>
    /// Writes the whole form body in one forward pass to __w. The tab strip is written before any
    /// database read, so an exception from the lookups surfaces after part of the markup has
    /// already been sent to the writer. Element ids carry numeric suffixes: 2 marks general and
    /// incoming-server fields, 3 marks incoming protocol and security fields, and 4 marks outgoing
    /// fields. Those ids are also the posted form names, so renaming any of them changes what the
    /// form submits.
    /// </summary>
    private void __RenderForm2(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
        // The first tab gets class selectedtab and white-bordered images; the other two get
        // unselectedtab and grey borders. The ids emailacctab1 to emailacctab3 are what each
        // panel's rel attribute points back to, linking header and panel.
        __w.Write("\r\n       \r\n       <div class=\"scanningblock\" style=\"width:100%; padding: 0px; margin-top: 6px;\">\r\n        <div id=\"SelectServerTab\" style=\"margin-top: 0px;width:100%\">\r\n            <div class=\"menubar\">\r\n                <div id=\"menuheader\">\r\n                    <div>\r\n                        <div id=\"selectserverd\">\r\n                            <div style=\"float: left; margin-bottom: 2px;\" id=\"emailacctab1\" class=\"selectedtab\">\r\n                                <div style=\"float: left; margin-left: 4px;\">\r\n                                    <img src=\"");
        // Every image URL in this method is built as PathPrefix() followed by a relative path
        // under images/. Changing the image base therefore means changing only that helper, not
        // the markup.
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\" width=\"3\"></div>\r\n                                <div style=\"float: left; height: 18px; background-image: url(");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/tabbackw.png); border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;\">\r\n                                    <a href=\"#\"><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/email_edit.png\" align=\"absbottom\"/>&nbsp;General settings</a>\r\n                                </div>\r\n                                <div style=\"float: left;\">\r\n                                    <img src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\"></div>\r\n                            </div>\r\n\r\n                            <div style=\"float: left; margin-bottom: 2px;\" id=\"emailacctab2\" class=\"unselectedtab\">\r\n                                <div style=\"float: left; margin-left: 4px;\">\r\n                                    <img src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\" width=\"3\"></div>\r\n                                <div style=\"float: left; height: 18px; background-image: url(");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/tabback.png); border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;\">\r\n                                    <a href=\"#\"><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/email_come.png\" align=\"absbottom\"/>&nbsp;Incoming</a>\r\n                                </div>\r\n                                <div style=\"float: left;\">\r\n                                    <img src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"></div> \r\n                            </div>\r\n\r\n                            <div style=\"float: left; margin-bottom: 2px;\" id=\"emailacctab3\" class=\"unselectedtab\">\r\n                                <div style=\"float: left; margin-left: 4px;\">\r\n                                    <img src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\" width=\"3\"></div>\r\n                                <div style=\"float: left; height: 18px; background-image: url(");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/tabback.png); border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;\">\r\n                                    <a href=\"#\"><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/email_go.png\" align=\"absbottom\"/>&nbsp;Outgoing</a>\r\n                                </div>\r\n                                <div style=\"float: left;\">\r\n                                    <img src=\"");
        __w.Write(global::LS.General.PathPrefix());
        // This help icon's rel value carries a small HTML table of ports per protocol and security
        // mode. Its three security columns line up with the three Security options offered later
        // in both the incoming and outgoing panels.
        __w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"></div>\r\n                            </div>\r\n\r\n\r\n                        </div>\r\n                        <div>\r\n                            <img align=\"absmiddle\" class=\"infoImageBalloon2\" style=\"cursor: help; margin-top: 2px; margin-left: 5px;\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1<table class=\'configtable\' style=\'white-space: nowrap;\'><thead><tr><th>Protocol</th><th>No encryption port</th><th>TLS/SSL Explicit port</th><th>TLS/SSL Implicit port</th></tr></thead><tbody><tr><td>POP3</td><td>110</td><td>110</td><td>995</td></tr><tr><td>IMAP</td><td>143</td><td>143</td><td>993</td></tr><tr><td>SMTP</td><td>25 or 587</td><td>25 or 587</td><td>465</td></tr></tbody></table>\"/>\r\n                        </div>\r\n                    </div>\r\n                    <div class=\"clearall\">\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <br class=\"clear\"/>\r\n    <br/>\r\n\r\n    ");
        // The id request value is bound as parameter @p1 rather than spliced into the SQL text.
        // Request[...] searches the query string, form, cookies and server variables in that
        // order. Rows[0] assumes a match exists: an id with no row leaves the table empty, and the
        // indexer throws after the tab strip is already written.
        System.Data.DataRow account = global::LS.DB.ExecuteDataset("SELECT * FROM htblemailaccounts WHERE accountid = @p1", new System.Data.IDbDataParameter[]{global::LS.DB.NewDBParameter("@p1", Request["id"])}).Rows[0];
        // Aliases use the same id and are sorted by display name, then address. This ordering
        // decides which alias lands in the first, undeletable row and which index suffix each
        // later row gets.
        System.Data.DataTable aliases = global::LS.DB.ExecuteDataset("SELECT * FROM htblemailaccountaliases WHERE accountid = @p1 ORDER BY displayname, email", new System.Data.IDbDataParameter[]{global::LS.DB.NewDBParameter("@p1", Request["id"])});
        // This is the only panel without the off-screen offset, so general settings show first,
        // matching the selected first tab. Its two inputs are marked required, and the address
        // input also carries the email class.
        __w.Write("\r\n\r\n    <div class=\"emailacctabdiv\" id=\"emailacctab1div\" rel=\"emailacctab1\" style=\"margin-left: 10px;\">\r\n        <table cellpadding=\"1\" cellspacing=\"0\">\r\n            <tr>\r\n                <td><label>Displayname:&nbsp;</label></td>\r\n                <td><input type=\"text\" id=\"displayname2\" name=\"displayname2\" class=\"required\" style=\"width:240px\" value=\"");
        // Stored text passes through HtmlEncode before going inside a double-quoted value
        // attribute. A quote or angle bracket in the data is therefore written as an entity and
        // does not end the attribute early.
        __w.Write(HttpUtility.HtmlEncode(account["displayname"]));
        __w.Write("\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td><label>E-mail address:&nbsp;</label></td>\r\n                <td><input type=\"text\" id=\"address2\" name=\"address2\" class=\"required email\" style=\"width:240px\" value=\"");
        __w.Write(HttpUtility.HtmlEncode(account["address"]));
        // The incoming panel is moved to left: -9999px instead of display: none. It stays laid out
        // in the document with its inputs inside the form, just outside the visible area.
        __w.Write("\"/></td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n        \r\n    <div class=\"emailacctabdiv\" id=\"emailacctab2div\" rel=\"emailacctab2\" style=\"position: absolute; left: -9999px; margin-left: 10px;\">    \r\n        <table>\r\n            <tr>\r\n                <td><input type=\"checkbox\" id=\"noincomingmail\" name=\"noincomingmail\" ");
        // noincoming is unboxed straight to Boolean, so the column must come back as a bool. A
        // DBNull there makes the cast throw. This one flag drives three places: the checkbox, the
        // warning table and the incoming-data block. The warning shows exactly when the data block
        // is hidden.
        if ((Boolean) account["noincoming"])
            __w.Write("checked=\"checked\"");
        __w.Write("/></td>\r\n                <td><label for=\"noincomingmail\">No incoming mailserver</label></td>\r\n            </tr>\r\n        </table>\r\n        <table id=\"noincomingmailmsg\" style=\"");
        // The test is inverted: the warning is hidden when incoming mail is enabled. For example,
        // noincoming = false gives the warning the style "display: none; padding: 7px;" and leaves
        // the incomingmaildata div with no style attribute, so the data block shows.
        if (!(Boolean) account["noincoming"])
            __w.Write("display: none;");
        __w.Write(" padding: 7px;\" class=\"ui-state-highlight ui-corner-all\">\r\n            <tr>\r\n                <td><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/warning.gif\" width=\"16\" height=\"16\"/></td>\r\n                <td>Mails to this E-mail account won\'t be processed.</td>\r\n            </tr>\r\n        </table>\r\n        <br/>\r\n        <div id=\"incomingmaildata\" ");
        if ((Boolean) account["noincoming"])
            __w.Write("style=\"display: none;\"");
        __w.Write(">\r\n            <a href=\"#\" id=\"standardconfigparent\" class=\"btn\"><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        // This help icon is rendered with display: none in every case. Nothing in this method
        // makes it visible. Its balloon text includes its own image path, also built from
        // PathPrefix().
        __w.Write("images/spanner_email.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Select standard configuration</a>\r\n            <img id=\"gmaillesssecure\" align=\"absmiddle\" class=\"infoImageBalloon2\" style=\"cursor: help; margin-top: 2px; margin-left: 5px; display: none;\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Access for less secure apps needs to be turned on when using Gmail.<br/>Please follow this link to make sure access is enabled:<br/> <a href=\'https://www.google.com/settings/security/lesssecureapps\'>https://www.google.com/settings/security/lesssecureapps</a><br/><img width=\'90%\' height=\'90%\' alt=\'\' src=\'");
        __w.Write(global::LS.General.PathPrefix());
        // The standard-configuration menu starts hidden. It is absolutely positioned inside a
        // relative wrapper, so when shown it overlays the fields below instead of pushing them
        // down. Each item carries only a data-id; nothing here maps those ids to server settings.
        // The same list appears again in the outgoing panel under standardconfig2.
        __w.Write("images/gmailLessSecure.jpg\'/>\"/>\r\n            <br/>\r\n            <br class=\"clear\"/>\r\n\r\n            <div style=\"position: relative;\">\r\n                <div id=\"standardconfig\" style=\"display: none; position: absolute; left: 0px; top: -15px; background-color: #ffffff; box-shadow: 1px 5px 5px #aaa; padding: 5px;\">\r\n                    <ul style=\"list-style: none; padding: 0px; margin: 0px;\">\r\n                        <li data-id=\"1\"><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/gmail.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Gmail</li>\r\n                        <li data-id=\"5\"><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/Exchange.jpg\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Local Exchange (EWS)</li>\r\n                        <li data-id=\"4\"><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/office365.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Office 365</li>\r\n                        <li data-id=\"2\"><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/outlook-icon.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Outlook.com</li>\r\n                        <li data-id=\"3\"><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail</li>\r\n                        <li data-id=\"6\"><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail Plus</li>\r\n                    </ul>\r\n                </div>\r\n            </div>\r\n            <table cellpadding=\"1\" cellspacing=\"0\">\r\n                <tr>\r\n                    <td valign=\"top\"><label>Protocol:</label></td>\r\n                    <td valign=\"top\">\r\n                        <select id=\"protocol3\" name=\"protocol3\">\r\n                            <option value=\"1\" ");
        // The protocol is compared as text, so the test works whether the column is read as a
        // number or a string. As the option labels show, 1 is POP3, 2 is IMAP and 3 is Exchange
        // (EWS). A stored value outside 1 to 3 preselects nothing, and the browser then shows the
        // first option, POP3.
        if (account["protocol"].ToString() == "1")
            __w.Write("selected=\"selected\"");
        __w.Write(">POP3</option>\r\n                            <option value=\"2\" ");
        if (account["protocol"].ToString() == "2")
            __w.Write("selected=\"selected\"");
        __w.Write(">IMAP</option>\r\n                            <option value=\"3\" ");
        if (account["protocol"].ToString() == "3")
            __w.Write("selected=\"selected\"");
        __w.Write(">Exchange (EWS)</option>\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td><label>Incoming mail server:</label></td>\r\n                    <td>\r\n                        <input type=\"text\" id=\"mailserver2\" name=\"mailserver2\" style=\"width:240px\" value=\"");
        __w.Write(HttpUtility.HtmlEncode(account["incomingmailserver"]));
        // The port is written as stored and tagged digits required. Nothing here checks its range
        // or whether it fits the chosen security mode; the balloon table is the only guidance on
        // the page.
        __w.Write("\" class=\"required\"/>\r\n                        <input type=\"text\" id=\"serverport2\" name=\"serverport2\" class=\"digits required\" style=\"width: 60px; margin-left: 5px;\" value=\"");
        __w.Write(HttpUtility.HtmlEncode(account["serverport"]));
        // This server-field hint icon is always written hidden; nothing in this method reveals it.
        __w.Write("\"/>\r\n                        <img align=\"absmiddle\" class=\"infoImageBalloon2\" id=\"exchangeIMAPedit\" style=\"cursor: help; margin-top: 2px; margin-left: 5px; display: none\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This field requires one of these values:<ul><li>Server name</li><li>Server IP</li></ul>\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr id=\"securityRow3\">\r\n                    <td valign=\"top\"><label>Security:</label></td>\r\n                    <td valign=\"top\" style=\"height: 30px\">\r\n                        <select id=\"ssl3\" name=\"ssl3\">\r\n                            <option value=\"0\" ");
        // Security choices follow the same text comparison: 0 is none, 1 is explicit and 2 is
        // implicit TLS/SSL. An unmatched or null value leaves No security shown as the browser's
        // default first option.
        if (account["sslincoming"].ToString() == "0")
            __w.Write("selected=\"selected\"");
        __w.Write(">No security</option>\r\n                            <option value=\"1\" ");
        if (account["sslincoming"].ToString() == "1")
            __w.Write("selected=\"selected\"");
        __w.Write(">Explicit TLS/SSL</option>\r\n                            <option value=\"2\" ");
        if (account["sslincoming"].ToString() == "2")
            __w.Write("selected=\"selected\"");
        __w.Write(">Implicit TLS/SSL</option>\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr><td></td>\r\n                    <td>\r\n                        <label><input type=\"checkbox\" id=\"authentication3\" name=\"authentication3\" ");
        // Both "1" and "True" count as enabled. ToString() of an integer column gives "1", while a
        // bit column read as bool gives "True". Anything else, including "0", "False" or the empty
        // string from DBNull, counts as off.
        if (account["authenticationincoming"].ToString() == "1" || account["authenticationincoming"].ToString() == "True")
            __w.Write("checked=\"checked\"");
        __w.Write("/>Server requires authentication</label>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td></td>\r\n                    <td><table border=\"0\" cellspacing=\"2\" cellpadding=\"0\" id=\"tblauth3\">\r\n                        <tr>\r\n                            <td>User:</td>\r\n                            <td><input type=\"text\" id=\"username3\" name=\"username3\" class=\"required\" value=\"");
        __w.Write(HttpUtility.HtmlEncode(account["usernameincoming"]));
        __w.Write("\" ");
        // This is the exact negation of the check above, so the user field is disabled precisely
        // when the checkbox is rendered unchecked. Browsers do not submit disabled inputs, so
        // these values are absent from the post while authentication is off.
        if (account["authenticationincoming"].ToString() != "1" && account["authenticationincoming"].ToString() != "True")
            __w.Write("disabled=\"disabled\"");
        __w.Write("/></td>\r\n                            <td>&nbsp;</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td>Password:&nbsp;</td>\r\n                            <td><input type=\"password\" id=\"password3\" name=\"password3\" class=\"required\" value=\"");
        // The stored password is never written into the page. A non-empty value renders as five
        // asterisks and an empty one as an empty field. A submitted value can therefore be that
        // literal placeholder rather than a real password.
        __w.Write(account["passwordincoming"].ToString() == "" ? "" : "*****");
        __w.Write("\" ");
        if (account["authenticationincoming"].ToString() != "1" && account["authenticationincoming"].ToString() != "True")
            __w.Write("disabled=\"disabled\"");
        __w.Write("/></td>\r\n                            <td class=\"frmerrorcontainer\" ");
        // The same negated test hides the show-password toggle cell, keeping it in step with the
        // disabled credential inputs.
        if (account["authenticationincoming"].ToString() != "1" && account["authenticationincoming"].ToString() != "True")
            __w.Write("style=\"display: none;\"");
        __w.Write(">\r\n                                <input type=\"checkbox\" class=\"togglePasswordMode3\" id=\"togglepassword3\"/>\r\n                                <label for=\"togglepassword3\">Show password</label>\r\n                            </td>\r\n                        </tr>\r\n                    </table></td>\r\n                </tr>\r\n                <tr class=\"extraimapconfig\" ");
        // The three folder rows are hidden only when the protocol is "1". For example, protocol 2
        // or 3, or any unmatched value, shows the inbox, archive and ignored-folder rows.
        if (account["protocol"].ToString() == "1")
            __w.Write("style=\"display: none;\"");
        __w.Write(">\r\n                    <td><label>Inbox folders&nbsp;<br/>(separated with \';\')</label></td>\r\n                    <td>\r\n                        <input type=\"text\" ID=\"inboxfolders2\" name=\"inboxfolders2\" style=\"width:240px\" value=\"");
        __w.Write(HttpUtility.HtmlEncode(account["inboxfolders"]));
        __w.Write("\" class=\"required\"/>\r\n                        <img id=\"inboxFoldersInfo\" class=\"infoImageBalloon2\" style=\"cursor: help; margin-top: 2px; margin-left: 5px; ");
        // The folder hint shows only when the incoming server equals one fixed host name exactly.
        // The comparison is ordinal and case-sensitive, so a different letter case or a trailing
        // space keeps the hint hidden.
        if (account["incomingmailserver"].ToString() != "imap.gmail.com")
            __w.Write("display: none;");
        // Unlike the other icons, this image path is written as a fixed root path without
        // PathPrefix().
        __w.Write("\" src=\"/images/unknown16.png\" rel=\"1Use a normal slash to declare subfolders (not a backslash), ex: <b>Inbox/Subfolder</b>.\" align=\"absmiddle\" width=\"16\" height=\"16\">\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"extraimapconfig\" ");
        if (account["protocol"].ToString() == "1")
            __w.Write("style=\"display: none;\"");
        __w.Write(">\r\n                    <td><label>Archive folder:&nbsp;</label></td>\r\n                    <td>\r\n                        <input type=\"text\" ID=\"archivefolder2\" name=\"archivefolder2\" style=\"width:240px\" value=\"");
        __w.Write(HttpUtility.HtmlEncode(account["archivefolder"]));
        __w.Write("\" class=\"required\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"extraimapconfig\" ");
        if (account["protocol"].ToString() == "1")
            __w.Write("style=\"display: none;\"");
        __w.Write(">\r\n                    <td><label>Ignored folder:&nbsp;</label></td>\r\n                    <td>\r\n                        <input type=\"text\" ID=\"ignoredfolder2\" name=\"ignoredfolder2\" style=\"width:240px\" value=\"");
        // The field posted as ignoredfolder2 is filled from the trashfolder column, so the form
        // name and the column name differ for the same value.
        __w.Write(HttpUtility.HtmlEncode(account["trashfolder"]));
        __w.Write("\" class=\"required\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\">\r\n                        <label>Aliases:&nbsp;</label>\r\n                        <br />\r\n                        <a href=\"#\" class=\"btn\" id=\"addalias\" style=\"margin-left: -3px; margin-top: 7px;\"><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/plus.png\" align=\"absbottom\" width=\"10\" height=\"10\" style=\"padding-top: 2px;\"/>&nbsp;Add</a>\r\n                    </td>\r\n                    <td valign=\"top\">\r\n                        <table id=\"aliasestable\">\r\n\t                        <thead>\r\n\t\t                        <tr>\r\n\t\t\t                        <th>Displayname</th>\r\n\t\t\t                        <th>Email address</th>\r\n\t\t                        </tr>\r\n\t                        </thead>\r\n\t                        <tbody>\r\n\t\t                        <tr>\r\n\t\t\t                        <td>\r\n\t\t\t\t                        <input class=\"emaildisplayname\" type=\"text\" style=\"width: 160px; float: left;\" name=\"aliasemailname0\" id=\"aliasemailname0\" value=\"");
        // The first alias row is always drawn, even with no aliases, in which case both inputs are
        // empty. It has no delete link, so the form always offers at least one alias row with
        // suffix 0.
        __w.Write(HttpUtility.HtmlEncode(aliases.Rows.Count > 0 ? aliases.Rows[0]["displayname"].ToString() : ""));
        __w.Write("\"/>\r\n\t\t\t                        </td>\r\n\t\t\t                        <td>\r\n\t\t\t\t                        <input class=\"email\" type=\"text\" style=\"width: 160px; float: left;\" name=\"aliasemail0\" id=\"aliasemail0\" value=\"");
        __w.Write(HttpUtility.HtmlEncode(aliases.Rows.Count > 0 ? aliases.Rows[0]["email"].ToString() : ""));
        __w.Write("\"/>\r\n\t\t\t                        </td>\r\n\t\t                        </tr>\r\n                                ");
        // The loop starts at 1 because row 0 was written above. Each later row takes the loop
        // index as its name and id suffix and gets a delalias link. For example, three aliases
        // give fields suffixed 0, 1 and 2, with delete links on rows 1 and 2 only.
        for (int i = 1; i < aliases.Rows.Count; i++) {
            __w.Write("\r\n                                    <tr>\r\n\t\t\t                            <td>\r\n\t\t\t\t                            <input class=\"emaildisplayname\" type=\"text\" style=\"width: 160px; float: left;\" name=\"aliasemailname");
            __w.Write(i);
            __w.Write("\" id=\"aliasemailname");
            __w.Write(i);
            __w.Write("\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(aliases.Rows[i]["displayname"].ToString()));
            __w.Write("\"/>\r\n\t\t\t                            </td>\r\n\t\t\t                            <td>\r\n\t\t\t\t                            <input class=\"email\" type=\"text\" style=\"width: 160px; float: left;\" name=\"aliasemail");
            __w.Write(i);
            __w.Write("\" id=\"aliasemail");
            __w.Write(i);
            __w.Write("\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(aliases.Rows[i]["email"].ToString()));
            __w.Write("\"/>\r\n\t\t\t                            </td>\r\n                                        <td>\r\n                                            <a href=\"#\" class=\"delalias\"><img alt=\"\" src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("images/minus.png\" align=\"absbottom\" width=\"10\" height=\"10\"/></a>\r\n                                        </td>\r\n\t\t                            </tr>\r\n                                ");
        }
        __w.Write("\r\n\t                        </tbody>\r\n                        </table>\r\n                        <br class=\"clear\"/>\r\n                        <input type=\"hidden\" id=\"aliasteller\" name=\"aliasteller\" value=\"");
        // The hidden count is the number of stored aliases, not the number of rows drawn. With no
        // aliases, one blank row is shown but the count is 0. With three aliases the count is 3,
        // one more than the highest suffix written.
        __w.Write(aliases.Rows.Count);
        __w.Write("\"/>\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n        </div>\r\n    </div>\r\n        \r\n    <div class=\"emailacctabdiv\" id=\"emailacctab3div\" rel=\"emailacctab3\" style=\"position: absolute; left: -9999px; margin-left: 10px;\">\r\n        <table>\r\n            <tr>\r\n                <td><input type=\"checkbox\" id=\"nooutgoingmail\" name=\"nooutgoingmail\" ");
        // The outgoing panel repeats the incoming pattern with the nooutgoing flag. That flag is
        // unboxed to Boolean the same way and drives the checkbox, the warning and the
        // outgoingmaildata block together.
        if ((Boolean) account["nooutgoing"])
            __w.Write("checked=\"checked\"");
        __w.Write("/></td>\r\n                <td><label for=\"nooutgoingmail\">No outgoing mailserver</label></td>\r\n            </tr>\r\n        </table>\r\n        <table id=\"nooutgoingmailmsg\" style=\"");
        // Inverted as on the incoming side: the warning is visible only when outgoing mail is
        // switched off.
        if (!(Boolean) account["nooutgoing"])
            __w.Write("display: none;");
        __w.Write(" padding: 7px;\" class=\"ui-state-highlight ui-corner-all\">\r\n            <tr>\r\n                <td><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/warning.gif\" width=\"16\" height=\"16\"/></td>\r\n                <td>No mails will be sent from this E-mail account.</td>\r\n            </tr>\r\n        </table>\r\n        <br/>\r\n        <div id=\"outgoingmaildata\" ");
        if ((Boolean) account["nooutgoing"])
            __w.Write("style=\"display: none;\"");
        __w.Write(">\r\n            <a href=\"#\" id=\"standardconfigparent2\" class=\"btn\"><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        // This is a second copy of the provider menu with ids suffixed 2, so each panel's button
        // opens its own list. Both lists must be kept identical by hand if one changes.
        __w.Write("images/spanner_email.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Select standard configuration</a>\r\n            <br/>\r\n            <br class=\"clear\"/>\r\n\r\n            <div style=\"position: relative;\">\r\n                <div id=\"standardconfig2\" style=\"display: none; position: absolute; left: 0px; top: -15px; background-color: #ffffff; box-shadow: 1px 5px 5px #aaa; padding: 5px;\">\r\n                    <ul style=\"list-style: none; padding: 0px; margin: 0px;\">\r\n                        <li data-id=\"1\"><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/gmail.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Gmail</li>\r\n                        <li data-id=\"5\"><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/Exchange.jpg\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Local Exchange (EWS)</li>\r\n                        <li data-id=\"4\"><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/office365.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Office 365</li>\r\n                        <li data-id=\"2\"><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/outlook-icon.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Outlook.com</li>\r\n                        <li data-id=\"3\"><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail</li>\r\n                        <li data-id=\"6\"><img alt=\"\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail Plus</li>\r\n                    </ul>\r\n                </div>\r\n            </div>\r\n            <table cellspacing=\"0\" cellpadding=\"1\">\r\n                <tr>\r\n                    <td valign=\"top\"><label>Protocol:</label></td>\r\n                    <td valign=\"top\">\r\n                         <select id=\"protocol4\" name=\"protocol4\">\r\n                            <option value=\"1\" ");
        // The outgoing protocol has only two options: 1 is SMTP and 2 is Exchange (EWS). An
        // unmatched value falls back to SMTP as the first option. This panel has no
        // protocol-dependent folder rows.
        if (account["protocoloutgoing"].ToString() == "1")
            __w.Write("selected=\"selected\"");
        __w.Write(">SMTP</option>\r\n                            <option value=\"2\" ");
        if (account["protocoloutgoing"].ToString() == "2")
            __w.Write("selected=\"selected\"");
        __w.Write(">Exchange (EWS)</option>\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td><label>SMTP server:</label></td>\r\n                    <td>\r\n                        <input type=\"text\" id=\"SMTPserver2\" name=\"SMTPserver2\" style=\"width:240px\" value=\"");
        // The server and port follow the incoming pattern: values are HTML-encoded, and the port
        // is tagged digits required with no range check here.
        __w.Write(HttpUtility.HtmlEncode(account["SMTPserver"]));
        __w.Write("\" class=\"required\"/>\r\n                        <input type=\"text\" id=\"SMTPport2\" name=\"SMTPport2\" class=\"digits required\" style=\"width: 60px; margin-left: 5px;\" value=\"");
        __w.Write(HttpUtility.HtmlEncode(account["SMTPport"]));
        __w.Write("\" />\r\n                        <img align=\"absmiddle\" class=\"infoImageBalloon2\" id=\"exchangeSMTPedit\" style=\"cursor: help; margin-top: 2px; margin-left: 5px; display: none\" src=\"");
        __w.Write(global::LS.General.PathPrefix());
        __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This field requires one of these values:<ul><li>Server name</li><li>Server IP</li></ul>\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr><td></td>\r\n                <tr id=\"securityRow4\">\r\n                    <td valign=\"top\"><label>Security:</label></td>\r\n                    <td valign=\"top\" style=\"height: 30px\">\r\n                        <select id=\"ssl4\" name=\"ssl4\">\r\n                            <option value=\"0\" ");
        // Outgoing security uses the same 0, 1 and 2 codes and labels as the incoming select.
        if (account["ssloutgoing"].ToString() == "0")
            __w.Write("selected=\"selected\"");
        __w.Write(">No security</option>\r\n                            <option value=\"1\" ");
        if (account["ssloutgoing"].ToString() == "1")
            __w.Write("selected=\"selected\"");
        __w.Write(">Explicit TLS/SSL</option>\r\n                            <option value=\"2\" ");
        if (account["ssloutgoing"].ToString() == "2")
            __w.Write("selected=\"selected\"");
        __w.Write(">Implicit TLS/SSL</option>\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr><td></td>\r\n                    <td>\r\n                        <label><input type=\"checkbox\" id=\"authentication4\" name=\"authentication4\" ");
        // This uses the same "1"-or-"True" rule as the incoming side, applied to
        // authenticationoutgoing. The three negated tests below disable the user and password
        // fields and hide the toggle whenever this box is unchecked.
        if (account["authenticationoutgoing"].ToString() == "1" || account["authenticationoutgoing"].ToString() == "True")
            __w.Write("checked=\"checked\"");
        __w.Write("/>Server requires authentication</label>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td></td>\r\n                    <td><table border=\"0\" cellspacing=\"2\" cellpadding=\"0\" id=\"tblauth4\">\r\n                        <tr>\r\n                            <td>User:</td>\r\n                            <td><input type=\"text\" id=\"username4\" name=\"username4\" class=\"required\" value=\"");
        __w.Write(HttpUtility.HtmlEncode(account["usernameoutgoing"]));
        __w.Write("\" ");
        if (account["authenticationoutgoing"].ToString() != "1" && account["authenticationoutgoing"].ToString() != "True")
            __w.Write("disabled=\"disabled\"");
        __w.Write("/></td>\r\n                            <td>&nbsp;</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td>Password:&nbsp;</td>\r\n                            <td><input type=\"password\" id=\"password4\" name=\"password4\" class=\"required\" value=\"");
        // As on the incoming side, only a five-asterisk placeholder or an empty value is written,
        // never the stored outgoing password.
        __w.Write(account["passwordoutgoing"].ToString() == "" ? "" : "*****");
        __w.Write("\" ");
        if (account["authenticationoutgoing"].ToString() != "1" && account["authenticationoutgoing"].ToString() != "True")
            __w.Write("disabled=\"disabled\"");
        __w.Write("/></td>\r\n                            <td class=\"frmerrorcontainer\" ");
        if (account["authenticationoutgoing"].ToString() != "1" && account["authenticationoutgoing"].ToString() != "True")
            __w.Write("style=\"display: none;\"");
        // The teams hidden field is written with no value; nothing in this method fills it.
        __w.Write(">\r\n                                <input type=\"checkbox\" class=\"togglePasswordMode4\" id=\"togglepassword4\"/>\r\n                                <label for=\"togglepassword4\">Show password</label>\r\n                            </td>\r\n                        </tr>\r\n                    </table></td>\r\n                </tr>\r\n            </table>\r\n        </div>\r\n    </div>\r\n\r\n       \r\n        <input type=\"hidden\" id=\"teams\" name=\"teams\"/>  \r\n   ");
    }
}
}
