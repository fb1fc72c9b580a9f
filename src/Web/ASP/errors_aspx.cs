/*
 * Renders a list of recorded errors for one asset, selected by the "assetid" request value, inside
 * the asset.master layout. The first constructed instance builds the static file-dependency list,
 * and every later instance reuses it. FrameworkInitialize builds the control tree, attaches those
 * dependencies and then turns on request validation. The tree fills two master content areas:
 * "assethead" stays empty, while "assetdetail" gets a render delegate. That delegate checks
 * website access, runs the "web50errors" query and writes one HTML table row per result, shading
 * alternate rows.
 */
namespace ASP {
    public class errors_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Set only after __fileDependencies has been filled, so the dependency list is built once
        /// per application domain rather than per request.
        /// </summary>
        private static bool __initialized;
        private static object __fileDependencies;
        [System.Diagnostics.DebuggerNonUserCode]
        public errors_aspx() {
            this.AppRelativeVirtualPath = "~/errors.aspx";
            if (!__initialized) {
                string[] e = new string[5];
                e[0] = "~/errors.aspx";
                e[1] = "~/asset.master";
                e[2] = "~/asset.master.cs";
                e[3] = "~/main.master";
                e[4] = "~/main.master.cs";
                // The list covers the page plus both master pages and their code files, so a
                // change to any of the five paths counts as a change to this page.
                __fileDependencies = GetWrappedFileDependencies(e);
                __initialized = true;
            }
        }
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return (System.Web.Profile.DefaultProfile)(object)this.Context.Profile;
            }
        }
        /// <summary>
        /// False means handler methods are not bound to page events by their names.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        protected global_asax ApplicationInstance {
            get {
                return (global_asax)(object)this.Context.ApplicationInstance;
            }
        }
        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlContent3(System.Web.UI.Control __ctrl) {
        }
        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            // The "assetdetail" area holds no child controls; its whole output comes from
            // __RenderContent2 at render time.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderContent2));
        }
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");
            // Runs before the query, so the access check comes before any error data is read.
            LS.General.CheckWebsiteAccess();
            // The raw "assetid" request value goes in as the @AssetID parameter rather than being
            // joined into query text.
            System.Data.DataTable errors = LS.DB.ExecuteObject("web50errors", true, new System.Data.IDbDataParameter[]{LS.DB.NewDBParameter("@AssetID", Request["assetid"])});
            __w.Write("\r\n  <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" class=\"boxg\">\r\n    <tr>\r\n      <td><table width=\"100%\" border=\"0\" cellpadding=\"1\" " +
                    "cellspacing=\"0\" bgcolor=\"#FFFFFF\" >\r\n          ");
            // Row counter for shading: even values (0, 2, 4…) add class "ne", so the first, third
            // and fifth rows share one style.
            int t = 0;
            __w.Write("\r\n          <tr>\r\n            <td class=\"tblcell\">&nbsp;</td>\r\n            <td align=\"left\" class=\"tblcell\">Type</td>\r\n     " +
                    "       <td align=\"left\" class=\"tblcell\">Item</td>\r\n            <td align=\"left\" class=\"tblcell\">Message</td>\r\n       " +
                    "     <td align=\"left\" class=\"tblcell\">Time </td>\r\n            <td align=\"left\" class=\"tblcell\">&nbsp;</td>\r\n      " +
                    "    </tr>\r\n          ");
            foreach (System.Data.DataRow error in errors.Rows) {
                __w.Write("\r\n          <tr ");
                if (((t % 2)
                            == 0)) {
                    __w.Write("class=\"ne\"");
                }
                __w.Write(">\r\n            <td width=\"16\" align=\"center\" valign=\"middle\" class=\"stippel\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/everror.png\" width=\"16\" height=\"16\"  /></td>\r\n            <td align=\"left\" class=\"stippel r" +
                        "red\" style=\"width: 200px;\">");
                // Column mapping: ErrorMsg fills "Type", CFGname fills "Item" and Errortext fills
                // "Message", each HTML-encoded.
                __w.Write(System.Web.HttpUtility.HtmlEncode(error["ErrorMsg"]));
                __w.Write("</td>\r\n            <td align=\"left\" class=\"lef\" style=\"width: 150px;\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(error["CFGname"].ToString()));
                __w.Write("</td>\r\n            <td class=\"lef rred\" style=\"word-break: break-word; width: 500px;\" >");
                __w.Write(System.Web.HttpUtility.HtmlEncode(error["Errortext"]));
                __w.Write("</td>\r\n            <td align=\"right\" class=\"left\" style=\"white-space: nowrap\">");
                // If Lastchanged is DBNull or not a DateTime, the cast throws before anything is
                // written, and the catch emits a non-breaking space so the cell stays intact.
                try {
                    // Uses the current user's format string with the invariant culture, so month
                    // and day names do not depend on server culture.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(((System.DateTime)(error["Lastchanged"])).ToString(LS.User.Current().DateTimeFormat, ((System.IFormatProvider)(System.Globalization.CultureInfo.InvariantCulture)))));
                    __w.Write("\r\n              ");
                }
                catch {
                    __w.Write("\r\n              &nbsp;\r\n              ");
                }
                __w.Write("</td>\r\n            <td align=\"right\" class=\"lef\">&nbsp;</td>\r\n          </tr>\r\n          ");
                t = (t + 1);
            }
            __w.Write("\r\n        </table></td>\r\n    </tr>\r\n  </table>\r\n  <table border=\"0\" align=\"left\" cellpadding=\"4\" cell" +
                    "spacing=\"4\">\r\n    <tr>\r\n      <td><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/hand.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> <a href=\"http://www.ralvorix.com/kb/troublesh" +
                    "ooting-guide.aspx\" class=\"redlink\">Find solutions to common problems in the troubleshooting guide</a></td>" +
                    "\r\n    </tr>\r\n  </table>\r\n");
        }
        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlTree(errors_aspx __ctrl) {
            __ctrl.ContentType = "text/html";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            __ctrl.MasterPageFile = "asset.master";
            InitializeCulture();
            // The first argument of each call must match a content placeholder ID in the master
            // page.
            AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(__BuildControlContent3)));
            AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(__BuildControlContent2)));
            System.Web.UI.IParserAccessor e = __ctrl;
            e.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            e.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The tree must be built first, because it sets MasterPageFile and registers the
            // content templates.
            __BuildControlTree(this);
            AddWrappedFileDependencies(__fileDependencies);
            // Comes after the tree is built; it marks request collections for validation when they
            // are next read.
            Request.ValidateInput();
        }
        [System.Diagnostics.DebuggerNonUserCode]
        public override int GetTypeHashCode() {
            return 1359346440;
        }
        [System.Diagnostics.DebuggerNonUserCode]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
