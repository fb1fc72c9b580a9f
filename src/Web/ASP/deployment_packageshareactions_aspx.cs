using System;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace __ASP {
    using System;
    
    
    /// <summary>
    /// Holds private static methods that each return a new instance of one page or master class.
    /// The only constructor is private, so the class itself cannot be instantiated from outside.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_1pp0vmjc {
        private FastObjectFactory_app_web_1pp0vmjc() {
        }
        /// <summary>
        /// Each Create method takes no arguments and returns the new object typed as object, so a
        /// caller must cast it to the page type it expects.
        /// </summary>
        private static object Create_ASP_deployment_deploymentactions_aspx() {
            return new ASP.deployment_deploymentactions_aspx();
        }
        private static object Create_ASP_deployment_scheduleactions_aspx() {
            return new ASP.deployment_scheduleactions_aspx();
        }
        private static object Create_ASP_deployment_deployment_master() {
            return new ASP.deployment_deployment_master();
        }
        private static object Create_ASP_deployment_packageshareactions_aspx() {
            return new ASP.deployment_packageshareactions_aspx();
        }
    }
}

namespace ASP {
    using System;
    
    
    /// <summary>
    /// Page handler for the package share actions page. It uses packagesharefrm, editPackageShare,
    /// PackageShare, CurrentIPLocation and PasswordEmpty, which are declared in
    /// deployment_PackageShareActions and not here, and adds the code that builds and renders the
    /// two forms.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class deployment_packageshareactions_aspx : global::deployment_PackageShareActions, System.Web.IHttpHandler {
        /// <summary>
        /// Static, so a single flag is shared by every instance. The first constructor call sets it
        /// to true so that the dependency list is built only once.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Result of GetWrappedFileDependencies for the page file and its code file. It is stored
        /// once and added to each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        public deployment_packageshareactions_aspx() {
            string[] dependencies;
            // The virtual path is set on every instance before the static check, so each page has
            // its path even when the dependency list already exists.
            this.AppRelativeVirtualPath = "~/deployment/PackageShareActions.aspx";
            if ((deployment_packageshareactions_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/deployment/PackageShareActions.aspx";
                dependencies[1] = "~/deployment/PackageShareActions.aspx.cs";
                // The wrapped list is stored before the flag is set, so code on the same thread
                // that sees __initialized as true also sees __fileDependencies assigned.
                deployment_packageshareactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                deployment_packageshareactions_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Creates the HtmlForm with id packagesharefrm and stores it in the packagesharefrm field.
        /// Its inner content comes from __Renderpackagesharefrm rather than from parsed child
        /// controls.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlpackagesharefrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.packagesharefrm = @__ctrl;
            @__ctrl.ID = "packagesharefrm";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderpackagesharefrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes a three-row table for the default share. The path and username come from
        /// PackageShare, and the password box gets no stored value. A null value at either
        /// PackageShare key would throw on ToString.
        /// </summary>
        private void @__Renderpackagesharefrm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <table>\r\n            <tr>\r\n                <td><label>Default Package Share<" +
                    "/label></td>\r\n                <td><input id=\"packageShareTxt\" name=\"share" +
                    "\" style=\"width:250px\" class=\"smallLeftMargin stylish nospecialsigns\" " +
                    "value=\"");
            // HtmlAttributeEncode escapes quotes, ampersands and angle brackets so the stored
            // value cannot end the value attribute early. For example, a path containing a double
            // quote is written with &quot; in its place.
            @__w.Write(System.Web.HttpUtility.HtmlAttributeEncode(PackageShare["DefaultPackageShare"].ToString()));
            @__w.Write("\" spellcheck=\"false\" required /></td>\r\n                <td>&nbsp;</td>\r\n    " +
                        "        </tr>\r\n            <tr>\r\n                <td><label>Share Use" +
                        "rname</label></td>\r\n                <td><input id=\"txtshareusername\" n" +
                        "ame=\"name\" style=\"width:250px\" class=\"smallLeftMargin stylish nospeci" +
                        "alsigns\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlAttributeEncode(PackageShare["DefaultShareUsername"].ToString()));
            @__w.Write("\" spellcheck=\"false\" required /></td>\r\n                <td>&nbsp;</td>\r\n   " +
                        "         </tr>\r\n            <tr>\r\n                <td><label>Share Pas" +
                        "sword</label></td>\r\n                \r\n                <td><input style=" +
                        "\"display: none\"/><input type=\"password\" id=\"sharePasswordTxt\" name=" +
                        "\"password\" style=\"width:250px\" class=\"smallLeftMargin stylish\" value" +
                        "=\"");
            // The stored password is never written into the markup. When PasswordEmpty is false, a
            // fixed mask of five asterisks is written instead, and the toggle script blanks that
            // mask when it switches the box to plain text.
            if ((this.PasswordEmpty == false)) {
                base.Response.Write("*****");
            }
            // Ends the password input and adds the show-password checkbox, which the script in
            // __Render__control1 finds through its togglePasswordMode class.
            @__w.Write("\" spellcheck=\"false\" autocomplete=\"off\" required/></td>\r\n          " +
                        "      <td class=\"frmerrorcontainer\">\r\n                    <input type" +
                        "=\"checkbox\" class=\"togglePasswordMode\" id=\"togglepassword\"/>\r\n       " +
                        "             <label for=\"togglepassword\">Show password</label>\r\n        " +
                        "        </td>\r\n            </tr>\r\n        </table>\r\n");
        }
        
        /// <summary>
        /// Same pattern as __BuildControlpackagesharefrm, applied to the editPackageShare form and
        /// its field.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControleditPackageShare() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.editPackageShare = @__ctrl;
            @__ctrl.ID = "editPackageShare";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RendereditPackageShare));
            return @__ctrl;
        }
        
        /// <summary>
        /// Renders the same three rows as __Renderpackagesharefrm. Here the values are read from
        /// the packageShare and shareUsername keys of CurrentIPLocation. The inputs are posted as
        /// sharePackage, shareUsername and sharePassword instead of share, name and password.
        /// </summary>
        private void @__RendereditPackageShare(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <table>\r\n            <tr>\r\n                <td><label>Package Sha" +
                    "re</label></td>\r\n                <td><input id=\"sharePackage\" name=\"sharePa" +
                    "ckage\" style=\"width:250px\" class=\"smallLeftMargin stylish nospecialsigns\" " +
                    "value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlAttributeEncode(CurrentIPLocation["packageShare"].ToString()));
            @__w.Write("\" spellcheck=\"false\" required /></td>\r\n                <td>&nbsp;</td>\r\n    " +
                        "        </tr>\r\n            <tr>\r\n                <td><label>Share Use" +
                        "rname</label></td>\r\n                <td><input id=\"shareUsername\" name" +
                        "=\"shareUsername\" style=\"width:250px\" class=\"smallLeftMargin stylish no" +
                        "specialsigns\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlAttributeEncode(CurrentIPLocation["shareUsername"].ToString()));
            @__w.Write("\" spellcheck=\"false\" required /></td>\r\n                <td>&nbsp;</td>\r\n   " +
                        "         </tr>\r\n            <tr>\r\n                <td><label>Share Pas" +
                        "sword</label></td>\r\n                \r\n                <td><input style=" +
                        "\"display: none\"/><input type=\"password\" id=\"sharePassword\" name=\"sha" +
                        "rePassword\" style=\"width:250px\" class=\"smallLeftMargin stylish\" value=" +
                        "\"");
            // Uses the same masking rule and the same PasswordEmpty member as the first form, so
            // both forms show the mask or neither does.
            if ((this.PasswordEmpty == false)) {
                base.Response.Write("*****");
            }
            @__w.Write("\" spellcheck=\"false\" autocomplete=\"off\" required/></td>\r\n          " +
                        "      <td class=\"frmerrorcontainer\">\r\n                    <input type" +
                        "=\"checkbox\" class=\"togglePasswordMode\" id=\"togglepassword\"/>\r\n       " +
                        "             <label for=\"togglepassword\">Show password</label>\r\n        " +
                        "        </td>\r\n            </tr>\r\n        </table>\r\n    ");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(deployment_packageshareactions_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser;
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2;

            @__ctrl.ResponseEncoding = "utf-8";
            // With view state off, no field values are carried in hidden state between requests.
            // The values shown are written afresh from PackageShare and CurrentIPLocation on each
            // render.
            @__ctrl.EnableViewState = false;
            // With event validation off, posted values are not checked against what the page
            // rendered.
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl1 = this.@__BuildControlpackagesharefrm();
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl2 = this.@__BuildControleditPackageShare();
            @__parser.AddParsedSubObject(@__ctrl2);
            // The page renders through __Render__control1 instead of its default child rendering.
            // Neither form appears unless that method explicitly renders it.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Chooses at most one form, based on the action value, and only on a first load. On a
        /// postback or for any other action, nothing is written. For example,
        /// ?action=EditShareLocation renders editPackageShare, but ?action=EditShare renders
        /// nothing because the first check is case-sensitive.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Request["action"] may come from the query string, form, cookies or server variables.
            // A null result just fails this string equality, so no null check is needed.
            if (((base.Request["action"] == "editshare") 
                        && (base.IsPostBack == false))) {
                // The toggle swaps the password input for a new input of the other type, copying
                // the current value across. The new input keeps the same id and name, so later
                // toggles still find it and the posted field name does not change. Apostrophes and
                // double quotes become &#39; and &quot; before the value is spliced into the
                // generated markup. The handler
                // is bound through "#packagesharefrm", so it reacts only to this form's checkbox.
                @__w.Write("\r\n<script type=\"text/javascript\">\r\n" +
                        "    $(\"#packagesharefrm .togglePasswordMode\").change(function (event) {\r\n" +
                        "        var id = \"sharePasswordTxt\";\r\n" +
                        "        var text = $(\"#\" + id).val().replace(/\\'/g, '&#39;').replace(/\"/g, '&quot;');\r\n" +
                        "        if ($(\"#\" + id).prop(\"type\") == \"password\") {\r\n" +
                        "            if (text == \"*****\") text = \"\";\r\n" +
                        "            $(\"#\" + id).after('<input type=\"text\"  id=\"sharePasswordTxt\" name=\"password\" style=\"width:250px\" class=\"smallLeftMargin stylish\" value=\"' + text + '\" spellcheck=\"false\" autocomplete=\"off\" required/>');\r\n" +
                        "            $(\"#\" + id).remove();\r\n" +
                        "        } else if ($(\"#\" + id).prop(\"type\") == \"text\") {\r\n" +
                        "            $(\"#\" + id).after('<input type=\"password\"  id=\"sharePasswordTxt\" name=\"password\" style=\"width:250px\" class=\"smallLeftMargin stylish\" value=\"' + text + '\" spellcheck=\"false\" autocomplete=\"off\" required/>');\r\n" +
                        "            $(\"#\" + id).remove();\r\n" +
                        "        } else {\r\n" +
                        "            CustomAlert(\"error showing/hiding password\", \"Error\", \"error\");\r\n" +
                        "        }\r\n" +
                        "    });\r\n" +
                        "</script>\r\n");
                // Controls[0] is packagesharefrm because __BuildControlTree added it first. The
                // return that follows ends rendering right after this form and its script.
                parameterContainer.Controls[0].RenderControl(@__w);
                @__w.Write("\r\n");
                return;
            }
            // The ?? turns a missing action into an empty string, since ToLowerInvariant would
            // throw on null. Lowering the value makes this match case-insensitive.
            if ((((base.Request["action"] ?? string.Empty).ToLowerInvariant() == "editsharelocation") 
                        && (base.IsPostBack == false))) {
                // Same toggle script as the first branch, but bound through "#editPackageShare"
                // and working on the sharePassword input, so each handler changes only its own
                // form's field.
                @__w.Write("\r\n    <script type=\"text/javascript\">\r\n" +
                        "        $(\"#editPackageShare .togglePasswordMode\").change(function (event) {\r\n" +
                        "            var id = \"sharePassword\";\r\n" +
                        "            var text = $(\"#\" + id).val().replace(/\\'/g, '&#39;').replace(/\"/g, '&quot;');\r\n" +
                        "            if ($(\"#\" + id).prop(\"type\") == \"password\") {\r\n" +
                        "                if (text == \"*****\") text = \"\";\r\n" +
                        "                $(\"#\" + id).after('<input type=\"text\"  id=\"sharePassword\" name=\"sharePassword\" style=\"width:250px\" class=\"smallLeftMargin stylish\" value=\"' + text + '\" spellcheck=\"false\" autocomplete=\"off\" required/>');\r\n" +
                        "                $(\"#\" + id).remove();\r\n" +
                        "            } else if ($(\"#\" + id).prop(\"type\") == \"text\") {\r\n" +
                        "                $(\"#\" + id).after('<input type=\"password\"  id=\"sharePassword\" name=\"sharePassword\" style=\"width:250px\" class=\"smallLeftMargin stylish\" value=\"' + text + '\" spellcheck=\"false\" autocomplete=\"off\" required/>');\r\n" +
                        "                $(\"#\" + id).remove();\r\n" +
                        "            } else {\r\n" +
                        "                CustomAlert(\"error showing/hiding password\", \"Error\", \"error\");\r\n" +
                        "            }\r\n" +
                        "        });\r\n" +
                        "    </script>\r\n\r\n    ");
                // Controls[1] is editPackageShare, the second form added in __BuildControlTree.
                parameterContainer.Controls[1].RenderControl(@__w);
                @__w.Write("\r\n");
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(deployment_packageshareactions_aspx.@__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 2054755767;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
