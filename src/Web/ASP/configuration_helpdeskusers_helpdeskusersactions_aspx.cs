/*
 * Builds the HTML forms behind the helpdesk users configuration popups: add team, add client,
 * select users, change an agent's teams and add permission. The constructor records the page's
 * virtual path and, on first construction only, its file dependencies. Each __BuildControl method
 * creates a post, multipart HtmlForm with the frmConfigPopup class and stores it in the matching
 * inherited field. Every form except the add-team one gets a render delegate, so its markup is
 * written at render time. That markup can depend on request parameters, on the inherited data,
 * userdoms and license members, and on direct database queries, so those members must be set
 * before rendering.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.HtmlControls;

namespace ASP
{
public partial class configuration_helpdeskusers_helpdeskusersactions_aspx : global::configuration_HelpdeskUsers_HelpdeskUsersActions, System.Web.IHttpHandler
{
    /// <summary>
    /// Static, so it is shared by every instance of the page; once set, later constructors skip
    /// rebuilding the dependency list.
    /// </summary>
    private static bool __initialized;
    /// <summary>
    /// Holds the result of GetWrappedFileDependencies for the page markup and its code file,
    /// computed once alongside __initialized.
    /// </summary>
    private static object __fileDependencies;

    [System.Diagnostics.DebuggerNonUserCode]
    public configuration_helpdeskusers_helpdeskusersactions_aspx()
    {
        // The virtual path is set on every construction, before the one-time dependency setup.
        base.AppRelativeVirtualPath = "~/configuration/HelpdeskUsers/HelpdeskUsersActions.aspx";
        if (!__initialized)
        {
            // Two entries: the page markup and its code file, both relative to the application
            // root.
            string[] dependencies = new string[2];
            dependencies[0] = "~/configuration/HelpdeskUsers/HelpdeskUsersActions.aspx";
            dependencies[1] = "~/configuration/HelpdeskUsers/HelpdeskUsersActions.aspx.cs";
            __fileDependencies = base.GetWrappedFileDependencies(dependencies);
            __initialized = true;
        }
    }

    [System.Diagnostics.DebuggerNonUserCode]
    private HtmlForm __BuildControlfrmaddteam() {
    // The add-team form gets its content as one literal child control rather than a render
    // delegate, because its markup has no values computed at request time.
    System.Web.UI.HtmlControls.HtmlForm @this = new System.Web.UI.HtmlControls.HtmlForm();
    // Storing the form in the inherited field lets the base page reach it after the control tree
    // is built.
    this.frmaddteam = @this;
    @this.ID =  "frmaddteam";
    @this.Method =  "post";
    @this.Enctype =  "multipart/form-data";
    ((System.Web.UI.IAttributeAccessor)(@this)).SetAttribute("class", "frmConfigPopup");
    System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@this));
    // Posts a required team name field and hidden typeids and color fields, with color starting at
    // #000000 to match the swatch input; the swatch input itself has no name, so only the hidden
    // color field carries a value.
    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n    <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n" +
    "        <tr>\r\n            <td>Name:</td>\r\n            <td><input type=\"text\" id=\"teamname\" nam" +
    "e=\"teamname\" class=\"required\"/></td>\r\n        </tr>\r\n        <tr>\r\n            <td>Color:<" +
    "/td>\r\n            <td><input type=\"text\" id=\"colorSelect1\" class=\"colorSelect\" style=\"backgrou" +
    "nd-color: #000000; color: #000000; width: 23px; cursor: pointer;\"/></td>\r\n        </tr>\r\n    <" +
    "/table>\r\n    <input type=\"hidden\" id=\"typeids\" name=\"typeids\"/>\r\n    <input type=\"hidden\" id=\"co" +
    "lor\" name=\"color\" value=\"#000000\"/>\r\n"));
    return @this;
}

    [System.Diagnostics.DebuggerNonUserCode]
    private HtmlForm __BuildControladdclientfrm() {
    // The add-client form has no child controls; all of its markup comes from __Renderaddclientfrm
    // at render time.
    System.Web.UI.HtmlControls.HtmlForm @this = new System.Web.UI.HtmlControls.HtmlForm();
    this.addclientfrm = @this;
    @this.ID =  "addclientfrm";
    @this.Method =  "post";
    @this.Enctype =  "multipart/form-data";
    ((System.Web.UI.IAttributeAccessor)(@this)).SetAttribute("class", "frmConfigPopup");
    // A render delegate is used because the markup embeds LS.General.PathPrefix() values that are
    // computed while the page renders.
    @this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddclientfrm));
    return @this;
}

/// <summary>
/// Writes the add-client table: name and email marked required, a 100 by 100 avatar preview, and
/// plain fields for description, address, telephone, mobile, fax, company, department and info.
/// parameterContainer is not used.
/// </summary>
private void __Renderaddclientfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
 __w.Write(" \r\n    <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-" +
"size:12px\">\r\n        <tr>\r\n            <td>Name:</td>\r\n            <td><input type=\"text\" id=\"" +
"name\" name=\"name\" class=\"required\" style=\"width: 275px;\"/></td>\r\n        </tr>\r\n        <tr>" +
"\r\n            <td>E-mail:</td>\r\n            <td><input type=\"text\" id=\"email\" name=\"email\" cl" +
"ass=\"required email\" style=\"width: 275px;\"/></td>\r\n        </tr>\r\n        <tr>\r\n            <td>P" +
"icture:</td>\r\n            <td>\r\n                <img id=\"picture\" width=\"100\" height=\"100\" cla" +
"ss=\"avatar\" alt=\"\" src=\"");
 // Every image and link URL in this form is prefixed with PathPrefix(), so they resolve from the
 // application root whatever the request path.
 __w.Write(LS.General.PathPrefix());
 // The preview starts as a thumbnail request with empty user, domain and name at size 100. The
 // picture value is posted through the hidden text input named picture, not through the img.
 __w.Write("Thumbnail.aspx?user=&domain=&name=&size=100\"/>\r\n                <input type=\"text\" id=\"" +
"pictureHidden\" name=\"picture\" style=\"display: none;\"/>\r\n            </td>\r\n        </tr>\r\n     " +
"   <tr>\r\n            <td></td>\r\n            <td><a class=\"btn\" id=\"newuserpic\" href=\"");
 __w.Write(LS.General.PathPrefix());
 // The New picture button links back to this same page with action=uploadhduserimage.
 __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage\"><img widt" +
"h=\"16\" height=\"16\" src=\"");
 __w.Write(LS.General.PathPrefix());
 __w.Write("images/108.png\" border=\"0\" style=\"margin-left: -3px;\" align=\"absbottom\"/>&nbsp;New pictu" +
"re</a></td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">Description:</td>\r\n       " +
"     <td><textarea id=\"description\" name=\"description\" rows=\"3\" cols=\"40\" style=\"width: 275px;\"></" +
"textarea></td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">Address:</td>\r\n          " +
"  <td><textarea id=\"address\" name=\"address\" rows=\"3\" cols=\"40\" style=\"width: 275px;\"></textarea>" +
"</td>\r\n        </tr>\r\n        <tr>\r\n            <td>Telephone:</td>\r\n            <td><input type=\"" +
"text\" id=\"telephone\" name=\"telephone\" style=\"width: 275px;\"/></td>\r\n        </tr>\r\n        <tr>" +
"\r\n            <td>Mobile:</td>\r\n            <td><input type=\"text\" id=\"mobile\" name=\"mobile\" st" +
"yle=\"width: 275px;\"/></td>\r\n        </tr>\r\n        <tr>\r\n            <td>Fax:</td>\r\n            <td>" +
"<input type=\"text\" id=\"fax\" name=\"fax\" style=\"width: 275px;\"/></td>\r\n        </tr>\r\n        <tr>\r" +
"\n            <td>Company:</td>\r\n            <td><input type=\"text\" id=\"company\" name=\"company\" s" +
"tyle=\"width: 275px;\"/></td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">Department:" +
"</td>\r\n            <td><textarea id=\"department\" name=\"department\" rows=\"2\" cols=\"40\" style=\"width: " +
"275px;\"></textarea></td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">Info:</td>\r\n     " +
"       <td><textarea id=\"info\" name=\"info\" rows=\"4\" cols=\"40\" style=\"width: 275px;\"></textarea></td>\r" +
"\n        </tr>\r\n    </table>\r\n");
}

    [System.Diagnostics.DebuggerNonUserCode]
    private HtmlForm __BuildControlselectuserfrm() {
    // The select-user form gets an extra relative positioning style on top of the common popup
    // class.
    System.Web.UI.HtmlControls.HtmlForm @this = new System.Web.UI.HtmlControls.HtmlForm();
    this.selectuserfrm = @this;
    @this.ID =  "selectuserfrm";
    @this.Method =  "post";
    @this.Enctype =  "multipart/form-data";
    ((System.Web.UI.IAttributeAccessor)(@this)).SetAttribute("class", "frmConfigPopup");
    ((System.Web.UI.IAttributeAccessor)(@this)).SetAttribute("style", "position: relative;");
    @this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderselectuserfrm));
    return @this;
}

/// <summary>
/// Renders the user picker from the inherited data table of users and userdoms table of domains,
/// showing at most the first 250 users as page one.
/// </summary>
private void __Renderselectuserfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
 __w.Write("\r\n        <div style=\"width: 360px; float: left;\">\r\n            <div style=\"width: 210px" +
"; float: left;\">\r\n                All Users \r\n                <span id=\"totalusers\">(1-");
 // The counter shows the size of the first page, capped at 250, followed by the total. For
 // example, 600 rows give (1-250/600) and 40 rows give (1-40/40).
 if (data.Rows.Count< 250){ 
    __w.Write(System.Web.HttpUtility.HtmlEncode(data.Rows.Count));
                                     } else { 
                                                                                 __w.Write("250");
                                                                                              } 
 __w.Write("/");
 __w.Write(System.Web.HttpUtility.HtmlEncode( data.Rows.Count ));
 // The Display choices of 250 to 5000 are only written here; this method always lists 250 users,
 // whatever is selected.
 __w.Write(")</span>\r\n            </div>\r\n            <div style=\"float: left;\">\r\n                <l" +
"abel>Display:</label>\r\n                <select class=\"required\" name=\"displayUsersSelect\" id=\"dis" +
"playUsersSelect\" style=\"float: left; margin-right: 0px; margin-left: 5px; width: 65px; position: r" +
"elative; margin-top: -6px;\">\r\n                    <option value=\"250\">250</option>\r\n               " +
"     <option value=\"500\">500</option>\r\n                    <option value=\"1000\">1000</option>\r\n      " +
"              <option value=\"2500\">2500</option>\r\n                    <option value=\"5000\">5000</opt" +
"ion>\r\n                </select>\r\n            </div>\r\n            <div id=\"userPages\" style=\"float: le" +
"ft; height: 20px; margin-bottom: 15px; width: 100%;\">\r\n                ");
 // Page count is the row count divided by 250, rounded up. 600 rows give 3, so the text reads 1/3
 // with a next page link to page 2. 250 rows give 1 and plain next page text. 0 rows give 0, so
 // the text reads 1/0.
 double x = Math.Ceiling( data.Rows.Count / 250.0);
 __w.Write("\r\n                previous - <b>1/");
 __w.Write(x);
 __w.Write("</b> - ");
 // The next page link is emitted only when there is more than one page; otherwise the text is not
 // clickable.
 __w.Write(x > 1 ? "<a class='changeuserpage' href='2'>next page</a>" : "next page");
 __w.Write("\r\n            </div>\r\n            <div style=\"margin-left: 35px;\">\r\n                <lab" +
"el for=\"domselect\">User domain: </label>\r\n                <select id=\"domselect\" style=\"margin-le" +
"ft: 5px; width: 220px;\">\r\n                    ");
 // One option per row of userdoms, with the Userdomain column used, HTML-encoded, as both value
 // and label.
 foreach (DataRow dr in userdoms.Rows) {
 __w.Write("\r\n                            <option value=\"");
 __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Userdomain"]));
 __w.Write("\">");
 __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Userdomain"]));
 __w.Write("</option>\r\n                    ");
 }
 __w.Write("\r\n                </select>\r\n            </div>\r\n\r\n            <input id=\"usertxt\" type=\"text" +
"\" style=\"float: left; margin-right: 20px; max-height: 160px; margin-left: 35px; width: 300px;\"/>\r\n " +
"           <select class=\"required style\" multiple=\"multiple\" name=\"userSelect\" id=\"userSelect\" siz" +
"e=\"15\" style=\"float: left; margin-right: 20px; max-height: 250px; margin-left: 35px; width: 300px; po" +
"sition: relative;\">\r\n                ");
 // i counts the options written so far, so the loop can stop at the same 250 limit used in the
 // counter above.
 int i = 0;
                 foreach (DataRow dr in data.Rows) {
                    // Breaking when i reaches 250 means rows past the 250th are not rendered.
                    if (i == 250) break;

 __w.Write("\r\n                        <option value=\"");
 // The option value is Username and Userdomain joined by |||. For example, jdoe in domain CORP
 // gives jdoe|||CORP.
 __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Username"].ToString()));
 __w.Write("|||");
 __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Userdomain"].ToString()));
 __w.Write("\" title=\"");
 // The title and the visible text are the same: Displayname (Userdomain\Username), each part
 // HTML-encoded separately.
 __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Displayname"].ToString()));
 __w.Write(" (");
 __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Userdomain"].ToString()));
 __w.Write("\\");
 __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Username"].ToString()));
 __w.Write(")\">");
 __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Displayname"].ToString()));
 __w.Write(" (");
 __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Userdomain"].ToString()));
 __w.Write("\\");
 __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Username"].ToString()));
 __w.Write(")</option>\r\n                    ");
 i++; 
 }
 __w.Write("\r\n            </select>\r\n        </div>\r\n    ");
}

    [System.Diagnostics.DebuggerNonUserCode]
    private HtmlForm __BuildControlfrmchangeteams() {
    System.Web.UI.HtmlControls.HtmlForm @this = new System.Web.UI.HtmlControls.HtmlForm();
    this.frmchangeteams = @this;
    @this.ID =  "frmchangeteams";
    @this.Method =  "post";
    // Unlike the other forms here, frmchangeteams also sets a Name.
    @this.Name =  "frmchangeteams";
    ((System.Web.UI.IAttributeAccessor)(@this)).SetAttribute("class", "frmConfigPopup");
    @this.Enctype =  "multipart/form-data";
    @this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmchangeteams));
    return @this;
}

/// <summary>
/// Renders the change-teams form: an optional licence warning, one row per team with member and
/// leader checkboxes, select-all buttons and, when promoting a user, role and email fields.
/// </summary>
private void __Renderfrmchangeteams(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
 __w.Write("\r\n        ");
 // The licence check runs only for a promote request that carries a uid; other requests skip
 // straight to the team table.
 if (Request["type"] != null && Request["type"].ToString() == "promote" && Request["uid"] != null) {
                int licensedAgents = license.LicensedAgents;
                int currentAgents = 0;
                // If the count cannot be parsed, TryParse leaves currentAgents at 0. Only agents
                // whose user is active and has a userid above 0 are counted.
                int.TryParse(LS.DB.ExecuteScalar("SELECT COUNT(agentid) FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid WHERE htblusers.userid > 0 AND (active = 1)").ToString(), out currentAgents);
                bool AgentTrial = license.AgentTrial;
                // During an agent trial no warning is shown. Otherwise it appears once active
                // agents reach the limit. For example, with 5 licensed and 5 current the warning
                // shows; with 5 licensed and 4 current it does not.
                if (!AgentTrial && currentAgents >= licensedAgents)
                {
 __w.Write("\r\n                <table style=\"background: #ffffd5; padding: 3px; color: #262626; line-h" +
"eight: 20px; border-radius: 3px; margin: 0px 0px 5px 5px;\">\r\n                    <tr>\r\n              " +
"          <td valign=\"top\"><img alt=\"\" src=\"");
 __w.Write(LS.General.PathPrefix());
 __w.Write("images/p2.gif\" align=\"absbottom\" width=\"20\" height=\"20\"/></td>\r\n                     " +
"   <td valign=\"top\">\r\n                            <p style=\"margin: 0px 0px 0px 5px;\">There are" +
" no more agent licenses left.<br />Any agents you add now will be inactive.</p>\r\n                    " +
"    </td>\r\n                    </tr>\r\n                </table>\r\n            ");
                }
            }
 __w.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-s" +
"ize:12px\">\r\n            <tr>\r\n                <td style=\"vertical-align: text-top;\">Teams:</td>\r\n" +
"                <td style=\"max-width: 350px;\">\r\n                    ");
 // Without an id parameter agentid is 0. Otherwise the agent id is looked up from the user id
 // passed in id.
 int agentid = Request["id"] == null ? 0 : int.Parse(LS.DB.ExecuteScalar("SELECT agentid FROM htblagents WHERE userid = @p1", LS.DB.NewDBParameter("@p1", Request["id"])).ToString());
                // The left outer join lists every team. agentid is filled only for teams the agent
                // belongs to, and MAX(webroleid) collapses several memberships of one team into
                // one row per team.
                DataTable teams = LS.DB.ExecuteDataset(@"SELECT htblteams.teamid, htblteams.teamname, htblteams.color, AT.agentid, MAX(AT.webroleid) AS webroleid
                                                            FROM htblteams LEFT OUTER JOIN (SELECT htblagentteam.agentid, htblagentteam.teamid, htblagentteam.webroleid
                                                            FROM htblagentteam INNER JOIN htblagents ON htblagentteam.agentid = htblagents.agentid
                                                            WHERE (htblagentteam.agentid = @p1)) AS AT ON htblteams.teamid = AT.teamid
                                                            GROUP BY htblteams.teamid, htblteams.teamname, htblteams.color, AT.agentid", LS.DB.NewDBParameter("@p1", agentid));
 __w.Write("\r\n                    <table style=\"float: left; min-width: 350px\" id=\"agentteamstbl\">\r\n" +
"                        ");
 // Starts false and becomes true as soon as any team is not held with webrole 2. It then picks
 // between the Select all and Deselect all wording below.
 bool someteamsleft = false;
                                foreach (DataRow dr in teams.Rows) {
                                    // A team the agent is not in has an empty agentid and a null
                                    // webroleid, so it always sets the flag. With no team rows the
                                    // flag stays false and the Deselect wording is shown.
                                    if (dr["webroleid"].ToString() != "2" || dr["agentid"].ToString() == "") someteamsleft = true;
 __w.Write("\r\n                            <tr>\r\n                                <td>\r\n                 " +
"                   <label><input type=\"checkbox\" value=\"");
 __w.Write(System.Web.HttpUtility.HtmlEncode(dr["teamid"]));
 __w.Write("\" class=\"team\" style=\"margin-top: 1px;\" ");
 // The team checkbox is pre-checked only when the join found the agent in that team.
 if (dr["agentid"].ToString() != "") { 
      __w.Write("checked=\"checked\"");
                                                               } 
    __w.Write(" /><span style=\"float: left; font-size: 6px; width: 12px; height: 12px; border-radius: 1" +
"px; background-color: ");
      // The team colour is written twice, as background and text colour, so the two dots inside
      // the swatch are invisible and it shows as a solid square.
      __w.Write(System.Web.HttpUtility.HtmlEncode(dr["color"]));
                                                                       __w.Write("; color:  ");
                                                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(dr["color"]));
                                                                                                   __w.Write("; margin-top: 1px;\">..</span>&nbsp;");
                                      __w.Write(System.Web.HttpUtility.HtmlEncode(dr["teamname"]));
                                                                                         __w.Write("</label>\r\n                                </td>\r\n                                <td" +
"></td>\r\n                                <td>\r\n                                    <label class=\"" +
"leaderlbl\" style=\"margin-left: 7px; ");
 // The leader label is greyed out for teams the agent is not a member of.
 if (dr["agentid"].ToString() == "") { 
                               __w.Write("color: #aaa;");
                                                      } 
    __w.Write("\"><input type=\"checkbox\" class=\"leader\" value=\"");
                                                                                 __w.Write(System.Web.HttpUtility.HtmlEncode(dr["teamid"]));
                                                                                             __w.Write("\" ");
                                                                                                  // The leader box is pre-checked when the team's
                                                                                                  // highest webroleid for this agent is 2.
                                                                                                  if (dr["webroleid"].ToString() == "2") { 
                                                                                                                                                 __w.Write("checked=\"checked\"");
                                                                                                                                              } 
    __w.Write(System.Web.HttpUtility.HtmlEncode( dr["agentid"].ToString() != "" ? "" : "disabled=\"disable" +
    "d\"" ));
                                                                                                                                                                                                                   __w.Write(" style=\"margin-top: 1px;\"/>Is a teamleader</label>\r\n                                </td>\r\n     " +
"                           <td></td>\r\n                            </tr>\r\n                       ");
 }
 __w.Write("\r\n                        <tr>\r\n                            <td colspan=\"2\" style=\"min-width:" +
" 175px\">\r\n                                <div><a style=\"float: left; color: #0084B4;\" class=\"btn\" hre" +
"f=\"#\" id=\"selectallteams\" data-all=\"");
 // data-all is 1 when every team already has webrole 2, and 0 otherwise; the button text below
 // follows the same flag.
 __w.Write(!someteamsleft ? "1" : "0");
 __w.Write("\">");
 __w.Write(!someteamsleft ? "<img src='" + LS.General.PathPrefix() + "images/red_cross.png' width='16' height='16'/>&nbsp; Deselect all teams" : "<img src='" + LS.General.PathPrefix() + "images/tick.png' />&nbsp; Select all teams");
 __w.Write("</a></div>\r\n                            </td>\r\n                            <td colspan=\"2\" " +
"style=\"min-width: 175px;\">\r\n                                <div><a style=\"margin-left: 7px;\" class" +
"=\"btn\" href=\"#\" id=\"selectallleader\" data-all=\"");
 // The leader button uses the same flag as the team button, so both always show the same state.
 __w.Write(!someteamsleft ? "1" : "0");
 __w.Write("\">");
 __w.Write(!someteamsleft ? "<img src='" + LS.General.PathPrefix() + "images/red_cross.png' width='16' height='16'/>&nbsp; Deselect all leaders" : "<img src='" + LS.General.PathPrefix() + "images/tick.png' />&nbsp; Select all leaders");
 __w.Write("</a></div>\r\n                            </td>\r\n                        </tr>\r\n                  " +
"  </table>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>&nbsp;</td" +
">\r\n                <td>&nbsp;</td>\r\n            </tr>\r\n            ");
 // The role and email rows are added only under the same promote-with-uid condition used for the
 // licence warning.
 if (Request["type"] != null && Request["type"].ToString() == "promote" && Request["uid"] != null) {
                    // Loads the user being promoted. Rows[0] below assumes the uid matched a row.
                    DataTable helpdeskuser = LS.DB.ExecuteDataset("SELECT Roleid, email, username, userdomain FROM htblusers WHERE userid = @p1", LS.DB.NewDBParameter("@p1", Request["uid"]));
                    // Roles come from the cached web-role dictionary, not from a fresh query.
                    Dictionary<int, LS.Models.WebRole> roles = LS.Controllers.WebroleController.GetCachedWebRoles();
 __w.Write("\r\n                    <tr>\r\n                    <td style=\"vertical-align: text-top;\">Ro" +
"le:</td>\r\n                    <td>\r\n                        <select id=\"agentrole\" name=\"agentrol" +
"e\" style=\"width: 250px;\">\r\n                            <option value=\"0\">None selected...</option>\r" +
"\n                            ");
 // A None selected option with value 0 comes first, followed by one option per cached role in
 // dictionary order.
 foreach(KeyValuePair<int, LS.Models.WebRole> wrole in roles){ 
 __w.Write("\r\n                                <option value=\"");
 __w.Write(wrole.Value.RoleID);
 __w.Write("\" ");
 // Role ids are compared as strings, so the option whose RoleID equals the user's current Roleid
 // is pre-selected.
 if (helpdeskuser.Rows[0]["RoleID"].ToString() == wrole.Value.RoleID.ToString()) { 
                                                                                     __w.Write("selected=\"selected\"");
                                                                                                                  } 
    __w.Write(">");
                                                                                                                      __w.Write(System.Web.HttpUtility.HtmlEncode(wrole.Value.Name));
                                                                                                                                  __w.Write("</option>   \r\n                            ");
 } 
 __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>" +
"\r\n                ");
 // The email row is shown only when the helpdesk user has no email stored. The value is then
 // looked up in tblAdusers by the same username and domain.
 if (helpdeskuser.Rows[0]["email"].ToString() == "")
                    {
                        DataTable em = LS.DB.ExecuteDataset("SELECT Email FROM tblAdusers WHERE Username = @p1 AND Userdomain = @p2", LS.DB.NewDBParameter("@p1", helpdeskuser.Rows[0]["username"]), LS.DB.NewDBParameter("@p2", helpdeskuser.Rows[0]["userdomain"]));
 __w.Write("\r\n                    <tr>\r\n                        <td style=\"vertical-align: text-top;\">E" +
"-mail:</td>\r\n                        <td>\r\n                            ");
 __w.Write("\r\n                            <input id=\"email\" name=\"email\" class=\"required stylish email" +
"\" value=\"");
 // If no tblAdusers row matches, the required email field starts empty.
 __w.Write(System.Web.HttpUtility.HtmlEncode(em.Rows.Count > 0 ? em.Rows[0]["Email"].ToString() : ""));
 __w.Write("\" style=\"width: 250px;\"/>\r\n                        </td>\r\n                    </tr>\r\n            " +
"    ");
 }
                }
 // The hidden teams and leaders fields are written empty and are posted with this form.
 __w.Write("\r\n        </table>\r\n        <input type=\"hidden\" id=\"teams\" name=\"teams\"/>\r\n        <input t" +
"ype=\"hidden\" id=\"leaders\" name=\"leaders\"/>\r\n    ");
}

    [System.Diagnostics.DebuggerNonUserCode]
    private HtmlForm __BuildControlfrmaddpermission() {
    // Like frmchangeteams, the add-permission form sets a Name and is given a fixed width of
    // 730px.
    System.Web.UI.HtmlControls.HtmlForm @this = new System.Web.UI.HtmlControls.HtmlForm();
    this.frmaddpermission = @this;
    @this.ID =  "frmaddpermission";
    @this.Method =  "post";
    @this.Name =  "frmaddpermission";
    ((System.Web.UI.IAttributeAccessor)(@this)).SetAttribute("class", "frmConfigPopup");
    @this.Enctype =  "multipart/form-data";
    ((System.Web.UI.IAttributeAccessor)(@this)).SetAttribute("style", "width: 730px;");
    // Its body is written at render time by __Renderfrmaddpermission.
    @this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmaddpermission));
    return @this;
}
}
}
