/*
 * Renders the requester-editing panel for a helpdesk ticket and builds the form that hosts the
 * note-history editor. The render method finds the ticket's requester from the "tid" request
 * value. It then looks for a row in tblADusers with the same username and domain. Whether that row
 * exists decides which fields are marked required, which picture URL is used, and whether a second
 * column of directory values is written. Editable fields carry a lock checkbox preset from the
 * user's *Lock columns, and hidden inputs at the end post back the user id, ticket id and a
 * picture flag. The form builder stores a new HtmlForm in the editnotehistoryfrm field and hands
 * its rendering to __Rendereditnotehistoryfrm.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ASP
{
public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler
{
    /// <summary>
    /// Writes the whole panel straight to the writer rather than through child controls, so markup
    /// order here is the order on the page. parameterContainer is not read. Every value taken from
    /// the user row goes through the first row only.
    /// </summary>
    void __Renderfrmedittickclient(HtmlTextWriter __w, Control parameterContainer)
    {
        __w.Write("\r\n");
        // Joins the ticket to its requester through fromuserid = userid, so the result holds both
        // the user and the ticket columns. Request["tid"] is read through the HttpRequest indexer,
        // which checks the query string, form, cookies and server variables in turn. The rest of
        // the method indexes Rows[0], so it expects the ticket to exist with a requester; with no
        // row, that indexing throws before any markup is written.
        DataTable dtUser = LS.DB.ExecuteDataset("SELECT * FROM htblusers INNER JOIN htblticket ON htblticket.fromuserid = htblusers.userid WHERE htblticket.ticketid = @p1", LS.DB.NewDBParameter("@p1", Request["tid"]));
        // Looks up the directory record by the requester's username and domain together. Only the
        // row count and Rows[0] are used later, so if two rows match, the first one wins. The
        // count decides every AD-dependent branch below.
        DataTable dtAD = LS.DB.ExecuteDataset("SELECT * FROM tblADusers WHERE Username=@p1 AND Userdomain=@p2", LS.DB.NewDBParameter("@p1", dtUser.Rows[0]["username"]), LS.DB.NewDBParameter("@p2", dtUser.Rows[0]["userdomain"]));
        __w.Write("\r\n");
        __w.Write("<div style=\"float: left;\">\r\n");
        // The "Helpdesk info" heading appears only when there is a directory column next to it to
        // tell the two apart.
        if (dtAD.Rows.Count > 0)
        {
            __w.Write("\r\n");
            __w.Write("    <div style=\"font-weight: bold; width: 250px; height: 30px;\">\r\n");
            __w.Write("        ");
            __w.Write(LS.Tr.Do("Helpdesk info"));
            __w.Write("\r\n");
            __w.Write("    </div>\r\n    <br />\r\n");
        }
        __w.Write("\r\n    <table cellpadding=\"2\" style=\"font-family: Arial, Helvetica, sans-serif; font-size: 12px\">\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
        __w.Write(LS.Tr.Do("Name"));
        __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" value=\"" + System.Web.HttpUtility.HtmlEncode(dtUser.Rows[0]["name"]) + "\"");
        // Without a directory match, the name is the only source of truth, so it is marked
        // required and widened to 240px. With a match, the input gets neither the class nor the
        // width.
        if (dtAD.Rows.Count == 0)
        {
            __w.Write(" class=\"required\" style=\"width: 240px;\"");
        }
        __w.Write(" id=\"displayname\" name=\"displayname\" />\r\n            </td>\r\n            <td valign=\"top\">\r\n                <div style=\"width: 50px;\">" +
                    "\r\n                    <input name=\"namelock\" id=\"namelock\" type=\"checkbox\" style=\"float: left;\" ");
        // Each lock flag is cast straight to bool. A DBNull or a missing column makes the cast
        // throw, the empty catch swallows it, and the checkbox is simply written unchecked. The
        // same pattern repeats for every lock below.
        try
        {
            if ((bool)(dtUser.Rows[0]["nameLock"])) { __w.Write(" checked=\"checked\" "); }
        }
        catch (Exception e) { }
        __w.Write(" " + " />\r\n                    <img src=\"" + LS.General.PathPrefix() + "images/lockedit.png\" title=\"" + LS.Tr.Do("Lock against scanning") + "\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
        __w.Write(LS.Tr.Do("E-mail"));
        __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" value=\"" + System.Web.HttpUtility.HtmlEncode(dtUser.Rows[0]["email"]) + "\"");
        __w.Write(" class=\"");
        // Builds the class attribute in two pieces. With no directory row it becomes
        // class="required email"; with one it becomes class="email". The email class is kept in
        // both cases.
        if (dtAD.Rows.Count == 0)
        {
            __w.Write("required ");
        }
        __w.Write("email\" style=\"width: 240px;\" id=\"email\" name=\"email\" />\r\n            </td>\r\n            <td valign=\"top\">\r\n                <div style=\"width: 50px;\">" +
                    "\r\n                    <input name=\"emaillock\" id=\"emaillock\" type=\"checkbox\" style=\"float: left;\" ");
        try
        {
            if ((bool)(dtUser.Rows[0]["emailLock"])) { __w.Write(" checked=\"checked\" "); }
        }
        catch (Exception e) { }
        __w.Write(" " + " />\r\n" +
                                            "                    <img src=\"" + LS.General.PathPrefix() + "images/lockedit.png\" title=\"" + LS.Tr.Do("Lock against scanning") + "\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n" +
                    "            <td valign=\"top\">"); __w.Write(LS.Tr.Do("Username")); __w.Write(":</td>\r\n            <td><input type=\"text\" disabled=\"disabled\" value=\"" + System.Web.HttpUtility.HtmlEncode(dtUser.Rows[0]["userdomain"]) + "\\" + System.Web.HttpUtility.HtmlEncode(dtUser.Rows[0]["username"]) + "\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
        __w.Write(LS.Tr.Do("Picture"));
        __w.Write(":\r\n            </td>\r\n            <td>\r\n                <div style=\"width: 255px; float: left;\">\r\n                    ");

        // Both branches write the same data-oldsrc URL, which carries adforce=1. They differ only
        // in src. With a directory match, src uses user, domain and size. Without one, src also
        // adds name and uid.
        if (dtAD.Rows.Count > 0)
        {
            // GetUserImageVersion's result is appended directly after size=100. It is called twice
            // here with the same arguments, once for data-oldsrc and once for src.
            __w.Write("                        <img id=\"picture\" style=\"float: left;\" width=\"100\" height=\"100\" data-oldsrc=\"" + LS.General.PathPrefix() + "Thumbnail.aspx?adforce=1&user=" + System.Web.HttpUtility.UrlEncode(dtUser.Rows[0]["username"].ToString()) + "&amp;domain=" + System.Web.HttpUtility.UrlEncode(dtUser.Rows[0]["userdomain"].ToString()) + "&amp;size=100" + LS.WS.HelpdeskActions.GetUserImageVersion(dtUser.Rows[0]["userid"].ToString(), dtUser.Rows[0]["userdomain"].ToString(), dtUser.Rows[0]["username"].ToString()) + "\" class=\"avatar\" alt=\"\" src=\"" + LS.General.PathPrefix() + "Thumbnail.aspx?user=" + System.Web.HttpUtility.UrlEncode(dtUser.Rows[0]["username"].ToString()) + "&amp;domain=" + System.Web.HttpUtility.UrlEncode(dtUser.Rows[0]["userdomain"].ToString()) + "&amp;size=100" + LS.WS.HelpdeskActions.GetUserImageVersion(dtUser.Rows[0]["userid"].ToString(), dtUser.Rows[0]["userdomain"].ToString(), dtUser.Rows[0]["username"].ToString()) + "\"/>\r\n");
        }
        else
        {
            // Here the user id is added to src as uid, HTML-encoded, alongside the URL-encoded
            // display name. The other parameters are joined with a bare '&', whereas the first
            // branch uses '&amp;'.
            __w.Write("                        <img id=\"picture\" style=\"float: left;\" width=\"100\" height=\"100\" data-oldsrc=\"" + LS.General.PathPrefix() + "Thumbnail.aspx?adforce=1&user=" + System.Web.HttpUtility.UrlEncode(dtUser.Rows[0]["username"].ToString()) + "&amp;domain=" + System.Web.HttpUtility.UrlEncode(dtUser.Rows[0]["userdomain"].ToString()) + "&amp;size=100" + LS.WS.HelpdeskActions.GetUserImageVersion(dtUser.Rows[0]["userid"].ToString(), dtUser.Rows[0]["userdomain"].ToString(), dtUser.Rows[0]["username"].ToString()) + "\" class=\"avatar\" alt=\"\" src=\"" + LS.General.PathPrefix() + "Thumbnail.aspx?user=" + System.Web.HttpUtility.UrlEncode(dtUser.Rows[0]["username"].ToString()) + "&domain=" + System.Web.HttpUtility.UrlEncode(dtUser.Rows[0]["userdomain"].ToString()) + "&name=" + System.Web.HttpUtility.UrlEncode(dtUser.Rows[0]["name"].ToString()) + "&size=100&uid=" + System.Web.HttpUtility.HtmlEncode(dtUser.Rows[0]["userid"]) + "" + LS.WS.HelpdeskActions.GetUserImageVersion(dtUser.Rows[0]["userid"].ToString(), dtUser.Rows[0]["userdomain"].ToString(), dtUser.Rows[0]["username"].ToString()) + "\"/>\r\n");
        }
        // The hidden text input is named "picture" and starts empty. Whatever fills it arrives
        // with the form under that name, while the visible img is identified only by id. The "New
        // picture" link is written with href="#" and no handler here.
        __w.Write("                    <input type=\"text\" id=\"pictureHidden\" name=\"picture\" value=\"\" style=\"display: none;\"/>\r" +
                    "\n                    <table style=\"float: left;\">\r\n                        <tr>\r\n                            <td align=\"top\"></td>\r\n                            <td align=\"top\"><a class=\"btn\" id=\"newuserpic\" href=\"#\"><img width=\"16\" height=\"16\" src=\"" + LS.General.PathPrefix() + "images/108.png\" border=\"0\" style=\"margin-left: -3px;\" align=\"absbottom\"/>&nbsp;New picture</a></td>\r\n                        </tr>\r\n                    </table>\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
        __w.Write(LS.Tr.Do("Description"));
        // Textarea content is HTML-encoded, like every other value from the row, so stored text
        // shows literally instead of being parsed as markup.
        __w.Write(":\r\n            </td>\r\n            <td>\r\n                <textarea id=\"description\" name=\"description\" rows=\"3\" cols=\"40\">" + System.Web.HttpUtility.HtmlEncode(dtUser.Rows[0]["description"]) + "</textarea>\r\n            </td>\r\n            <td valign=\"top\">\r\n                <div style=\"width: 50px;\">" +
                    "\r\n                    <input name=\"descriptionlock\" id=\"descriptionlock\" type=\"checkbox\" style=\"float: left;\" ");
        try
        {
            if ((bool)(dtUser.Rows[0]["descriptionLock"])) { __w.Write(" checked=\"checked\" "); }
        }
        catch (Exception e) { }
        // Every lock checkbox is followed by the same lockedit.png icon. Its title comes from
        // LS.Tr.Do, called once per row.
        __w.Write(" " + " />\r\n                    <img src=\"" + LS.General.PathPrefix() + "images/lockedit.png\" title=\"" + LS.Tr.Do("Lock against scanning") + "\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
        __w.Write(LS.Tr.Do("Address"));
        __w.Write(":\r\n            </td>\r\n            <td>\r\n                <textarea id=\"address\" name=\"address\" rows=\"3\" cols=\"40\">" + System.Web.HttpUtility.HtmlEncode(dtUser.Rows[0]["address"]) + "</textarea>\r\n            </td>\r\n            <td valign=\"top\">\r\n                <div style=\"width: 50px;\">" +
                    "\r\n                    <input name=\"addresslock\" id=\"addresslock\" type=\"checkbox\" style=\"float: left;\" ");
        try
        {
            if ((bool)(dtUser.Rows[0]["addressLock"])) { __w.Write(" checked=\"checked\" "); }
        }
        catch (Exception e) { }
        // Address is a free-text textarea here. The directory column instead builds it from three
        // separate fields.
        __w.Write(" " + " />\r\n" +
                                            "                    <img src=\"" + LS.General.PathPrefix() + "images/lockedit.png\" title=\"" + LS.Tr.Do("Lock against scanning") + "\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                ");
        __w.Write(LS.Tr.Do("Telephone"));
        __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" id=\"telephone\" name=\"telephone\" value=\"" + System.Web.HttpUtility.HtmlEncode(dtUser.Rows[0]["telephone"]) + "\" />\r\n            </td>\r\n            <td valign=\"top\">\r\n                <div style=\"width: 50px;\">" +
                    "\r\n                    <input name=\"telephonelock\" id=\"telephonelock\" type=\"checkbox\" style=\"float: left;\" ");
        try
        {
            if ((bool)(dtUser.Rows[0]["telephoneLock"])) { __w.Write(" checked=\"checked\" "); }
        }
        catch (Exception e) { }
        // Telephone, mobile and fax each follow the same three-cell layout: label, encoded value,
        // then a lock checkbox whose name is the field name plus "lock".
        __w.Write(" " + " />\r\n" +
                                            "                    <img src=\"" + LS.General.PathPrefix() + "images/lockedit.png\" title=\"" + LS.Tr.Do("Lock against scanning") + "\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                ");
        __w.Write(LS.Tr.Do("Mobile"));
        __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" id=\"mobile\" name=\"mobile\" value=\"" + System.Web.HttpUtility.HtmlEncode(dtUser.Rows[0]["mobile"]) + "\" />\r\n            </td>\r\n            <td valign=\"top\">\r\n                <div style=\"width: 50px;\">" +
                    "\r\n                    <input name=\"mobilelock\" id=\"mobilelock\" type=\"checkbox\" style=\"float: left;\" ");
        try
        {
            if ((bool)(dtUser.Rows[0]["mobileLock"])) { __w.Write(" checked=\"checked\" "); }
        }
        catch (Exception e) { }
        __w.Write(" " + " />\r\n" +
                                            "                    <img src=\"" + LS.General.PathPrefix() + "images/lockedit.png\" title=\"" + LS.Tr.Do("Lock against scanning") + "\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                ");
        __w.Write(LS.Tr.Do("Fax"));
        __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" id=\"fax\" name=\"fax\" value=\"" + System.Web.HttpUtility.HtmlEncode(dtUser.Rows[0]["fax"]) + "\" />\r\n            </td>\r\n            <td valign=\"top\">\r\n                <div style=\"width: 50px;\">" +
                    "\r\n                    <input name=\"faxlock\" id=\"faxlock\" type=\"checkbox\" style=\"float: left;\" ");
        try
        {
            if ((bool)(dtUser.Rows[0]["faxLock"])) { __w.Write(" checked=\"checked\" "); }
        }
        catch (Exception e) { }
        __w.Write(" " + " />\r\n" +
                                            "                    <img src=\"" + LS.General.PathPrefix() + "images/lockedit.png\" title=\"" + LS.Tr.Do("Lock against scanning") + "\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                ");
        __w.Write(LS.Tr.Do("Company"));
        // Company is the only plain text field besides name and email given an explicit 240px
        // width.
        __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" id=\"company\" name=\"company\" value=\"" + System.Web.HttpUtility.HtmlEncode(dtUser.Rows[0]["company"]) + "\" style=\"width: 240px;\"/>\r\n            </td>\r\n            <td valign=\"top\">\r\n                <div style=\"width: 50px;\">" +
                    "\r\n                    <input name=\"companylock\" id=\"companylock\" type=\"checkbox\" style=\"float: left;\" ");
        try
        {
            if ((bool)(dtUser.Rows[0]["companyLock"])) { __w.Write(" checked=\"checked\" "); }
        }
        catch (Exception e) { }
        __w.Write(" " + " />\r\n" +
                                            "                    <img src=\"" + LS.General.PathPrefix() + "images/lockedit.png\" title=\"" + LS.Tr.Do("Lock against scanning") + "\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
        __w.Write(LS.Tr.Do("Department"));
        // Department gets two rows where description and address get three.
        __w.Write(":\r\n            </td>\r\n            <td>\r\n                <textarea id=\"department\" name=\"department\" rows=\"2\" cols=\"40\">" + System.Web.HttpUtility.HtmlEncode(dtUser.Rows[0]["department"]) + "</textarea>\r\n            </td>\r\n            <td valign=\"top\">\r\n                <div style=\"width: 50px;\">" +
                    "\r\n                    <input name=\"departmentlock\" id=\"departmentlock\" type=\"checkbox\" style=\"float: left;\" ");
        try
        {
            if ((bool)(dtUser.Rows[0]["departmentLock"])) { __w.Write(" checked=\"checked\" "); }
        }
        catch (Exception e) { }
        __w.Write(" " + " />\r\n" +
                                        "                    <img src=\"" + LS.General.PathPrefix() + "images/lockedit.png\" title=\"" + LS.Tr.Do("Lock against scanning") + "\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
        __w.Write(LS.Tr.Do("Info"));
        // Info is the last left-column field and has no lock checkbox. This write closes the left
        // table and its floated div, so the directory column below starts as a sibling float.
        __w.Write(":\r\n            </td>\r\n            <td>\r\n                <textarea id=\"info\" name=\"info\" rows=\"4\" cols=\"40\">" + System.Web.HttpUtility.HtmlEncode(dtUser.Rows[0]["info"]) + "</textarea>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n");
        // The directory column is written only when a matching row exists. Its inputs and
        // textareas have no name attribute, so browsers do not submit them. They show directory
        // values beside the editable ones rather than feeding the save.
        if (dtAD.Rows.Count > 0)
        {
            __w.Write("\r\n");
            __w.Write("<div style=\"float: left; margin-left: 5px; padding-left: 5px; border-left: dashed 1px #ccc;\" id=\"addata\">\r\n" +
                                "    <div style=\"font-weight: bold; width: 250px; height: 30px;\">\r\n        " + LS.Tr.Do("Active directory info"));
            // Opens a separate table with id edituseradtable. The style value is broken across a
            // very long whitespace run, but it still sets the font family and a 12px size.
            __w.Write("\r\n    </div>\r\n    <br />\r\n    <table id=\"edituseradtable\" cellpadding=\"2\" style=\"font-family: Arial, Helvetica, sans-serif;\r" +
                    "\n                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                               font-size: 12px;\">\r\n        <tr>\r\n            <td valign=\"top\">\r\n                " + LS.Tr.Do("Name"));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" value=\"" + System.Web.HttpUtility.HtmlEncode(dtAD.Rows[0]["Displayname"]) + "\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            __w.Write(LS.Tr.Do("E-mail"));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" value=\"" + System.Web.HttpUtility.HtmlEncode(dtAD.Rows[0]["email"]) + "\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n" +
                    "            <td valign=\"top\">"); __w.Write(LS.Tr.Do("Username")); __w.Write(":</td>\r\n            <td><input type=\"text\" disabled=\"disabled\" value=\"" + System.Web.HttpUtility.HtmlEncode(dtUser.Rows[0]["userdomain"]) + "\\" + System.Web.HttpUtility.HtmlEncode(dtUser.Rows[0]["username"]) + "\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            __w.Write(LS.Tr.Do("Picture"));
            // This picture always asks Thumbnail.aspx with adforce=1 in src. The user and domain
            // are HTML-encoded rather than URL-encoded here, and GetUserImageVersion is given an
            // empty user id instead of the real one.
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <img width=\"100\" height=\"100\" class=\"picbox\" alt=\"\" src=\"" + LS.General.PathPrefix() + "Thumbnail.aspx?adforce=1&user=" + System.Web.HttpUtility.HtmlEncode(dtUser.Rows[0]["username"]) + "&domain=" + System.Web.HttpUtility.HtmlEncode(dtUser.Rows[0]["userdomain"]) + "&size=100" + LS.WS.HelpdeskActions.GetUserImageVersion("", dtUser.Rows[0]["userdomain"].ToString(), dtUser.Rows[0]["username"].ToString()) + "\" />\r\n            </td>\r\n" +
                    "        </tr>\r\n        <tr>" +
                    "\r\n            <td>\r\n                <div style=\"float: left; height: 26px;\">\r\n                </div>\r\n            </td>" +
                    "\r\n            <td>\r\n            </td>\r\n        </tr>" +
                    "\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            __w.Write(LS.Tr.Do("Description"));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <textarea rows=\"3\" cols=\"40\">" + System.Web.HttpUtility.HtmlEncode(dtAD.Rows[0]["Description"]) + "</textarea>\r\n            </td>" +
                    "\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            __w.Write(LS.Tr.Do("Address"));
            // The address is built from Street, Zip and City joined by single spaces. Street "S",
            // Zip "Z" and City "C" give "S Z C". An empty part still leaves its separating space.
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <textarea rows=\"3\" cols=\"40\">" + System.Web.HttpUtility.HtmlEncode(dtAD.Rows[0]["Street"]) + " " + System.Web.HttpUtility.HtmlEncode(dtAD.Rows[0]["Zip"]) + " " + System.Web.HttpUtility.HtmlEncode(dtAD.Rows[0]["City"]) + "</textarea>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                ");
            __w.Write(LS.Tr.Do("Telephone"));
            // Field names here use the directory table's capitalised columns (Telephone, Mobile,
            // Fax, Company, Department), not the user row's lower-case ones.
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" value=\"" + System.Web.HttpUtility.HtmlEncode(dtAD.Rows[0]["Telephone"]) + "\" />\r\n            </td>\r\n        </tr>\r\n        <tr>" +
                    "\r\n            <td>\r\n                ");
            __w.Write(LS.Tr.Do("Mobile"));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" value=\"" + System.Web.HttpUtility.HtmlEncode(dtAD.Rows[0]["Mobile"]) + "\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                ");
            __w.Write(LS.Tr.Do("Fax"));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" value=\"" + System.Web.HttpUtility.HtmlEncode(dtAD.Rows[0]["Fax"]) + "\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                ");
            __w.Write(LS.Tr.Do("Company"));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" value=\"" + System.Web.HttpUtility.HtmlEncode(dtAD.Rows[0]["Company"]) + "\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            __w.Write(LS.Tr.Do("Department"));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <textarea rows=\"2\" cols=\"40\">" + System.Web.HttpUtility.HtmlEncode(dtAD.Rows[0]["Department"]) + "</textarea>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n");
        }
        __w.Write("\r\n");
        // These hidden inputs carry the record identity on submit. id is the requester's userid,
        // written as-is. tid echoes the request's ticket id HTML-encoded. delimg always starts at
        // "0" when the panel is rendered.
        __w.Write("<input type=\"hidden\" id=\"id\" name=\"id\" value=\"" + dtUser.Rows[0]["userid"] + "\" />\r\n" +
                    "<input type=\"hidden\" id=\"tid\" name=\"tid\" value=\"" + System.Web.HttpUtility.HtmlEncode(Request["tid"]) + "\" />\r\n" +
                    "<input type=\"hidden\" id=\"delimg\" name=\"delimg\" value=\"0\"/>\r\n");
    }


    /// <summary>
    /// Creates the note-history form, assigns it to the page's editnotehistoryfrm field and returns
    /// it. The form posts as multipart/form-data, so it can carry file uploads. It has its own
    /// class and width styles, and __Rendereditnotehistoryfrm renders its content.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    HtmlForm __BuildControleditnotehistoryfrm()
    {
        HtmlForm @__ctrl;
        @__ctrl = new HtmlForm();
        // The field is assigned before any properties are set, so it holds the same instance that
        // is being configured and returned.
        this.editnotehistoryfrm = __ctrl;
        __ctrl.ID = "editnotehistoryfrm";
        __ctrl.Method = "post";
        __ctrl.Attributes["class"] = "frmConfigPopup";
        // Multipart encoding is needed for any file input inside the form to send its contents
        // instead of just the file name.
        __ctrl.Enctype = "multipart/form-data";
        // A min-width of 102% lets the form grow wider than its container, and max-width caps it
        // at 1165px.
        __ctrl.Attributes["style"] = "max-width:1165px; min-width:102%;";
        // SetRenderMethodDelegate makes the form render its contents through the delegate instead
        // of its child control collection. Markup inside the form therefore comes entirely from
        // __Rendereditnotehistoryfrm.
        @__ctrl.SetRenderMethodDelegate(new RenderMethod(this.@__Rendereditnotehistoryfrm));
        return @__ctrl;
    }
}
}
