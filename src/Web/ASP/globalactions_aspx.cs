#pragma warning disable 1591

namespace ASP
{
    using LS;
    using LS.Controllers;
    using LS.Controllers.Helpdesk;
    using LS.Enums;
    using LS.Models.Helpdesk;
    using Newtonsoft.Json;
    using System.Collections.Concurrent;
    using System.DirectoryServices;
    using System.Net.Mail;
    using System.Net.Security;
    using System.Security.Cryptography;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.XPath;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.PageBuildProvider", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Web.UI.FileLevelControlBuilderAttribute(typeof(global::System.Web.UI.PageParserFilter))]
    public class globalactions_aspx : global::GlobalActions, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public globalactions_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/GlobalActions.aspx";
            if ((global::ASP.globalactions_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/GlobalActions.aspx";
                dependencies[1] = "~/GlobalActions.aspx.cs";
                global::ASP.globalactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.globalactions_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.globalactions_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            if ((this.Request["action"] == "shortcutinfo")) {
                @__w.Write("\n    <script type=\"text/javascript\">\n        $(document).ready(function () {\n            $(\'#s" +
                        "hortcutinfofrm\').closest(\'.ui-dialog\').find(\'#dialogCancel\').remove();\n        });\n    <" +
                        "/script>\n    <form id=\"shortcutinfofrm\">\n        <b style=\"float: left; margin-left: 3" +
                        "5px; margin-bottom: 10px;\">");
                @__w.Write(LS.Tr.Do("Keyboard shortcuts", LS.Tr.TranslationEncoding.NoAdmin));
                @__w.Write(":</b><br class=\"clear\"/>\n        <table class=\"configtable\" style=\"margin-left: 50p" +
                        "x;\">\n            <thead><tr><th>");
                @__w.Write(LS.Tr.Do("Key", LS.Tr.TranslationEncoding.NoAdmin));
                @__w.Write("</th><th>");
                @__w.Write(LS.Tr.Do("Purpose", LS.Tr.TranslationEncoding.NoAdmin));
                @__w.Write("</th></tr></thead>\n            <tbody>\n                ");
                lock (LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.Shortcuts)) {
                    foreach (HDShortcut shortcut in LS.Controllers.Helpdesk.HDShortcutController.GetClonedCachedShortcuts().Values) {
                        if ((((shortcut.ShortcutID != 3) 
                                    && (shortcut.ShortcutID != 10)) || LS.User.Current().IsAgent())) {
                            @__w.Write("\n                        <tr><td style=\"text-align: center;\">");
                            @__w.Write(shortcut.Key);
                            @__w.Write("</td><td>");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(shortcut.GetEffectTranslation(null)));
                            if (((shortcut.ShortcutID == 9)
                                        || (shortcut.ShortcutID == 10))) {
                                @__w.Write(" *");
                            }
                            @__w.Write("</td></tr>\n                    ");
                        }
                    }
                }
                @__w.Write("\n                <tr><td style=\"text-align: center;\">Ctrl + Enter</td><td>");
                @__w.Write(LS.Tr.Do("Send note", LS.Tr.TranslationEncoding.NoAdmin));
                @__w.Write(" **</td></tr>\n            </tbody>\n        </table>\n        <br class=\"clear\"/" +
                        ">\n        <br />\n        <i style=\"font-size: 11px; margin-left: 50px;\">* ");
                @__w.Write(LS.Tr.Do("Only work on single ticket page", LS.Tr.TranslationEncoding.NoAdmin));
                @__w.Write("</i>\n        <br/>\n        <i style=\"font-size: 11px; margin-left: 50px;\">** ");
                @__w.Write(LS.Tr.Do("Only works on single ticket and new ticket pages", LS.Tr.TranslationEncoding.NoAdmin));
                @__w.Write("</i>\n    </form>\n");
                return;
            }
            if ((this.Request["action"] == "browserdeprecation")) {
                @__w.Write("\n    <div style=\"width: 960px; text-align: center; margin: 80px 0; color: #515151\">\n" +
                        "        <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/Unsupported_Browser_Icon.png\"/>\n        <p><h1>Your browser is not supported" +
                        ".</h1></p>\n        <p style=\"font-size: 12px\">\n            " +
                        "We created the Ralvorix web console with the latest technology standards to ensure a fast and safe user e" +
                        "xperience.<br/>\n            Unfortunately, the version of Internet Explorer you\'re usi" +
                        "ng does not support these technologies. As a result, you may see display issues and b" +
                        "roken functionalities.<br/>\n            Please use one of these web browsers instead" +
                        " to enjoy Ralvorix at its full potential: Internet Explorer 11, the latest version " +
                        "of Firefox or Chrome.<br/>\n        </p>\n    </div>\n    ");
                return;
            }
            if ((this.Request["action"] == "browsernotsupported")) {
                @__w.Write("\n            <div id=\"browserNotSupportedDialog\" title=\"Browser Not Supported\" " +
                        "style=\"width: 960px; text-align: center; margin: 80px 0; color: #515151\">\n        " +
                        "        <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/Unsupported_Browser_Icon.png\"/>\n                <p><h1>Your browser is not" +
                        " supported.</h1></p>\n                <p style=\"font-size: 12px\">\n                " +
                        "    We created the Ralvorix web console with the latest technology standards to ensu" +
                        "re a fast and safe user experience.<br/>\n                    Unfortunately, the version" +
                        " of Internet Explorer you\'re using does not support these technologies.<br/>\n      " +
                        "              Please use one of these web browsers instead: Internet Explorer 11, the l" +
                        "atest version of Firefox or Chrome.<br/>\n                </p>\n            </div>" +
                        "\n");
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.globalactions_aspx.@__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -2139407452;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
