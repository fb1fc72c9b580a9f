/*
 * Writes the markup for a popup form that adds an e-mail account, split into three tabs: general
 * settings, incoming server and outgoing server. The render method mixes fixed HTML with image
 * URLs built from LS.General.PathPrefix() and with server controls taken by position from the
 * container it receives. Those controls are the fifteen children at indexes 0 through 14, so the
 * container must hold them in that order. The builder method creates the page's Form2 HtmlForm,
 * stores it in the Form2 field, sets its CSS class and size, and attaches a render delegate so the
 * form's contents come from a method instead of its child list.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using LS;
    
    
    public partial class configuration_helpdeskemail_helpdeskemailactions_aspx : global::configuration_HelpdeskEmail_HelpdeskEmailActions, System.Web.IHttpHandler {
        /// <summary>
        /// Has the shape of a System.Web.UI.RenderMethod (writer, container), so it can be attached
        /// with SetRenderMethodDelegate and run when its container renders its children. It writes
        /// everything to __w in one fixed sequence, top to bottom. Literal chunks alternate with
        /// PathPrefix() calls and with RenderControl calls on parameterContainer.Controls[0] to
        /// [14]. Nothing is buffered or checked. If the container has fewer children than an index
        /// used, the ControlCollection indexer throws part-way through, after earlier markup has
        /// already reached the writer. Reordering the children moves fields under the wrong labels
        /// without any error.
        /// </summary>
        private void __Renderaddemailaccountfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
#line 274 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Opens the tab bar. It has three tab headers, emailacctab1 to emailacctab3. Each is paired later
// with a content div whose id adds "div" and whose rel names the header, for example emailacctab2
// with emailacctab2div, rel="emailacctab2". Renaming one side breaks that pairing.
__w.Write("\r\n       \r\n       <div class=\"scanningblock\" style=\"width:100%;\">\r\n        <div id=\"SelectServerTab" +
"\" style=\"margin-top: 0px;width:100%\">\r\n            <div class=\"menubar\">\r\n      " +
"          <div id=\"menuheader\">\r\n                    <div>\r\n                        " +
"<div id=\"selectserverd\">\r\n                            <div style=\"width: 2px;\">\r\n      " +
"                      </div>\r\n\r\n                            <div style=\"float: lef" +
"t; margin-bottom: 2px;\" id=\"emailacctab1\" class=\"selectedtab\">\r\n                   " +
"             <div style=\"float: left; margin-left: 4px;\">\r\n                           " +
"         <img src=\"");
            
#line default
#line hidden
            
#line 289 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The prefix is written straight before "images/..." with no separator added, so it must end with
// whatever the URL needs. For example, a prefix of "../../" yields src="../../images/tablw.png",
// and an empty prefix yields the relative "images/tablw.png". The same rule applies to every
// PathPrefix call below.
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 289 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The tab's left edge image and the tab background both use the "w" variants with a white bottom
// border. This matches the selectedtab class on the first header.
__w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\"\r\n   " +
"                                     width=\"3\"></div>\r\n                              " +
"  <div style=\"float: left; height: 18px; background-image: url(");
            
#line default
#line hidden
            
#line 291 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 291 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The tab label is an anchor with href="#". Switching tabs is left to whatever handles the click,
// because this markup has no navigation of its own.
__w.Write("images/tabbackw.png); border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px" +
";\">\r\n                                    <a href=\"#\"><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 292 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 292 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Closes the first tab's label and starts its right edge image, which again uses the
// white-bordered "w" variant.
__w.Write("images/email_edit.png\" align=\"absbottom\"/>&nbsp;General settings</a>\r\n          " +
"                      </div>\r\n                                <div style=\"float: l" +
"eft;\">\r\n                                    <img src=\"");
            
#line default
#line hidden
            
#line 294 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 294 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The second header starts with class unselectedtab. From here its edge and background images drop
// the "w" suffix and use a #cccccc bottom border, so it looks inactive next to the first tab.
__w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\"></div>\r\n              " +
"              </div>\r\n\r\n                            <div style=\"float: left; m" +
"argin-bottom: 2px;\" id=\"emailacctab2\" class=\"unselectedtab\">\r\n                       " +
"         <div style=\"float: left; margin-left: 4px;\">\r\n                               " +
"     <img src=\"");
            
#line default
#line hidden
            
#line 298 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 298 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Same edge and background pattern as the first tab, but with the inactive images. A tab's look
// depends on both its class and these image names, so changing the selected tab means changing
// both.
__w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\" width=" +
"\"3\"></div>\r\n                                <div style=\"float: left; height: 18px;" +
" background-image: url(");
            
#line default
#line hidden
            
#line 299 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 299 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Background and label link for the second tab, labeled Incoming.
__w.Write("images/tabback.png); border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;" +
"\">\r\n                                    <a href=\"#\"><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 300 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 300 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Ends the Incoming label and starts the right edge image of the second tab.
__w.Write("images/email_come.png\" align=\"absbottom\"/>&nbsp;Incoming</a>\r\n                 " +
"               </div>\r\n                                <div style=\"float: left;" +
"\">\r\n                                    <img src=\"");
            
#line default
#line hidden
            
#line 302 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 302 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Third header, also unselectedtab, built exactly like the second one but labeled Outgoing.
__w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"></div> \r\n           " +
"                 </div>\r\n\r\n                            <div style=\"float: left; m" +
"argin-bottom: 2px;\" id=\"emailacctab3\" class=\"unselectedtab\">\r\n                       " +
"         <div style=\"float: left; margin-left: 4px;\">\r\n                               " +
"     <img src=\"");
            
#line default
#line hidden
            
#line 307 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 307 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Left edge and background of the third tab use the inactive images, the same as the second.
__w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\" width=" +
"\"3\"></div>\r\n                                <div style=\"float: left; height: 18px;" +
" background-image: url(");
            
#line default
#line hidden
            
#line 308 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 308 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write("images/tabback.png); border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;" +
"\">\r\n                                    <a href=\"#\"><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 309 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 309 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Ends the Outgoing label. The right edge follows and closes the header row.
__w.Write("images/email_go.png\" align=\"absbottom\"/>&nbsp;Outgoing</a>\r\n                  " +
"              </div>\r\n                                <div style=\"float: left;" +
"\">\r\n                                    <img src=\"");
            
#line default
#line hidden
            
#line 311 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 311 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// After the three headers, a help icon is placed next to the tab bar. Its tooltip content is
// carried in the rel attribute, which is written in the next chunk.
__w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"></div>\r\n        " +
"                    </div>\r\n\r\n                        </div>\r\n         " +
"               <div>\r\n                            <img align=\"absmiddle\" class=" +
"\"infoImageBalloon2\" style=\"cursor: help; margin-top: 2px; margin-left: 5px;\" src=\"");
            
#line default
#line hidden
            
#line 318 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 318 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The rel attribute holds an HTML table of default ports per protocol and encryption mode (POP3
// 110/995, IMAP 143/993, SMTP 25 or 587/465). The table is inside a double-quoted attribute, so it
// uses single quotes throughout. Adding a double quote to this text would end the attribute early.
// After the tooltip, the first content div is opened; it is the only one left in normal page flow.
__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1<table class=\'configtable\'" +
" style=\'white-space: nowrap;\'><thead><tr><th>Protocol</th><th>No encryption port</th" +
"><th>TLS/SSL Explicit port</th><th>TLS/SSL Implicit port</th></tr></thead><tbody><t" +
"r><td>POP3</td><td>110</td><td>110</td><td>995</td></tr><tr><td>IMAP</td><td>143</t" +
"d><td>143</td><td>993</td></tr><tr><td>SMTP</td><td>25 or 587</td><td>25 or 587</td" +
"><td>465</td></tr></tbody></table>\"/>\r\n                        </div>\r\n       " +
"             </div>\r\n                    <div class=\"clearall\">\r\n                " +
"    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </" +
"div>\r\n    <br class=\"clear\"/>\r\n    <br/>\r\n       \r\n    <div class=\"emailacctabdi" +
"v\" id=\"emailacctab1div\" rel=\"emailacctab1\" style=\"margin-left: 10px;\">\r\n        <table" +
" cellpadding=\"1\" cellspacing=\"0\">\r\n            <tr>\r\n                <td valign=" +
"\"top\"><label>Displayname:&nbsp;</label></td>\r\n                <td valign=\"top\">");
            
#line default
#line hidden
            
#line 349 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Child 0 renders in the cell labeled Displayname.
parameterContainer.Controls[0].RenderControl(__w);
            
#line default
#line hidden
            
#line 349 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Closes the Displayname row and opens the row labeled E-mail address.
__w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n                <td valign=\"top" +
"\"><label>E-mail address:&nbsp;</label></td>\r\n                <td valign=\"top\">");
            
#line default
#line hidden
            
#line 352 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Child 1 renders in the cell labeled E-mail address.
parameterContainer.Controls[1].RenderControl(__w);
            
#line default
#line hidden
            
#line 352 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The second and third content divs are pushed off-screen with position:absolute and left:-9999px
// rather than display:none. They still exist in the page and are laid out, just outside the
// visible area. The noincomingmail checkbox is plain HTML, not a server control, so it is posted
// under its name attribute. The warning table below it starts hidden.
__w.Write("</td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n       \r\n    <div cl" +
"ass=\"emailacctabdiv\" id=\"emailacctab2div\" rel=\"emailacctab2\" style=\"position: absolute; l" +
"eft: -9999px; margin-left: 10px;\">\r\n        <table>\r\n            <tr>\r\n           " +
"     <td><input type=\"checkbox\" id=\"noincomingmail\" name=\"noincomingmail\"/></td>\r\n      " +
"          <td><label for=\"noincomingmail\">No incoming mailserver</label></td>\r\n         " +
"   </tr>\r\n        </table>\r\n        <table id=\"noincomingmailmsg\" style=\"display: none;" +
" padding: 7px;\" class=\"ui-state-highlight ui-corner-all\">\r\n            <tr>\r\n        " +
"        <td><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 367 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Prefix for the warning icon inside the hidden notice that no incoming mail will be processed.
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 367 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The incoming fields are wrapped in incomingmaildata, which makes it possible to treat them as
// one block alongside the checkbox. The standardconfigparent button is an href="#" anchor, like
// the tab links.
__w.Write("images/warning.gif\" width=\"16\" height=\"16\"/></td>\r\n                <td>Mai" +
"ls to this E-mail account won\'t be processed.</td>\r\n            </tr>\r\n        </t" +
"able>\r\n        <br/>\r\n        <div id=\"incomingmaildata\">\r\n            <a href=\"#\"" +
" id=\"standardconfigparent\" class=\"btn\"><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 372 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 372 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The gmaillesssecure help icon starts with display:none. Showing it is left to page behavior that
// this markup does not contain.
__w.Write("images/spanner_email.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Selec" +
"t standard configuration</a>\r\n            <img id=\"gmaillesssecure\" align=\"absmidd" +
"le\" class=\"infoImageBalloon2\" style=\"cursor: help; margin-top: 2px; margin-left: 5px;" +
" display: none;\" src=\"");
            
#line default
#line hidden
            
#line 373 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 373 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Another tooltip built from markup in a double-quoted rel attribute. The nested link and image
// attributes use single quotes so the outer attribute is not cut short.
__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Access for less secure app" +
"s needs to be turned on when using Gmail.<br/>Please follow this link to make sure" +
" access is enabled:<br/> <a href=\'https://www.google.com/settings/security/lessse" +
"cureapps\'>https://www.google.com/settings/security/lesssecureapps</a><br" +
"/><img width=\'90%\' height=\'90%\' alt=\'\' src=\'");
            
#line default
#line hidden
            
#line 373 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 373 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The standardconfig list starts hidden and is absolutely positioned inside a relative wrapper.
// Its left:0 and top:-15px are therefore measured from that wrapper, so it overlays the area just
// above the table that follows.
__w.Write("images/gmailLessSecure.jpg\'/>\"/>\r\n            <br/>\r\n            <br class=\"cl" +
"ear\"/>\r\n\r\n            <div style=\"position: relative;\">\r\n                <div id=" +
"\"standardconfig\" style=\"display: none; position: absolute; left: 0px; top: -15px; ba" +
"ckground-color: #ffffff; box-shadow: 1px 5px 5px #aaa; padding: 5px;  border: 1px" +
" solid rgb(223, 223, 223);\">\r\n                    <ul style=\"list-style: none; pad" +
"ding: 0px; margin: 0px;\">\r\n                        <li data-id=\"1\"><img alt=\"\" sr" +
"c=\"");
            
#line default
#line hidden
            
#line 380 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 380 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The list items carry data-id attributes in the order 1, 5, 4, 2, 3, 6, which is not ascending.
// The value, not the position, identifies each entry, so reordering items does not change their
// ids.
__w.Write("images/gmail.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Gmail</li>\r\n " +
"                       <li data-id=\"5\"><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 381 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 381 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write("images/Exchange.jpg\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Local Excha" +
"nge (EWS)</li>\r\n                        <li data-id=\"4\"><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 382 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 382 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write("images/office365.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Office 36" +
"5</li>\r\n                        <li data-id=\"2\"><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 383 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 383 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write("images/outlook-icon.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Outlook" +
".com</li>\r\n                        <li data-id=\"3\"><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 384 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 384 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail</" +
"li>\r\n                        <li data-id=\"6\"><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 385 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 385 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The incoming protocol select uses values 1, 2 and 3, with 2 preselected. Its option values mean
// different things from the outgoing select later, where 2 is the second of only two options.
// Anything that reads the posted values has to interpret each field on its own.
__w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail P" +
"lus</li>\r\n                    </ul>\r\n                </div>\r\n            </div" +
">\r\n\r\n            <table cellspacing=\"0\" cellpadding=\"1\">\r\n                <tr>\r\n " +
"                   <td valign=\"top\"><label>Protocol:</label></td>\r\n                   " +
" <td valign=\"top\">\r\n                        <select id=\"protocol\" name=\"protocol\">" +
"\r\n                            <option value=\"1\">POP3</option>\r\n                     " +
"       <option value=\"2\" selected=\"selected\">IMAP</option>\r\n                        " +
"    <option value=\"3\">Exchange (EWS)</option>\r\n                        </select>\r\n   " +
"                 </td>\r\n                </tr>\r\n                <tr>\r\n              " +
"      <td valign=\"top\"><label>Incoming mail server:</label></td>\r\n                  " +
"  <td valign=\"top\">\r\n                        ");
            
#line default
#line hidden
            
#line 412 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Children 2 and 3 share the same cell under Incoming mail server and are written back to back,
// separated only by whitespace.
parameterContainer.Controls[2].RenderControl(__w);
            
#line default
#line hidden
            
#line 412 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write("\r\n                        ");
            
#line default
#line hidden
            
#line 413 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Second control of the incoming server cell. Swapping children 2 and 3 would swap their order on
// screen.
parameterContainer.Controls[3].RenderControl(__w);
            
#line default
#line hidden
            
#line 413 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The exchangeIMAP help icon is hidden at first, like the other conditional help icons in this
// form.
__w.Write("\r\n                        <img align=\"absmiddle\" class=\"infoImageBalloon2\" id=\"exchang" +
"eIMAP\" style=\"cursor: help; margin-top: 2px; margin-left: 5px; display: none\" src=\"");
            
#line default
#line hidden
            
#line 414 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 414 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The incoming security select uses values 0, 1 and 2, and its row has the id securityRow so the
// row can be addressed as a whole. The next row has an empty label cell.
__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This field requires one of th" +
"ese values:<ul><li>Server name</li><li>Server IP</li></ul>\"/>\r\n                   " +
" </td>\r\n                </tr>\r\n                <tr id=\"securityRow\">\r\n               " +
"     <td valign=\"top\"><label>Security:</label></td>\r\n                    <td valign" +
"=\"top\" style=\"height: 30px\">\r\n                        <select id=\"ssl\" name=\"ssl\">" +
"\r\n                            <option value=\"0\">No security</option>\r\n               " +
"             <option value=\"1\">Explicit TLS/SSL</option>\r\n                           " +
" <option value=\"2\">Implicit TLS/SSL</option>\r\n                        </select>\r\n     " +
"               </td>\r\n                </tr>\r\n                <tr><td valign=\"top" +
"\"></td>\r\n                    <td valign=\"top\">");
            
#line default
#line hidden
            
#line 432 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Child 4 fills the unlabeled row directly under Security.
parameterContainer.Controls[4].RenderControl(__w);
            
#line default
#line hidden
            
#line 432 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Opens the tblauth table that holds the incoming user and password fields.
__w.Write("</td>\r\n                </tr>\r\n                <tr>\r\n                    <td v" +
"align=\"top\"></td>\r\n                    <td valign=\"top\"><table border=\"0\" cellspaci" +
"ng=\"2\" cellpadding=\"0\" id=\"tblauth\">\r\n                        <tr>\r\n              " +
"              <td>User:</td>\r\n                            <td>");
            
#line default
#line hidden
            
#line 438 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Child 5 renders in the User cell of tblauth.
parameterContainer.Controls[5].RenderControl(__w);
            
#line default
#line hidden
            
#line 438 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Closes the User row and opens the Password row.
__w.Write("</td>\r\n                            <td>&nbsp;</td>\r\n                        </tr" +
">\r\n                        <tr>\r\n                            <td>Password:&nbsp;</td>\r\n" +
"                            <td>");
            
#line default
#line hidden
            
#line 442 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Child 6 renders in the Password cell of tblauth.
parameterContainer.Controls[6].RenderControl(__w);
            
#line default
#line hidden
            
#line 442 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The Show password checkbox sits in a frmerrorcontainer cell that starts with display:none. Below
// it, the three folder rows share the extraimapconfig class, so they can be shown or hidden as a
// group.
__w.Write("</td>\r\n                            <td class=\"frmerrorcontainer\" style=\"display: n" +
"one;\">\r\n                                <input type=\"checkbox\" class=\"togglePasswordMode" +
"\" id=\"togglepassword\"/>\r\n                                <label for=\"togglepassword\">Sho" +
"w password</label>\r\n                            </td>\r\n                        </tr" +
">\r\n                    </table></td>\r\n                </tr>\r\n                <tr" +
" class=\"extraimapconfig\">\r\n                    <td valign=\"top\"><label>Inbox folders:" +
"&nbsp;<br/>(separated with \';\')</label></td>\r\n                    <td valign=\"top\">\r\n    " +
"                    ");
            
#line default
#line hidden
            
#line 453 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Child 7 renders in the Inbox folders cell. The label asks for names separated by ';'.
parameterContainer.Controls[7].RenderControl(__w);
            
#line default
#line hidden
            
#line 453 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Unlike the other images, this icon's src is written as the root-absolute "/images/unknown16.png"
// and does not go through PathPrefix. It resolves against the site root whatever the prefix is.
__w.Write("\r\n                        <img id=\"inboxFoldersInfo\" class=\"infoImageBalloon2\" style" +
"=\"cursor: help; margin-top: 2px; margin-left: 5px; display: none;\" src=\"/images/unkn" +
"own16.png\" rel=\"1Use a normal slash to declare subfolders (not a backslash), ex: <" +
"b>Inbox/Subfolder</b>.\" align=\"absmiddle\" width=\"16\" height=\"16\">\r\n               " +
"     </td>\r\n                </tr>\r\n                <tr class=\"extraimapconfig\">\r\n  " +
"                  <td><label>Archive folder:&nbsp;</label></td>\r\n                    <" +
"td>\r\n                        ");
            
#line default
#line hidden
            
#line 459 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Child 8 renders in the Archive folder cell.
parameterContainer.Controls[8].RenderControl(__w);
            
#line default
#line hidden
            
#line 459 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Closes the Archive folder row and opens the Ignored folder row, which is also in the
// extraimapconfig group.
__w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr cla" +
"ss=\"extraimapconfig\">\r\n                    <td valign=\"top\"><label>Ignored folder:&n" +
"bsp;</label></td>\r\n                    <td valign=\"top\">\r\n                        " +
"");
            
#line default
#line hidden
            
#line 464 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Child 9 renders in the Ignored folder cell.
parameterContainer.Controls[9].RenderControl(__w);
            
#line default
#line hidden
            
#line 464 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Opens the Aliases row. Its Add button is an href="#" anchor whose icon gets the path prefix
// next.
__w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n " +
"                   <td valign=\"top\">\r\n                        <label>Aliases:&nbsp" +
";</label>\r\n                        <br/>\r\n                        <a href=\"#\" cla" +
"ss=\"btn\" id=\"addalias\" style=\"margin-left: -3px; margin-top: 7px;\"><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 468 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 468 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The alias table starts with one row of plain inputs numbered 0 (aliasemailname0, aliasemail0),
// and the hidden aliasteller starts at "0". For example, a page that added two rows would need
// names ending in 1 and 2 and the counter raised to match; the starting values assume exactly this
// one row. The chunk then opens the off-screen outgoing tab with its own nooutgoingmail checkbox.
__w.Write("images/plus.png\" align=\"absbottom\" width=\"10\" height=\"10\" style=\"padding-top:" +
" 2px;\"/>&nbsp;Add</a>\r\n                    </td>\r\n                    <td valign=\"" +
"top\">\r\n                        <table id=\"aliasestable\">\r\n                        " +
"    <thead>\r\n                                <tr>\r\n                                " +
"    <th>Displayname</th>\r\n                                    <th>Email address</th>\r\n" +
"                                </tr>\r\n                            </thead>\r\n       " +
"                     <tbody>\r\n                                <tr>\r\n                 " +
"                   <td>\r\n                                        <input class=\"emai" +
"ldisplayname\" type=\"text\" style=\"width: 160px; float: left;\" name=\"aliasemailname0\" id" +
"=\"aliasemailname0\"/>\r\n                                    </td>\r\n                  " +
"                  <td>\r\n                                        <input class=\"email\"" +
" type=\"text\" style=\"width: 160px; float: left;\" name=\"aliasemail0\" id=\"aliasemail0\"/>\r\n " +
"                                   </td>\r\n                                </tr>\r\n " +
"                           </tbody>\r\n                        </table>\r\n            " +
"            <br class=\"clear\"/>\r\n                        <input type=\"hidden\" id=\"al" +
"iasteller\" name=\"aliasteller\" value=\"0\"/>\r\n                    </td>\r\n             " +
"   </tr>\r\n            </table>\r\n        </div>\r\n    </div>\r\n    \r\n    <div class=\"" +
"emailacctabdiv\" id=\"emailacctab3div\" rel=\"emailacctab3\" style=\"position: absolute; left" +
": -9999px; margin-left: 10px;\">\r\n        <table>\r\n            <tr>\r\n              " +
"  <td><input type=\"checkbox\" id=\"nooutgoingmail\" name=\"nooutgoingmail\"/></td>\r\n          " +
"      <td><label for=\"nooutgoingmail\">No outgoing mailserver</label></td>\r\n           " +
" </tr>\r\n        </table>\r\n        <table id=\"nooutgoingmailmsg\" style=\"display: none;" +
" padding: 7px;\" class=\"ui-state-highlight ui-corner-all\">\r\n            <tr>\r\n        " +
"        <td><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 533 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
 // Prefix for the warning icon in the hidden notice that no mail will be sent.
 __w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 533 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The outgoing fields are wrapped in outgoingmaildata, which mirrors incomingmaildata. Every id in
// this tab ends in "2" so it stays unique, because both tabs are in the same document.
__w.Write("images/warning.gif\" width=\"16\" height=\"16\"/></td>\r\n                <td>No m" +
"ails will be sent from this E-mail account.</td>\r\n            </tr>\r\n        </ta" +
"ble>\r\n        <br/>\r\n        <div id=\"outgoingmaildata\">\r\n            <a href=\"#\"" +
" id=\"standardconfigparent2\" class=\"btn\"><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 538 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 538 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// standardconfig2 repeats the incoming popup list inside its own relative wrapper, with the same
// styling and the same data-id order.
__w.Write("images/spanner_email.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Selec" +
"t standard configuration</a>\r\n            <br/>\r\n            <br class=\"clear\"/>" +
"\r\n\r\n            <div style=\"position: relative;\">\r\n                <div id=\"sta" +
"ndardconfig2\" style=\"display: none; position: absolute; left: 0px; top: -15px; backgr" +
"ound-color: #ffffff; box-shadow: 1px 5px 5px #aaa; padding: 5px;  border: 1px sol" +
"id rgb(223, 223, 223);\">\r\n                    <ul style=\"list-style: none; padding: 0" +
"px; margin: 0px;\">\r\n                        <li data-id=\"1\"><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 545 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 545 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Same list entries and data-id order as the incoming list, written again for the outgoing tab.
__w.Write("images/gmail.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Gmail</li>\r\n  " +
"                      <li data-id=\"5\"><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 546 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 546 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write("images/Exchange.jpg\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Local Excha" +
"nge (EWS)</li>\r\n                        <li data-id=\"4\"><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 547 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 547 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write("images/office365.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Office 36" +
"5</li>\r\n                        <li data-id=\"2\"><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 548 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 548 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write("images/outlook-icon.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Outlook" +
".com</li>\r\n                        <li data-id=\"3\"><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 549 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 549 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail</" +
"li>\r\n                        <li data-id=\"6\"><img alt=\"\" src=\"");
            
#line default
#line hidden
            
#line 550 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 550 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The outgoing protocol select, protocol2, offers only values 1 and 2 and marks no option as
// selected. The browser therefore starts on the first option.
__w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail P" +
"lus</li>\r\n                    </ul>\r\n                </div>\r\n            </div" +
">\r\n\r\n            <table cellspacing=\"0\" cellpadding=\"1\">\r\n                <tr>\r\n " +
"                   <td valign=\"top\"><label>Protocol:</label></td>\r\n                   " +
" <td valign=\"top\">\r\n                        <select id=\"protocol2\" name=\"protocol" +
"2\">\r\n                            <option value=\"1\">SMTP</option>\r\n                  " +
"          <option value=\"2\">Exchange (EWS)</option>\r\n                        </select" +
">\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n       " +
"             <td valign=\"top\"><label>SMTP server:</label></td>\r\n                    <" +
"td valign=\"top\">\r\n                        ");
            
#line default
#line hidden
            
#line 576 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Children 10 and 11 share the cell under SMTP server, the same way children 2 and 3 share the
// incoming server cell.
parameterContainer.Controls[10].RenderControl(__w);
            
#line default
#line hidden
            
#line 576 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write("\r\n                        ");
            
#line default
#line hidden
            
#line 577 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Second control of the SMTP server cell.
parameterContainer.Controls[11].RenderControl(__w);
            
#line default
#line hidden
            
#line 577 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The exchangeSMTP help icon starts hidden, matching exchangeIMAP.
__w.Write("\r\n                        <img align=\"absmiddle\" class=\"infoImageBalloon2\" id=\"exchang" +
"eSMTP\" style=\"cursor: help; margin-top: 2px; margin-left: 5px; display: none\" src=\"");
            
#line default
#line hidden
            
#line 578 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            
#line 578 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// securityRow2 and ssl2 repeat the incoming security row with the same 0, 1 and 2 values under
// different ids and names.
__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This field requires one of th" +
"ese values:<ul><li>Server name</li><li>Server IP</li></ul>\"/>\r\n                   " +
" </td>\r\n                </tr>\r\n                <tr id=\"securityRow2\">\r\n             " +
"       <td valign=\"top\"><label>Security:</label></td>\r\n                    <td vali" +
"gn=\"top\" style=\"height: 30px\">\r\n                        <select id=\"ssl2\" name=\"ssl2" +
"\">\r\n                            <option value=\"0\">No security</option>\r\n             " +
"               <option value=\"1\">Explicit TLS/SSL</option>\r\n                         " +
"   <option value=\"2\">Implicit TLS/SSL</option>\r\n                        </select>\r\n   " +
"                 </td>\r\n                </tr>\r\n                <tr><td valign=\"top\"" +
"></td>\r\n                    <td valign=\"top\">");
            
#line default
#line hidden
            
#line 596 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Child 12 fills the unlabeled row under the outgoing Security select, the same slot child 4 fills
// in the incoming tab.
parameterContainer.Controls[12].RenderControl(__w);
            
#line default
#line hidden
            
#line 596 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Opens tblauth2, the outgoing copy of the user and password table.
__w.Write("</td>\r\n                </tr>\r\n                <tr>\r\n                    <td v" +
"align=\"top\"></td>\r\n                    <td valign=\"top\"><table border=\"0\" cellspaci" +
"ng=\"2\" cellpadding=\"0\" id=\"tblauth2\">\r\n                        <tr>\r\n              " +
"              <td>User:</td>\r\n                            <td>");
            
#line default
#line hidden
            
#line 602 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Child 13 renders in the User cell of tblauth2.
parameterContainer.Controls[13].RenderControl(__w);
            
#line default
#line hidden
            
#line 602 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Closes the outgoing User row and opens the Password row.
__w.Write("</td>\r\n                            <td>&nbsp;</td>\r\n                        </tr" +
">\r\n                        <tr>\r\n                            <td>Password:&nbsp;</td>\r\n" +
"                            <td>");
            
#line default
#line hidden
            
#line 606 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Child 14 is the last index used. The container therefore needs at least fifteen children for
// this method to finish.
parameterContainer.Controls[14].RenderControl(__w);
            
#line default
#line hidden
            
#line 606 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// Closes the outgoing tab with its own hidden Show password checkbox (togglepassword2). The method
// ends with an empty hidden input named teams, which sits outside every tab div, so it is posted
// whichever tab is visible.
__w.Write("</td>\r\n                            <td class=\"frmerrorcontainer\" style=\"display: n" +
"one;\">\r\n                                <input type=\"checkbox\" class=\"togglePasswordMode" +
"2\" id=\"togglepassword2\"/>\r\n                                <label for=\"togglepassword2\">Sho" +
"w password</label>\r\n                            </td>\r\n                        </tr" +
">\r\n                    </table></td>\r\n                </tr>\r\n            </tabl" +
"e>\r\n        </div>\r\n    </div>\r\n        <input type=\"hidden\" id=\"teams\" name=\"tea" +
"ms\"/>\r\n   ");
            
#line default
#line hidden
        }
        
        /// <summary>
        /// Builds the popup's HtmlForm and returns it to the caller for placing in the page's
        /// control tree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlForm2() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            // A new form is created on each call. Calling this method twice would leave Form2
            // pointing at the second form.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
#line 270 "C:\src\Uptime\Website\configuration\HelpdeskEmail\HelpdeskEmailActions.aspx"
// The Form2 field is assigned before the ID and attributes are set. It refers to the same object,
// so the later changes still show through the field.
Form2 = @__ctrl;
            
#line default
#line hidden
            // The server ID "Form2" is what FindControl and naming containers use. The class and
            // style below are written as plain HTML attributes through IAttributeAccessor:
            // frmConfigPopup, a fixed 520px width and at least 450px height.
            @__ctrl.ID = "Form2";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:520px; height: auto;  min-height: 450px;");
            // With a render delegate set, the form's RenderChildren calls __RenderForm2 instead of
            // rendering its Controls in order. The form's contents therefore come from that
            // method, and any children added to the form appear only if that method renders them.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderForm2));
            // The form is returned without being added to any parent, so attaching it is left to
            // the caller.
            return @__ctrl;
        }
    }
}
