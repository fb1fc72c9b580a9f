/*
 * Builds and renders the server mail settings form used by the email alerts configuration. The
 * constructor records the page's two file dependencies once per application domain,
 * FrameworkInitialize builds the control tree, and two render delegates write the static markup
 * and inline script around the server controls. The form's builder adds its child controls in a
 * fixed order, and the form's render method reaches them by index, so that order binds the two
 * methods together. Rendering always sends no-cache headers, but writes the script and form only
 * on a request that is not a postback and whose action is neither save value. The emitted script
 * validates the fields, posts them to this page with action=savemailconfig, then polls a separate
 * actions page for the test result every five seconds.
 */
namespace ASP {
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Page handler for the mail options page. The base class supplies the control fields assigned
    /// here (protocol, SMTPserver and the rest) and the alertReports, eventAlerts and scanserver
    /// values read while rendering. Because it implements IHttpHandler, the runtime can call
    /// ProcessRequest on it directly for this path.
    /// </summary>
    public class configuration_emailalerts_servermailoptions_aspx : global::Configuration_Emailalerts_ServerMailOptions, IHttpHandler {
        
        /// <summary>
        /// Becomes true once the first instance has computed __fileDependencies. Being static, it
        /// lets that list be built once per application domain and shared by every later request.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Wrapped form of the two dependency paths, as returned by GetWrappedFileDependencies and
        /// handed back to AddWrappedFileDependencies in FrameworkInitialize. It is null until the
        /// first constructor run completes.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Sets the page's app-relative path on every instance. Only the first instance lists the
        /// markup file and its code file as dependencies and stores the wrapped result in the
        /// static field.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_emailalerts_servermailoptions_aspx() {
            string[] dependencies;
            // Set outside the static guard because it is per-instance state that each new page
            // object needs.
            base.AppRelativeVirtualPath = "~/configuration/Emailalerts/ServerMailOptions.aspx";
            // The guard keeps the dependency array from being rebuilt on each request; once set to
            // true, the flag stays true for the life of the static field.
            if ((global::ASP.configuration_emailalerts_servermailoptions_aspx.__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/configuration/Emailalerts/ServerMailOptions.aspx";
                dependencies[1] = "~/configuration/Emailalerts/ServerMailOptions.aspx.cs";
                global::ASP.configuration_emailalerts_servermailoptions_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_emailalerts_servermailoptions_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// First protocol option. Its value "1" is what the script's protocol change handler tests
        /// before showing the security row and setting the port to 25, and Selected makes it the
        /// default on a fresh form.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ListItem @__BuildControl__control2() {
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "1";
            @__ctrl.Selected = true;
            @__ctrl.Text = "SMTP";
            return @__ctrl;
        }
        
        /// <summary>
        /// Second protocol option. Its value "2" makes the protocol change handler hide the
        /// security row and the port box and set the port to 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ListItem @__BuildControl__control3() {
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "2";
            @__ctrl.Text = "Exchange (EWS)";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the protocol drop-down and stores it in the inherited field before its options
        /// are added. The options go in through IParserAccessor in display order, value 1 first,
        /// then value 2.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlSelect @__BuildControlprotocol() {
            global::System.Web.UI.HtmlControls.HtmlSelect @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlSelect();
            this.protocol = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "stylish");
            @__ctrl.ID = "protocol";
            @__ctrl.Name = "Protocol";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            global::System.Web.UI.WebControls.ListItem @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control2();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.WebControls.ListItem @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl3);
            return @__ctrl;
        }
        
        /// <summary>
        /// SMTP server box. MaxLength 250 matches the test-click check that shows
        /// smtpServerErrorLabel when the trimmed value is longer than 250 characters, so the
        /// browser limit and the script message agree.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlSMTPserver() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.SMTPserver = @__ctrl;
            // Applies the stylesheet theme skin at build time, before the explicit settings below,
            // so those settings take precedence over the skin.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "SMTPserver";
            // The classes also act as markers. The script adds and removes others, such as
            // 'required', only during a test click, so jQuery validation runs at that moment and
            // not while typing.
            @__ctrl.CssClass = "stylish nospecialsigns";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:240px");
            @__ctrl.MaxLength = 250;
            return @__ctrl;
        }
        
        /// <summary>
        /// Port box with no MaxLength. Instead, the test click adds the 'required' and 'digits'
        /// classes and validates the box only while it is visible. The protocol handler fills in 25
        /// for value 1 and 0 for value 2.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlSMTPport() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.SMTPport = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "SMTPport";
            @__ctrl.CssClass = "stylish nospecialsigns";
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(60D, global::System.Web.UI.WebControls.UnitType.Pixel);
            return @__ctrl;
        }
        
        /// <summary>
        /// From address box. At test time the script adds the 'email' class, so jQuery validation
        /// checks its format, and a value longer than 250 characters shows smtpFromErrorLabel.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlSMTPFROM() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.SMTPFROM = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "SMTPFROM";
            @__ctrl.CssClass = "stylish";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:240px");
            @__ctrl.MaxLength = 250;
            return @__ctrl;
        }
        
        /// <summary>
        /// Display name box. It is required only during a test click and has the same 250-character
        /// limit, with its own error label, smtpFromDisplayErrorLabel.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlSMTPFROMDISPLAY() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.SMTPFROMDISPLAY = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "SMTPFROMDISPLAY";
            @__ctrl.CssClass = "stylish nospecialsigns";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:240px");
            @__ctrl.MaxLength = 250;
            return @__ctrl;
        }
        
        /// <summary>
        /// Left cell of the security row. It holds only a static label whose for attribute points
        /// at the SMTPSSL select.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control5() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<label for=\"SMTPSSL\">Security:</label>"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Security choices take the values 0, 1 and 2. Every preset that switches to protocol 1
        /// also sets SMTPSSL to '1'.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ListItem @__BuildControl__control7() {
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "0";
            @__ctrl.Text = "No security";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ListItem @__BuildControl__control8() {
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "1";
            @__ctrl.Text = "Explicit TLS/SSl";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ListItem @__BuildControl__control9() {
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "2";
            @__ctrl.Text = "Implicit TLS/SSL";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the security select for the row's second cell. As with protocol, the inherited
        /// field is assigned first and the three options are added in display order. None of them
        /// is marked Selected, so with no other value set the browser shows value 0 first.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlSelect @__BuildControlSMTPSSL() {
            global::System.Web.UI.HtmlControls.HtmlSelect @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlSelect();
            this.SMTPSSL = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "stylish");
            @__ctrl.ID = "SMTPSSL";
            @__ctrl.Name = "SMTPSSL";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            global::System.Web.UI.WebControls.ListItem @__ctrl7;
            @__ctrl7 = this.@__BuildControl__control7();
            @__parser.AddParsedSubObject(@__ctrl7);
            global::System.Web.UI.WebControls.ListItem @__ctrl8;
            @__ctrl8 = this.@__BuildControl__control8();
            @__parser.AddParsedSubObject(@__ctrl8);
            global::System.Web.UI.WebControls.ListItem @__ctrl9;
            @__ctrl9 = this.@__BuildControl__control9();
            @__parser.AddParsedSubObject(@__ctrl9);
            return @__ctrl;
        }
        
        /// <summary>
        /// Right cell of the security row. The whitespace literals only pad the rendered markup
        /// around the SMTPSSL select.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control6() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
            global::System.Web.UI.HtmlControls.HtmlSelect @__ctrl2;
            @__ctrl2 = this.@__BuildControlSMTPSSL();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the row's Cells collection with the label cell and then the select cell, giving
        /// that left-to-right order in the rendered row.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control4(global::System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl5;
            @__ctrl5 = this.@__BuildControl__control5();
            @__ctrl.Add(@__ctrl5);
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl6;
            @__ctrl6 = this.@__BuildControl__control6();
            @__ctrl.Add(@__ctrl6);
        }
        
        /// <summary>
        /// The row's ID, securityRow, is what the protocol handler shows for value 1 and hides for
        /// value 2. Because the row is one control, it is Controls[5] of the form and renders
        /// complete with its own tr tags.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTableRow @__BuildControlsecurityRow() {
            global::System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableRow();
            this.securityRow = @__ctrl;
            @__ctrl.ID = "securityRow";
            @__BuildControl__control4(@__ctrl.Cells);
            return @__ctrl;
        }
        
        /// <summary>
        /// Authentication checkbox. Its change handler in the script enables or disables every
        /// input in #tblauth and adds or removes 'required' on the user name and password. Both
        /// protocol branches check this box and fire that handler.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlSMTPAuthenticate() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.SMTPAuthenticate = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "SMTPAuthenticate";
            @__ctrl.Text = "Server requires authentication";
            return @__ctrl;
        }
        
        /// <summary>
        /// The user name starts with 'required' in its classes, so it is validated while
        /// authentication is on. The script strips the class when the checkbox is cleared, and
        /// autocomplete is off to stop the browser filling in stored values.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlSMTPUsername() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.SMTPUsername = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "SMTPUsername";
            @__ctrl.CssClass = "stylish required nospecialsigns";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("autocomplete", "off");
            @__ctrl.MaxLength = 255;
            return @__ctrl;
        }
        
        /// <summary>
        /// Password box in password mode. The show-password toggle replaces this element with a new
        /// text or password input carrying the same id, name and value, which is why the script
        /// binds its handlers through the document. The script treats a value of five asterisks as
        /// a placeholder and clears it on focus or on a switch to text mode.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlSMTPPassword() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.SMTPPassword = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.TextMode = global::System.Web.UI.WebControls.TextBoxMode.Password;
            @__ctrl.ID = "SMTPPassword";
            @__ctrl.CssClass = "stylish required";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("autocomplete", "off");
            @__ctrl.MaxLength = 255;
            return @__ctrl;
        }
        
        /// <summary>
        /// Table cell holding the show-password checkbox. It is a server control so it has a fixed
        /// ID, and it renders as Controls[9] beside the password cell. The authentication handler
        /// hides it by hiding the checkbox's parent.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControlpasswordCheckboxRow() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
            this.passwordCheckboxRow = @__ctrl;
            @__ctrl.ID = "passwordCheckboxRow";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        <input type=\"checkbox\" class=\"togglePasswordMode2\" id=\"togglepassword2\"/>\r\n                        <label for=\"togglepassword2\">Show password</label>\r\n                    "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Checkbox posted under the name forall. It lies inside #mailSettings, so the script's
        /// serialize call includes it in the save post when it is checked.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputCheckBox @__BuildControlforall() {
            global::System.Web.UI.HtmlControls.HtmlInputCheckBox @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputCheckBox();
            this.forall = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "checkbox");
            @__ctrl.ID = "forall";
            @__ctrl.Name = "forall";
            return @__ctrl;
        }
        
        /// <summary>
        /// PlaceHolder that wraps the use-for-all table, letting that static markup and its
        /// checkbox be shown or hidden as one control. It renders as Controls[10].
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.PlaceHolder @__BuildControluseforall() {
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.PlaceHolder();
            this.useforall = @__ctrl;
            @__ctrl.ID = "useforall";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            <table cellspacing=\"0\" cellpadding=\"1\">\r\n                <tr>\r\n                    <td>"));
            global::System.Web.UI.HtmlControls.HtmlInputCheckBox @__ctrl2;
            @__ctrl2 = this.@__BuildControlforall();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                    <td><label for=\"forall\">Use this configuration for all scanservers.</label></td>\r\n                </tr>\r\n            </table>\r\n            <br/>\r\n        "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the form and adds its eleven server controls in this order: protocol, server,
        /// port, from, display name, security row, authenticate, user name, password, toggle cell
        /// and use-for-all block. The render method picks them by indexes 0 to 10, so inserting or
        /// reordering a control here shifts every later index and puts fields under the wrong
        /// labels.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmEmailServeroptions() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.frmEmailServeroptions = @__ctrl;
            @__ctrl.ID = "frmEmailServeroptions";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            global::System.Web.UI.HtmlControls.HtmlSelect @__ctrl2;
            @__ctrl2 = this.@__BuildControlprotocol();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.WebControls.TextBox @__ctrl3;
            @__ctrl3 = this.@__BuildControlSMTPserver();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.WebControls.TextBox @__ctrl4;
            @__ctrl4 = this.@__BuildControlSMTPport();
            @__parser.AddParsedSubObject(@__ctrl4);
            global::System.Web.UI.WebControls.TextBox @__ctrl5;
            @__ctrl5 = this.@__BuildControlSMTPFROM();
            @__parser.AddParsedSubObject(@__ctrl5);
            global::System.Web.UI.WebControls.TextBox @__ctrl6;
            @__ctrl6 = this.@__BuildControlSMTPFROMDISPLAY();
            @__parser.AddParsedSubObject(@__ctrl6);
            global::System.Web.UI.HtmlControls.HtmlTableRow @__ctrl7;
            @__ctrl7 = this.@__BuildControlsecurityRow();
            @__parser.AddParsedSubObject(@__ctrl7);
            global::System.Web.UI.WebControls.CheckBox @__ctrl8;
            @__ctrl8 = this.@__BuildControlSMTPAuthenticate();
            @__parser.AddParsedSubObject(@__ctrl8);
            global::System.Web.UI.WebControls.TextBox @__ctrl9;
            @__ctrl9 = this.@__BuildControlSMTPUsername();
            @__parser.AddParsedSubObject(@__ctrl9);
            global::System.Web.UI.WebControls.TextBox @__ctrl10;
            @__ctrl10 = this.@__BuildControlSMTPPassword();
            @__parser.AddParsedSubObject(@__ctrl10);
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl11;
            @__ctrl11 = this.@__BuildControlpasswordCheckboxRow();
            @__parser.AddParsedSubObject(@__ctrl11);
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl12;
            @__ctrl12 = this.@__BuildControluseforall();
            @__parser.AddParsedSubObject(@__ctrl12);
            // With a render delegate set, the form renders through __RenderfrmEmailServeroptions
            // instead of its default child loop. Its children appear only where that method calls
            // RenderControl.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderfrmEmailServeroptions));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the static markup of #mailSettings and places each child control by its index in
        /// parameterContainer, which is the form. The hidden inputs written here carry the server
        /// name, the checksum pair, and the alert and scan server values into the script's
        /// serialized post.
        /// </summary>
        private void @__RenderfrmEmailServeroptions(HtmlTextWriter @__w, Control parameterContainer) {
            @__w.Write("\r\n    <div id=\"mailSettings\">\r\n        <input type=\"hidden\" id=\"servername\" name=\"servername\" value=\"");
            // The servername query value is HTML-encoded before it goes into the attribute. When
            // the parameter is absent, the attribute is left empty.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["servername"]));
            @__w.Write("\"/>\r\n        <a href=\"#\" id=\"standardconfigparent\" class=\"btn\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            // The help icon starts with display none. The script shows it on load or when the
            // server box changes, if the server text contains the substring the script checks for.
            @__w.Write("images/spanner_email.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Select standard configuration</a>\r\n        &nbsp;\r\n        <img id=\"gmaillesssecure\" align=\"absmiddle\" class=\"infoImageBalloon2\" style=\"cursor: help; margin-top: 2px; margin-left: 5px; display: none;\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Access for less secure apps needs to be turned on when using Gmail.<br/>Please follow this link to make sure access is enabled:<br/> <a href=\'https://www.google.com/settings/security/lesssecureapps\'>https://www.google.com/settings/security/lesssecureapps</a><br/><img width=\'90%\' height=\'90%\' alt=\'\' src=\'");
            @__w.Write(LS.General.PathPrefix());
            // #standardconfig is the hidden preset menu, positioned absolutely over the form. Each
            // li's data-id selects a case in the preset click handler, so every id listed here
            // needs a matching case there.
            @__w.Write("images/gmailLessSecure.jpg\'/>\"/>\r\n        <br/>\r\n        <br class=\"clear\"/>\r\n        <div style=\"position: relative;\">\r\n            <div id=\"standardconfig\" style=\"display: none; position: absolute; left: 0px; top: -15px; background-color: #ffffff; box-shadow: 1px 5px 5px #aaa; padding: 5px;  border: 1px solid rgb(223, 223, 223);\">\r\n                <ul style=\"list-style: none; padding: 0px; margin: 0px;\">\r\n                    <li data-id=\"1\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/gmail.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Gmail</li>\r\n                    <li data-id=\"5\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/Exchange.jpg\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Local Exchange (EWS)</li>\r\n                    <li data-id=\"6\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/office365.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Office 365</li>\r\n                    <li data-id=\"2\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/outlook-icon.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Outlook.com</li>\r\n                    <li data-id=\"3\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail</li>\r\n                    <li data-id=\"4\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail Plus</li>\r\n                </ul>\r\n            </div>\r\n        </div>\r\n        <table cellspacing=\"0\" cellpadding=\"1\">\r\n            <tr>\r\n                <td for=\"Protocol\"><label>Protocol:</label></td>\r\n                <td>\r\n                    ");
            // Controls[0] is the protocol select, the first control the form builder adds.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td><label>SMTP server:</label></td>\r\n                <td>\r\n                    ");
            // Controls[1] and Controls[2], the server and port boxes, share one cell, so the port
            // sits beside the server name.
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n                    ");
            parameterContainer.Controls[2].RenderControl(@__w);
            // The #exchange help icon starts hidden. Only the preset with data-id 5 shows it, and
            // every preset click hides it again first.
            @__w.Write("\r\n                    <img align=\"absmiddle\" class=\"infoImageBalloon\" id=\"exchange\" style=\"cursor: help; display: none\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This field requires one of these values:<ul><li>Server name</li><li>Server IP</li></ul>\"/>\r\n                    <span id=\"smtpServerErrorLabel\" style=\"display: none; color: tomato;\">Maximum 250 characters allowed!</span>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td><label>From address:</label></td>\r\n                <td>\r\n                    ");
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("\r\n                    <span id=\"smtpFromErrorLabel\" style=\"display: none; color: tomato;\">Maximum 250 characters allowed!</span>\r\n                </td>\r\n                \r\n            </tr>\r\n            <tr>\r\n                <td><label>From display name:&nbsp;</label></td>\r\n                <td>\r\n                    ");
            parameterContainer.Controls[4].RenderControl(@__w);
            @__w.Write("\r\n                    <span id=\"smtpFromDisplayErrorLabel\" style=\"display: none; color: tomato;\">Maximum 250 characters allowed!</span>\r\n                </td>\r\n            </tr>\r\n            ");
            // Controls[5] is the whole security row, so no tr is written around it here.
            parameterContainer.Controls[5].RenderControl(@__w);
            @__w.Write("\r\n            <tr><td></td>\r\n                <td>");
            parameterContainer.Controls[6].RenderControl(@__w);
            // #tblauth groups the credential inputs. The authentication handler enables or
            // disables every input inside it at once, including the show-password checkbox
            // rendered below.
            @__w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n                <td></td>\r\n                <td><table border=\"0\" cellspacing=\"2\" cellpadding=\"0\" id=\"tblauth\">\r\n                  <tr>\r\n                    <td>User:</td>\r\n                    <td>");
            parameterContainer.Controls[7].RenderControl(@__w);
            @__w.Write("</td>\r\n                  </tr>\r\n                  <tr>\r\n                    <td>Password:&nbsp;</td>\r\n                    <td>");
            parameterContainer.Controls[8].RenderControl(@__w);
            @__w.Write("</td>\r\n                    ");
            // Controls[9] is itself a td, so it renders as a third cell of the password row.
            parameterContainer.Controls[9].RenderControl(@__w);
            @__w.Write("\r\n                  </tr>\r\n\r\n              </table></td>\r\n            </tr>\r\n        </table>\r\n\r\n        ");
            parameterContainer.Controls[10].RenderControl(@__w);
            @__w.Write("\r\n        <table cellspacing=\"0\" cellpadding=\"1\">\r\n            <tr>\r\n                <td>\r\n                    <a href=\"#\" id=\"testemailsettings\" class=\"btn\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            // chkr and chksm start with a fixed placeholder. setChksm overwrites both just before
            // each save post, so the server receives a string and a number derived from it.
            @__w.Write("images/scannow.png\" align=\"absbottom\" width=\"10\" height=\"10\" style=\"padding-top: 2px;\"/>&nbsp;Test</a>\r\n                </td>\r\n                <td><p id=\"emailinfo\" style=\"margin: 0px; width: 500px;\">&nbsp;</p></td>\r\n            </tr>\r\n        </table>\r\n        <input type=\"hidden\" id=\"chkr\" name=\"chkr\" value=\"101010\"/>\r\n        <input type=\"hidden\" id=\"chksm\" name=\"chksm\" value=\"101010\"/>\r\n        <input type=\"hidden\" id=\"ualertReports\" name=\"ualertReports\" value=\"");
            // The booleans are written as 1 or 0, so the post carries them as digits.
            @__w.Write(this.alertReports ? 1 : 0);
            @__w.Write("\"/>\r\n        <input type=\"hidden\" id=\"ueventAlerts\" name=\"ueventAlerts\" value=\"");
            @__w.Write(this.eventAlerts ? 1 : 0);
            @__w.Write("\"/>\r\n        <input type=\"hidden\" id=\"uscanserver\" name=\"uscanserver\" value=\"");
            // Sends scanserver back with every save post, since it sits inside #mailSettings.
            @__w.Write(this.scanserver);
            @__w.Write("\"/>\r\n    </div>\r\n");
        }
        
        /// <summary>
        /// Sets page options before building the tree: UTF-8 responses, view state off and event
        /// validation off. InitializeCulture runs before any control is created, so the builders
        /// already run under the request's culture.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.configuration_emailalerts_servermailoptions_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.@__BuildControlfrmEmailServeroptions();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl2);
            // The page itself also renders through a delegate, __Render__control1, which decides
            // whether the form is written at all.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Sets caching headers on every request. It then writes the script, style and form only
        /// when the request is not a postback and its action is neither savealertsetting nor
        /// savereportsetting. For example, a GET with no action renders everything, while a GET
        /// with action=savereportsetting leaves the body empty.
        /// </summary>
        private void @__Render__control1(HtmlTextWriter @__w, Control parameterContainer) {
            // Together these three settings tell browsers and proxies not to reuse a stored copy,
            // and Expires of -1 marks the response as already expired.
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
            if (((this.IsPostBack == false) 
                        && ((this.Request["action"] != "savealertsetting") 
                        && (this.Request["action"] != "savereportsetting")))) {
                // Most handlers are removed with off before being bound with on, so loading this
                // fragment again does not attach them twice. Any change or keystroke in
                // #ServerEmailoptions, except on the show-password checkbox, sets testing to
                // false, which ends the status polling, and relabels the test button as Save.
                @__w.Write("\r\n<script type=\"text/javascript\">\r\n    var testing = false;\r\n    $(document).ready(function() {\r\n        $(\"#testConnection\").on(\"click\", function(event) {\r\n            event.preventDefault();\r\n            $(\"#responseMessage\").removeClass(\"hide\");\r\n            $.post(\"Emailactions.aspx?servername=");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["servername"]));
                @__w.Write("&action=testconnection\",\"\", function(data) {\r\n                $(\"#responseMessage\").text(data);\r\n            }).fail(function() {\r\n                $(\"#responseMessage\").text(data);\r\n            });\r\n        });\r\n\r\n        $(\"#ServerEmailoptions input, #ServerEmailoptions select\").off(\"change keyup\");\r\n        $(\"#ServerEmailoptions input, #ServerEmailoptions select\").on(\"change keyup\", function (event) {\r\n            if(!$(\"#SMTPAuthenticate\").prop(\"checked\") ) {\r\n                $(\"#SMTPUsername\").prop(\"disabled\", true);\r\n                $(\"#SMTPPassword\").prop(\"disabled\", true);\r\n                $(\'#SMTPUsername\').removeClass(\'verror\');\r\n                $(\'#SMTPPassword\').removeClass(\'verror\');\r\n            }else {\r\n                $(\"#SMTPUsername\").prop(\"disabled\", false);\r\n                $(\"#SMTPPassword\").prop(\"disabled\", false);\r\n            }\r\n            \r\n            if((event.type === \'change\' || event.type === \'keyup\') && $(this).attr(\'id\') != \'togglepassword2\') {\r\n                testing = false;\r\n                $(\'#testemailsettings\').html(\'<img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                // The preset click handler first shows the port and security row again and hides
                // the #exchange icon, then fills in fields by data-id. It sets protocol and fires
                // its change before writing the port, because the protocol handler overwrites the
                // port. For id 1, that handler writes 25 and the preset then replaces it with 587;
                // for ids 5 and 6, the handler writes 0 and the preset then clears it to empty.
                @__w.Write("images/scannow.png\" align=\"absbottom\" width=\"10\" height=\"10\" style=\"padding-top: 2px;\"/>&nbsp;Save\');\r\n                $(\'#emailinfo\').html(\'<span style=\"color: #ff0000;\">Click the save button to test these settings.</span>\');\r\n            }\r\n        });\r\n\r\n    $(document).off(\'click\', \'#standardconfig ul li\');\r\n    $(document).on(\'click\', \'#standardconfig ul li\', function () {\r\n        $(\'#SMTPport\').show();\r\n        $(\'#SMTPSSL\').parent().parent().show();\r\n        $(\'#exchange\').hide();\r\n\r\n\r\n        switch ($(this).attr(\'data-id\')) {\r\n            case \'1\':\r\n                $(\'#protocol\').val(\'1\').trigger(\"change\");\r\n                $(\'#SMTPserver\').val(\'smtp.gmail.com\');\r\n                $(\'#SMTPport\').val(\'587\');\r\n                $(\'#SMTPSSL\').val(\'1\');\r\n                // show popup (less secure apps for gmail) only when test/save button is clicked, instead of on #SMTPserver input field change/keyup event\r\n                CustomAlert(\"Access for less secure apps needs to be turned on when using Gmail.<br/>Please follow this link to make sure access is enabled:<br/> <a href=\'https://www.google.com/settings/security/lesssecureapps\'>https://www.google.com/settings/security/lesssecureapps</a><br/><img width=\'600\' alt=\'\' src=\'");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/gmailLessSecure.jpg\'/>\", \"Info\", \"\");\r\n                break;\r\n            case \'2\':\r\n                $(\'#protocol\').val(\'1\').trigger(\"change\");\r\n                $(\'#SMTPserver\').val(\'smtp-mail.outlook.com\');\r\n                $(\'#SMTPport\').val(\'587\');\r\n                $(\'#SMTPSSL\').val(\'1\');\r\n                break;\r\n            case \'3\':\r\n                $(\'#protocol\').val(\'1\').trigger(\"change\");\r\n                $(\'#SMTPserver\').val(\'smtp.mail.yahoo.com\');\r\n                $(\'#SMTPport\').val(\'587\');\r\n                $(\'#SMTPSSL\').val(\'1\');\r\n                break;\r\n            case \'4\':\r\n                $(\'#protocol\').val(\'1\').trigger(\"change\");\r\n                $(\'#SMTPserver\').val(\'plus.smtp.mail.yahoo.com\');\r\n                $(\'#SMTPport\').val(\'587\');\r\n                $(\'#SMTPSSL\').val(\'1\');\r\n                break;\r\n            case \'5\':\r\n                $(\'#protocol\').val(\'2\').trigger(\"change\");\r\n                $(\'#SMTPserver\').val(\'\');\r\n                $(\'#SMTPport\').val(\'\');\r\n                $(\'#SMTPport\').hide();\r\n                $(\'#SMTPSSL\').parent().parent().hide();\r\n                $(\'#exchange\').show();\r\n                break;\r\n            case \'6\':\r\n                $(\'#protocol\').val(\'2\').trigger(\"change\");\r\n                $(\'#SMTPserver\').val(\'smtp.office365.com\');\r\n                $(\'#SMTPport\').val(\'\');\r\n                $(\'#SMTPport\').hide();\r\n                $(\'#SMTPSSL\').parent().parent().hide();\r\n                break;\r\n        }\r\n\r\n        $(\'#standardconfig\').hide();\r\n        $(\'#testemailsettings\').html(\'<img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                // After filling in fields, the preset strips 'required' and 'verror', runs form
                // validation and then adds 'required' back, so stale error marks disappear.
                // changeMailConfig serializes the #mailSettings fields before disabling them,
                // because jQuery's serialize leaves out disabled fields. It then posts them with
                // action=savemailconfig, starting the poll on success or showing the response text
                // and re-enabling the fields on failure.
                @__w.Write("images/scannow.png\" align=\"absbottom\" width=\"10\" height=\"10\" style=\"padding-top: 2px;\"/>&nbsp;Save\');\r\n        $(\'#emailinfo\').html(\'<span style=\"color: #ff0000;\">Click the save button to test these settings.</span>\');\r\n\r\n        $(\'#SMTPserver\').removeClass(\'required\').removeClass(\'verror\');     //\r\n        $(\'#SMTPFROM\').removeClass(\'required\').removeClass(\'verror\');       //---> temporarily disable the validation on these fields to remove\r\n        $(\'#SMTPUsername\').removeClass(\'required\').removeClass(\'verror\');   //---> inproper validation errors. Validation will happen on save/test button click\r\n        $(\'#SMTPPassword\').removeClass(\'required\').removeClass(\'verror\');   //\r\n        $(\'#SMTPport\').removeClass(\'required\').removeClass(\'verror\');       //\r\n\r\n        $(\"#serverform\").valid(); // triggers the form validation/validation messages (which are shown in the interface)\r\n\r\n        $(\'#SMTPserver\').addClass(\'required\');      //\r\n        $(\'#SMTPFROM\').addClass(\'required\');        //---> re-enable the validation on these fields so\r\n        $(\'#SMTPUsername\').addClass(\'required\');    //---> the validation can happen on save/test button click\r\n        $(\'#SMTPPassword\').addClass(\'required\');    //\r\n        $(\'#SMTPport\').addClass(\'required\');        //\r\n    });\r\n\r\n        if ($(\'#SMTPserver\').val().indexOf(\"gmail\") != -1)\r\n            $(\'#gmaillesssecure\').show();\r\n\r\n        if ($(\'#SMTPUsername\').val() == \'\')\r\n            $(\'#SMTPPassword\').val(\'\');\r\n\r\n        if (CheckForIEBrowser()) {\r\n            $(\'#SMTPPassword\').css(\'width\', \'163px\');\r\n            $(\'#SMTPPassword\').css(\'height\', \'21px\');\r\n        }\r\n    });\r\n\r\n    function changeMailConfig() {\r\n        setChksm();\r\n        $(\'#emailinfo\').html(\'<img alt=\"\" width=\"16\" height=\"16\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("img/spinner.gif\"/>\');\r\n        var formData = $(\"#mailSettings input, #mailSettings select\").serialize();\r\n        $(\'#mailSettings input, #mailSettings select\').prop(\'disabled\', true);\r\n        $(\'#standardconfigparent\').attr(\'disabled\', \'disabled\');\r\n        $.post(\'");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("configuration/Emailalerts/ServerMailOptions.aspx?action=savemailconfig&servername=");
                // The servername is URL-encoded here because it becomes part of the post URL's
                // query string.
                @__w.Write(System.Web.HttpUtility.UrlEncode(this.Request["servername"]));
                // setChksm writes the render-time random string into chkr and concatenates the
                // character code of each character into one digit string. It divides that by 15,
                // drops a point or comma and keeps the first ten characters. For example, chkr
                // 'ab' gives codes 97 and 98, so '9798'; 9798 / 15 = 653.2, and chksm becomes
                // '6532'.
                @__w.Write("\', formData)\r\n            .fail(function(xhr, status, error) {\r\n                CustomAlert(xhr.responseText, \"Error\", \"error\");\r\n                $(\'#mailSettings input, #mailSettings select\').removeAttr(\'disabled\');\r\n            })\r\n            .success(function (xhr, status, error) {\r\n                testing = true;\r\n                testReportEmailSettings();\r\n            });\r\n        ready=true;\r\n    }\r\n    \r\n    function setChksm() {\r\n        $(\'#chkr\').val(\'");
                // GetRandomFileName runs once per render, so every setChksm call on one loaded
                // page writes the same chkr value.
                @__w.Write(System.IO.Path.GetRandomFileName());
                // The protocol handler sets the port to 25 for value 1 or to 0 for value 2, and
                // both branches check SMTPAuthenticate and fire its change. The test click trims
                // three text fields, adds the validation classes, validates, and compares three
                // lengths against 250. It calls changeMailConfig only if every check passes, then
                // removes the classes again. The show-password toggle turns single quotes into
                // &#39; so the value survives inside the new input's attribute.
                @__w.Write("\');\r\n        var chksm = $(\'#chkr\').val();\r\n        var chksm2 = \'\';\r\n        for (var j = 0; j < chksm.length; j++) {\r\n            chksm2 += chksm.charCodeAt(j);\r\n        }\r\n        $(\'#chksm\').val(((chksm2 / 15) + \"\").replace(\'.\', \'\').replace(\',\', \'\').substring(0, 10));\r\n    }\r\n    \r\n    $(document).off(\'click\', \'#standardconfigparent\');\r\n    $(document).on(\'click\', \'#standardconfigparent\', function (e) {\r\n        e.preventDefault();\r\n        $(\'#standardconfig\').toggle(\'fast\');\r\n    });\r\n\r\n    $(document).on(\'click\', function (e) {\r\n        if (e.target.id != \'standardconfigparent\') $(\'#standardconfig\').hide();\r\n    });\r\n\r\n    $(document).off(\'change\', \'#protocol\');\r\n    $(document).on(\'change\', \'#protocol\', function () {\r\n        if ($(this).val() == 1) {\r\n            $(\'#securityRow\').show();\r\n            $(\'#SMTPport\').show();\r\n            $(\'#SMTPport\').val(\'25\');\r\n            $(\'#SMTPAuthenticate\').prop(\'checked\', true).trigger(\'change\');\r\n        }\r\n        else if ($(this).val() == 2) {\r\n            $(\'#securityRow\').hide();\r\n            $(\'#SMTPport\').hide();\r\n            $(\'#SMTPport\').val(\'0\');\r\n            $(\'#SMTPAuthenticate\').prop(\'checked\', true).trigger(\'change\');\r\n        }\r\n    });\r\n\r\n    $(document).on(\'change\', \'#SMTPAuthenticate\', function (ev) {\r\n        if ($(this).prop(\'checked\')) {\r\n            $(\'#tblauth input\').prop(\'disabled\', false);\r\n            $(\'#SMTPUsername\').addClass(\'required\');\r\n            $(\'#SMTPPassword\').addClass(\'required\');\r\n            $(\'#mailSettings .togglePasswordMode2\').parent().show();\r\n        }\r\n        else {\r\n            $(\'#tblauth input\').prop(\'disabled\', true);\r\n            $(\'#SMTPUsername\').removeClass(\'required\');\r\n            $(\'#SMTPPassword\').removeClass(\'required\');\r\n            $(\'#mailSettings .togglePasswordMode2\').parent().hide();\r\n            $(\'#SMTPUsername\').valid();\r\n            $(\'#SMTPPassword\').valid();\r\n        }\r\n    });\r\n\r\n    $(document).on(\'change\', \'#mailSettings .togglePasswordMode2\', function (event) {\r\n        var id = \"SMTPPassword\";\r\n        var text = $(\"#\" + id).val().replace(/\\\'/g, \'&#39;\');\r\n\r\n        if ($(\"#\" + id).prop(\"type\") == \"password\") {\r\n            if (text == \"*****\") text = \"\";\r\n            $(\"#\" + id).after(\'<input type=\"text\" id=\"\' + id + \'\" name=\"\' + id + \'\" value=\"\' + text + \'\" class=\"stylish\" spellcheck=\"false\" autocomplete=\"off\" MaxLength=\"255\"/>\');\r\n            $(\"#\" + id).remove();\r\n        } else if ($(\"#\" + id).prop(\"type\") == \"text\") {\r\n            $(\"#\" + id).after(\'<input type=\"password\" id=\"\' + id + \'\" name=\"\' + id + \'\" value=\"\' + text + \'\" class=\"stylish\" spellcheck=\"false\" autocomplete=\"off\" MaxLength=\"255\"/>\');\r\n            $(\"#\" + id).remove();\r\n        } else {\r\n            CustomAlert(\"error showing/hiding password\", \"Error\", \"error\");\r\n        }\r\n\r\n        if (CheckForIEBrowser()) {\r\n            $(\'#SMTPPassword\').css(\'width\', \'163px\');\r\n            $(\'#SMTPPassword\').css(\'height\', \'21px\');\r\n        }\r\n    });\r\n\r\n    function CheckForIEBrowser() {\r\n        if (navigator.appName == \'Microsoft Internet Explorer\' || !!(navigator.userAgent.match(/Trident/) || navigator.userAgent.match(/rv:11/)) || (typeof $.browser !== \"undefined\" && $.browser.msie == 1)) {\r\n            return true;\r\n        }\r\n        else {\r\n            return false;\r\n        }\r\n    }\r\n\r\n    $(document).off(\'click\', \'#testemailsettings\');\r\n    $(document).on(\'click\', \'#testemailsettings\', function (e) {\r\n        e.preventDefault();\r\n\r\n        $(\'#SMTPserver\').val($(\'#SMTPserver\').val().trim());\r\n        $(\'#SMTPFROM\').val($(\'#SMTPFROM\').val().trim());\r\n        $(\'#SMTPFROMDISPLAY\').val($(\'#SMTPFROMDISPLAY\').val().trim());\r\n\r\n        // manually add validation attributes to the elements that need validation, so the validation only happens when the test/save button is clicked\r\n        $(\'#SMTPserver\').addClass(\'required\');\r\n        $(\'#SMTPport\').addClass(\'required\').addClass(\'digits\');\r\n        $(\'#SMTPFROM\').addClass(\'required\').addClass(\'email\');\r\n        $(\'#SMTPFROMDISPLAY\').addClass(\'required\');\r\n\r\n        var valid = true;\r\n        if (!$(\'#SMTPserver\').valid()) valid = false;\r\n        if (!$(\'#SMTPport:visible\').length == 0) { // only validate the SMTPport field when it is visible on screen\r\n            if (!$(\'#SMTPport\').valid()) valid = false;\r\n        }\r\n        if(!$(\'#SMTPFROM\').valid()) valid = false;\r\n        if (!$(\'#SMTPFROMDISPLAY\').valid()) valid = false;\r\n        if (!$(\'#SMTPAuthenticate\').prop(\'checked\')) {\r\n            $(\'#SMTPUsername\').removeClass(\'verror\');\r\n            $(\'#SMTPPassword\').removeClass(\'verror\');\r\n        } else {\r\n            if (!$(\'#SMTPUsername\').valid()) {\r\n                $(\'#SMTPUsername\').addClass(\'verror\');\r\n                valid = false; \r\n            }\r\n            if (!$(\'#SMTPPassword\').valid()) {\r\n                $(\'#SMTPPassword\').addClass(\'verror\');\r\n                valid = false; \r\n            }\r\n        }\r\n\r\n        //length validation fields\r\n        var smtpserver = $(\'#SMTPserver\').val();\r\n        var smtpfrom = $(\'#SMTPFROM\').val();\r\n        var smtpfromdisplay = $(\'#SMTPFROMDISPLAY\').val();\r\n\r\n        if (smtpserver.length > 250) {\r\n            valid = false;\r\n            $(\'#smtpServerErrorLabel\').show();\r\n            $(\'#SMTPserver\').addClass(\'verror\');\r\n\r\n        } else {\r\n            $(\'#smtpServerErrorLabel\').hide();\r\n        }\r\n\r\n        if (smtpfrom.length > 250) {\r\n            valid = false;\r\n            $(\'#smtpFromErrorLabel\').show();\r\n            $(\'#SMTPFROM\').addClass(\'verror\');\r\n        } else {\r\n            $(\'#smtpFromErrorLabel\').hide();\r\n        }\r\n\r\n        if (smtpfromdisplay.length > 250) {\r\n            valid = false;\r\n            $(\'#smtpFromDisplayErrorLabel\').show();\r\n            $(\'#SMTPFROMDISPLAY\').addClass(\'verror\');\r\n        } else {\r\n            $(\'#smtpFromDisplayErrorLabel\').hide();\r\n        }\r\n\r\n        if(valid)\r\n        {\r\n            changeMailConfig();\r\n            $(\'#testemailsettings\').html(\'<img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                // testReportEmailSettings posts only while testing is true. After each reply
                // without an Error flag, it schedules itself again after 5000 ms if testing is
                // still set, so editing any field ends the loop.
                @__w.Write("images/scannow.png\" align=\"absbottom\" width=\"10\" height=\"10\" style=\"padding-top: 2px;\"/>&nbsp;Test\');\r\n            /*$(\'#SMTPPassword\').val(\'*****\');\r\n            ready = false;\r\n            changeMailConfig(\'test\');*/\r\n        }\r\n        $(\"#edittsysreports tr\").each(function () {\r\n            var row = $(this);\r\n            checkSendRequirements(row);\r\n        });\r\n\r\n        // manually remove validation attributes from the elements that need validation, so the validation only happens when the test/save button is clicked\r\n        $(\'#SMTPserver\').removeClass(\'required\');\r\n        $(\'#SMTPport\').removeClass(\'required\').removeClass(\'digits\');\r\n        $(\'#SMTPFROM\').removeClass(\'required\').removeClass(\'email\');\r\n        $(\'#SMTPFROMDISPLAY\').removeClass(\'required\');\r\n\r\n        \r\n    });\r\n\r\n    $(document).off(\'blur\');\r\n    $(document).on(\'blur\', \'#SMTPport\', function () {\r\n        if ($(\'#SMTPserver\').val() == \'smtp.gmail.com\' && $(\'#SMTPport\').val() != \'587\') {\r\n            CustomConfirmdialog(\'Gmail \\'s SMTP server is supposed to be configured with port 587, do you want to revert back to this default port number?\', function (data) {\r\n                if (data) {\r\n                    $(\'#SMTPport\').val(\'587\');\r\n                    $(\'#SMTPport\').trigger(\'change\');\r\n                }\r\n            });\r\n        }\r\n    });\r\n    \r\n    function testReportEmailSettings() {        \r\n        if(testing) $.post(\'");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("configuration/Emailalerts/Emailactions.aspx?action=testmailconfig&servername=");
                // The status request goes to Emailactions.aspx with action=testmailconfig and the
                // same servername, HTML-encoded as in the testConnection URL.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["servername"]));
                // The reply is parsed as JSON. If Error is set, Emsg is shown, the fields are
                // re-enabled and no new timeout is scheduled. Otherwise AddedRows[0][0] picks the
                // state: '0' shows success with the time from [1], '-1' keeps the spinner with the
                // fields still disabled, and any other value shows the message from [2]. For
                // example, a row of ['-1', time, ''] keeps polling every five seconds with the
                // inputs locked.
                @__w.Write("\', function (data) {\r\n             data = JSON.parse(data);\r\n             if(data.Error) {\r\n                 CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                 $(\'#mailSettings input, #mailSettings select\').removeAttr(\'disabled\');\r\n                 $(\'#standardconfigparent\').removeAttr(\'disabled\');\r\n             }\r\n             else {\r\n                 if(data.AddedRows[0][0] === \'0\') {\r\n                     $(\'#emailinfo\').html(\'<span style=\"color: #5BA753;\"><img align=\"absbottom\" alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/tick.png\"/>&nbsp;Success!&nbsp;(Last tried: \' + data.AddedRows[0][1] + \')</span>\');\r\n                     $(\'#mailSettings input, #mailSettings select\').removeAttr(\'disabled\');\r\n                     requiresAuthenticationCheck();\r\n                     $(\'#standardconfigparent\').removeAttr(\'disabled\');\r\n                 }\r\n                 else if(data.AddedRows[0][0] === \'-1\') {\r\n                     $(\'#emailinfo\').html(\'<img alt=\"\" width=\"16\" height=\"16\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                // requiresAuthenticationCheck disables the credential boxes again after the
                // blanket re-enable whenever authentication is off. The password focus handler
                // clears the five-asterisk placeholder, and the style block spaces the table cells
                // and preset menu items.
                @__w.Write("img/spinner.gif\"/>\');\r\n                     $(\'#standardconfigparent\').removeAttr(\'disabled\');\r\n                     requiresAuthenticationCheck();\r\n                 }\r\n                 else {\r\n                     $(\'#emailinfo\').html(\'<span style=\"color: #ff0000;\">\' + data.AddedRows[0][2] + \'&nbsp;(Last tried: \' + data.AddedRows[0][1] + \')</span>\');\r\n                     $(\'#mailSettings input, #mailSettings select\').removeAttr(\'disabled\');\r\n                     requiresAuthenticationCheck();\r\n                     $(\'#standardconfigparent\').removeAttr(\'disabled\');\r\n                 }\r\n                 if(testing) setTimeout(testReportEmailSettings, 5000);\r\n             }\r\n        });\r\n    }\r\n\r\n    function requiresAuthenticationCheck() {\r\n        if (!$(\'#SMTPAuthenticate\').prop(\'checked\')) {\r\n            $(\'#SMTPUsername\').prop(\'disabled\', true);\r\n            $(\'#SMTPPassword\').prop(\'disabled\', true);\r\n        }\r\n    }\r\n\r\n    $(document).off(\'change\', \'#SMTPserver\');\r\n    $(document).on(\'change\', \'#SMTPserver\', function() {\r\n        if ($(\'#SMTPserver\').val().indexOf(\"gmail\") != -1) {\r\n            $(\'#gmaillesssecure\').show();\r\n        }\r\n        else $(\'#gmaillesssecure\').hide();\r\n    });\r\n\r\n    $(document).on(\'focus\', \'#SMTPPassword\', function() {\r\n        if ($(this).val() == \'*****\')\r\n            $(this).val(\'\');\r\n    });\r\n</script>\r\n<style type=\"text/css\">\r\n    #ServerEmailoptions table tr td input {\r\n        margin-right: 10px;\r\n        \r\n    }\r\n    #ServerEmailoptions table tr td{\r\n        padding-top: 2px;\r\n    }\r\n    #standardconfig ul li\r\n    {\r\n        padding: 5px;\r\n        cursor: pointer;\r\n    }\r\n    #standardconfig ul li:hover\r\n    {\r\n        background-color: whitesmoke;\r\n    }\r\n</style>\r\n\r\n");
                // Controls[0] is the form, the page's only child, written after the script and
                // style blocks.
                parameterContainer.Controls[0].RenderControl(@__w);
                @__w.Write("\r\n");
            }
        }

        /// <summary>
        /// Runs base initialization, builds the control tree and attaches the shared dependency
        /// list to this instance. It then turns on request validation, so the form, query string
        /// and cookies are checked as they are read, which covers the Request lookups in both
        /// render methods.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_emailalerts_servermailoptions_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a constant, so every instance of this page type reports the same value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 2005554516;
        }
        
        /// <summary>
        /// Passes straight to Page.ProcessRequest, which runs the page life cycle, including
        /// FrameworkInitialize and the render delegates.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
