/*
 * Renders the detail pane of an asset page for a VMware ESXi host. It shows either the host's own
 * properties or its product info as a striped two-column HTML table, inside the "assetdetail"
 * placeholder of the asset master page. The constructor records the page's file dependencies once
 * in static fields. FrameworkInitialize then builds the control tree, attaches those dependencies
 * and turns on request validation. At render time the viewer's permission is checked, a two-tab
 * menu is written, and, when the master's license grants feature access, the tab named by the
 * "subdet" query value is filled by reflecting over the model's public declared properties in name
 * order.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Net.Security;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LS;
    using LS.Enums;
    
    
    /// <summary>
    /// Page handler whose data, EsxiMachine and ProductInfo, comes from the Configvmwareserver base
    /// class, while layout and license state come from the asset master page.
    /// </summary>
    public class configvmwareserver_aspx : global::Configvmwareserver, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set only after the dependency list is stored, so later instances skip rebuilding it;
        /// being static, it is shared by every request in the process.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Wrapped form of the six dependency paths, built once in the constructor and handed to
        /// AddWrappedFileDependencies on every FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public configvmwareserver_aspx() {
            // Virtual path the page reports for itself, used by ASP.NET to resolve app-relative
            // paths such as the master page file.
            this.AppRelativeVirtualPath = "~/configvmwareserver.aspx";
            if ((global::ASP.configvmwareserver_aspx.@__initialized == false)) {
                // Lists the page, both master pages and their code files, so a change to any of
                // the six files counts as a change to this page.
                string[] fileDependencies = new string[6];
                fileDependencies[0] = "~/configvmwareserver.aspx";
                fileDependencies[1] = "~/asset.master";
                fileDependencies[2] = "~/asset.master.cs";
                fileDependencies[3] = "~/main.master";
                fileDependencies[4] = "~/main.master.cs";
                fileDependencies[5] = "~/configvmwareserver.aspx.cs";
                global::ASP.configvmwareserver_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.configvmwareserver_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Builder for the "assethead" placeholder; it adds nothing, so that region of the master
        /// renders empty content.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // Hooks __RenderContent2 as the render callback of the "assetdetail" content control,
            // so all markup below is written straight to the response writer at render time.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
			__w.Write("\r\n    ");

				  // The permission check runs before any markup is written. The count starts at 1,
				  // so the first data row is unstyled and the second gets class "ne".
				  LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.CONFIGURATION_VIEW); int count = 1;
                
			__w.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n        <tr>\r\n            <td>\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\" style=\"border-bottom: 1px solid #CCCC" +
"CC;\">\r\n                    <tr>\r\n                        <td>\r\n                            <table border=\"0" +
"\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                <tr>\r\n                                 " +
"   <td valign=\"middle\">\r\n                                        <span class=\"small\">\r\n              " +
"                              <img src=\"");

            __w.Write(((LS.General.PathPrefix())));

													__w.Write("images/vmware16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n\r\n  " +
"                                      </span>\r\n                                        <a href=\"");
																											__w.Write(((LS.General.PathPrefix())));
																															__w.Write("configvmwareserver.aspx?AssetID=");
																																				// The assetid value is URL-encoded so that
																																				// characters such as '&' or spaces in it stay inside
																																				// the AssetID parameter of the tab link.
																																				__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
																																												__w.Write("&amp;subdet=Vmwareserver&amp;long=1\" class=\"");
																																																									// getSubclass receives the tab's subdet name and
																																																									// supplies the CSS class written onto this tab link.
																																																									__w.Write(((LS.General.getSubclass("Vmwareserver"))));
																																																													__w.Write("\">ESXi server</a>\r\n                                    </td>\r\n                " +
"                    <td valign=\"middle\">\r\n                                        <span class=\"small\">\r" +
"\n                                            <img src=\"");
                                                                                            __w.Write(((LS.General.PathPrefix())));

                                                                                                    __w.Write("images/systemproduct.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n\r\n  " +
"                                      </span>\r\n                                        <a href=\"");
																																													__w.Write(((LS.General.PathPrefix())));
																																																	__w.Write("configvmwareserver.aspx?AssetID=");
																																																						__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
																																																										__w.Write("&amp;subdet=Productinfo&amp;long=1\" class=\"");
																																																																			__w.Write(((LS.General.getSubclass("Productinfo"))));
																																																																							__w.Write("\">Product info</a>\r\n                                    </td>\r\n                    " +
"            </tr>\r\n                            </table>\r\n                        </td>\r\n           " +
"         </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        \r\n        ");
    
            		// The master page is cast to assetmaster to read its license. Without feature
            		// access, an error row replaces both data sections.
            		if (!((assetmaster)this.Master).license.HasAccessToFeatures()) {
                	
			__w.Write("\r\n            <tr>\r\n                <td>\r\n                    ");
 // Server.Execute runs FeatureError.aspx and inserts its output here, passing the VMWARE_SERVER
 // package value as an integer feature id.
 base.Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)PackageVersions.VMWARE_SERVER); 
			__w.Write("\r\n                </td>\r\n            </tr>\r\n        ");
 } else {
 
            		// The subdet test uses ordinal, case-sensitive string equality, so only the
            		// exact value "Vmwareserver" selects the host section.
            		if (EsxiMachine != null && Request["subdet"] == "Vmwareserver") {
            
			__w.Write("\r\n                <tr>\r\n                    <td>\r\n                        <table width=\"" +
"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                            ");

                                // DeclaredOnly restricts the list to properties declared on Esxi
                                // itself, so anything inherited from a base type is never shown.
                                PropertyInfo[] hostProperties = typeof(LS.Models.vCenter.Esxi).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);

                                // The entries are lowercase because each property name is
                                // lowercased with the invariant culture before the lookup, so
                                // "AssetID" and "AssetId" are both skipped.
                                List<string> propertyIgnore = new List<string>
                                {
                                    "id",
                                    "datacenterid",
                                    "datastoreid",
                                    "assetid",
                                    "vmwareid",
                                    "assettype",
                                    "datastoreclusterid",
                                    "numguests",
                                    "internalkey",
                                    "esxiclusterid"
                                };

                                // Rows appear in alphabetical order of property name, not in
                                // declaration order.
                                foreach (PropertyInfo property in hostProperties.OrderBy(x => x.Name))
                                {
                                    // A row is written only when the value is non-null, its
                                    // ToString is non-empty and the name is not ignored; for
                                    // example, an empty string property produces no row and does
                                    // not advance count.
                                    if (property.GetValue(EsxiMachine, null) != null && !String.IsNullOrEmpty(property.GetValue(EsxiMachine, null).ToString()) && !propertyIgnore.Contains(property.Name.ToLower(CultureInfo.InvariantCulture)))
                                    {
                                        // Names ending in "mb" (any case) lose their last two
                                        // characters in the label; for example, "MemoryMB" is
                                        // labelled from "Memory". The value itself is not
                                        // converted.
                                        bool isMbyte = property.Name.ToLower().EndsWith("mb");
                            
			__w.Write("\r\n                                    <tr ");
 // Odd/even striping: with count at 1, 2, 3, 4 the rows come out plain, "ne", plain, "ne".
 if ((count % 2) == 0) { 
			__w.Write("class=\"ne\"");
 } 
			__w.Write(">\r\n                                        <td align=\"right\" valign=\"top\" class=\"s" +
"tippel\" width=\"24\" style=\"white-space: nowrap\">&nbsp;&nbsp;&nbsp;</td>\r\n                    " +
"                    <td align=\"right\" valign=\"top\" class=\"stippel\" style=\"white-space: nowr" +
"ap\"><b>");
                                                    // CamelCaseSplit turns the property name into the
                                                    // label text, and the result is HTML-encoded before
                                                    // it is written.
                                                    __w.Write(HttpUtility.HtmlEncode(isMbyte == false ? LS.Strings.CamelCaseSplit(property.Name) : LS.Strings.CamelCaseSplit(property.Name.Substring(0, property.Name.Length - 2))));
																__w.Write(":&nbsp;</b></td>\r\n                                        <td valign=\"top\" class=\"stippel" +
"\" style=\"white-space: nowrap\">\r\n                                        \r\n                   " +
"                         ");
 // Both DateTime and DateTime? are formatted with the current user's DateTimeFormat. Null values
 // never reach this branch because of the filter above.
 if (property.PropertyType == typeof(DateTime) || property.PropertyType == typeof(DateTime?)) { 
 __w.Write(HttpUtility.HtmlEncode(((DateTime)property.GetValue(EsxiMachine, null)).ToString(LS.User.Current().DateTimeFormat))); 
			__w.Write("\r\n                                            ");
 } else
                                            if (property.Name.ToLower() == "hostmaxvirtualdiskcapacity" || property.Name.ToLower() == "memorysize") { 
 __w.Write(HttpUtility.HtmlEncode(LS.General.FormatMemory(property.GetValue(EsxiMachine, null).ToString(), true))); 
			__w.Write("\r\n                                            ");
 } else
                                            if (property.PropertyType == typeof(bool) || property.PropertyType == typeof(bool?)) { 
 // Booleans are shown as "yes" or "no" instead of True/False.
 __w.Write(HttpUtility.HtmlEncode((bool)property.GetValue(EsxiMachine, null) ? "yes" : "no")); 
			__w.Write("\r\n                                            ");
 } else { 
 // Fallback for every other type: the value's ToString, HTML-encoded.
 __w.Write(HttpUtility.HtmlEncode(property.GetValue(EsxiMachine, null).ToString())); 
			__w.Write("\r\n                                            ");
 } 
			__w.Write("\r\n                                        </td>\r\n                                      " +
"  <td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\r\n                                  " +
"  </tr>\r\n                                    ");

                                                // Incremented only after a row is emitted, so
                                                // skipped properties do not break the striping.
                                                count++;
                                    }
                                }
                            
			__w.Write("\r\n                        </table>\r\n                    </td>\r\n                </" +
"tr>\r\n            ");
 } 
            		// The product section also requires EsxiMachine to be non-null, besides
            		// ProductInfo.
            		if (EsxiMachine != null && Request["subdet"] == "Productinfo" && ProductInfo != null) {
            
			__w.Write("\r\n                    <tr>\r\n                        <td>\r\n                            " +
"<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                             " +
"   ");

                                // Same reflection approach as the host section, applied to
                                // VmwareProductInfo's own declared properties.
                                PropertyInfo[] productProperties = typeof(LS.Models.vCenter.VmwareProductInfo).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);

                                // Only the two id columns are hidden here, and this section has no
                                // memory-formatting branch.
                                List<string> propertyIgnore = new List<string>
                                {
                                    "id",
                                    "vcenterid"
                                };

                                foreach (PropertyInfo property in productProperties.OrderBy(x => x.Name))
                                {
                                    if (property.GetValue(ProductInfo, null) != null && !String.IsNullOrEmpty(property.GetValue(ProductInfo, null).ToString()) && !propertyIgnore.Contains(property.Name.ToLower(CultureInfo.InvariantCulture)))
                                    {
                                        bool isMbyte = property.Name.ToLower().EndsWith("mb");
                            
			__w.Write("\r\n                                        <tr ");
 if ((count % 2) == 0) { 
			__w.Write("class=\"ne\"");
 } 
			__w.Write(">\r\n                                           " +
" <td align=\"right\" valign=\"top\" class=\"stippel\" width=\"24\" style=\"whi" +
"te-space: nowrap\">&nbsp;&nbsp;&nbsp;</td>\r\n                                            <td align=\"" +
"right\" valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\"><b>");
                                                    __w.Write(HttpUtility.HtmlEncode(isMbyte == false ? LS.Strings.CamelCaseSplit(property.Name) : LS.Strings.CamelCaseSplit(property.Name.Substring(0, property.Name.Length - 2))));
																__w.Write(":&nbsp;</b></td>\r\n                                            <td valign=\"top\" class=\"s" +
"tippel\" style=\"white-space: nowrap\">\r\n                                        \r\n                    " +
"                            ");
 if (property.PropertyType == typeof(DateTime) || property.PropertyType == typeof(DateTime?)) { 
 __w.Write(HttpUtility.HtmlEncode(((DateTime)property.GetValue(ProductInfo, null)).ToString(LS.User.Current().DateTimeFormat))); 
			__w.Write("\r\n                                                ");
 } else
                                            if (property.PropertyType == typeof(bool) || property.PropertyType == typeof(bool?)) { 
 __w.Write(HttpUtility.HtmlEncode((bool)property.GetValue(ProductInfo, null) ? "yes" : "no")); 
			__w.Write("\r\n                                                ");
 } else { 
 __w.Write(HttpUtility.HtmlEncode(property.GetValue(ProductInfo, null).ToString())); 
			__w.Write("\r\n                                                ");
 } 
			__w.Write("\r\n                                            </td>\r\n                                  " +
"          <td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\r\n                              " +
"          </tr>\r\n                                        ");

                                                // Shares count with the host section, but subdet
                                                // cannot match both values, so at most one section
                                                // renders and striping starts at 1 either way.
                                                count++;
                                    }
                                }
                            
			__w.Write("\r\n                            </table>\r\n                        </td>\r\n              " +
"      </tr>\r\n                ");
 } 
 } 
			__w.Write("\r\n    </table>\r\n    \r\n    ");

        // The license is checked again so that the "No information found" message never appears
        // next to the feature error.
        if (((assetmaster)this.Master).license.HasAccessToFeatures()) { 
	
    	// The message shows when the selected tab's model is null. With no subdet or an unknown
    	// value, neither a section nor the message is written.
    	if ((EsxiMachine == null && Request["subdet"] == "Vmwareserver") || (ProductInfo == null && Request["subdet"] == "Productinfo")) {
    
			// Written after the closing table tag, so the message appears below the tab menu.
			__w.Write("\r\n        <div style=\"padding: 10px;\">No information found.</div>\r\n    ");
 } } 

		}

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.configvmwareserver_aspx @__ctrl) {
            // Page directives applied at build time: HTML in UTF-8 under the asset master page,
            // with view state and event validation off, since this page only renders data.
            @__ctrl.ContentType = "text/html";
            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Binds each placeholder name in asset.master to its builder; the names must match the
            // master's ContentPlaceHolder IDs.
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Adds a single newline literal as the page's own child; all visible output comes
            // through the master page's content templates.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first, before the control tree is built on top of it.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configvmwareserver_aspx.@__fileDependencies);
            // Turns on request validation, so reading query values such as assetid or subdet
            // throws if they hold markup-like input.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed value that ASP.NET uses as this page type's hash code.
            return 619296017;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Hands the request to the Page pipeline, which runs init, load and render.
            base.ProcessRequest(context);
        }
    }
}
