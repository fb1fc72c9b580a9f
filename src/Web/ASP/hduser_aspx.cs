/*
 * Renders the page that shows one help desk user's profile and the tickets linked to that user,
 * and switches the same markup into an edit form when the inherited editing flag is set. The
 * constructor records the files the page is built from, once per application domain.
 * FrameworkInitialize then builds the control tree, which attaches the main.master layout and two
 * render delegates, one for the head placeholder and one for the body placeholder. Both delegates
 * read hduserdata, tickets and editing from the base class while the page renders, so those must
 * be filled by then. The browser-side script posts edits back through UserActions.aspx and handles
 * uploading and deleting the picture.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Linq;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// Derives from hduser, which supplies the data fields read while rendering. It implements
    /// IHttpHandler so the runtime can hand requests straight to ProcessRequest.
    /// </summary>
    public class hduser_aspx : global::hduser, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first instance constructed so the dependency list is wrapped only once. Being
        /// static, it is shared by every request in the application domain.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built from the four paths in the constructor, and
        /// FrameworkInitialize attaches it to each page instance. It is typed as object because
        /// only GetWrappedFileDependencies and AddWrappedFileDependencies read its contents.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Runs for each page instance created to serve a request. Only the first instance does the
        /// wrapping; every instance sets its own virtual path.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public hduser_aspx() {
            // Lists the markup file, the master page and the two code files. These four paths are
            // what get registered as the page's file dependencies.
            string[] fileDependencies = new string[4];
            fileDependencies[0] = "~/hduser.aspx";
            fileDependencies[1] = "~/main.master";
            fileDependencies[2] = "~/main.master.cs";
            fileDependencies[3] = "~/hduser.aspx.cs";
            // Set on every instance, not only the first, because it is per-instance state the page
            // uses when it resolves ~-relative paths.
            this.AppRelativeVirtualPath = "~/hduser.aspx";
            // The four-element array is still allocated on every construction, but it is read only
            // here, on the first one.
            if ((global::ASP.hduser_aspx.__initialized == false)) {
                global::ASP.hduser_aspx.__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.hduser_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Fills the head placeholder. Instead of adding child controls, it installs a render
        /// delegate, so all the markup below is written only when the page renders. By then
        /// hduserdata must hold at least one row, otherwise Rows[0] throws.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(delegate (HtmlTextWriter __w, Control parameterContainer) {
__w.Write("\r\n    <link href=\"");
#line 8 "hduser.aspx"
// Every site-relative URL on this page is built as PathPrefix() followed by a path such as
// images/user.png. No slash is inserted between the two, so any separator has to come from the
// prefix itself.
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("images/user.png\" rel=\"icon\" type=\"image/png\" />\r\n    <title>");
#line 9 "hduser.aspx"
// The browser tab title is the user's name, HTML-encoded. A DBNull name comes out as an empty
// title, because the object overload of HtmlEncode converts it to an empty string first.
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["name"]));
#line default
#line hidden
__w.Write("</title>\r\n    <script src=\"");
#line 10 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("js/sorttable.js?");
#line 10 "hduser.aspx"
// The value is appended as the script URL's query string, so the URL the browser requests changes
// whenever this value changes.
__w.Write(LS.General.GetWebversion(false));
#line default
#line hidden
// The inline CSS pins the left navigation column at 150px and offsets the content column by that
// width. It also gives the floating ticket header cells a pointer cursor. The script that follows
// wires up saving, sorting, image upload and image deletion.
__w.Write("\" type=\"text/javascript\"></script>\r\n    <style>\r\n        #navigationLeft \r\n        {\r\n      " +
"      border-right: 1px solid #B6B6B6;\r\n            height: 100%;\r\n            left: 0;\r\n         " +
"   position: fixed;\r\n            width: 150px;\r\n        }\r\n        \r\n        #usercontent " +
"{\r\n            border-top: medium none;\r\n            float: none;\r\n            left: auto;\r\n     " +
"       margin: 0 0 10px 150px;\r\n            min-height: 575px;\r\n            padding: 0 0 10px 151px;\r\n   " +
"         *padding-left: 0px;\r\n            position: static;\r\n            top: auto;\r\n         " +
"   width: auto;\r\n        }\r\n        \r\n        #ticketstblreplace th, #assetUserRelations thead t" +
"d {\r\n            cursor: pointer;\r\n            color: #000000;\r\n        } \r\n    </style>\r\n " +
"   <script src=\"js/JSON2.js\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n   " +
"     $(document).on('click', '#saveUserChanges', function (e) {\r\n            e.preventDefault();\r\n " +
"           window.onbeforeunload = null;\r\n            var form = $(\"#");
#line 74 "hduser.aspx"
// The save handler serializes the page's whole server form, found in the browser through its
// rendered ClientID.
__w.Write(this.Page.Form.ClientID);
#line default
#line hidden
__w.Write("\");\r\n            $.post('");
#line 75 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("UserActions.aspx?action=savehduser&uid=");
#line 75 "hduser.aspx"
// The uid from the request is first URL-encoded for the query string and then escaped for a
// JavaScript string literal, in that order; for example a b becomes a+b. The save URL also carries
// picture, read from #pictureHidden at click time. That hidden input has no name attribute, so
// form.serialize() leaves it out.
__w.Write(HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request["uid"])));
#line default
#line hidden
// The save response is parsed as JSON. A truthy Error shows Emsg in an alert and leaves the user
// on the form. Otherwise the browser loads this page again for the same uid, without edit=1 in the
// query. A failed request shows only a generic database-error alert.
__w.Write("&picture=' + $(\'#pictureHidden\').val(), form.serialize(), function (data) {\r\n           " +
"     data = JSON.parse(data);\r\n                if (data.Error) CustomAlert(data.Emsg, \'Error\', \'er" +
"ror\');\r\n                else window.location = \"");
#line 78 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("hduser.aspx?&uid=");
#line 78 "hduser.aspx"
__w.Write(HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request["uid"])));
#line default
#line hidden
// On load, sorttable is applied to #ticketstable inside try/catch. On a page with no tickets the
// table is never rendered and the lookup yields undefined, and the catch keeps that from stopping
// the rest of the script. The floating header is built right after.
__w.Write("\";\r\n            })\r\n            .fail(function () {\r\n                CustomAlert(\'Data" +
"base error.\');\r\n            });\r\n        });\r\n        \r\n        $(document).ready(function () {" +
"\r\n            try { sorttable.makeSortable($(\"#ticketstable\")[0]); } catch(e){}\r\n            tick" +
"etstblReplace();\r\n        });\r\n        \r\n        $(document).on(\'click\', \'#newuserpic\', function (" +
"e) {\r\n            e.preventDefault();\r\n            initFileUpload(\'");
#line 90 "hduser.aspx"
// The upload target URL is passed to initFileUpload before the dialog opens. The user id in that
// URL is fixed when the page renders.
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage&id=");
#line 90 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(Request["uid"]));
#line default
#line hidden
// ticketstblReplace copies the width of each first-row cell into a new seven-column header table,
// placed absolutely inside #ticketstablediv. It removes any earlier copy first, so a resize
// rebuilds the header instead of stacking another. A click on a copied header is forwarded to the
// hidden original header with the same data-index, and that header's markup is then copied back.
// Spans are cleared first, so only the clicked column carries one. Confirming a deletion sets the
// named #delimg field to 1 so the next save posts it, and hides the image notice.
__w.Write("\');\r\n            openFileUploadDialog();\r\n        });\r\n        \r\n        $(window).resize" +
"(function () {\r\n            ticketstblReplace();\r\n        });\r\n        \r\n        function tic" +
"ketstblReplace() {\r\n            if($(\'#ticketstable\').length > 0) {\r\n                $(\'#ticketstbl" +
"replace\').remove();\r\n                var table = \'<table id=\"ticketstblreplace\" style=\"position"+
": absolute; left: 0px; top: 0px; z-index: 5;\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\"><thead><tr>" +
"<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').width() + \'" +
"\">&nbsp;</th>\';\r\n                table += \'<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody t" +
"r:first-child td:first-child\').next().width() + \'\">Created</th>\';\r\n                table += \'<th class"+
"=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').next().next().width"+
"() + \'\">ID</th>\';\r\n                table += \'<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:"+
"first-child td:first-child\').next().next().next().width() + \'\">Subject</th>\';\r\n                table +" +
"= \'<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').next().nex"+
"t().next().next().width() + \'\">Type</th>\';\r\n                table += \'<th class=\"tblcell\" width=\"\' +" +
" $(\'#ticketstable tbody tr:first-child td:first-child\').next().next().next().next().next().width() + "+
"\'\">State</th>\';\r\n                table += \'<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:f"+
"irst-child td:first-child\').next().next().next().next().next().next().width() + \'\">&nbsp;</th></tr></t" +
"head></table>\';\r\n                $(\'#ticketstablediv\').append(table);\r\n            } \r\n        }\r\n" +
"        \r\n        var sortticktbl = undefined;\r\n        $(document).on(\'click\', \'#ticketstblrepla" +
"ce th\', function () {\r\n            $(\'#ticketstblreplace th span\').remove();\r\n            $(\'#tickets" +
"table thead tr th[data-index=\"\' + $(this).index() + \'\"]\').trigger(\'click\');\r\n            $(this).htm" +
"l($(\'#ticketstable thead tr th[data-index=\"\' + $(this).index() + \'\"]\').html());\r\n        });\r\n\r\n      " +
"  $(document).on(\'click\', \'#imgDel\', function(e) {\r\n            e.preventDefault();\r\n            Custom" +
"Confirmdialog(\'Are you sure you want to delete this image?\', function (data) {\r\n                if (data) {\r\n     " +
"               $(\'#delimg\').val(\'1\');\r\n                    $(\'#imgInfo\').hide();\r\n                    $(\'#pi" +
"cture\').attr(\'src\', \'");
#line 124 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
// The picture is pointed at a loading image and then, in the very next statement, at a thumbnail
// URL for this user. The second assignment is the one that stays.
__w.Write("images/loading.gif\');\r\n                    $(\'#picture\').attr(\'src\', \'");
#line 125 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("Thumbnail.aspx?user=");
#line 125 "hduser.aspx"
// Unlike the body's picture URL, this one leaves out the file parameter and adds forcemetro=1.
// After a deletion, the thumbnail is therefore requested without naming the stored image file.
__w.Write(HttpUtility.UrlEncode(hduserdata.Rows[0]["name"].ToString()));
#line default
#line hidden
__w.Write("&uid=");
#line 125 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["userid"]));
#line default
#line hidden
__w.Write("&size=100");
#line 125 "hduser.aspx"
// Whatever GetUserImageVersion returns is appended straight after size=100 with no separator. The
// body picture URL does the same, so both requests carry the same suffix for the same user.
__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion(hduserdata.Rows[0]["userid"].ToString(), "", ""));
#line default
#line hidden
__w.Write("&forcemetro=1\');\r\n                }\r\n                else return false;\r\n            " +
"});\r\n        });\r\n    </script>\r\n");
});
            return;
        }
        
        /// <summary>
        /// Fills the body placeholder, again through a render delegate. The output has three parts:
        /// a left options column shown only to users with the helpdesk permission, the profile
        /// fields next to the picture, and a ticket list that appears only when tickets has rows.
        /// Throughout, the editing flag chooses between read-only text and form inputs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(delegate (HtmlTextWriter __w, Control parameterContainer) {
__w.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n    <tr>\r\n     " +
"   <td id=\"navigationLeft\" width=\"160\" valign=\"top\" bgcolor=\"#FFFFFF\">\r\n            <table width=\"1" +
"00%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"1\" >\r\n                    ");
#line 150 "hduser.aspx"
// Users without the helpdesk permission get no options block at all, including the Save and Edit
// links. The profile itself still renders for them.
if (LS.User.Current().IsInRole(LS.Enums.Permission.Helpdesk)) {
#line default
#line hidden
__w.Write("\r\n                        <tr>\r\n                            <td class=\"tabheader\">User opt" +
"ions</td>\r\n                        </tr>\r\n                        <tr>\r\n                        " +
"    <td bgcolor=\"#FFFFFF\" >\r\n                                <table id=\"useroptions\" width=\"100%\" bo" +
"rder=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                    ");
#line 160 "hduser.aspx"
// In edit mode the menu offers Save, whose id #saveUserChanges is what the head script listens
// for, and a Back link to the view URL.
if (editing) {
#line default
#line hidden
__w.Write("\r\n                                        <tr>\r\n                                           " +
" <td align=\"center\" valign=\"middle\"><img src=\"");
#line 162 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("images/save.png\" width=\"16\" height=\"16\" style=\"padding-top:2px; float: left; margin-left" +
": 2px;\" hspace=\"1\" /></td>\r\n                                            <td width=\"100%\" align=\"l" +
"eft\" class=\"stippel\"><a href=\"#\" id=\"saveUserChanges\" title=\"Save\" class=\"clicklink\">Save user</a>" +
"</td>\r\n                                        </tr>\r\n                                        <tr>\r\n " +
"                                           <td align=\"center\" valign=\"middle\"><img src=\"");
#line 165 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("images/return.png\" width=\"16\" height=\"16\" style=\"padding-top:2px; float: left; margin-le" +
"ft: 2px;\" hspace=\"1\" /></td>\r\n                                            <td width=\"100%\" align=" +
"\"left\" class=\"stippel\"><a href=\"");
#line 166 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("hduser.aspx?uid=");
#line 166 "hduser.aspx"
__w.Write(hduserdata.Rows[0]["userid"]);
#line default
#line hidden
__w.Write("\" title=\"Back\" class=\"clicklink\">Go back</a></td>\r\n                                       " +
" </tr>\r\n                                    ");
#line 168 "hduser.aspx"
} else {
#line default
#line hidden
__w.Write("\r\n                                        <tr>\r\n                                           " +
" <td align=\"center\" valign=\"middle\"><img src=\"");
#line 170 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("images/edit.png\" width=\"16\" height=\"16\" style=\"padding-top:2px; float: left; margin-lef" +
"t: 2px;\" hspace=\"1\" /></td>\r\n                                            <td width=\"100%\" align=\"" +
"left\" class=\"stippel\"><a href=\"");
#line 171 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("hduser.aspx?uid=");
#line 171 "hduser.aspx"
__w.Write(hduserdata.Rows[0]["userid"]);
#line default
#line hidden
// The edit link adds edit=1 to the query. The &amp; is the HTML-escaped ampersand inside the href
// attribute.
__w.Write("&amp;edit=1\" title=\"Edit\" class=\"clicklink\">Edit user</a></td>\r\n                              " +
"          </tr>\r\n                                        ");
#line 173 "hduser.aspx"
// Only agents can create a ticket from here. The tid in the link is the current user's session
// object stored under newticket, written as-is.
if (LS.User.Current().IsAgent()) {
#line default
#line hidden
__w.Write("\r\n                                            <tr>\r\n                                        " +
"        <td align=\"center\" valign=\"middle\"><img src=\"");
#line 175 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("images/startnew16.png\" width=\"16\" height=\"16\" style=\"padding-top:2px; float: left; margin" +
"-left: 2px;\" hspace=\"1\" /></td>\r\n                                                <td width=\"100%\" al" +
"ign=\"left\" class=\"stippel\"><a href=\"");
#line 176 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("helpdesk/NewTicket.aspx?tid=");
#line 176 "hduser.aspx"
__w.Write(LS.User.Current().SessionObjects["newticket"]);
#line default
#line hidden
__w.Write("&uid=");
#line 176 "hduser.aspx"
__w.Write(hduserdata.Rows[0]["userid"]);
#line default
#line hidden
__w.Write("\" title=\"Create new ticket for this user\" class=\"clicklink\">Create new ticket</a></td>\r\n  " +
"                                          </tr> \r\n                                        ");
#line 178 "hduser.aspx"
}
#line default
#line hidden
__w.Write("\r\n                                        <tr>\r\n                                        " +
"    <td width=\"16\" align=\"center\" valign=\"middle\"><img src=\"");
#line 180 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("images/addtab.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                      " +
"                      <td align=\"left\" class=\"stippel\"><a href=\"");
#line 181 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("editasset.aspx?new=1\" class=\"clicklink\">New asset</a></td>\r\n                                            </tr>\r\n                                        \r\n                                    ");
#line 184 "hduser.aspx"
}
#line default
#line hidden
__w.Write("\r\n                                </table>\r\n                            </td>\r\n          " +
"              </tr>\r\n                    ");
#line 188 "hduser.aspx"
}
#line default
#line hidden
__w.Write("\r\n                </table>\r\n            </td>           \r\n            <td id=\"userconten" +
"t\" valign=\"top\" bgcolor=\"#FFFFFF\">\r\n              <div class=\"compback\" width=\"100%\">\r\n                <t" +
"able width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n                  <tr>\r\n            " +
"        <td width=\"50\" class=\"lijntje\"><img src=\"");
#line 197 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("images/users_gnome.png\" alt=\"\" width=\"50\" height=\"50\" hspace=\"14\" vspace=\"2\" /></td>\r\n       " +
"             <td class=\"lijntje\">\r\n                        <table border=\"0\" cellspacing=\"2\" cellpa" +
"dding=\"0\">\r\n                        <tr>\r\n                        <td class=\"lijntje\">\r\n       " +
"                   <span class=\"bigt\">\r\n                              ");
#line 203 "hduser.aspx"
if (hduserdata.Rows[0]["name"].ToString() == "") {
#line default
#line hidden
#line 204 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["userdomain"]));
#line default
#line hidden
__w.Write("\\");
#line 204 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["username"]));
#line default
#line hidden
__w.Write("\r\n                              ");
#line 205 "hduser.aspx"
} else {
#line default
#line hidden
#line 206 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["name"]));
#line default
#line hidden
__w.Write("\r\n                              ");
#line 207 "hduser.aspx"
}
#line default
#line hidden
__w.Write("\r\n                          </span>\r\n                          </td>\r\n                 " +
"       </tr>\r\n                    </table>\r\n                    </td>\r\n                    " +
"</tr>\r\n                  </table>\r\n                </div>\r\n                <div class=\"cba" +
"r\" style=\"margin-left: 0px; margin-bottom: 0px; margin-top: -1px;\"><img src=\"");
#line 215 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("images/user.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;Helpdesk user information</div>\r\n                <table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                     <tr>\r\n                       <td valign=\"top\">\r\n                        <table class=\"wrapa\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\">\r\n                            <tbody>\r\n                                <tr>\r\n                                    <td valign=\"top\">\r\n                                        <table width=\"100%\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\">\r\n                                             ");
#line 224 "hduser.aspx"
// Every field row below follows the same rule. In edit mode the row is always shown, with an input
// or textarea whose name matches the column, so form.serialize() posts it. In view mode the row
// appears only when the value's string form is non-empty; for example a DBNull description becomes
// an empty string and the whole Description row is skipped.
if (editing || hduserdata.Rows[0]["name"].ToString() != "") {
#line default
#line hidden
__w.Write("\r\n                                             <tr>\r\n                                               <td align=\"right\" valign=\"top\"><strong>Name:</strong>&nbsp;</td>\r\n                                               <td align=\"left\" class=\"stippel\">\r\n                                                   ");
#line 227 "hduser.aspx"
if (editing) {
#line default
#line hidden
__w.Write("\r\n                                                        <input id=\"name\" name=\"name\" value=\"");
#line 228 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["name"].ToString()));
#line default
#line hidden
__w.Write("\" class=\"stylish\" style=\"width: 259px;\"/>   \r\n                                                    ");
#line 229 "hduser.aspx"
} else {
#line default
#line hidden
#line 230 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["name"].ToString()));
#line default
#line hidden
__w.Write("\r\n                                                    ");
#line 231 "hduser.aspx"
}
#line default
#line hidden
__w.Write("\r\n                                               </td>\r\n                                             </tr>\r\n                                             ");
#line 233 "hduser.aspx"
}
#line default
#line hidden
#line 234 "hduser.aspx"
// Description is edited in a three-row textarea. The encoded value sits between the tags, so line
// breaks in the stored text are kept when the form is shown.
if (editing || hduserdata.Rows[0]["description"].ToString() != "") {
#line default
#line hidden
__w.Write("\r\n                                             <tr>\r\n                                               <td align=\"right\" valign=\"top\"><strong>Description:</strong>&nbsp;</td>\r\n                                               <td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\">\r\n                                                   ");
#line 236 "hduser.aspx"
if (editing) {
#line default
#line hidden
__w.Write("\r\n                                                        <textarea cols=\"40\" rows=\"3\" id=\"description\" name=\"description\" class=\"stylish\">");
#line 237 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["description"]));
#line default
#line hidden
__w.Write("</textarea>\r\n                                                    ");
#line 238 "hduser.aspx"
} else {
#line default
#line hidden
#line 239 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["description"]));
#line default
#line hidden
__w.Write("\r\n                                                    ");
#line 240 "hduser.aspx"
}
#line default
#line hidden
__w.Write("\r\n                                               </td>\r\n                                             </tr>\r\n                                             ");
#line 242 "hduser.aspx"
}
#line default
#line hidden
#line 243 "hduser.aspx"
if (editing || hduserdata.Rows[0]["company"].ToString() != "") {
#line default
#line hidden
__w.Write("\r\n                                             <tr>\r\n                                               <td width=\"90\" align=\"right\" valign=\"top\"><strong>Company:</strong>&nbsp;</td>\r\n                                               <td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\">\r\n                                                   ");
#line 245 "hduser.aspx"
if (editing) {
#line default
#line hidden
__w.Write("\r\n                                                        <input id=\"company\" name=\"company\" value=\"");
#line 246 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["company"]));
#line default
#line hidden
__w.Write("\" class=\"stylish\" style=\"width: 259px;\"/>   \r\n                                                    ");
#line 247 "hduser.aspx"
} else {
#line default
#line hidden
#line 248 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["company"]));
#line default
#line hidden
__w.Write("\r\n                                                    ");
#line 249 "hduser.aspx"
}
#line default
#line hidden
__w.Write("\r\n                                               </td>\r\n                                             </tr>\r\n                                             ");
#line 251 "hduser.aspx"
}
#line default
#line hidden
#line 252 "hduser.aspx"
if (editing || hduserdata.Rows[0]["department"].ToString() != "") {
#line default
#line hidden
__w.Write("\r\n                                                 <tr>\r\n                                                   <td align=\"right\" valign=\"top\"><strong>Department:</strong>&nbsp;</td>\r\n                                                   <td align=\"left\" class=\"stippel\" style=\"white-space: wrap; max-width:300px\">\r\n                                                       ");
#line 255 "hduser.aspx"
if (editing) {
#line default
#line hidden
__w.Write("\r\n                                                            <textarea cols=\"40\" rows=\"3\" id=\"department\" name=\"department\" class=\"stylish\">");
#line 256 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["department"]));
#line default
#line hidden
__w.Write("</textarea>\r\n                                                        ");
#line 257 "hduser.aspx"
} else {
#line default
#line hidden
#line 258 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["department"]));
#line default
#line hidden
__w.Write("\r\n                                                        ");
#line 259 "hduser.aspx"
}
#line default
#line hidden
__w.Write("\r\n                                                   </td>\r\n                                                 </tr>\r\n                                             ");
#line 261 "hduser.aspx"
}
#line default
#line hidden
#line 262 "hduser.aspx"
if (editing || hduserdata.Rows[0]["info"].ToString() != "") {
#line default
#line hidden
__w.Write("\r\n                                                 <tr>\r\n                                                   <td align=\"right\" valign=\"top\"><strong>Info:</strong>&nbsp;</td>\r\n                                                   <td align=\"left\" class=\"stippel\" style=\"white-space: wrap; max-width:300px\">\r\n                                                       ");
#line 265 "hduser.aspx"
if (editing) {
#line default
#line hidden
__w.Write("\r\n                                                            <textarea cols=\"40\" rows=\"3\" id=\"info\" name=\"info\" class=\"stylish\">");
#line 266 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["info"]));
#line default
#line hidden
__w.Write("</textarea>\r\n                                                        ");
#line 267 "hduser.aspx"
} else {
#line default
#line hidden
#line 268 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["info"]));
#line default
#line hidden
__w.Write("\r\n                                                        ");
#line 269 "hduser.aspx"
}
#line default
#line hidden
__w.Write("\r\n                                                   </td>\r\n                                                 </tr>\r\n                                             ");
#line 271 "hduser.aspx"
}
#line default
#line hidden
__w.Write("\r\n                                        </table>\r\n                                        <br/>\r\n                                        <br/>\r\n                                    </td>\r\n                                    <td valign=\"top\" class=\"stipleft\">\r\n                                        <table width=\"100%\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\">\r\n                                            ");
#line 277 "hduser.aspx"
// Email opens the right-hand column. In view mode the address is both the mailto target and the
// link text, and it is encoded separately for each.
if (editing || hduserdata.Rows[0]["email"].ToString() != "") {
#line default
#line hidden
__w.Write("\r\n                                                <tr>\r\n                                                    <td align=\"right\" valign=\"top\"><strong>E-mail:</strong>&nbsp;</td>\r\n                                                    <td align=\"left\" class=\"stippel\">\r\n                                                        ");
#line 279 "hduser.aspx"
if (editing) {
#line default
#line hidden
__w.Write("\r\n                                                            <input id=\"email\" name=\"email\" value=\"");
#line 280 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["email"]));
#line default
#line hidden
__w.Write("\" class=\"stylish\" style=\"width: 259px;\"/>   \r\n                                                        ");
#line 281 "hduser.aspx"
} else {
#line default
#line hidden
__w.Write("\r\n                                                            <a href=\"mailto:");
#line 282 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["email"]));
#line default
#line hidden
__w.Write("\">");
#line 282 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["email"]));
#line default
#line hidden
__w.Write("</a>\r\n                                                        ");
#line 283 "hduser.aspx"
}
#line default
#line hidden
__w.Write("\r\n                                                    </td>\r\n                                                </tr>\r\n                                            ");
#line 285 "hduser.aspx"
}
#line default
#line hidden
#line 286 "hduser.aspx"
if (editing || hduserdata.Rows[0]["address"].ToString() != "") {
#line default
#line hidden
__w.Write("\r\n                                             <tr>\r\n                                               <td align=\"right\" valign=\"top\"><strong>Address:</strong>&nbsp;</td>\r\n                                               <td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\">\r\n                                                   ");
#line 289 "hduser.aspx"
if (editing) {
#line default
#line hidden
__w.Write("\r\n                                                        <textarea cols=\"40\" rows=\"3\" id=\"address\" name=\"address\" class=\"stylish\">");
#line 290 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["address"]));
#line default
#line hidden
__w.Write("</textarea> \r\n                                                    ");
#line 291 "hduser.aspx"
} else {
#line default
#line hidden
#line 292 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["address"]));
#line default
#line hidden
__w.Write("\r\n                                                    ");
#line 293 "hduser.aspx"
}
#line default
#line hidden
__w.Write("\r\n                                               </td>\r\n                                             </tr>\r\n                                             ");
#line 295 "hduser.aspx"
}
#line default
#line hidden
#line 296 "hduser.aspx"
if (editing || hduserdata.Rows[0]["telephone"].ToString() != "") {
#line default
#line hidden
__w.Write("\r\n                                             <tr>\r\n                                               <td align=\"right\" valign=\"top\"><strong>Telephone:</strong>&nbsp;</td>\r\n                                               <td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\">\r\n                                                   ");
#line 298 "hduser.aspx"
if (editing) {
#line default
#line hidden
__w.Write("\r\n                                                            <input id=\"telephone\" name=\"telephone\" value=\"");
#line 299 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["telephone"]));
#line default
#line hidden
__w.Write("\" class=\"stylish\" style=\"width: 259px;\"/>   \r\n                                                        ");
#line 300 "hduser.aspx"
} else {
#line default
#line hidden
#line 301 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["telephone"]));
#line default
#line hidden
__w.Write("\r\n                                                        ");
#line 302 "hduser.aspx"
}
#line default
#line hidden
__w.Write("\r\n                                               </td>\r\n                                             </tr>\r\n                                             ");
#line 304 "hduser.aspx"
}
#line default
#line hidden
#line 305 "hduser.aspx"
if (editing || hduserdata.Rows[0]["mobile"].ToString() != "") {
#line default
#line hidden
__w.Write("\r\n                                             <tr>\r\n                                               <td align=\"right\" valign=\"top\"><strong>Mobile:</strong>&nbsp;</td>\r\n                                               <td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\">\r\n                                                   ");
#line 307 "hduser.aspx"
if (editing) {
#line default
#line hidden
__w.Write("\r\n                                                            <input id=\"mobile\" name=\"mobile\" value=\"");
#line 308 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["mobile"]));
#line default
#line hidden
__w.Write("\" class=\"stylish\" style=\"width: 259px;\"/>   \r\n                                                        ");
#line 309 "hduser.aspx"
} else {
#line default
#line hidden
#line 310 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["mobile"]));
#line default
#line hidden
__w.Write("\r\n                                                        ");
#line 311 "hduser.aspx"
}
#line default
#line hidden
__w.Write("\r\n                                               </td>\r\n                                             </tr>\r\n                                             ");
#line 313 "hduser.aspx"
}
#line default
#line hidden
#line 314 "hduser.aspx"
if (editing || hduserdata.Rows[0]["fax"].ToString() != "") {
#line default
#line hidden
__w.Write("\r\n                                             <tr>\r\n                                               <td align=\"right\" valign=\"top\"><strong>Fax:</strong>&nbsp;</td>\r\n                                               <td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\">\r\n                                                   ");
#line 316 "hduser.aspx"
if (editing) {
#line default
#line hidden
__w.Write("\r\n                                                            <input id=\"fax\" name=\"fax\" value=\"");
#line 317 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["fax"]));
#line default
#line hidden
__w.Write("\" class=\"stylish\" style=\"width: 259px;\"/>   \r\n                                                        ");
#line 318 "hduser.aspx"
} else {
#line default
#line hidden
#line 319 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["fax"]));
#line default
#line hidden
__w.Write("\r\n                                                        ");
#line 320 "hduser.aspx"
}
#line default
#line hidden
__w.Write("\r\n                                               </td>\r\n                                             </tr>\r\n                                             ");
#line 322 "hduser.aspx"
}
#line default
#line hidden
__w.Write("\r\n                                        </table>\r\n                                    </td>\r\n                                </tr>\r\n                            </tbody>\r\n                        </table>\r\n                        </td>\r\n                        <td valign=\"top\" class=\"stipleft\">\r\n                            <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                             <tr>\r\n                                <td align=\"center\">\r\n                                    <img class=\"avatar\" id=\"picture\" src=\"");
#line 332 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("Thumbnail.aspx?user=");
#line 332 "hduser.aspx"
// The picture URL identifies the user by name and by id, and names the stored file through the img
// column. The name is URL-encoded because it is a query value; the other values are HTML-encoded
// for the attribute.
__w.Write(HttpUtility.UrlEncode(hduserdata.Rows[0]["name"].ToString()));
#line default
#line hidden
__w.Write("&amp;uid=");
#line 332 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["userid"]));
#line default
#line hidden
__w.Write("&amp;file=");
#line 332 "hduser.aspx"
// The img column is passed as file. The URL the delete script builds leaves this parameter out.
__w.Write(HttpUtility.HtmlEncode(hduserdata.Rows[0]["img"]));
#line default
#line hidden
__w.Write("&amp;size=100");
#line 332 "hduser.aspx"
__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion(hduserdata.Rows[0]["userid"].ToString(), "", ""));
#line default
#line hidden
__w.Write("\" alt=\"\"  hspace=\"6\"width=\"100\" height=\"100\"/>\r\n                                    <br" +
" class=\"clear\"/>\r\n                                    ");
#line 333 "hduser.aspx"
// The image notice, the delete button and the upload link exist only in edit mode. In view mode
// the delete and upload handlers in the head script have nothing to act on.
if (editing) {
#line default
#line hidden
#line 334 "hduser.aspx"
 // The path is relative to the application root and built from the URL-encoded user id. For
 // example, userid 42 gives helpdesk\pictures\42.jpg, which MapPath below turns into a physical
 // path.
 string pathUserPicture = "helpdesk\\pictures\\" + HttpUtility.UrlEncode(hduserdata.Rows[0]["userid"].ToString()) + ".jpg"; 
#line default
#line hidden
__w.Write("\r\n                                        <p id=\"imgInfo\" ");
#line 335 "hduser.aspx"
// The notice paragraph is always written, so the delete script can find #imgInfo. It starts hidden
// when no such file exists on disk.
if (!System.IO.File.Exists(Server.MapPath(pathUserPicture))) {
#line default
#line hidden
__w.Write("style=\"display: none;\"");
#line 335 "hduser.aspx"
}
#line default
#line hidden
__w.Write(">\r\n                                            Image from Ralvorix folder <a id=\"imgDel\" h" +
"ref=\"#\"><img alt=\"delete\" src=\"");
#line 336 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("images/delete.png\"/></a>\r\n                                        </p>\r\n              " +
"                          <a id=\"newuserpic\" href=\"");
#line 338 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
// This href is not followed. The head script cancels the click and starts the upload against its
// own URL, which also carries the user's id.
__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage\" class=\"btn\"" +
" style=\"margin-top: 5px;\">Upload image</a>\r\n                                        ");
#line 339 "hduser.aspx"
}
#line default
#line hidden
__w.Write(" \r\n                                    <br />\r\n                                </td>\r" +
"\n                             </tr>\r\n                           </table>\r\n                        " +
"</td>\r\n                    </tr>\r\n                </table>\r\n                ");
#line 344 "hduser.aspx"
// With no ticket rows, neither the heading nor #ticketstable is written. The try/catch and the
// length check in the head script both cover this case.
if (tickets.Rows.Count > 0) {
#line default
#line hidden
__w.Write("\r\n                    <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\"><img s" +
"rc=\"");
#line 345 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("images/layers-stack.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbs" +
"p;Tickets <span style=\"font-weight: normal;\">(");
#line 345 "hduser.aspx"
// The heading shows the row count. The original thead below is hidden and carries data-index
// values 0 to 6, the indexes the floating header uses to forward clicks.
__w.Write(HttpUtility.HtmlEncode(tickets.Rows.Count));
#line default
#line hidden
__w.Write(")</span></div>    \r\n                    <div id=\"ticketstablediv\" style=\"position: rel" +
"ative;\"></div> \r\n                    <div style=\"max-height: 300px; overflow: auto;\">\r\n           " +
"             <table id=\"ticketstable\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\"  style=\"margin-t" +
"op: 22px;\">\r\n                        <thead style=\"display: none;\">\r\n                            <" +
"tr>\r\n                                <th data-index=\"0\" class=\"tblcell\">&nbsp;</th>\r\n             " +
"                   <th data-index=\"1\" class=\"tblcell\">Created</th>\r\n                               " +
" <th data-index=\"2\" class=\"tblcell\">ID</th>\r\n                                <th data-index=\"3\" clas" +
"s=\"tblcell\">Subject</th>\r\n                                <th data-index=\"4\" class=\"tblcell\">Type<" +
"/th>\r\n                                <th data-index=\"5\" class=\"tblcell\">State</th>\r\n             " +
"                   <th data-index=\"6\" class=\"tblcell\">&nbsp;</th>\r\n                            </tr>\r" +
"\n                        </thead>\r\n                        <tbody>\r\n                         " +
"   ");
#line 358 "hduser.aspx"
// Writes one row per ticket, in the order the tickets table already has; sorting in the browser
// reorders them afterwards.
foreach (DataRow row in tickets.Rows) {
#line default
#line hidden
__w.Write("\r\n                                <tr>\r\n                                    <td class=\"" +
"lef\"><img src=\"");
#line 360 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("images/startnew16.png\"/></td>\r\n                                    <td class=\"lef\" style=\"w" +
"hite-space: nowrap;\">");
#line 361 "hduser.aspx"
// The date column is cast to DateTime, so a row whose date is DBNull throws here and stops
// rendering. The format string comes from the current user.
__w.Write(((DateTime)row["date"]).ToString(LS.User.Current().DateTimeFormat));
#line default
#line hidden
__w.Write("</td>\r\n                                    <td class=\"lef\" style=\"white-space: nowrap;\">");
#line 362 "hduser.aspx"
__w.Write(row["ticketid"]);
#line default
#line hidden
__w.Write("</td>\r\n                                    <td class=\"lef\" style=\"white-space: nowrap;\">\r" +
"\n                                        <a class=\"popup\" rel=\"hdi||");
#line 364 "hduser.aspx"
// The ticket id appears three times: in the ID cell, in the rel attribute after hdi||, and as tid
// in the ticket link.
__w.Write(row["ticketid"]);
#line default
#line hidden
__w.Write("\" href=\"");
#line 364 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("helpdesk/ticket.aspx?tid=");
#line 364 "hduser.aspx"
__w.Write(row["ticketid"]);
#line default
#line hidden
__w.Write("\">");
#line 364 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(row["subject"]));
#line default
#line hidden
__w.Write("</a>\r\n                                    </td>\r\n                                    <td cla" +
"ss=\"lef\" style=\"white-space: nowrap; color:\">\r\n                                        <img alig" +
"n=\"absbottom\" alt=\"\" src=\"");
#line 366 "hduser.aspx"
__w.Write(LS.General.PathPrefix());
#line default
#line hidden
__w.Write("helpdesk/icons/");
#line 366 "hduser.aspx"
// The type's icon file and name are looked up by tickettypeid in the cached ticket properties. The
// state's colour and name are looked up the same way by ticketstateid.
__w.Write(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Ticketproperties, LS.Enums.TranslationAttribute.Icon, row["tickettypeid"].ToString(), null));
#line default
#line hidden
__w.Write("\"/>\r\n                                        &nbsp; ");
#line 367 "hduser.aspx"
__w.Write(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Ticketproperties, LS.Enums.TranslationAttribute.Name, row["tickettypeid"].ToString(), null));
#line default
#line hidden
__w.Write("\r\n                                    </td>\r\n                                    <td cla" +
"ss=\"lef\" style=\"white-space: nowrap;\"><span style=\"border-radius: 6px; padding: 2px 5px; background" +
"-color: ");
#line 369 "hduser.aspx"
// The state colour goes into an inline background-color style, and the encoded state name is drawn
// on it as a rounded badge.
__w.Write(HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Ticketstates, LS.Enums.TranslationAttribute.Color, row["ticketstateid"].ToString(), null)));
#line default
#line hidden
__w.Write("; font-weight: bold; color: white; box-shadow: 2px 2px 6px #bbb; margin: 0px 6px 6px 0px;\">" +
"");
#line 369 "hduser.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Ticketstates, LS.Enums.TranslationAttribute.Name, row["ticketstateid"].ToString(), null)));
#line default
#line hidden
__w.Write("</span></td>\r\n                                    <td class=\"lef\" style=\"width: 100%;\"></td" +
">\r\n                                </tr>    \r\n                            ");
#line 371 "hduser.aspx"
}
#line default
#line hidden
__w.Write("\r\n                        </tbody>\r\n                    </table>\r\n                    </d" +
"iv>\r\n                ");
#line 374 "hduser.aspx"
}
#line default
#line hidden
// Both hidden inputs start at 0. Only delimg has a name, so only it is posted by form.serialize();
// pictureHidden is read by the script and sent in the save URL instead.
__w.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <input type=\"hidden\" id=\"pictureH" +
"idden\" value=\"0\"/>\r\n    <input type=\"hidden\" id=\"delimg\" name=\"delimg\" value=\"0\"/>\r\n");
});
            return;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.hduser_aspx __ctrl) {
            // Sets the page-level options and registers the two placeholders. It runs from
            // FrameworkInitialize, before the lifecycle starts, which is early enough for the
            // master page to be assigned.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(this));
            __ctrl.Title = "";
            // The master page has to be set no later than PreInit, and setting it here meets that.
            // The content templates below are matched to placeholders in main.master by the IDs
            // HeadContent and MainContent.
            __ctrl.MasterPageFile = "~/main.master";
            __ctrl.ResponseEncoding = "utf-8";
            
            #line 2 "hduser.aspx"
            // View state is off, so nothing of this page is carried between posts. Saving goes
            // through a script post to a separate handler, not a postback.
            __ctrl.EnableViewState = false;
            
            #line default
            #line hidden
            
            #line 2 "hduser.aspx"
            // Event validation is off, so posted values are not checked against what the page
            // rendered.
            __ctrl.EnableEventValidation = false;
            
            #line default
            #line hidden
            
            #line 2 "hduser.aspx"
            // Called here so the culture settings are in place before any markup is produced.
            this.InitializeCulture();
            
            #line default
            #line hidden
            // This only registers the builder methods. Each builder runs when its content is
            // created and installs a render delegate, so the data reads happen at render time.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent1));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent2));
            // These literals hold the whitespace that lies between the directives and the content
            // blocks in the markup.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base initialization runs first, so the page object is ready before its own tree
            // is built.
            base.FrameworkInitialize();
            // Builds the tree on this instance. The master page and the content templates have to
            // be in place before the lifecycle reaches PreInit.
            this.__BuildControlTree(this);
            // Attaches the list that the first constructed instance wrapped and stored in the
            // static field.
            this.AddWrappedFileDependencies(global::ASP.hduser_aspx.__fileDependencies);
            // Turns on request validation for form, query string and cookie values, so each value
            // is checked when it is first read. This covers the uid that rendering reads through
            // Request.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed value, which the framework reads as this page type's hash code.
            return -487013693;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Hands the request to the base page, which runs the page lifecycle. That lifecycle
            // ends with rendering through the two delegates.
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
