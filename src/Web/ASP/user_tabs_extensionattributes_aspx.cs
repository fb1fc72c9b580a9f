/*
 * Renders the extension attributes tab as an HTML fragment. The fragment holds a header bar with
 * an icon and a caption, then one table row per attribute in the list that the base class loads
 * during Page_Load. FrameworkInitialize installs __Render__control1 as the render delegate, so the
 * list is read only when the page renders. A null or empty list leaves just the header and the
 * closing div. The first instance builds the file dependency list, and static fields share it with
 * later instances.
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
    /// user_tabs_extensionattributes_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class user_tabs_extensionattributes_aspx : global::User_Tabs_ExtensionAttributes, System.Web.IHttpHandler {
        
        /// <summary>
        /// Initialized flag.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// File dependency list.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// Initializes a new instance of the user_tabs_extensionattributes_aspx class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public user_tabs_extensionattributes_aspx() {
            this.AppRelativeVirtualPath = "~/User/Tabs/ExtensionAttributes.aspx";
            // Only the first instance builds the dependency list of markup and code-behind; later
            // instances reuse the static value.
            if ((global::ASP.user_tabs_extensionattributes_aspx.__initialized == false)) {
                string[] dependencies = new string[2];
                dependencies[0] = "~/User/Tabs/ExtensionAttributes.aspx";
                dependencies[1] = "~/User/Tabs/ExtensionAttributes.aspx.cs";
                global::ASP.user_tabs_extensionattributes_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.user_tabs_extensionattributes_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Builds the control tree for the page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.user_tabs_extensionattributes_aspx __ctrl) {
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// __Render__control1 method.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n\r\n<div id=\"userdata");
            // The id comes out as userdata6.
            __w.Write(HttpUtility.HtmlEncode(6));
            __w.Write("\" class=\"userdataTab\">\r\n    <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom:" +
                    " 0px; margin-top: -1px;\">\r\n        <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            // The icon file name comes from GetIcon for the ExtensionAttributes type and is placed
            // after the path prefix and images/.
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.AdUserDataType.ExtensionAttributes)));
            __w.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;\r\n        Act" +
                    "ive Directory Extension Attributes\r\n    </div>\r\n    ");
            // Both null and an empty list skip the table, so no empty table shell is written.
            if (Attributes != null && Attributes.Count > 0) { 
                __w.Write("\r\n        <table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n         " +
                        "   <tr>\r\n                <td valign=\"top\">\r\n                    <table width=\"100%" +
                        "\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                        ");
                // Rows follow the list's own order; nothing here sorts the list or removes
                // duplicates.
                foreach (LS.Models.ActiveDirectory.AdProperty attribute in Attributes) { 
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"95\""+
                            " align=\"right\" valign=\"top\"><strong>");
                    // The label is TypeId cast to the AdPropertyType enum and encoded, so it shows
                    // the enum member's name; a TypeId with no matching member shows as its
                    // number.
                    __w.Write(HttpUtility.HtmlEncode((LS.Enums.AdPropertyType)attribute.TypeId));
                    __w.Write(":</strong>&nbsp;</td>\r\n                                <td align=\"left\" class=\"st" +
                            "ippel\">");
                    // The value is HTML-encoded like the label.
                    __w.Write(HttpUtility.HtmlEncode(attribute.Value));
                    __w.Write("</td>\r\n                            </tr>\r\n                        ");
                } 
                __w.Write("\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n     " +
                        "   </table>\r\n    ");
            } 
            __w.Write("\r\n</div>");
        }
        
        /// <summary>
        /// FrameworkInitialize method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.user_tabs_extensionattributes_aspx.__fileDependencies);
            // Request validation is switched on before Page_Load reads the request values.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// GetTypeHashCode method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1343367297;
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
