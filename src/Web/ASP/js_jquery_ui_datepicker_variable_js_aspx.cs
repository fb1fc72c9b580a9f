/*
 * Serves a JavaScript file that sets up the jQuery UI date picker with localized labels and the
 * current user's date format. The first instance built caches the page's file-dependency list in
 * static fields. FrameworkInitialize then marks the response as UTF-8 script, turns off view state
 * and event validation, and routes rendering to a single delegate. That delegate writes a fixed
 * script skeleton. It fills each label slot with the value LS.Tr.Do returns for an English key,
 * and the date format slot with the user's JDateFormat. The emitted script stores these settings
 * as the regional entry "variable" and makes them the date picker defaults, either as an AMD
 * module or against the global jQuery.
 */
namespace ASP {
    
    /// <summary>
    /// Implementing IReadOnlySessionState gives the handler read-only session access. ASP.NET then
    /// skips the exclusive session lock it takes for writable pages, so requests for this script
    /// from the same session need not wait on one another.
    /// </summary>
    public class js_jquery_ui_datepicker_variable_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Set to true by the first constructor that runs. After that, later instances reuse
        /// __fileDependencies instead of rebuilding it.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the wrapped one-entry dependency list. It is shared by every instance and handed
        /// to AddWrappedFileDependencies in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public js_jquery_ui_datepicker_variable_js_aspx() {
            this.AppRelativeVirtualPath = "~/js/jquery.ui.datepicker-variable.js.aspx";
            // Only the first construction enters this block. The list names just the page's own
            // virtual path. Because the constructor finishes before FrameworkInitialize can run,
            // the field is filled by the time it is read.
            if ((ASP.js_jquery_ui_datepicker_variable_js_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/js/jquery.ui.datepicker-variable.js.aspx";
                ASP.js_jquery_ui_datepicker_variable_js_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.js_jquery_ui_datepicker_variable_js_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the context's profile to DefaultProfile. A profile of any other type makes this
        /// getter throw InvalidCastException.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops ASP.NET from auto-wiring handlers named like Page_Load. All output
        /// comes from the render delegate set in __BuildControlTree.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Casts the running application object to global_asax. Any other application type makes
        /// this getter throw InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(js_jquery_ui_datepicker_variable_js_aspx @__ctrl) {
            // The body is a script, not a form, so nothing posts back. View state and event
            // validation are switched off here, and the content type tells the browser to treat
            // the body as JavaScript.
            @__ctrl.ContentType = "text/javascript";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Called before the render delegate is installed, so any culture it sets is already in
            // effect when rendering writes output.
            this.InitializeCulture();
            // No child controls are added. Rendering the page therefore consists only of calling
            // __Render__control1 with the response writer.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole response body as alternating pieces: fixed script text, then one
        /// computed value placed between single quotes inside a client-side htmlEncode('...') call.
        /// The emitted script calls a function named htmlEncode, so that function must already be
        /// defined in the browser when this script runs.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Expires is in minutes: 10080 = 7 days × 24 hours × 60 minutes. The body also holds
            // the current user's date format, so the response is marked no-cache and the browser
            // fetches the current rendering each time.
            Response.Expires = 10080;
            Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
            // Emits a wrapper for two loaders. If an AMD define function exists, the factory is
            // registered with a dependency on "../widgets/datepicker". Otherwise the factory is
            // called directly with jQuery.datepicker.
            @__w.Write("\r\n/* English/UK initialisation for the jQuery UI date picker plugin. */\r\n/* Written by" +
                    " Jordan. */\r\n( function( factory ) {\r\n\tif ( typeof define === \"function\" && define.amd" +
                    " ) {\r\n\r\n\t\t// AMD. Register as an anonymous module.\r\n\t\tdefine( [ \"../widgets/datepi" +
                    "cker\" ], factory );\r\n\t} else {\r\n\r\n\t\t// Browser globals\r\n\t\tfactory( jQuery.datepic" +
                    "ker );\r\n\t}\r\n}( function( datepicker ) {\r\n\r\ndatepicker.regional[ \"variable\" ] = {\r\n\t" +
                    "closeText: htmlEncode('");
            // Each label is the value LS.Tr.Do returns for an English key with the
            // JavaScriptStringLiteral option, written between the quotes of its htmlEncode call.
            @__w.Write(LS.Tr.Do("Done", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'),\r\n\tprevText: htmlEncode('");
            @__w.Write(LS.Tr.Do("Prev", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'),\r\n\tnextText: htmlEncode('");
            @__w.Write(LS.Tr.Do("Next", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'),\r\n\tcurrentText: htmlEncode('");
            @__w.Write(LS.Tr.Do("Today", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            // Twelve month names follow. The fixed text after June only adds a line break and a
            // tab, so the array stays a single list.
            @__w.Write("'),\r\n\tmonthNames: [ htmlEncode('");
            @__w.Write(LS.Tr.Do("January", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("February", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("March", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("April", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("May", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("June", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'),\r\n\thtmlEncode('");
            @__w.Write(LS.Tr.Do("July", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("August", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("September", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("October", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("November", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("December", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("') ],\r\n\tmonthNamesShort: [ htmlEncode('");
            @__w.Write(LS.Tr.Do("Jan", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Feb", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Mar", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Apr", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            // The key "May" also appears in the full month list above, so both arrays get whatever
            // LS.Tr.Do returns for that one key.
            @__w.Write(LS.Tr.Do("May", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Jun", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'),\r\n\thtmlEncode('");
            @__w.Write(LS.Tr.Do("Jul", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Aug", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Sep", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Oct", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Nov", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Dec", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            // jQuery UI reads day arrays with index 0 as Sunday, so the order here must begin with
            // Sunday whatever firstDay is set to.
            @__w.Write("') ],\r\n\tdayNames: [ htmlEncode('");
            @__w.Write(LS.Tr.Do("Sunday", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Monday", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Tuesday", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Wednesday", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Thursday", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Friday", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Saturday", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("') ],\r\n\tdayNamesShort: [ htmlEncode('");
            @__w.Write(LS.Tr.Do("Sun", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Mon", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Tue", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Wed", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Thu", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Fri", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Sat", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            // These two-letter keys fill dayNamesMin, the shortest day labels, again in
            // Sunday-first order.
            @__w.Write("') ],\r\n\tdayNamesMin: [ htmlEncode('");
            @__w.Write(LS.Tr.Do("Su", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Mo", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Tu", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("We", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Th", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Fr", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'), htmlEncode('");
            @__w.Write(LS.Tr.Do("Sa", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("') ],\r\n\tweekHeader: htmlEncode('");
            @__w.Write(LS.Tr.Do("Wk", LS.Tr.TranslationEncoding.JavaScriptStringLiteral));
            @__w.Write("'),\r\n\tdateFormat: htmlEncode('");
            // The user's format is HTML-encoded on the server and wrapped again by htmlEncode in
            // the browser. A format such as dd/mm/yy contains no &, <, >, or quote characters, so
            // it passes through both steps unchanged.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().JDateFormat));
            // firstDay: 1 starts displayed weeks on Monday. setDefaults applies this regional
            // entry to every date picker created afterwards unless it overrides the settings, and
            // the factory returns the same object to AMD callers.
            @__w.Write("'),\r\n\tfirstDay: 1,\r\n\tisRTL: false,\r\n\tshowMonthAfterYear: false,\r\n\tyearSuffix: " +
                    "\"\" };\r\ndatepicker.setDefaults( datepicker.regional[ \"variable\" ] );\r\n\r\nretur" +
                    "n datepicker.regional[ \"variable\" ];\r\n\r\n} ) );");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first. The control tree is built next, so the content type
            // and render delegate are set before the cached dependencies are attached.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.js_jquery_ui_datepicker_variable_js_aspx.@__fileDependencies);
            // ValidateInput turns on request validation for the form, query string and cookie
            // collections. Reading a value there that ASP.NET judges dangerous throws
            // HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed value, so every instance of this page type reports the same hash.
            return 1804913107;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // The IHttpHandler entry point. It hands the request to the base Page lifecycle, which
            // ends by calling the render delegate.
            base.ProcessRequest(context);
        }
    }
}
