/*
 * Renders the AssetRadar network interfaces view as HTML: one table row per entry in the inherited
 * Interfaces collection, or a short notice when that collection is empty. The constructor sets the
 * page's app-relative path. For the first instance it also stores the wrapped list of the page's
 * two source files in static fields that later instances reuse. FrameworkInitialize then installs
 * __Render__control1 as the render delegate, attaches those file dependencies and validates
 * request input, so the markup is written during rendering rather than built from child controls.
 * Rendering reads Interfaces, SingleServer and Licence from the base class.
 */
#pragma warning disable 1591
namespace ASP {
    using System.Web;
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class scanning_assetradar_interfaces_aspx : global::Scanning_AssetRadar_Interfaces, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance of the page; becomes true once a constructor has filled
        /// __fileDependencies, so later instances skip that work.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Holds whatever GetWrappedFileDependencies returned; it is only handed back to
        /// AddWrappedFileDependencies, so it stays typed as object.
        /// </summary>
        private static object __fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public scanning_assetradar_interfaces_aspx() {
            this.AppRelativeVirtualPath = "~/Scanning/AssetRadar/Interfaces.aspx";
            // The flag is set only after the dependency list is stored, so an instance that sees
            // the flag as true in this thread's order also finds the field filled.
            if ((global::ASP.scanning_assetradar_interfaces_aspx.__initialized == false)) {
                string[] fileDependencies = new string[2];
                fileDependencies[0] = "~/Scanning/AssetRadar/Interfaces.aspx";
                fileDependencies[1] = "~/Scanning/AssetRadar/Interfaces.aspx.cs";
                global::ASP.scanning_assetradar_interfaces_aspx.__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.scanning_assetradar_interfaces_aspx.__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.scanning_assetradar_interfaces_aspx __ctrl) {
            // Culture is initialized before the render delegate is set, so culture settings are in
            // place before any output is produced.
            this.InitializeCulture();
            // No child controls are added; the whole body comes from this delegate, and the page
            // itself is the container passed to it.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes either the table or the fallback message straight to the writer. Every value
        /// taken from an interface is HTML-encoded before output, in title attributes as well as in
        /// cell text.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            if (Interfaces.Count > 0) {
                
                // Row counter used only for striping.
                int count = 0;
                
                __w.Write("\r\n    <table class=\"configtable scanServerInterfacesTable\" cellpadding=\"0\" ce" +
                        "llspacing=\"0\">\r\n        <thead>\r\n            <th></th>\r\n            <th>Name<" +
                        "/th>\r\n            <th>Enabled</th>\r\n            <th>Description</th>\r\n    " +
                        "        <th>IP Address</th>\r\n            <th>Subnet</th>\r\n            <th>IP Ra" +
                        "nge</th>\r\n        </thead>\r\n        <tbody>\r\n            ");
                
                foreach (var networkInterface in Interfaces) {
                    
                    __w.Write("\r\n                <tr ");
                    
                    // The counter is incremented before the test. The first row has count 1 and
                    // gets no class, the second has 2 and gets class="even", and the third has 3
                    // and gets none, so rows 2, 4, 6 and so on are striped.
                    if (++count % 2 == 0) {
                        
                        __w.Write("class=\"even\"");
                    }
                    
                    __w.Write(" data-interfaceid=\"");
                    
                    // The encoded id goes into a data attribute, so each row can be told apart
                    // from the markup alone.
                    __w.Write(HttpUtility.HtmlEncode(networkInterface.InterfaceId));
                    
                    __w.Write("\">\r\n                    <td style=\"min-width: 16px; max-width: 16px;\"><img " +
                            "alt=\"\" src=\"");
                    
                    __w.Write(LS.General.PathPrefix());
                    
                    __w.Write("images/networkdev.png\" width=\"16\" height=\"16\"/></td>\r\n                   " +
                            " <td ");
                    
                    // When SingleServer is false, fixed widths are applied to the name,
                    // description, IP, subnet and range cells: 160, 240, 110, 110 and 190 pixels.
                    // In a single-server view the table sizes those cells itself.
                    if (!SingleServer) {
                        
                        __w.Write("style=\"min-width: 160px; max-width: 160px;\"");
                    }
                    
                    __w.Write(" title=\"");
                    
                    __w.Write(HttpUtility.HtmlEncode(networkInterface.Name));
                    
                    __w.Write("\">");
                    
                    __w.Write(HttpUtility.HtmlEncode(networkInterface.Name));
                    
                    __w.Write("</td>\r\n                    <td style=\"min-width: 30px; max-width: 30px;\">" +
                            "<input type=\"checkbox\" ");
                    
                    // Feature access and the stored state are checked separately. Without access,
                    // the checkbox is disabled but still shows EnabledForAssetRadar as checked or
                    // unchecked.
                    if (!Licence.HasAccessToFeatures()) {
                        
                        __w.Write("disabled=\"disabled\"");
                    }
                    
                    if (networkInterface.EnabledForAssetRadar) {
                        
                        __w.Write("checked=\"checked\"");
                    }
                    
                    __w.Write(" class=\"enableInterface\"/></td>\r\n                    <td ");
                    
                    if (!SingleServer) {
                        
                        __w.Write("style=\"min-width: 240px; max-width: 240px;\"");
                    }
                    
                    __w.Write(" class=\"interfaceDescription\" title=\"");
                    
                    __w.Write(HttpUtility.HtmlEncode(networkInterface.Description));
                    
                    __w.Write("\">");
                    
                    __w.Write(HttpUtility.HtmlEncode(networkInterface.Description));
                    
                    __w.Write("</td>\r\n                    <td ");
                    
                    if (!SingleServer) {
                        
                        __w.Write("style=\"min-width: 110px; max-width: 110px;\"");
                    }
                    
                    __w.Write(" title=\"");
                    
                    __w.Write(HttpUtility.HtmlEncode(networkInterface.IpMachine));
                    
                    __w.Write("\">");
                    
                    __w.Write(HttpUtility.HtmlEncode(networkInterface.IpMachine));
                    
                    __w.Write("</td>\r\n                    <td ");
                    
                    if (!SingleServer) {
                        
                        __w.Write("style=\"min-width: 110px; max-width: 110px;\"");
                    }
                    
                    __w.Write(" title=\"");
                    
                    __w.Write(HttpUtility.HtmlEncode(networkInterface.IpSubnet));
                    
                    __w.Write("\">");
                    
                    __w.Write(HttpUtility.HtmlEncode(networkInterface.IpSubnet));
                    
                    __w.Write("</td>\r\n                    <td ");
                    
                    if (!SingleServer) {
                        
                        __w.Write("style=\"min-width: 190px; max-width: 190px;\"");
                    }
                    
                    __w.Write(" title=\"");
                    
                    __w.Write(HttpUtility.HtmlEncode(networkInterface.IpStart));
                    
                    __w.Write(" - ");
                    
                    __w.Write(HttpUtility.HtmlEncode(networkInterface.IpEnd));
                    
                    __w.Write("\">");
                    
                    __w.Write(HttpUtility.HtmlEncode(networkInterface.IpStart));
                    
                    __w.Write(" - ");
                    
                    __w.Write(HttpUtility.HtmlEncode(networkInterface.IpEnd));
                    
                    __w.Write("</td>\r\n                </tr>\r\n            ");
                }
                
                __w.Write("\r\n        </tbody>\r\n    </table>\r\n");
            }
            else {
                
                // A Count of 0 yields this message instead of a table that would have headers but
                // no rows.
                __w.Write("\r\n    <div style=\"margin: 10px;\">No interfaces found yet.</div>\r\n");
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization comes first, then the render delegate and the dependencies.
            // ValidateInput comes last and marks the request collections for validation when they
            // are read later.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            // Attaches the dependency list built once in the constructor to this instance.
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1502398170;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(HttpContext context) {
            // Hands the whole request to the base handler, which runs the page lifecycle that
            // calls FrameworkInitialize and, at render time, the render delegate.
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
