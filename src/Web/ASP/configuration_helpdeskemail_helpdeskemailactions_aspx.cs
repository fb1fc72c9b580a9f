/*
 * Builds the server-side control tree for a form that edits a helpdesk email account. The fields
 * cover a display name and address, an incoming server with its port, credentials and three folder
 * names, and an outgoing SMTP server with its own port and credentials. The constructor records
 * the page's app-relative path and, on first construction, stores the file dependencies in static
 * fields shared by every instance. Each __BuildControl method creates one control, stores it in
 * the page field of the same name, and sets its skin, ID, classes and default text. The form
 * builder then calls all fifteen builders in a fixed order, adds each result as a child of the
 * form, and installs a render delegate.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    public partial class configuration_helpdeskemail_helpdeskemailactions_aspx : global::configuration_HelpdeskEmail_HelpdeskEmailActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so one flag serves every instance of this page class; it stays false until a
        /// constructor has stored the dependency object, and later instances then skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds what GetWrappedFileDependencies returns for the markup file and its code file; it
        /// is shared by all instances and assigned inside the __initialized check.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_helpdeskemail_helpdeskemailactions_aspx() {
            // Set on every instance, outside the once-only block, so each page object carries its
            // own app-relative path even when dependency setup was already done by an earlier
            // instance.
            this.AppRelativeVirtualPath = "~/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx";
            // The flag is set only after the dependency field is stored, so if
            // GetWrappedFileDependencies throws, the flag stays false and the next instance builds
            // the two-entry list and tries again.
            if ((global::ASP.configuration_helpdeskemail_helpdeskemailactions_aspx.@__initialized == false)) {
                string[] dependenciesLocal = new string[2];
                dependenciesLocal[0] = "~/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx";
                dependenciesLocal[1] = "~/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx.cs";
                global::ASP.configuration_helpdeskemail_helpdeskemailactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependenciesLocal);
                global::ASP.configuration_helpdeskemail_helpdeskemailactions_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Creates the display-name box and assigns it to the page's displayname field before
        /// configuring it, so the field and the form's child are one object; the caller adds the
        /// returned box to the form.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControldisplayname() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.displayname = @__ctrl;
            // The skin is applied before the ID and the explicit properties, so values set in the
            // following lines take precedence over anything the skin supplied.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "displayname";
            @__ctrl.CssClass = "required";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:260px");
            return @__ctrl;
        }
        
        /// <summary>
        /// Follows the displayname pattern; the class string holds two space-separated names,
        /// "required" and "email", which nothing in this class interprets.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControladdress() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.address = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "address";
            @__ctrl.CssClass = "required email";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:260px");
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlmailserver() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.mailserver = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "mailserver";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:260px");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "required");
            return @__ctrl;
        }
        
        /// <summary>
        /// The port box gets a typed 60-pixel Width, which the control renders as part of its
        /// style, instead of a raw style attribute like the wider boxes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlserverport() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.serverport = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "serverport";
            @__ctrl.CssClass = "digits required";
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(60D, global::System.Web.UI.WebControls.UnitType.Pixel);
            // Gives the box starting text, so the field is not empty on first render unless other
            // code replaces the value.
            @__ctrl.Text = "143";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the incoming-server authentication check box with its label, starting unchecked.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlauthentication() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.authentication = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "authentication";
            @__ctrl.Text = "Server requires authentication";
            @__ctrl.Checked = false;
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlusername() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.username = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "username";
            @__ctrl.CssClass = "required";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("disabled", "disabled");
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlpassword() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.password = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            // In Password mode a TextBox does not write its Text into the rendered markup, so a
            // value set on the server is not sent back to the browser.
            @__ctrl.TextMode = System.Web.UI.WebControls.TextBoxMode.Password;
            @__ctrl.ID = "password";
            @__ctrl.CssClass = "required";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("autocomplete", "off");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("disabled", "disabled");
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlinboxfolders() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.inboxfolders = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "inboxfolders";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "inboxfolders");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:260px");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "required");
            // Starting folder value shown in the incoming-folder box.
            @__ctrl.Text = "Inbox";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlarchivefolder() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.archivefolder = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "archivefolder";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "archivefolder");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:260px");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "required");
            // Default archive folder name, shown until other code assigns a value.
            @__ctrl.Text = "Helpdesk_archive";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlignoredfolder() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.ignoredfolder = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "ignoredfolder";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "ignoredfolder");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:260px");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "required");
            // Default name for the folder that holds ignored mail.
            @__ctrl.Text = "Helpdesk_ignore";
            return @__ctrl;
        }
        
        /// <summary>
        /// Outgoing-server counterpart of mailserver, built with the same raw style and class
        /// attributes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlSMTPserver() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.SMTPserver = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "SMTPserver";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:260px");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "required");
            return @__ctrl;
        }
        
        /// <summary>
        /// Outgoing port box; same typed width and "digits required" classes as serverport, with a
        /// different starting value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlSMTPport() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.SMTPport = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "SMTPport";
            @__ctrl.CssClass = "digits required";
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(60D, global::System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.Text = "25";
            return @__ctrl;
        }
        
        /// <summary>
        /// Second authentication check box for the outgoing server; it needs its own ID so both
        /// boxes can live in one form.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlauthentication2() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.authentication2 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "authentication2";
            @__ctrl.Text = "Server requires authentication";
            @__ctrl.Checked = false;
            return @__ctrl;
        }
        
        /// <summary>
        /// Outgoing-server user name box, disabled in the markup like its incoming counterpart.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlusername2() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.username2 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "username2";
            @__ctrl.CssClass = "required";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("disabled", "disabled");
            return @__ctrl;
        }
        
        /// <summary>
        /// Outgoing-server password box, built the same way as the incoming one: password mode,
        /// autocomplete off, disabled.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlpassword2() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.password2 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.TextMode = System.Web.UI.WebControls.TextBoxMode.Password;
            @__ctrl.ID = "password2";
            @__ctrl.CssClass = "required";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("autocomplete", "off");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("disabled", "disabled");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the form element, gives it its ID and raw class and style attributes, then fills
        /// it with the fifteen field controls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControladdemailaccountfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.addemailaccountfrm = @__ctrl;
            @__ctrl.ID = "addemailaccountfrm";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:500px; min-height: 450px;");
            System.Web.UI.WebControls.TextBox @__ctrl1;
            @__ctrl1 = this.__BuildControldisplayname();
            // The form is cast once to IParserAccessor and the same reference is reused for every
            // child that follows.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Each AddParsedSubObject call appends to the form's Controls, so the call order fixes
            // each child's index; reordering these blocks changes the positions that anything
            // reading the form's children sees.
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.WebControls.TextBox @__ctrl2;
            @__ctrl2 = this.__BuildControladdress();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.WebControls.TextBox @__ctrl3;
            @__ctrl3 = this.__BuildControlmailserver();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.WebControls.TextBox @__ctrl4;
            @__ctrl4 = this.__BuildControlserverport();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.WebControls.CheckBox @__ctrl5;
            @__ctrl5 = this.__BuildControlauthentication();
            @__parser.AddParsedSubObject(@__ctrl5);
            System.Web.UI.WebControls.TextBox @__ctrl6;
            @__ctrl6 = this.__BuildControlusername();
            @__parser.AddParsedSubObject(@__ctrl6);
            System.Web.UI.WebControls.TextBox @__ctrl7;
            @__ctrl7 = this.__BuildControlpassword();
            @__parser.AddParsedSubObject(@__ctrl7);
            System.Web.UI.WebControls.TextBox @__ctrl8;
            @__ctrl8 = this.__BuildControlinboxfolders();
            @__parser.AddParsedSubObject(@__ctrl8);
            System.Web.UI.WebControls.TextBox @__ctrl9;
            @__ctrl9 = this.__BuildControlarchivefolder();
            @__parser.AddParsedSubObject(@__ctrl9);
            System.Web.UI.WebControls.TextBox @__ctrl10;
            @__ctrl10 = this.__BuildControlignoredfolder();
            @__parser.AddParsedSubObject(@__ctrl10);
            System.Web.UI.WebControls.TextBox @__ctrl11;
            @__ctrl11 = this.__BuildControlSMTPserver();
            @__parser.AddParsedSubObject(@__ctrl11);
            System.Web.UI.WebControls.TextBox @__ctrl12;
            @__ctrl12 = this.__BuildControlSMTPport();
            @__parser.AddParsedSubObject(@__ctrl12);
            System.Web.UI.WebControls.CheckBox @__ctrl13;
            @__ctrl13 = this.__BuildControlauthentication2();
            @__parser.AddParsedSubObject(@__ctrl13);
            System.Web.UI.WebControls.TextBox @__ctrl14;
            @__ctrl14 = this.__BuildControlusername2();
            @__parser.AddParsedSubObject(@__ctrl14);
            System.Web.UI.WebControls.TextBox @__ctrl15;
            @__ctrl15 = this.__BuildControlpassword2();
            @__parser.AddParsedSubObject(@__ctrl15);
            // With a render method delegate set, the form renders its content through
            // __Renderaddemailaccountfrm instead of the default pass over its children; the
            // delegate receives the form as its container.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddemailaccountfrm));
            return @__ctrl;
        }
    }
}
