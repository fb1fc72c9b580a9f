/*
 * Builds and renders the login page: a name box, a password control, a login button, an optional
 * second button, two validators, a summary and a user picture, all inside one form. The
 * constructor records the page's file dependencies once, and FrameworkInitialize builds the
 * control tree and attaches them. Two render delegates then write literal HTML, CSS and script
 * around the built controls, which they pick by child index. Rendering reads members inherited
 * from login (customlayout, adminlogin, thisdomain, indomain and hostname) along with Request,
 * Session and IsPostBack. The emitted script fetches the user picture, centres the box on resize
 * and shows a loading overlay on submit.
 */
namespace ASP {
    using System.Web.UI.WebControls;
    using System.Web.Security;
    using System.Data.SqlClient;
    using System.DirectoryServices;
    using System.Web.Profile;
    using System.Xml.XPath;
    using System.Web.UI.HtmlControls;
    using System.Xml.Xsl;
    using System.Xml.Serialization;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Data.OleDb;
    using System.Web.SessionState;
    using System.Web;
    using HtmlAgilityPack;
    using System.Web.Compilation;
    using System.Data.Odbc;
    using System.Drawing.Text;
    using System.Security;
    using LS;
    using System.Diagnostics;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Security.Principal;
    using System.Drawing.Imaging;
    using System.Security.Cryptography;
    using System.Drawing;
    using System.Web.UI.WebControls;
    using System.Security.Cryptography.X509Certificates;
    using System.Xml.Linq;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// The page type inherits login, which supplies the layout dictionary, the flags and domain
    /// strings read while rendering, and the two click handlers wired below. DebuggerNonUserCode
    /// makes the debugger step over these members.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class login_aspx : global::login, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so one value serves every instance in the app domain. Once it is true, later
        /// constructors skip rebuilding the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the object returned by GetWrappedFileDependencies. FrameworkInitialize passes it
        /// to AddWrappedFileDependencies, so the constructor must have stored it before the first
        /// FrameworkInitialize runs. Construction always precedes that call in the page life cycle.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public login_aspx() {
            // Dependencies are resolved once per AppDomain and shared through static fields. A
            // change to either file invalidates the compiled page.
            this.AppRelativeVirtualPath = "~/login.aspx";
            // The flag is set only after the list has been stored in __fileDependencies, so it is
            // never true while that field is still unset by this code.
            if ((login_aspx.@__initialized == false)) {
                string[] dependencies;
                // The list has two entries, the markup path and the code path, in that order.
                dependencies = new string[2];
                dependencies[0] = "~/login.aspx";
                dependencies[1] = "~/login.aspx.cs";
                login_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                login_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Builds the X-UA-Compatible meta tag, stores it in the master_xuaCompatibleMeta field and
        /// returns it. HtmlGenericControl writes the tag name passed to its constructor, and the
        /// three attributes are written exactly as given.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlmaster_xuaCompatibleMeta() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("meta");
            this.master_xuaCompatibleMeta = @__ctrl;
            @__ctrl.ID = "master_xuaCompatibleMeta";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "master_xuaCompatibleMeta");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "X-UA-Compatible");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("content", "IE=edge,chrome=1");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the user picture with no src. The client function setUserImage sets src after the
        /// name changes or after a postback. The 75-pixel width and height match the size: 75 that
        /// setUserImage sends with the thumbnail request.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Image @__BuildControluserpicbox() {
            System.Web.UI.WebControls.Image @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Image();
            this.userpicbox = @__ctrl;
            // ApplyStyleSheetSkin(this) applies the page's style sheet theme skin for Image first,
            // so the ID, alt and size set after it override any matching skin values.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "userpicbox";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("alt", "");
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(75D, System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.Height = new System.Web.UI.WebControls.Unit(75D, System.Web.UI.WebControls.UnitType.Pixel);
            return @__ctrl;
        }
        
        /// <summary>
        /// The ID NameTextBox is referenced by ControlToValidate in RequiredFieldValidator1 and by
        /// many jQuery selectors in the page script. Renaming it breaks both.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlNameTextBox() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.NameTextBox = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "NameTextBox";
            // Browser autofill is switched off for the name box both through the property and
            // through the raw attribute.
            @__ctrl.AutoCompleteType = System.Web.UI.WebControls.AutoCompleteType.None;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("autocomplete", "off");
            // Width renders as an inline style of 100%, which outranks the 270px width that the
            // page stylesheet gives text inputs, so the box fills its table cell.
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(100D, System.Web.UI.WebControls.UnitType.Percentage);
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "required");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the only validator tied to a control. Its ControlToValidate must equal the ID set
        /// on the name box, or validation cannot find its target.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.RequiredFieldValidator @__BuildControlRequiredFieldValidator1() {
            System.Web.UI.WebControls.RequiredFieldValidator @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.RequiredFieldValidator();
            this.RequiredFieldValidator1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "RequiredFieldValidator1";
            // With Display set to None, the message appears only in ValidationSummary1, not next
            // to the box.
            @__ctrl.Display = System.Web.UI.WebControls.ValidatorDisplay.None;
            @__ctrl.ControlToValidate = "NameTextBox";
            return @__ctrl;
        }
        
        /// <summary>
        /// The three name strings are passed as plain values and are not checked here. Only the ID
        /// passwordControl is set on the control itself.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private LS.CustomControls.LsPasswordControl @__BuildControlpasswordControl() {
            LS.CustomControls.LsPasswordControl @__ctrl;
            @__ctrl = new LS.CustomControls.LsPasswordControl();
            this.passwordControl = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "passwordControl";
            // The page CSS and scripts select the ids PasswordTextBox, PasswordInput and
            // LoginButton. These names must stay in step with those selectors.
            @__ctrl.RealName = "PasswordTextBox";
            @__ctrl.FakeName = "PasswordInput";
            @__ctrl.Trigger = "LoginButton";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the main submit button and wires its server Click to LoginButton_OnClick. In the
        /// browser, the page script also shows the loading overlay on click, but only when the
        /// trimmed name is not empty. Otherwise it marks the name box red.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlLoginButton() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.LoginButton = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "btn");
            @__ctrl.ID = "LoginButton";
            // Clicking the main button runs RequiredFieldValidator1, so an empty name stops the
            // post on the client.
            @__ctrl.CausesValidation = true;
            @__ctrl.Click += new System.EventHandler(this.LoginButton_OnClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds and wires the second button on every request, whatever the value of adminlogin.
        /// That flag only decides whether __Renderloginform writes it. The client click handler
        /// shows the loading overlay without checking the name.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControldefaultuser() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.defaultuser = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "btn");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("href", "#");
            @__ctrl.ID = "defaultuser";
            // The admin button skips validation, so it posts even with an empty name. Ctrl+Space
            // also triggers it through the body keyup handler.
            @__ctrl.CausesValidation = false;
            @__ctrl.Click += new System.EventHandler(this.defaultuser_OnClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds a validator with no ControlToValidate, no client function and no server handler
        /// attached here, so anything it reports comes from code that sets it outside this method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CustomValidator @__BuildControlCustomValidator1() {
            System.Web.UI.WebControls.CustomValidator @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CustomValidator();
            this.CustomValidator1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "CustomValidator1";
            // CustomValidator1 has no ControlToValidate, so its message reaches the user only
            // through the summary.
            @__ctrl.Display = System.Web.UI.WebControls.ValidatorDisplay.None;
            return @__ctrl;
        }
        
        /// <summary>
        /// The page script reads this summary by its ID and by its ul and li elements: it writes
        /// the session error into '#ValidationSummary1 ul li', counts ul to mark fields red, and
        /// hides the summary on keyup. A change of ID or list markup would break those selectors.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ValidationSummary @__BuildControlValidationSummary1() {
            System.Web.UI.WebControls.ValidationSummary @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ValidationSummary();
            this.ValidationSummary1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "ValidationSummary1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the form and adds its eight children in the order that __Renderloginform indexes.
        /// The class loginform is what the ref check script searches for when it replaces misplaced
        /// copies of the form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlloginform() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.loginform = @__ctrl;
            @__ctrl.ID = "loginform";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "loginform");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("autocomplete", "off");
            System.Web.UI.WebControls.Image @__ctrl1 = this.__BuildControluserpicbox();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.WebControls.TextBox @__ctrl2 = this.__BuildControlNameTextBox();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.WebControls.RequiredFieldValidator @__ctrl3 = this.__BuildControlRequiredFieldValidator1();
            @__parser.AddParsedSubObject(@__ctrl3);
            LS.CustomControls.LsPasswordControl @__ctrl4 = this.__BuildControlpasswordControl();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.WebControls.Button @__ctrl5 = this.__BuildControlLoginButton();
            @__parser.AddParsedSubObject(@__ctrl5);
            System.Web.UI.WebControls.Button @__ctrl6 = this.__BuildControldefaultuser();
            @__parser.AddParsedSubObject(@__ctrl6);
            System.Web.UI.WebControls.CustomValidator @__ctrl7 = this.__BuildControlCustomValidator1();
            @__parser.AddParsedSubObject(@__ctrl7);
            System.Web.UI.WebControls.ValidationSummary @__ctrl8 = this.__BuildControlValidationSummary1();
            @__parser.AddParsedSubObject(@__ctrl8);
            // The delegate takes over only the rendering of the form's children. The form still
            // writes its own tag and hidden fields, and the delegate interleaves the literal table
            // markup with the children.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderloginform));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the login table: picture, name row, password row, an optional HTTPS warning, the
        /// domain line, the login button, the optional admin row and the error area. The two
        /// conditional rows must stay in step with the fixed heights in __Render__control1.
        /// </summary>
        private void @__Renderloginform(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <div id=\"loginfirstelement\">\r\n            <div id=\"logincontent\">\r\n       " +
                    "         <div id=\"userpicboxcontainer\">\r\n                    ");
            // The Controls indices used in this method follow the order of the AddParsedSubObject
            // calls in __BuildControlloginform: 0 userpicbox, 1 NameTextBox, 2
            // RequiredFieldValidator1, 3 passwordControl, 4 LoginButton, 5 defaultuser, 6
            // CustomValidator1, 7 ValidationSummary1. Adding, removing or reordering a child there
            // shifts every index here.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n                </div>\r\n                <table cellpadding=\"2\" cellspacing=\"2\" id=\"log" +
                    "intbl\">\r\n                    <tr>\r\n                        <td colspan=\"2\">");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("</td>\r\n                        <td>");
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("</td>\r\n                    </tr>\r\n                    <tr>\r\n                        <" +
                    "td colspan=\"2\">\r\n                            ");
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("\r\n                        </td>\r\n                        <td>&nbsp;</td>\r\n               " +
                    "     </tr>\r\n                    ");
            // The warning row is rendered only when the request is not over HTTPS.
            if (!(Request.IsSecureConnection)) {
                @__w.Write("\r\n                        <tr>\r\n                            <td colspan=\"2\">\r\n     " +
                        "                           <div id=\"httpsWarning\">\r\n                         " +
                        "           Your company is using Ralvorix over HTTP which is less secure than HT" +
                        "TPS. Please contact your system administrator for more info.\r\n                   " +
                        "             </div>\r\n                            </td>\r\n                         " +
                        "   <td>&nbsp;</td>\r\n                        </tr>    \r\n                    ");
            }
            // The domain row shows thisdomain, which setUserImage also uses as the default domain
            // when the typed name has no backslash part.
            @__w.Write("\r\n                    <tr>\r\n                        <td colspan=\"2\">\r\n           " +
                    "                 <div style=\"margin-top: 15px; margin-bottom: 10px;\">\r\n            " +
                    "                    <span>");
            @__w.Write(LS.Tr.Do("Domain", LS.Tr.TranslationEncoding.Html));
            @__w.Write(":</span>\r\n                                <span id=\"userdomain\">");
            // The domain name is HTML-encoded before it is written into the page.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(thisdomain));
            @__w.Write("</span>\r\n                            </div>\r\n                        </td>\r\n              " +
                    "          <td>&nbsp;</td>\r\n                    </tr>\r\n                    <tr>" +
                    "\r\n                        <td colspan=\"2\">                                \r\n" +
                    "\t\t\t\t\t\t\t<div style=\"margin: auto; position: relative;\">\r\n               " +
                    "                 ");
            // The login button sits alone in a relatively positioned div, so the table layout does
            // not depend on adminlogin for this row.
            parameterContainer.Controls[4].RenderControl(@__w);
            @__w.Write("\r\n                            </div> \r\n                        </td>\r\n            " +
                    "        </tr>\r\n                    ");
            // The "OR" separator and the admin button are rendered only when adminlogin is true.
            // The layout heights above depend on this same flag.
            if (adminlogin) {
                @__w.Write("\r\n                        <tr>\r\n                            <td colspan=\"2\">       " +
                        "                         \r\n                                <div style=\"margin" +
                        ": 3px; position: relative; font-size: 11px;\">\r\n                                 " +
                        "   OR\r\n                                </div>\r\n                            </td" +
                        ">\r\n                        </tr>\r\n                        <tr>\r\n               " +
                        "             <td colspan=\"2\">                                \r\n                " +
                        "                <div style=\"margin: auto; position: relative;\">\r\n             " +
                        "                       ");
                parameterContainer.Controls[5].RenderControl(@__w);
                @__w.Write("\r\n                                </div> \r\n                            </td>\r\n       " +
                        "                 </tr>\r\n                    ");
            }
            @__w.Write("\r\n                    <tr>\r\n                        <td>\r\n                  " +
                    "          ");
            // CustomValidator1 renders nothing visible because its Display is None, so this cell
            // shows only the summary below it.
            parameterContainer.Controls[6].RenderControl(@__w);
            @__w.Write("\r\n                            <div style=\"width: 210px; line-height: 14px;\">");
            parameterContainer.Controls[7].RenderControl(@__w);
            @__w.Write("</div>\r\n                        </td>\r\n                        <td>&nbsp;</td> \r\n" +
                    "                    </tr>\r\n                </table>\r\n            </div>\r\n    " +
                    "    </div>\r\n    ");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(login_aspx @__ctrl) {
            // This matches the charset utf-8 declared in the Content-Type meta tag written by
            // __Render__control1.
            @__ctrl.ResponseEncoding = "utf-8";
            // View state is off, so control values are not carried between posts by view state.
            // The error display relies on the session value and IsPostBack instead.
            @__ctrl.EnableViewState = false;
            // The culture is set before any control is built, so translated text uses it from the
            // first render.
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1 = this.__BuildControlmaster_xuaCompatibleMeta();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.__BuildControlloginform();
            @__parser.AddParsedSubObject(@__ctrl2);
            // The page delegate writes the whole document, with the head, styles and scripts
            // placed around child 0 and child 1.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the full HTML document. The styles and scripts take values from customlayout,
        /// Request, Session and IsPostBack, and the fixed box and summary heights assume the rows
        /// chosen in __Renderloginform. Any customlayout key that is read here and is missing or of
        /// the wrong type makes the render throw.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3" +
                    ".org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/199" +
                    "9/xhtml\" style=\"height: 100%;\">\r\n<head>\r\n    <title>Ralvorix - Login</title>\r\n " +
                    "   ");
            // Page children are 0 for the X-UA-Compatible meta and 1 for the login form, in the
            // order __BuildControlTree adds them.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\r\n    " +
                    "<link rel=\"shortcut icon\" href=\"");
            // The same PathPrefix value is written before every asset path, link and post URL in
            // this page, so all of them move together if it changes.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("favicon.ico\" type=\"image/x-icon\" />\r\n    <link rel=\"stylesheet\" type=\"text/css\" hr" +
                    "ef=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/style.aspx?");
            // The web version is appended as a query string so browsers fetch new copies of each
            // asset when the version changes.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" />\r\n    <script src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/jquery-1.9.1.min.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n    <script src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/jquery.browser.min.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/CustomControls.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <style type=\"text/css\">\r\n        body \r\n   " +
                    "     {\r\n            background-color: #6D6D6D;\r\n            color: #000000;\r\n         " +
                    "   position: relative;\r\n        }\r\n        #logintopbar {\r\n            height: ");
            // loginheaderheight is written here as text and cast to int for the message offset
            // further down, so it must hold a boxed int. For example, 60 gives height: 60px.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginheaderheight"]));
            @__w.Write("px;\r\n            position: fixed;\r\n            top: 0px;\r\n            left: 0px;\r\n" +
                    "            width: 100%;\r\n            background: ");
            // A non-empty image name takes precedence over the colour. The key must be present,
            // because ToString on a missing entry throws.
            if (customlayout["loginheaderimg"].ToString() != "") {
                // With an image set, the background becomes url(prefix + customdata/ + escaped
                // name) repeat. The Replace turns the %2F that EscapeDataString produces back into
                // slashes so a subfolder survives. For example, logos/top bar.png is written as
                // logos/top%20bar.png.
                @__w.Write(" url(");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("customdata/");
                // The file name is URL-encoded so spaces and quotes cannot end the CSS url()
                // early.
                @__w.Write(System.Uri.EscapeDataString(customlayout["loginheaderimg"].ToString()).Replace("%2F", "/"));
                @__w.Write(") repeat");
            } else {
                @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginheadercolor"]));
            }
            @__w.Write(";\r\n        }\r\n        #logintopbar .hidem {\r\n            margin: 0 auto;\r\n    " +
                    "        text-align: center;\r\n            width: auto;\r\n        }\r\n        #log" +
                    "inmessagecover {\r\n\r\n            position: fixed;\r\n            width: 100%;\r\n         " +
                    "   ");
            // A position value of "2" anchors the message above the footer; any other value places
            // it below the header. The key must exist, or ToString throws a
            // NullReferenceException.
            if (customlayout["loginmessageposition"].ToString() == "2") {
                @__w.Write("\r\n                bottom: ");
                // This offset is 15px above the footer height. For example, a footer of 40 gives
                // bottom: 55px. The cast throws an InvalidCastException unless the stored value is
                // a boxed int.
                @__w.Write(15 + (int)customlayout["loginfooterheight"]);
                @__w.Write("px;    \r\n            ");
            } else {
                @__w.Write("\r\n                top: ");
                // This offset is 15px below the header height. For example, a header of 60 gives
                // top: 75px. The stored value must be a boxed int.
                @__w.Write(15 + (int)customlayout["loginheaderheight"]);
                @__w.Write("px; \r\n            ");
            }
            @__w.Write("\r\n            \r\n        }\r\n        #innerLoginMessageCover {\r\n            margin" +
                    ": 0 auto;\r\n            width: 300px;\r\n        }\r\n        #loginform {\r\n            " +
                    "position: relative;\r\n        }\r\n        #logintbl {\r\n            position: absol" +
                    "ute;\r\n            top: 140px;\r\n            left: 40px;\r\n        }\r\n        #logintb" +
                    "l tr td span, #logintbl tr td label\r\n        {\r\n            font-size: 14px;\r\n      " +
                    "  }\r\n        ul \r\n        {\r\n            margin: 0px;\r\n            padding: 0px;\r\n " +
                    "           list-style: none;\r\n            font-weight: bold;   \r\n        }\r\n        #" +
                    "userpicbox \r\n        {\r\n            border-radius: 1px;\r\n            border: solid 1" +
                    "px #666666;\r\n            float: left;\r\n            margin-left: 5px;\r\n            marg" +
                    "in-top: 5px;\r\n        }\r\n        #userpicboxcontainer \r\n        {\r\n            position: " +
                    "absolute;\r\n            top: 30px;\r\n            left: 136px;\r\n            width: 87px;" +
                    "\r\n            height: 87px;\r\n            border-radius: 1px;\r\n            background: #dede" +
                    "de;  \r\n            border: 1px solid #aaaaaa;\r\n            overflow: hidden;\r\n        }\r\n     " +
                    "   #loginfirstelement \r\n        {\r\n            margin: auto;\r\n            width: 360px" +
                    ";\r\n            background-color: #F4F4F4;\r\n            height: ");
            // The box is 60px taller on plain HTTP to make room for the extra httpsWarning row, so
            // 510 without HTTPS and 450 with it. Change both together if that row's height
            // changes.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request.IsSecureConnection ? 450 : 510));
            @__w.Write("px;\r\n            box-shadow: #333333 0px 2px 7px;\r\n            position: relative;\r\n " +
                    "           border-radius: 3px;\r\n            color: #777777;\r\n            text-align" +
                    ": center;\r\n        }\r\n        #ValidationSummary1 ul\r\n        {\r\n            width" +
                    ": 270px;\r\n            text-align: left;\r\n        }\r\n\t\t#ValidationSummary1 li {\r\n      " +
                    "      max-width: 250px;\r\n\t\t    padding-left: 20px;\r\n\t\t    padding-top: 1px;\r\n       " +
                    " }\r\n        .ErrorControl\r\n        {\r\n            background-color: #FBE3E4 !important;" +
                    "\r\n            border: solid 1px Red !important;\r\n        }\r\n        #ValidationSumm" +
                    "ary1 \r\n        {\r\n            background: url(\'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/everror.png\') left top no-repeat transparent;\r\n            margin-top: 15px;\r" +
                    "\n            height: ");
            // When the admin button and its "OR" row are shown, the error summary shrinks from
            // 100px to 46px so the fixed-height box still fits. The summary scrolls vertically
            // when its messages overflow.
            @__w.Write(adminlogin ? 46 : 100);
            @__w.Write("px;\r\n            overflow-y: auto;\r\n            overflow-x: hidden;\r\n            w" +
                    "idth: 270px;\r\n            white-space: normal;\r\n            font-size: 12px;\r\n      " +
                    "  }\r\n        .customPasswordControl input {\r\n            width: 100%;\r\n        }\r\n  " +
                    "      #footer {\r\n            width: 100%;\r\n            position: fixed;\r\n            " +
                    "bottom: 0px;\r\n            left: 0px;\r\n        }\r\n        #footer > div {\r\n            bac" +
                    "kground: ");
            // This follows the same rule as the header: a footer image, when set, replaces the
            // footer colour.
            if (customlayout["loginfooterimg"].ToString() != "") {
                @__w.Write("url(");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("customdata/");
                @__w.Write(System.Uri.EscapeDataString(customlayout["loginfooterimg"].ToString()).Replace("%2F", "/"));
                @__w.Write(") repeat");
            } else {
                @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginfootercolor"]));
            }
            @__w.Write(";\r\n            background-repeat: repeat-x;\r\n            color: ");
            @__w.Write(customlayout["loginfootertextcolor"]);
            @__w.Write(";\r\n            height: ");
            // Height and line-height both take loginfooterheight, so one line of footer text is
            // vertically centred. For example, 40 gives 40px for both.
            @__w.Write(customlayout["loginfooterheight"]);
            @__w.Write("px;\r\n            line-height: ");
            @__w.Write(customlayout["loginfooterheight"]);
            @__w.Write("px;\r\n        }\r\n        #footertext {\r\n            margin: auto;\r\n        }\r\n   " +
                    "     input[type=\'text\'], input[type=\'password\'] {\r\n            border: 1px solid #ccc" +
                    "ccc;\r\n            border-radius: 4px;\r\n            padding: 7px 7px 7px 36px;\r\n        " +
                    "    box-sizing: border-box;\r\n            font-size: 14px;\r\n            width: 270px;\r\n " +
                    "       }\r\n        input[type=\'text\']:focus, input[type=\'password\']:focus {\r\n            b" +
                    "order: 1px solid #aaaaaa;\r\n            box-shadow: #dddddd 2px 2px 3px;\r\n        }\r\n    " +
                    "    #logintbl .btn {\r\n            color: #FFF !important;\r\n            border-radius: 4p" +
                    "x;\r\n            text-align: center;\r\n            font-size: 12px;\r\n            font-w" +
                    "eight: 500;\r\n            text-decoration: none;\r\n            background: #ff8900;\r\n      " +
                    "      width: auto;\r\n            padding: 8px 20px;\r\n            width: 270px;\r\n       " +
                    "     text-shadow: none;\r\n        }\r\n        #logintbl .btn:hover {\r\n            backgro" +
                    "und: #ff9911;\r\n            transition: all .5s;\r\n            text-decoration: none;\r\n " +
                    "       }\r\n        #NameTextBox {\r\n            margin-bottom: 10px;\r\n        }\r\n       " +
                    " #loginmessage {\r\n            padding: 15px;\r\n            max-width: 500px;\r\n           " +
                    " color: ");
            // The message colour is HTML-encoded like the header and footer colours. The message
            // box scrolls once its content passes 135px.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginmessagecolor"]));
            @__w.Write(";\r\n            background-color: #fff;\r\n            border: 1px solid #555;\r\n    " +
                    "        box-shadow: #333333 0px 2px 7px;\r\n            border-radius: 5px;\r\n            " +
                    "text-align: center;\r\n            max-height: 135px;\r\n            overflow-x: auto;\r" +
                    "\n            overflow-y: auto;\r\n        }\r\n        #NameTextBox {\r\n            bac" +
                    "kground: url(\'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/user_login.png\') 10px center no-repeat #ffffff;\r\n        }\r\n        #PasswordIn" +
                    "put, #PasswordTextBox {\r\n            background: url(\'");
            @__w.Write(LS.General.PathPrefix());
            // When the ready handler starts, it empties both password inputs and the
            // NewPasswordInput class on every load, including after a postback. After 200 ms it
            // focuses the name box if it is empty and then focuses the password input.
            @__w.Write("images/lock_login.png\') 10px center no-repeat #ffffff;\r\n        }\r\n        #loginloadi" +
                    "ng {\r\n            z-index: 1000;\r\n            background-color: #ddeeff;\r\n            w" +
                    "idth: 100%;\r\n            height: 100%;\r\n            position: fixed;\r\n            top: 0" +
                    "px;\r\n            left: 0px;\r\n            opacity: 0.75;\r\n            -webkit-user-selec" +
                    "t: none;       \r\n            -moz-user-select: none;\r\n            -ms-user-select: none" +
                    ";\r\n            user-select: none;\r\n        }\r\n        #loginloading center {\r\n        " +
                    "    font-weight: bold;\r\n            font-size: 14px;\r\n        }\r\n        #logintbl " +
                    "tr td #httpsWarning {\r\n            margin-top: 5px;\r\n            padding-left: 10px;\r" +
                    "\n            width: 255px;\r\n            text-align: left;\r\n            font-size: 11px" +
                    ";\r\n        }\r\n        #logintbl tr td #httpsWarning a {\r\n            color: #ff8900;\r" +
                    "\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        $(document).r" +
                    "eady(function () {\r\n            $(\'.PasswordInput\').val(\'\');\r\n            $(\'.NewPas" +
                    "swordInput\').val(\'\');\r\n            $(\'#PasswordTextBox\').val(\'\');            \r\n\r\n    " +
                    "        setTimeout(function() {\r\n                if($(\'#NameTextBox\').val() === \'\') $(\'" +
                    "#NameTextBox\').focus();\r\n                $(\'#PasswordInput\').focus();\r\n            }," +
                    " 200);\r\n\r\n            ");
            // A non-empty error stored in the session by an earlier attempt is put into the
            // summary list on load.
            if (Session["loginerror"] != null && Session["loginerror"].ToString() != "") {
                @__w.Write("\r\n                $(\'#ValidationSummary1 ul li\').html(\'");
                // The text is first escaped for the single-quoted JavaScript literal and then
                // HTML-encoded, so .html() shows it as text rather than markup.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(Session["loginerror"].ToString())));
                @__w.Write("\');\r\n            ");
            }
            // After a postback the picture is looked up again for the typed name. If the summary
            // holds any errors, both input boxes are marked red.
            if (IsPostBack) {
                @__w.Write("\r\n                setUserImage();\r\n                if($(\'#ValidationSummary1 ul\')" +
                        ".length > 0) {\r\n                    $(\'#NameTextBox\').addClass(\'ErrorControl\');\r\n     " +
                        "               $(\'#PasswordInput\').addClass(\'ErrorControl\');\r\n                }\r\n    " +
                        "        ");
            }
            // Triggering resize here runs the resize handler defined later in the script once at
            // load, so the box is positioned before any real resize.
            @__w.Write("\r\n            $(window).trigger(\'resize\');\r\n            ");
            // Without ref=1, any copy of the form that is not a direct child of body is replaced
            // with a link back to this page. This covers the login page being loaded into a
            // container inside another page after a session ends. The link adds ref=1 so the check
            // is skipped on the next load.
            if (Request["ref"] == null || Request["ref"].ToString() != "1") {
                @__w.Write("\r\n                $(\'.loginform\').each(function() {\r\n                    if (!$(th" +
                        "is).parent().is(\'body\')) {\r\n                        $(this).html(\'A session error o" +
                        "ccurred. Click <a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("login.aspx?ref=1\">here</a> to go to the login page.\');\r\n                    }\r\n    " +
                        "            });\r\n            ");
            }
            // The footer text gets a fixed width equal to its measured width plus 1px, taken from
            // textWidth at the end of the script, so margin: auto can centre it. For example, text
            // 180px wide becomes width 181px.
            @__w.Write("\r\n\r\n            $(\'input\').removeClass(\'stylish\');\r\n            $(\'.makePassVisib" +
                    "le\').css(\'top\', \'12px\');\r\n            $(\'#footertext\').css(\'width\', $(\'#footertext" +
                    "\').textWidth() + \'px\');\r\n        });\r\n        $(document).on(\'click\', \'#LoginButton" +
                    "\', function () {\r\n            if($(\'#NameTextBox\').val().trim() != \'\') addLoaderOv" +
                    "erlay();\r\n            else {\r\n                $(\'#NameTextBox\').addClass(\'ErrorCont" +
                    "rol\');\r\n            }\r\n        });\r\n        $(document).on(\'click\', \'#defaultuser" +
                    "\', function () {\r\n            addLoaderOverlay();\r\n        });\r\n        $(document" +
                    ").on(\'change\', \'#NameTextBox\', function() {\r\n            ");
            if (!indomain) {
                @__w.Write("\r\n            var user = $(\'#NameTextBox\').val().split(\'\\\\\');\r\n            if(use" +
                        "r.length > 1 && user[0] != \'.\') $(\'#NameTextBox\').val(\'");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(thisdomain)));
                @__w.Write("\\\\\' + user[1]);\r\n            ");
            }
            // The resize handler vertically centres the box between the top bar and the footer.
            // For example, a 900px window, a 40px footer, a 60px top bar and a 450px box give (900
            // - 40 - 60 - 450) / 2 = 175, plus 60, so margin-top is 235px. A missing bar or footer
            // counts as 0.
            @__w.Write("\r\n            setUserImage();\r\n        });\r\n        $(window).resize(function () {\r\n" +
                    "            var footerheight = $(\'#footer\').length > 0 ? parseInt($(\'#footer\').height(" +
                    ")) : 0;\r\n            var topbarheight = $(\'#logintopbar\').length > 0 ? parseInt($(\'#lo" +
                    "gintopbar\').height()) : 0;\r\n            var centerheight = parseInt($(\'#loginfirstelem" +
                    "ent\').height());\r\n            $(\'#loginfirstelement\').css(\'margin-top\', (parseInt(p" +
                    "arseInt($(window).height() - footerheight - topbarheight - centerheight) / 2) + topbarh" +
                    "eight) + \'px\');\r\n        });\r\n        function setUserImage() {\r\n            var user" +
                    " = $(\'#NameTextBox\').val().split(\'\\\\\');\r\n            var upn = user[0].indexOf(\'@\'" +
                    ") > 0 ? user[0] : \'\';\r\n            var userdomain = user[0].indexOf(\'@\') > 0 ? \'\' : " +
                    "(user.length > 1 ? (user[0] === \'.\' ? \'");
            @__w.Write(hostname);
            @__w.Write("\' : user[0]) : \'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(thisdomain));
            @__w.Write("\');\r\n            var username = user[0].indexOf(\'@\') > 0 ? \'\' : (user.length > 1 ? u" +
                    "ser[1] : user[0]);\r\n            $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            // The reply is parsed as JSON. When Error is falsy, Emsg becomes the picture's src.
            // Otherwise src falls back to Thumbnail.aspx with size 75 and an empty user. The
            // values type 1 and id -2 are passed exactly as written.
            @__w.Write("GlobalActions.aspx?action=getthumbnail\', {type: 1, id: -2, size: 75, username: $.trim(" +
                    "username), userdomain: $.trim(userdomain), upn: $.trim(upn)}, function(data) {\r\n       " +
                    "         data = $.parseJSON(data);\r\n                if(!data.Error) $(\'#userpicbox\')" +
                    ".attr(\'src\', data.Emsg);\r\n                else $(\'#userpicbox\').attr(\'src\', \'");
            @__w.Write(LS.General.PathPrefix());
            // Any keyup inside the table clears every red mark and hides the summary until the
            // next render. addLoaderOverlay places its text 30px above mid-window, so an 800px
            // window gives margin-top 370px.
            @__w.Write("Thumbnail.aspx?size=75&user=\');\r\n            });\r\n        }\r\n\r\n        $(document" +
                    ").on(\'keyup\', \'#logintbl input\', function() {\r\n            $(\'#logintbl input\').re" +
                    "moveClass(\'ErrorControl\');\r\n            $(\'#ValidationSummary1\').hide();\r\n        });" +
                    "\r\n\r\n        $(document).on(\'keyup\', \'body\', function(e) {\r\n            if(e.ctrlKey &&" +
                    " e.which == 32) $(\'#defaultuser\').trigger(\'click\');\r\n        });\r\n\r\n        functio" +
                    "n addLoaderOverlay() {\r\n            $(\'#loginloading center\').css(\'margin-top\', parseI" +
                    "nt(parseInt($(window).height()) / 2 - 30) + \'px\');\r\n            $(\'#loginloading\').sho" +
                    "w();\r\n        }\r\n\r\n        $.fn.textWidth = function(){\r\n            var html_org = $(" +
                    "this).html();\r\n            var html_calc = \'<span>\' + html_org + \'</span>\';\r\n         " +
                    "   $(this).append(html_calc);\r\n            var width = parseInt($(this).find(\'span:fi" +
                    "rst\').width());\r\n            $(this).html(html_org);\r\n            return width + 1;\r\n " +
                    "       };\r\n    </script>\r\n</head>\r\n<body>\r\n    ");
            // These flags are cast straight to bool, so each stored value must be a boxed bool or
            // the render throws.
            if ((bool)customlayout["showloginheader"]) {
                // The header logo links to Default.aspx, and its height attribute uses the same
                // loginheaderheight as the bar, so the logo fills the bar's height.
                @__w.Write("\r\n        <div class=\"topbar\" id=\"logintopbar\">\r\n            <div class=\"hidem\">\r\n   " +
                        "             <a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("Default.aspx\">\r\n                    <img border=\"0\" style=\"padding-left:0px;padd" +
                        "ing-top:0px;\" height=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginheaderheight"]));
                @__w.Write("\" alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("customdata/");
                @__w.Write(System.Uri.EscapeDataString(customlayout["loginlogo"].ToString()).Replace("%2F", "/"));
                @__w.Write("\">\r\n                </a>\r\n            </div>\r\n        </div>\r\n    ");
            }
            // The message block is positioned by #loginmessagecover, whose top or bottom offset
            // was computed in the style block from loginmessageposition.
            if ((bool)customlayout["showloginmessage"]) {
                @__w.Write("\r\n        <div id=\"loginmessagecover\">\r\n            <div id=\"innerLoginMessageCover" +
                        "\">\r\n                <div id=\"loginmessage\">\r\n                    ");
                @__w.Write(customlayout["loginmessage"]);
                @__w.Write("\r\n                </div>\r\n            </div>    \r\n        </div>\r\n    ");
            }
            // The footer's colour, image, text colour and height all come from the footer keys
            // written in the style block above.
            if ((bool)customlayout["showloginfooter"]) {
                @__w.Write("\r\n        <div id=\"footer\">\r\n            <div>\r\n                <div id=\"footertext\"" +
                        ">\r\n                    ");
                @__w.Write(customlayout["loginfootertext"]);
                @__w.Write("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    ");
            }
            // Index 1 is the login form. It is rendered after the header, message and footer
            // markup, so it sits inside body below them.
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n");
            // On HTTPS only, this script is emitted after the form, so it replaces the
            // WebForm_OnSubmit written with the form. When client validation fails, it marks each
            // invalid field red, clears the mark on valid ones, and cancels the submit by
            // returning false.
            if (Request.IsSecureConnection) {
                @__w.Write("\r\n    <script type=\"text/javascript\">\r\n        function WebForm_OnSubmit() {\r\n  " +
                        "          if (typeof (ValidatorOnSubmit) == \"function\" && ValidatorOnSubmit() == false)" +
                        " {\r\n                for (var i in Page_Validators) {\r\n                    try {\r\n  " +
                        "                      $(\'#PasswordTextBox\').removeClass(\'ErrorControl\');\r\n            " +
                        "            var control = $(\'#\' + Page_Validators[i].controltovalidate);\r\n            " +
                        "            if (!Page_Validators[i].isvalid) {\r\n                            control.add" +
                        "Class(\'ErrorControl\');\r\n                        } else {\r\n                          " +
                        "  control.removeClass(\'ErrorControl\');\r\n                        }\r\n                 " +
                        "   } catch (e) { }\r\n                }\r\n                return false;\r\n            }\r\n  " +
                        "          return true;\r\n        }\r\n    </script>\r\n");
            }
            // The overlay starts hidden. Only addLoaderOverlay shows it, after a click on either
            // button. The page has no code that hides it again, so it stays up until the next page
            // load.
            @__w.Write("\r\n    \r\n    <div id=\"loginloading\" style=\"display: none;\">\r\n        <center>\r\n " +
                    "           <img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("img/spinner.gif\"/>\r\n            <br/>\r\n            <p>");
            @__w.Write(LS.Tr.Do("Initiating, please stand by", LS.Tr.TranslationEncoding.HtmlEncode));
            @__w.Write("...</p>\r\n        </center>\r\n    </div>\r\n</body>\r\n</html>\r\n");
        }
        
        /// <summary>
        /// The base call runs first, then the control tree is built, and then the dependencies
        /// stored by the constructor are attached. The tree must exist before the life cycle goes
        /// on to load and render.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(login_aspx.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns the same fixed constant for every instance and every request.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -733161814;
        }
        
        /// <summary>
        /// Passes the request to the base page, which runs the page life cycle, including
        /// FrameworkInitialize, the click events and the render delegates above.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
