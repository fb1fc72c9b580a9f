/*
 * Renders a user's organization tab. The output is a header bar, a table of the organization
 * fields that hold a value, and then the output of the Underlings subpage for the same user.
 * Company and department become links to a report page. The direct manager becomes a link to that
 * manager's user page, unless the manager fields hold the pair that is shown as Built-in Admin.
 * FrameworkInitialize installs __Render__control1 as the render delegate, and Page_Load in the
 * base class fills Organization before rendering. The file dependency list is built once and
 * shared through static fields.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;

    /// <summary>
    /// user_tabs_organization_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class user_tabs_organization_aspx : global::User_Tabs_Organization, System.Web.IHttpHandler {
        
        /// <summary>
        /// Initialized flag.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// File dependency list.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// Initializes a new instance of the user_tabs_organization_aspx class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public user_tabs_organization_aspx() {
            this.AppRelativeVirtualPath = "~/User/Tabs/Organization.aspx";
            // Only the first instance builds the dependency list; later instances reuse the static
            // value.
            if ((global::ASP.user_tabs_organization_aspx.__initialized == false)) {
                string[] dependencies = new string[2];
                dependencies[0] = "~/User/Tabs/Organization.aspx";
                dependencies[1] = "~/User/Tabs/Organization.aspx.cs";
                global::ASP.user_tabs_organization_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.user_tabs_organization_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Builds the control tree for the page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.user_tabs_organization_aspx __ctrl) {
            this.InitializeCulture();
            // From here on, the page's markup comes from __Render__control1.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// __Render__control1 method.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n\r\n<div id=\"userdata");
            // The id comes out as userdata4.
            __w.Write(HttpUtility.HtmlEncode(4));
            __w.Write("\" class=\"userdataTab\">\r\n    <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom:" +
                    " 0px; margin-top: -1px;\">\r\n        <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            // The icon file name comes from GetIcon for the Organization type and is placed after
            // the path prefix and images/.
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.AdUserDataType.Organization)));
            __w.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;\r\n        Act" +
                    "ive Directory Organization Information\r\n    </div>\r\n    ");
            // When Organization is null, the table is skipped, but the Underlings subpage below is
            // still executed.
            if (Organization != null) { 
                __w.Write("\r\n        <table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n         " +
                        "   <tr>\r\n                <td valign=\"top\">\r\n                    <table width=\"100%" +
                        "\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >   \r\n                        ");
                // Company is shown as a link to a report filtered by company; the link text is
                // HTML-encoded, while the query values are URL-encoded.
                if (!string.IsNullOrEmpty(Organization.Company)) { 
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"9" +
                            "0\" align=\"right\" valign=\"top\"><strong>Company:</strong>&nbsp;</td>\r\n         " +
                            "                       <td align=\"left\" class=\"stippel\" style=\"white-space" +
                            ": wrap;max-width:300px\">\r\n                                    <a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    // In the title and @company parameters the company is URL-encoded, while the
                    // "&amp;" separators are already HTML-escaped for the attribute.
                    __w.Write("Report/report.aspx?det=web50findbycompany&amp;title=Users in company ");
                    // URL-encoding turns spaces into + and & into %26, so a company named "A & B"
                    // is written as A+%26+B and stays one parameter instead of starting a new one.
                    __w.Write(HttpUtility.UrlEncode(Organization.Company));
                    __w.Write("&amp;@company=");
                    __w.Write(HttpUtility.UrlEncode(Organization.Company));
                    __w.Write("\"> ");
                    __w.Write(HttpUtility.HtmlEncode(Organization.Company));
                    __w.Write("</a>\r\n                                </td>\r\n                            </tr>\r" +
                            "\n                        ");
                } 
                // Division, Office and Title are plain encoded text, each written as a row only
                // when non-empty.
                if (!string.IsNullOrEmpty(Organization.Division)) { 
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"9" +
                            "0\" align=\"right\" valign=\"top\"><strong>Division:</strong>&nbsp;</td>\r\n          " +
                            "                      <td align=\"left\" class=\"stippel\">\r\n                       " +
                            "             ");
                    __w.Write(HttpUtility.HtmlEncode(Organization.Division));
                    __w.Write("\r\n                                </td>\r\n                            </tr>\r\n " +
                            "                       ");
                } 
                // The department link also carries the company; if Company is empty, the link
                // still renders, with an empty @company value and nothing before the space in the
                // title.
                if (!string.IsNullOrEmpty(Organization.Department)) { 
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"9" +
                            "0\" align=\"right\" valign=\"top\"><strong>Department:</strong>&nbsp;</td>\r\n      " +
                            "                          <td align=\"left\" class=\"stippel\" style=\"white-space" +
                            ": wrap; max-width:300px\">\r\n                                    <a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Report/report.aspx?det=web50findbycompanyanddepartment&amp;title=Users in ");
                    __w.Write(HttpUtility.UrlEncode(Organization.Company));
                    // The title reads "Users in", the encoded company, a space, then the encoded
                    // department.
                    __w.Write(" ");
                    __w.Write(HttpUtility.UrlEncode(Organization.Department));
                    __w.Write("&amp;@company=");
                    __w.Write(HttpUtility.UrlEncode(Organization.Company));
                    __w.Write("&amp;@department=");
                    __w.Write(HttpUtility.UrlEncode(Organization.Department));
                    __w.Write("\">");
                    __w.Write(HttpUtility.HtmlEncode(Organization.Department));
                    __w.Write("</a>\r\n                                </td>\r\n                            </tr>\r\n " +
                            "                       ");
                } 
                if (!string.IsNullOrEmpty(Organization.Office)) { 
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"9" +
                            "0\" align=\"right\" valign=\"top\"><strong>Office:</strong>&nbsp;</td>\r\n              " +
                            "                  <td align=\"left\" class=\"stippel\">\r\n                          " +
                            "          ");
                    __w.Write(HttpUtility.HtmlEncode(Organization.Office));
                    __w.Write("\r\n                                </td>\r\n                            </tr>\r\n " +
                            "                       ");
                } 
                if (!string.IsNullOrEmpty(Organization.Title)) { 
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"9" +
                            "0\" align=\"right\" valign=\"top\"><strong>Title:</strong>&nbsp;</td>\r\n               " +
                            "                 <td align=\"left\" class=\"stippel\">\r\n                            " +
                            "        ");
                    __w.Write(HttpUtility.HtmlEncode(Organization.Title));
                    __w.Write("\r\n                                </td>\r\n                            </tr>\r\n  " +
                            "                      ");
                } 
                // Employee ID, number and type each get their own row under the same non-empty
                // rule.
                if (!string.IsNullOrEmpty(Organization.EmployeeId)) { 
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"9" +
                            "0\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Employee " +
                            "ID:</strong>&nbsp;</td>\r\n                                <td align=\"left\" class" +
                            "=\"stippel\">\r\n                                    ");
                    __w.Write(HttpUtility.HtmlEncode(Organization.EmployeeId));
                    __w.Write("\r\n                                </td>\r\n                            </tr>\r\n " +
                            "                       ");
                } 
                if (!string.IsNullOrEmpty(Organization.EmployeeNumber)) { 
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"9" +
                            "0\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Employee " +
                            "number:</strong>&nbsp;</td>\r\n                                <td align=\"left\" c" +
                            "lass=\"stippel\">\r\n                                    ");
                    __w.Write(HttpUtility.HtmlEncode(Organization.EmployeeNumber));
                    __w.Write("\r\n                                </td>\r\n                            </tr>\r\n " +
                            "                       ");
                } 
                if (!string.IsNullOrEmpty(Organization.EmployeeType)) { 
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"9" +
                            "0\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Employee " +
                            "type:</strong>&nbsp;</td>\r\n                                <td align=\"left\" clas" +
                            "s=\"stippel\">\r\n                                    ");
                    __w.Write(HttpUtility.HtmlEncode(Organization.EmployeeType));
                    __w.Write("\r\n                                </td>\r\n                            </tr>\r\n " +
                            "                       ");
                } 
                // The manager row needs both domain and username; with only one of them set, the
                // row is left out even when a display name exists.
                if (!string.IsNullOrEmpty(Organization.ManagerUserdomain) && !string.IsNullOrEmpty(Organization.ManagerUsername)) { 
                    __w.Write("\r\n                            <tr>\r\n                                <td align=\"ri" +
                            "ght\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Direct manager:</strong>" +
                            "&nbsp;</td>\r\n                                <td align=\"left\" class=\"stippel\">\r" +
                            "\n                                    ");
                    // The exact pair ".." and "Unauthenticated" is shown as the plain text
                    // Built-in Admin with no link; any other pair gets a link.
                    if (Organization.ManagerUserdomain == ".." && Organization.ManagerUsername == "Unauthenticated") { 
                        __w.Write("\r\n                                        <span>Built-in Admin</span>;\r\n         " +
                                "                           ");
                    } else { 
                        // The rel value packs u, the domain and the username with || separators.
                        // Each part is URL-encoded and then HTML-encoded, so a | inside a name
                        // becomes %7c and cannot be read as a separator.
                        __w.Write("\r\n                                        <a class=\"popup userpopup\" rel=\"u||");
                        __w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(Organization.ManagerUserdomain)));
                        __w.Write("||");
                        __w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(Organization.ManagerUsername)));
                        __w.Write("\" href=\"");
                        // The href points to user.aspx with username and then userdomain, each
                        // URL-encoded and joined by an already-escaped &amp;.
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("user.aspx?username=");
                        __w.Write(HttpUtility.UrlEncode(Organization.ManagerUsername));
                        __w.Write("&amp;userdomain=");
                        __w.Write(HttpUtility.UrlEncode(Organization.ManagerUserdomain));
                        __w.Write("\">\r\n                                            ");
                        __w.Write(HttpUtility.HtmlEncode(string.IsNullOrEmpty(Organization.ManagerDisplayname) ? Organization.ManagerUserdomain + "\\" + Organization.ManagerUsername : Organization.ManagerDisplayname));
                        __w.Write("\r\n                                        </a>\r\n                              " +
                                "      ");
                    } 
                    __w.Write("\r\n                                </td>\r\n                            </tr>\r\n " +
                            "                       ");
                } 
                // Closes both nested tables inside the same null check as the opening tags.
                __w.Write("\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n     " +
                        "   </table>\r\n    ");
            } 
            // This part runs whether or not Organization was loaded.
            __w.Write("\r\n    <br />\r\n    ");
            // Executes the Underlings subpage in the current request's context, passing userdomain
            // and username read directly from this request and URL-encoded into the query string.
            Server.Execute(LS.General.PathPrefix() 
                + "User/Tabs/SubPages/Underlings.aspx?userdomain=" 
                + HttpUtility.UrlEncode(Request["userdomain"])
                + "&username=" 
                + HttpUtility.UrlEncode(Request["username"]));
            // The closing div ends the fragment.
            __w.Write("\r\n</div>");
        }
        
        /// <summary>
        /// FrameworkInitialize method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.user_tabs_organization_aspx.__fileDependencies);
            // Request validation is switched on before Page_Load reads the request values.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// GetTypeHashCode method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed value for this page type.
            return 1783877905;
        }
        
        /// <summary>
        /// ProcessRequest method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Passes the request to the base Page pipeline unchanged.
            base.ProcessRequest(context);
        }

    }
}
