/*
 * Renders a user's address tab as an HTML fragment. The fragment holds a header bar with an icon
 * and a caption, then a table of only those address fields that hold a value. FrameworkInitialize
 * installs __Render__control1 as the page's render delegate, Page_Load in the base class fills
 * Address, and the delegate reads Address when the page renders. When Address is null, the output
 * is just the header and the closing div. The first instance builds the file dependency list, and
 * static fields share it with every later instance.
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
    /// user_tabs_address_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class user_tabs_address_aspx : global::User_Tabs_Address, System.Web.IHttpHandler {
        
        /// <summary>
        /// Initialized flag.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// File dependency list.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// Initializes a new instance of the user_tabs_address_aspx class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public user_tabs_address_aspx() {
            // The virtual path is set on every instance; only the dependency list below is shared
            // between instances.
            this.AppRelativeVirtualPath = "~/User/Tabs/Address.aspx";
            // Only the first instance builds the list; later instances skip this block and reuse
            // the static value in FrameworkInitialize.
            if ((global::ASP.user_tabs_address_aspx.__initialized == false)) {
                // The list has two entries, the markup file and its code-behind, so both are
                // recorded as dependencies of this page.
                string[] dependencies = new string[2];
                dependencies[0] = "~/User/Tabs/Address.aspx";
                dependencies[1] = "~/User/Tabs/Address.aspx.cs";
                // This call returns the wrapped form that AddWrappedFileDependencies expects in
                // FrameworkInitialize.
                global::ASP.user_tabs_address_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.user_tabs_address_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Builds the control tree for the page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.user_tabs_address_aspx __ctrl) {
            // InitializeCulture runs while the tree is built, before the render delegate is
            // attached and long before anything is written.
            this.InitializeCulture();
            // With a render delegate set, the page's markup comes from __Render__control1 when the
            // page renders, not from child controls.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// __Render__control1 method.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Opens the wrapper div; the integer written right after it makes the id come out as
            // userdata2.
            __w.Write("\r\n\r\n<div id=\"userdata");
            __w.Write(HttpUtility.HtmlEncode(2));
            __w.Write("\" class=\"userdataTab\">\r\n    <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px" +
                    "; margin-top: -1px;\">\r\n        <img src=\"");
            // The icon URL is PathPrefix, then images/, then the file name GetIcon returns for the
            // Address type; only that file name is HTML-encoded here.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.AdUserDataType.Address)));
            __w.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;\r\n        Acti" +
                    "ve Directory Address Information\r\n    </div>\r\n    ");
            // Address stays null when Page_Load skipped the lookup or the lookup returned null;
            // then the table is not written, only the header and the closing div.
            if (Address != null) { 
                __w.Write("\r\n        <table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n         " +
                        "   <tr>\r\n                <td valign=\"top\">\r\n                    <table width=\"100%" +
                        "\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                        ");
                // Each field below gets its own row only when it is neither null nor empty, so a
                // sparse record yields a short table; every value is HTML-encoded before it is
                // written.
                if (!string.IsNullOrEmpty(Address.Street)) { 
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"95\""+
                            " align=\"right\" valign=\"top\"><strong>Street:</strong>&nbsp;</td>\r\n                " +
                            "                <td align=\"left\" class=\"stippel\">");
                    __w.Write(HttpUtility.HtmlEncode(Address.Street));
                    __w.Write("</td>\r\n                            </tr>\r\n                        ");
                } 
                if (!string.IsNullOrEmpty(Address.PostOfficeBox)) { 
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"95\""+
                            " align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>P.O. box:</" +
                            "strong>&nbsp;</td>\r\n                                <td align=\"left\" class=\"stip" +
                            "pel\">");
                    __w.Write(HttpUtility.HtmlEncode(Address.PostOfficeBox));
                    __w.Write("</td>\r\n                            </tr>\r\n                        ");
                } 
                if (!string.IsNullOrEmpty(Address.City)) { 
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"95\""+
                            " align=\"right\" valign=\"top\"><strong>City:</strong>&nbsp;</td>\r\n                   " +
                            "             <td align=\"left\" class=\"stippel\">");
                    __w.Write(HttpUtility.HtmlEncode(Address.City));
                    __w.Write("</td>\r\n                            </tr>\r\n                        ");
                } 
                if (!string.IsNullOrEmpty(Address.State)) { 
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"95\""+
                            " align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>State / prov" +
                            "ince:</strong>&nbsp;</td>\r\n                                <td align=\"left\" cla" +
                            "ss=\"stippel\">");
                    __w.Write(HttpUtility.HtmlEncode(Address.State));
                    __w.Write("</td>\r\n                            </tr>\r\n                        ");
                } 
                if (!string.IsNullOrEmpty(Address.Zip)) { 
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"95\""+
                            " align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Zip / postal" +
                            " code:</strong>&nbsp;</td>\r\n                                <td align=\"left\" cl" +
                            "ass=\"stippel\">");
                    __w.Write(HttpUtility.HtmlEncode(Address.Zip));
                    __w.Write("</td>\r\n                            </tr>\r\n                        ");
                } 
                if (!string.IsNullOrEmpty(Address.Country)) { 
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"95\""+
                            " align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Country:</s" +
                            "trong>&nbsp;</td>\r\n                                <td align=\"left\" class=\"stip" +
                            "pel\">");
                    __w.Write(HttpUtility.HtmlEncode(Address.Country));
                    __w.Write("</td>\r\n                            </tr>\r\n                        ");
                } 
                // Country code has one extra check: the value "0" is treated like an empty value,
                // so "0" writes no row, while any other non-empty value writes one.
                if (!string.IsNullOrEmpty(Address.CountryCode) && Address.CountryCode != "0") { 
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"95\""+
                            " align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Country code" +
                            ":</strong>&nbsp;</td>\r\n                                <td align=\"left\" class=\"s" +
                            "tippel\">");
                    __w.Write(HttpUtility.HtmlEncode(Address.CountryCode));
                    __w.Write("</td>\r\n                            </tr>\r\n                        ");
                } 
                // C follows the same non-empty rule as the fields above.
                if (!string.IsNullOrEmpty(Address.C)) { 
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"95\""+
                            " align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>C:</strong>&" +
                            "nbsp;</td>\r\n                                <td align=\"left\" class=\"stippel\">");
                    __w.Write(HttpUtility.HtmlEncode(Address.C));
                    __w.Write("</td>\r\n                            </tr>\r\n                        ");
                } 
                // PostalAddress is a collection, not a string: the row appears only when it has at
                // least one entry, and each entry is encoded and followed by a line break, so
                // three entries give three lines in one cell.
                if (Address.PostalAddress.Count > 0) { 
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"95\""+
                            " align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Postal addr" +
                            "ess:</strong>&nbsp;</td>\r\n                                <td align=\"left\" class"+
                            "=\"stippel\">\r\n                                    ");
                    foreach (string item in Address.PostalAddress) { 
                        __w.Write(HttpUtility.HtmlEncode(item));
                        __w.Write("\r\n                                        <br/>\r\n                                   " +
                                " ");
                    } 
                    __w.Write("\r\n                                </td>\r\n                            </tr>\r\n   " +
                            "                     ");
                } 
                // Closes both nested tables; this write sits inside the same null check as the
                // opening tags, so they stay balanced.
                __w.Write("\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n     " +
                        "   </table>\r\n    ");
            } 
            // The closing div is written whether or not Address was set.
            __w.Write("\r\n</div>");
        }
        
        /// <summary>
        /// FrameworkInitialize method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first, then the render delegate is installed, then the
            // shared dependency list is attached.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.user_tabs_address_aspx.__fileDependencies);
            // Turns on request validation, so the later reads of userdomain, username and email
            // through Request in Page_Load are checked.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// GetTypeHashCode method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed value for this page type.
            return 625986352;
        }
        
        /// <summary>
        /// ProcessRequest method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Passes the request to the base Page pipeline unchanged; that pipeline runs Page_Load
            // and then the render delegate.
            base.ProcessRequest(context);
        }

    }
}
