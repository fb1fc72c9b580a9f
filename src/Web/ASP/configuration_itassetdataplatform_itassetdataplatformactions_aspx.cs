/*
 * Renders a configuration popup page whose body is one of three dialog contents, chosen by the
 * "action" query value on a first, non-postback request: a confirm-unlink prompt, a sync-server
 * choice followed by prerequisite checks, or a cloud account login with a site picker.
 * FrameworkInitialize builds three server forms as page children in a fixed order. The top-level
 * render method then writes styling and jQuery script for the chosen action and renders the
 * matching form by its child index. The scripts post back to this same page with further action
 * values (checkprerequisiteresults, retryprerequisitechecks, authenticate) and update the dialog
 * from the replies; the render method writes nothing for those actions. Request values,
 * ScanServers and PrerequisitesList from the base class drive the markup.
 */
#pragma warning disable 1591

namespace ASP
{
    
    /// <summary>
    /// Inherits the page's code-behind class, which supplies ScanServers, PrerequisitesList, the
    /// form and input fields assigned below, and InitializeCulture. As an IHttpHandler, the runtime
    /// hands each request for the page to ProcessRequest.
    /// </summary>
    public class configuration_itassetdataplatform_itassetdataplatformactions_aspx : global::configuration_ITAssetDataPlatform_ITAssetDataPlatformActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag, set by the first constructor call, so the dependency list below is built
        /// once per application domain and every later instance reuses it.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Static, shared dependency list for the page markup and its code file. The first
        /// constructor fills it, and FrameworkInitialize passes it to AddWrappedFileDependencies
        /// for every instance.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_itassetdataplatform_itassetdataplatformactions_aspx() {
            // Uses the same app-relative path as the first dependency entry below, so the instance
            // and its tracked markup file refer to one page.
            this.AppRelativeVirtualPath = "~/configuration/ITAssetDataPlatform/ITAssetDataPlatformActions.aspx";
            // Only a constructor call that finds the flag still false builds the list. Every later
            // instance skips this block and relies on the stored value.
            if ((global::ASP.configuration_itassetdataplatform_itassetdataplatformactions_aspx.@__initialized == false)) {
                string[] dependencies = new string[2];
                dependencies[0] = "~/configuration/ITAssetDataPlatform/ITAssetDataPlatformActions.aspx";
                dependencies[1] = "~/configuration/ITAssetDataPlatform/ITAssetDataPlatformActions.aspx.cs";
                // GetWrappedFileDependencies turns the two virtual paths into the wrapped form
                // that AddWrappedFileDependencies accepts later in FrameworkInitialize.
                global::ASP.configuration_itassetdataplatform_itassetdataplatformactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_itassetdataplatform_itassetdataplatformactions_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Creates the unlink confirmation form, stores it in the confirmunlinkinstallationForm
        /// field and attaches its render method. __BuildControlTree adds it first, making it page
        /// child 0, which is the index the confirm-unlink branch of __Render__control1 renders.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlconfirmunlinkinstallationForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.confirmunlinkinstallationForm = @__ctrl;
            @__ctrl.ID = "confirmunlinkinstallationForm";
            // Posts as multipart form data. The hidden keepdata input written by the render method
            // travels with the submit.
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 435px;");
            // The form's inner markup comes from __RenderconfirmunlinkinstallationForm as literal
            // text rather than from child controls, so this form has no children of its own.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderconfirmunlinkinstallationForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes two alternative prompts. confirmUnlinkText shows first, and keepDataText starts
        /// hidden until the Confirm button's script swaps them. The hidden keepdata field starts at
        /// 0, and only the Keep Data button sets it to 1, so choosing Delete Data submits 0.
        /// </summary>
        private void @__RenderconfirmunlinkinstallationForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <span id=\"confirmUnlinkText\">Are you sure you want to unlink your" +
                    " installation from the ");
            // The platform name is HTML-encoded before it is placed inside the prompt text.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));
            @__w.Write("?</span>\r\n        <span id=\"keepDataText\" style=\"display: none;\">Do you want to" +
                    " keep this installation\'s data in the ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));
            @__w.Write(" or delete it? Whichever option you choose, your data will remain in your local" +
                    " Ralvorix installation.</span>\r\n        <input type=\"hidden\" id=\"keepdata\" name=\"keepdata\"" +
                    " value=\"0\"/>\r\n    ");
        }
        
        /// <summary>
        /// Creates the prerequisite form, stores it in CheckPrerequisitesForm and attaches its
        /// render method. It is added second, so it is page child 1, the index the
        /// checkprerequisites branch renders. Unlike the other two forms, no method or encoding
        /// type is set here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlCheckPrerequisitesForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.CheckPrerequisitesForm = @__ctrl;
            @__ctrl.ID = "CheckPrerequisitesForm";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 460px;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderCheckPrerequisitesForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes two panels inside the form: selectSyncServerFormPart, holding the sync-server
        /// chooser, and showPrerequisitesFormPart, holding the prerequisite table. Which panel
        /// starts visible depends on the changeserver request value and on how many entries
        /// ScanServers holds.
        /// </summary>
        private void @__RenderCheckPrerequisitesForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <div id=\"selectSyncServerFormPart\" ");
            // The chooser is hidden only when no server change is requested and exactly one scan
            // server exists. For example, one server without changeserver hides it; two servers,
            // or changeserver=1 with one server, leave it visible.
            if (((Request["changeserver"] != "1") 
                        && (this.ScanServers.Count == 1))) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">\r\n            ");
            // Writes different wording when an existing sync server is being replaced
            // (changeserver=1) than when the installation is linked for the first time.
            if ((Request["changeserver"] == "1")) {
                @__w.Write("\r\n                <p>Which server would you like to use as your new sync server" +
                        "?</p>\r\n                <p>This server will be responsible for syncing your data wit" +
                        "h the ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));
                @__w.Write(". Your new sync server will take over the sync from the old server, from t" +
                        "his point onward.</p>\r\n                <p style=\"font-weight: bold;\">Your ne" +
                        "w sync server</p>\r\n            ");
            }
            else {
                @__w.Write("\r\n                <p>To link with the ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));
                @__w.Write(", you must choose a sync server. This server will be responsible for syncing" +
                        " all of your data with the ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));
                @__w.Write(".</p>\r\n                <p style=\"font-weight: bold;\">Your sync server</p>" +
                        "\r\n            ");
            }
            // The first option has an empty value. The client script keeps the Next button
            // disabled while the select holds that value, and the "required" class is set on the
            // select.
            @__w.Write("\r\n\r\n            <select id=\"scanServerSelect\" name=\"scanServerSelect\" class=\"re" +
                    "quired\">\r\n                <option value=\"\">None selected...</option>\r\n             " +
                    "   ");
            // Each server name is written as both the option value and its text, so the value the
            // scripts post as servername is the server name itself. Both are HTML-encoded.
            foreach (LS.Models.ScanServer scanSrv in this.ScanServers) {
                @__w.Write("\r\n                    <option value=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(scanSrv.ServerName));
                @__w.Write("\" ");
                // Same test as the chooser's hiding condition, so the only server is preselected
                // exactly when the chooser is hidden. Prerequisite checks started on load then
                // read that name from the select.
                if (((Request["changeserver"] != "1") 
                            && (this.ScanServers.Count == 1))) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(scanSrv.ServerName));
                @__w.Write("</option>\r\n                ");
            }
            @__w.Write("\r\n            </select>\r\n        </div>\r\n        <div id=\"showPrerequisitesFormP" +
                    "art\" ");
            // The checks panel is hidden when a server change is requested or more than one server
            // exists, so the user must pick and press Next first. With zero servers and no
            // changeserver, neither this test nor the chooser's test holds, so both panels start
            // visible.
            if (((Request["changeserver"] == "1") 
                        || (this.ScanServers.Count > 1))) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">\r\n            <p id=\"prerequisiteInfo\">Checks are being run to determine if yo" +
                    "ur Ralvorix installation can link with the ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));
            @__w.Write(". Please wait. This may take a few moments.</p>\r\n            <p id=\"prerequisite" +
                    "Error\" style=\"color: #ff0000; font-weight: bold; display: none;\">One or more prerequi" +
                    "sites for linking with the ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));
            @__w.Write(" are not yet met. Please resolve the issues mentioned below and retry the prere" +
                    "quisite checks afterward.</p>\r\n            <p id=\"prerequisiteSuccess\" style=\"color" +
                    ": #43A047; font-weight: bold; display: none;\">All good! Your installation is ready to" +
                    " link with the ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));
            @__w.Write(". Hit Next to proceed.</p>\r\n            <table cellspacing=\"0\" cellpadding=\"0\" s" +
                    "tyle=\"margin-left: -19px; width: 515px;\">\r\n                <tbody>\r\n                   " +
                    " ");
            // Row striping counter. It starts at 1 and is incremented before its first test, so
            // the first prerequisite gets i=2 and class "ne", the second i=3 and none, the third
            // i=4 and "ne", alternating from there.
            int i = 1;
            // Holds the CSS class given to a prerequisite's alternate message. It is set afresh
            // before each use, so a value left from an earlier row never reaches a later one.
            string prefix = null;
            foreach (LS.Models.PrerequisiteObject prerequisite in this.PrerequisitesList) {
                // The row id is "prerequisite" followed by the prerequisite Number. The results
                // script looks rows up by this id using the first element of each AddedRows entry,
                // so that element must equal a Number written here for its icons to change.
                @__w.Write("\r\n                        <tr id=\"prerequisite");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(prerequisite.Number));
                @__w.Write("\" ");
                // The only place i changes, once per prerequisite. The failure row below reads the
                // same value.
                if (((++i % 2) 
                            == 0)) {
                    @__w.Write("class=\"ne\"");
                }
                @__w.Write(">\r\n                            <td style=\"padding: 10px 20px; width: 400p" +
                        "x;\">\r\n                                <b>");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(prerequisite.Name));
                @__w.Write("</b>\r\n                            </td>\r\n                            <td style=\"" +
                        "padding: 10px;\">\r\n                                <img alt=\"\" width=\"16\" height=" +
                        "\"16\" src=\"");
                // Each row carries three status icons: the spinner is visible, while the success
                // and failure icons start hidden. setSuccess, setFailure and
                // retryPrerequisiteChecks swap them by their class names.
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("img/spinner.gif\" class=\"prerequisiteVerifying\"/>\r\n                             " +
                        "   <img alt=\"\" width=\"16\" height=\"16\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/check-circle.png\" class=\"prerequisiteSuccess\" style=\"display: none;\"/>" +
                        "\r\n                                <img alt=\"\" width=\"16\" height=\"16\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/cross-circle.png\" class=\"prerequisiteFailure\" style=\"display: none;\"/>" +
                        "\r\n                            </td>\r\n                            <td style=\"padd" +
                        "ing: 10px 20px 10px 10px;\">\r\n                                <img class=\"infoT" +
                        "ype popup\" style=\"cursor: help;\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                // The rel value is "cloudp||" followed by this prerequisite's number,
                // HTML-encoded.
                @__w.Write("images/unknown16.png\" rel=\"cloudp||");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(prerequisite.Number));
                @__w.Write("\" width=\"16\" height=\"16\">\r\n                            </td>\r\n                  " +
                        "      </tr>\r\n                        <tr class=\"prerequisiteFailure");
                // Tests the same i as the main row without incrementing it, so a failure row
                // always shares its main row's stripe. For example, when the first prerequisite
                // has i=2, both rows get "ne".
                if (((i % 2) 
                            == 0)) {
                    @__w.Write(" ne");
                }
                @__w.Write("\" style=\"display: none;\">\r\n                            <td colspan=\"3\" style=" +
                        "\"color: #ff0000; padding: 0px 20px 10px 20px; margin-top: -5px;\">\r\n           " +
                        "                     <div class=\"prerequisiteFailureDescription\">");
                // The primary failure text is the first div in the cell. An alternate block, when
                // present, is written right after it as its next sibling, which the results script
                // relies on when it calls prev() from the alternate block to hide or show this
                // one.
                @__w.Write(prerequisite.ErrorMessage);
                @__w.Write("</div>\r\n                                ");
                // An alternate message block is written only when AlternateErrorMessage is neither
                // null nor empty; otherwise the cell holds just the primary text.
                if ((string.IsNullOrEmpty(prerequisite.AlternateErrorMessage) != true)) {
                    // By default the alternate block gets the database-permissions class, which
                    // the results script toggles from the CorrectDatabaseRights value.
                    prefix = @"prerequisiteFailureDescriptionDbPermissions";
                    // The scanning-server internet access and TLS 1.2 prerequisites use the
                    // service-down class instead, toggled by the ServerRunning value. For example,
                    // a ScanningServerTls12 entry with an alternate message is written with class
                    // prerequisiteFailureDescriptionServiceDown.
                    if (((prerequisite.Number == LS.Enums.Cloud.ItAssetDataPlatformPrerequisite.ScanningServerInternetAccess.Number) 
                                || (prerequisite.Number == LS.Enums.Cloud.ItAssetDataPlatformPrerequisite.ScanningServerTls12.Number))) {
                        prefix = @"prerequisiteFailureDescriptionServiceDown";
                    }
                    @__w.Write("\r\n                                    <div class=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(prefix));
                    // The alternate block starts hidden. It appears only when the result value
                    // tied to its class comes back as '0', and the primary text before it is then
                    // hidden.
                    @__w.Write("\" style=\"display: none;\">");
                    @__w.Write(prerequisite.AlternateErrorMessage);
                    @__w.Write("</div>\r\n                                ");
                }
                @__w.Write("\r\n                            </td>\r\n                        </tr>\r\n             " +
                        "   ");
            }
            @__w.Write("\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n   ");
        }
        
        /// <summary>
        /// Builds the email input as an HtmlInputText assigned to the login field. It is the first
        /// of the four inputs added to addCloudConfigurationForm, so the form's render method
        /// reaches it as Controls[0].
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputText @__BuildControllogin() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.login = @__ctrl;
            @__ctrl.Attributes["type"] = "text";
            @__ctrl.Name = "login";
            @__ctrl.ID = "login";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "nospecialsigns required");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the password input as the second child of addCloudConfigurationForm, reached as
        /// Controls[1]. Its id "password" is also the rel target of the show-password link, which
        /// swaps this element on the client.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputPassword @__BuildControlpassword() {
            System.Web.UI.HtmlControls.HtmlInputPassword @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputPassword();
            this.password = @__ctrl;
            @__ctrl.Attributes["type"] = "password";
            @__ctrl.Name = "password";
            @__ctrl.ID = "password";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "required");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the installation name input as the third child (Controls[2]), capped at 40
        /// characters. Besides the required attribute, enableDisableOkButton keeps OK disabled
        /// while its trimmed value is empty.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputText @__BuildControldisplayName() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.displayName = @__ctrl;
            @__ctrl.Attributes["type"] = "text";
            @__ctrl.Name = "displayName";
            @__ctrl.ID = "displayName";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("required", "true");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "nospecialsigns");
            @__ctrl.MaxLength = 40;
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the optional description input as the fourth child (Controls[3]), capped at 1000
        /// characters. The OK button's enable check does not look at it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputText @__BuildControldescription() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.description = @__ctrl;
            @__ctrl.Attributes["type"] = "text";
            @__ctrl.Name = "description";
            @__ctrl.ID = "description";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "nospecialsigns");
            @__ctrl.MaxLength = 1000;
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the cloud login form, stores it in addCloudConfigurationForm and adds the four
        /// inputs as its children. It is the third form added to the page, so page child 2 is the
        /// index the addcloudconfiguration branch renders.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControladdCloudConfigurationForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.addCloudConfigurationForm = @__ctrl;
            @__ctrl.ID = "addCloudConfigurationForm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 465px;");
            // The four inputs are added in the order login, password, displayName, description.
            // The render method reaches them by position, so changing this order would place each
            // input under the wrong label.
            System.Web.UI.HtmlControls.HtmlInputText @__parser = this.@__BuildControllogin();
            System.Web.UI.IParserAccessor @__parserAccessor = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parserAccessor.AddParsedSubObject(@__parser);
            System.Web.UI.HtmlControls.HtmlInputPassword @__parser1 = this.@__BuildControlpassword();
            @__parserAccessor.AddParsedSubObject(@__parser1);
            System.Web.UI.HtmlControls.HtmlInputText @__parser2 = this.@__BuildControldisplayName();
            @__parserAccessor.AddParsedSubObject(@__parser2);
            System.Web.UI.HtmlControls.HtmlInputText @__parser3 = this.@__BuildControldescription();
            @__parserAccessor.AddParsedSubObject(@__parser3);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderaddCloudConfigurationForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes a four-column table. The rows after email and password carry class
        /// loginSucceededField and start hidden until the authenticate call succeeds. The site
        /// select is written empty, and the login script fills it from the reply.
        /// </summary>
        private void @__RenderaddCloudConfigurationForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <table cellspacing=\"1\" cellpadding=\"1\">\r\n            <tbody>\r\n          " +
                    "      <tr>\r\n                    <td>\r\n                        <label for=\"login\">E" +
                    "mail: </label>\r\n                    </td>\r\n                    <td>\r\n               " +
                    "         ");
            // Child 0 of the form is the email input built by __BuildControllogin.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n                    </td>\r\n                    <td>\r\n                        <im" +
                    "g class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1The email address of your account o" +
                    "n the cloud platform.\" />\r\n                    </td>\r\n                    <td></td>\r" +
                    "\n                </tr>\r\n                <tr>\r\n                    <td>\r\n             " +
                    "           <label for=\"password\">Password: </label>\r\n                    </td>\r\n    " +
                    "                <td>\r\n                        ");
            // Child 1 is the password input.
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n                    </td>\r\n                    <td>\r\n                        <im" +
                    "g class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            // The show-password link's rel names the input id that the toggle script replaces, so
            // rel must stay equal to the password input's id.
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1The password of your account on the" +
                    " cloud platform.\" />\r\n                    </td>\r\n                    <td>\r\n          " +
                    "              &nbsp;<a href=\"#\" class=\"togglePasswordMode\" rel=\"password\" id=\"toggleClo" +
                    "udPassword\" style=\"width: 95px;\">Show password</a>\r\n                    </td>\r\n      " +
                    "          </tr>\r\n                <tr class=\"loginSucceededField\" style=\"display: none;" +
                    "\">\r\n                    <td>\r\n                        <label for=\"displayName\">Inst" +
                    "allation: </label>\r\n                    </td>\r\n                    <td>\r\n               " +
                    "         ");
            // Child 2 is the installation name input, inside a row that stays hidden until login
            // succeeds.
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("\r\n                    </td>\r\n                    <td>\r\n                        <im" +
                    "g class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This name will be used to identify th" +
                    "is installation in the cloud interface.\" />\r\n                    </td>\r\n                " +
                    "    <td></td>\r\n                </tr>\r\n                <tr class=\"loginSucceededField\"" +
                    " style=\"display: none;\">\r\n                    <td>\r\n                        <label f" +
                    "or=\"description\">Description: </label>\r\n                    </td>\r\n                  " +
                    "  <td>\r\n                        ");
            // Child 3 is the description input.
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("\r\n                    </td>\r\n                    <td>\r\n                        <im" +
                    "g class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This description will be used to ide" +
                    "ntify this installation in the cloud interface.\" />\r\n                    </td>\r\n     " +
                    "               <td></td>\r\n                </tr>\r\n                <tr class=\"loginSucc" +
                    "eededField\" style=\"display: none;\">\r\n                    <td>\r\n                     " +
                    "   <label for=\"sites\">Site: </label>\r\n                    </td>\r\n                  " +
                    "  <td>\r\n                        <select title=\"sites\" id=\"sites\" name=\"sites\" class" +
                    "=\"required\"></select>\r\n                    </td>\r\n                    <td>\r\n        " +
                    "                <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            // The refresh image and the create-site link are part of the site row. The login
            // script shows them only when the reply holds no sites, and clicking the refresh image
            // repeats the authenticate call.
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This is the site this installation" +
                    " will sync with. Your installation can sync with an empty site or a site that has o" +
                    "ther Hybrid installations in it.\" />\r\n                    </td>\r\n                   " +
                    " <td>\r\n                        <img id=\"refreshSiteList\" style=\"cursor: pointer; margin" +
                    "-left: 5px;\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/refresh.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n                   " +
                    "     <span id=\"infoSpacing\">&nbsp;</span><a id=\"createSiteLink\" href=\"https://app.clo" +
                    "udplatform.example/create-site\" target=\"_blank\" style=\"width: 95px; cursor: pointer;\">Creat" +
                    "e Site</a>\r\n                    </td>\r\n                </tr>\r\n            </tbody>\r" +
                    "\n        </table>\r\n    ");
        }
        
        /// <summary>
        /// Builds the page's control tree: culture setup first, then the three forms in order, so
        /// they become page children 0, 1 and 2. __Render__control1 picks forms by those positions,
        /// so the order here fixes which action renders which form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.configuration_itassetdataplatform_itassetdataplatformactions_aspx @__ctrl) {
            // Runs before any form or input is created, so controls are built under the culture
            // InitializeCulture sets.
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__parser = this.@__BuildControlconfirmunlinkinstallationForm();
            System.Web.UI.IParserAccessor @__parserAccessor = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parserAccessor.AddParsedSubObject(@__parser);
            System.Web.UI.HtmlControls.HtmlForm @__parser1 = this.@__BuildControlCheckPrerequisitesForm();
            @__parserAccessor.AddParsedSubObject(@__parser1);
            System.Web.UI.HtmlControls.HtmlForm @__parser2 = this.@__BuildControladdCloudConfigurationForm();
            @__parserAccessor.AddParsedSubObject(@__parser2);
            // The page itself renders through __Render__control1 instead of writing all three
            // children, which is how only one form reaches the output.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Chooses what to write from the action value, and only for a non-postback request. Each
        /// branch writes a style block and script, then renders one child form. On a postback, or
        /// for any other action, including the ones the scripts post back with, nothing is written
        /// here.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Confirm-unlink branch: renders child 0.
            if (((Request["action"] == "confirmunlinkinstallation") 
                        && (IsPostBack != true))) {
                // The script hides the dialog's OK button, relabels it "Delete Data" and adds a
                // Confirm button. Confirm swaps the prompt text, removes Cancel, shows OK and adds
                // Keep Data. Keep Data sets keepdata to 1 and clicks OK for the user. Any OK click
                // disables both OK and Keep Data. Each handler is bound on document after an off
                // call with the same event and selector, so reloading this content into the same
                // page does not stack duplicate handlers.
                @__w.Write("\r\n    <style type=\"text/css\">\r\n        .ui-dialog .customDialogButton {\r\n   " +
                        "         color: #ffffff;\r\n            background: #0571A6;\r\n            border: " +
                        "solid 1px #045A8B;\r\n            color: #FFFFFF;\r\n            border-radius: 3px 3px" +
                        " 3px 3px;\r\n            font-size: 12px;\r\n            line-height: 1.35;\r\n            " +
                        "font-weight: 700;\r\n        }\r\n        #confirmUnsyncButton {\r\n            width: 73" +
                        "px;\r\n        }\r\n        #keepButton {\r\n            width: 90px;\r\n        }\r\n   " +
                        " </style>\r\n\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(fun" +
                        "ction () {\r\n            $(\'.ui-dialog #dialogOK > span\').text(\"Delete Data\");\r\n   " +
                        "         $(\'.ui-dialog #dialogOK\').hide();\r\n            $(\'.ui-dialog #dialogOK\')." +
                        "after(\'<a id=\"confirmUnsyncButton\" class=\"ui-button ui-widget ui-state-default ui-co" +
                        "rner-all ui-button-text-only customDialogButton\"><span class=\"ui-button-text\">Confi" +
                        "rm</span></a>\');\r\n        });\r\n\r\n        $(document).off(\'click\', \'#confirmUnsyn" +
                        "cButton\');\r\n        $(document).on(\'click\', \'#confirmUnsyncButton\', function(e) {\r\n" +
                        "            e.preventDefault();\r\n            $(\'#confirmUnlinkText\').hide();\r\n    " +
                        "        $(\'#keepDataText\').show();\r\n            $(\'#confirmUnsyncButton\').remove();" +
                        "\r\n            $(\'.ui-dialog #dialogCancel\').remove();\r\n            $(\'.ui-dialog #d" +
                        "ialogOK\').show().after(\'<a id=\"keepButton\" class=\"ui-button ui-widget ui-state-defau" +
                        "lt ui-corner-all ui-button-text-only customDialogButton\"><span class=\"ui-button-text" +
                        "\">Keep Data</span></a>\');\r\n        });\r\n\r\n        $(document).off(\'click\', \'#keep" +
                        "Button\');\r\n        $(document).on(\'click\', \'#keepButton\', function (e) {\r\n          " +
                        "  e.preventDefault();\r\n            $(\'#keepdata\').val(\'1\');\r\n            $(this)." +
                        "attr(\'disabled\', \'disabled\').addClass(\'ui-state-disabled\');\r\n            $(\'.ui-di" +
                        "alog #dialogOK\').trigger(\'click\');\r\n            $(\'.ui-dialog #dialogOK\').attr(\'di" +
                        "sabled\', \'disabled\').addClass(\'ui-state-disabled\');\r\n        });\r\n\r\n        $(do" +
                        "cument).off(\'click\', \'.ui-dialog #dialogOK\');\r\n        $(document).on(\'click\', \'.u" +
                        "i-dialog #dialogOK\', function (e) {\r\n            $(this).attr(\'disabled\', \'disabled" +
                        "\').addClass(\'ui-state-disabled\');\r\n            $(\'#keepButton\').attr(\'disabled\', \'" +
                        "disabled\').addClass(\'ui-state-disabled\');\r\n        });\r\n    </script>\r\n\r\n    ");
                // Renders page child 0, the confirm-unlink form, after its script.
                parameterContainer.Controls[0].RenderControl(@__w);
                @__w.Write("\r\n");
            }
            else {
                // Prerequisite-check branch: renders child 1.
                if (((IsPostBack != true) 
                            && (Request["action"] == "checkprerequisites"))) {
                    // The script drives the checks on the client. retryPrerequisiteChecks resets
                    // every row to the spinner and posts retryprerequisitechecks, then polls
                    // checkprerequisiteresults. Each reply marks rows with staggered timers.
                    // finishPrerequisiteChecks then shows success and enables OK, shows the error
                    // text with Retry, or schedules another poll. All row and finish updates are
                    // skipped when the selected server has changed since the request was sent.
                    @__w.Write("\r\n    <style type=\"text/css\">\r\n        #DialogLoader {\r\n            overfl" +
                            "ow-x: hidden;\r\n        }\r\n        .ui-dialog .customDialogButton {\r\n         " +
                            "   color: #ffffff;\r\n            background: #0571A6;\r\n            border: sol" +
                            "id 1px #045A8B;\r\n            color: #FFFFFF;\r\n            border-radius: 3px 3px" +
                            " 3px 3px;\r\n            font-size: 12px;\r\n            line-height: 1.35;\r\n       " +
                            "     font-weight: 700;\r\n        }\r\n        .ui-dialog .ui-dialog-buttonset {\r\n" +
                            "            float: left;\r\n            width: 500px;\r\n        }\r\n        .ui-d" +
                            "ialog .ui-dialog-buttonset #dialogCancel {\r\n            margin-left: 15px;\r\n" +
                            "        }\r\n        .ui-dialog .ui-dialog-buttonset #nextButton {\r\n            fl" +
                            "oat: right;\r\n        }\r\n        .ui-dialog .ui-dialog-buttonset #dialogOK, .ui-" +
                            "dialog .ui-dialog-buttonset #dialogRetry {\r\n            float: right;\r\n        " +
                            "}\r\n        .ui-dialog .ui-dialog-buttonset #dialogRetry {\r\n            margin-lef" +
                            "t: 15px;\r\n            background-color: rgb(245, 245, 245);\r\n            color" +
                            ": #333333 !important;\r\n            border-color: #CCCCCC #CCCCCC #BBBBBB;\r\n   " +
                            "     }\r\n        #CheckPrerequisitesForm table a {\r\n            color: #ff0000" +
                            ";\r\n            text-decoration: underline;\r\n        }\r\n    </style>\r\n\r\n    <s" +
                            "cript type=\"text/javascript\">\r\n        var checkPrerequisiteResultsTimeout;\r\n" +
                            "        $(document).ready(function () {\r\n            ");
                    // Same test that hides the checks panel. When it holds, OK is hidden and a
                    // disabled Next button is added; picking a non-empty server enables Next, and
                    // pressing it swaps the panels and starts the checks.
                    if (((Request["changeserver"] == "1") 
                                || (this.ScanServers.Count > 1))) {
                        @__w.Write("\r\n                $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').hide();\r" +
                                "\n                $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').after(\'<a i" +
                                "d=\"nextButton\" class=\"ui-button ui-widget ui-state-default ui-corner-all u" +
                                "i-button-text-only ui-state-disabled customDialogButton\" disabled=\"disabled\"" +
                                "><span class=\"ui-button-text\">Next</span></a>\');\r\n            ");
                    }
                    else {
                        // Otherwise, with one preselected server or none, the checks start as soon
                        // as the document is ready, with no Next step.
                        @__w.Write("\r\n                StartPrerequisiteChecks();\r\n            ");
                    }
                    // StartPrerequisiteChecks calls retryPrerequisiteChecks, retitles the dialog,
                    // disables and shows OK, and appends a hidden Retry button after OK. It also
                    // schedules its own first results poll after 5000 ms, stored in the shared
                    // checkPrerequisiteResultsTimeout variable that retryPrerequisiteChecks clears
                    // at its start.
                    @__w.Write("\r\n        });\r\n\r\n        $(document).off(\'change\', \'#CheckPrerequisitesF" +
                            "orm #scanServerSelect\');\r\n        $(document).on(\'change\', \'#CheckPrerequisit" +
                            "esForm #scanServerSelect\', function () {\r\n            if ($(this).val() === \'\'" +
                            ") {\r\n                $(\'.ui-dialog .ui-dialog-buttonset #nextButton\').addClas" +
                            "s(\'ui-state-disabled\');\r\n                $(\'.ui-dialog .ui-dialog-buttonset #n" +
                            "extButton\').attr(\'disabled\', \'disabled\');\r\n            }\r\n            else {" +
                            "\r\n                $(\'.ui-dialog .ui-dialog-buttonset #nextButton\').removeClass" +
                            "(\'ui-state-disabled\');\r\n                $(\'.ui-dialog .ui-dialog-buttonset #ne" +
                            "xtButton\').removeAttr(\'disabled\');\r\n            }\r\n        });\r\n\r\n        $(" +
                            "document).off(\'click\', \'.ui-dialog .ui-dialog-buttonset #nextButton\');\r\n     " +
                            "   $(document).on(\'click\', \'.ui-dialog .ui-dialog-buttonset #nextButton\', func" +
                            "tion(e) {\r\n            e.preventDefault();\r\n            if ($(\'#scanServerSele" +
                            "ct\').val() !== \'\') {\r\n                $(\'#selectSyncServerFormPart\').hide();\r\n " +
                            "               $(\'#showPrerequisitesFormPart\').show();\r\n                $(this" +
                            ").hide();\r\n                StartPrerequisiteChecks();\r\n            }\r\n      " +
                            "  });\r\n\r\n        function StartPrerequisiteChecks() {\r\n            retryPrerequ" +
                            "isiteChecks();\r\n\r\n            $(\'.ui-dialog-title\').text(\'Sync Service prerequi" +
                            "site checks\');\r\n\r\n            $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').add" +
                            "Class(\'ui-state-disabled\');\r\n            $(\'.ui-dialog .ui-dialog-buttonset #dia" +
                            "logOK\').prop(\'disabled\', true);\r\n            $(\'.ui-dialog .ui-dialog-buttonset" +
                            " #dialogOK\').show();\r\n\r\n            var retryButton = $(\'<button type=\"button\" " +
                            "id=\"dialogRetry\" class=\"ui-button ui-widget ui-state-default ui-corner-all ui-bu" +
                            "tton-text-only\" role=\"button\" aria-disabled=\"false\" style=\"display: none;\"><span" +
                            " class=\"ui-button-text\">Retry</span></button>\');\r\n            $(\'.ui-dialog .ui" +
                            "-dialog-buttonset #dialogOK\').after(retryButton);\r\n\r\n            checkPrerequisiteR" +
                            "esultsTimeout = setTimeout(function () { checkPrerequisiteResults(); }, 5000);\r\n    " +
                            "    }\r\n\r\n        function checkPrerequisiteResults() {\r\n            var currentSer" +
                            "verName = $(\'#CheckPrerequisitesForm #scanServerSelect\').val();\r\n            $.pos" +
                            "t(\'");
                    // Polls results for the selected server. Each AddedRows entry pairs a row
                    // number with a status. For '-1' nothing is counted; otherwise a found row
                    // gets a timer 800 ms later than the last ('0' success, any other value
                    // failure), and a missing row counts as success. Example: statuses '0', '1',
                    // '-1' give timers at 800 and 1600 ms, success 1, failure 1, length 3. Since 2
                    // ≠ 3, finishPrerequisiteChecks at 1600 ms polls again after 5000 ms.
                    @__w.Write(LS.General.PathPrefix());
                    // Before the rows are marked, the reply's named return values fill spans
                    // inside the form and decide, per class, whether a prerequisite's primary or
                    // alternate failure text shows. ServerRunning drives the service-down blocks
                    // and CorrectDatabaseRights the database-permission blocks, a '0' showing the
                    // alternate one; an empty or absent value leaves both as they were.
                    @__w.Write("configuration/ITAssetDataPlatform/ITAssetDataPlatformActions.aspx?action=checkpr" +
                            "erequisiteresults\', { servername: $(\'#CheckPrerequisitesForm #scanServerSelect\').v" +
                            "al() }, function (data) {\r\n                data = JSON.parse(data);\r\n         " +
                            "       if (!data.Error) {\r\n                    $(\'#CheckPrerequisitesForm .Serve" +
                            "rName\').text($(\'#CheckPrerequisitesForm #scanServerSelect\').val());\r\n            " +
                            "        if (data.ReturnValues.LicenseError !== undefined && data.ReturnValues.Li" +
                            "censeError !== \'\') $(\'#CheckPrerequisitesForm #LicenseError\').html(data.ReturnVa" +
                            "lues.LicenseError);\r\n                    if (data.ReturnValues.MinVersion !== un" +
                            "defined && data.ReturnValues.MinVersion !== \'\') $(\'#CheckPrerequisitesForm #MinVe" +
                            "rsion\').text(data.ReturnValues.MinVersion);\r\n                    if (data.ReturnV" +
                            "alues.ServerVersion !== undefined && data.ReturnValues.ServerVersion !== \'\') $(\'#" +
                            "CheckPrerequisitesForm #ServerVersion\').text(data.ReturnValues.ServerVersion);\r" +
                            "\n                    if (data.ReturnValues.AvailableSpace !== undefined && data.Re" +
                            "turnValues.AvailableSpace !== \'\')  $(\'#CheckPrerequisitesForm #AvailableSpace\').te" +
                            "xt(data.ReturnValues.AvailableSpace);\r\n                    if (data.ReturnValues." +
                            "RequiredSpace !== undefined && data.ReturnValues.RequiredSpace !== \'\') $(\'#Check" +
                            "PrerequisitesForm #RequiredSpace\').text(data.ReturnValues.RequiredSpace);\r\n\r\n     " +
                            "               if (data.ReturnValues.ServerRunning !== undefined && data.ReturnV" +
                            "alues.ServerRunning !== \'\') {\r\n                        if (data.ReturnValues.Ser" +
                            "verRunning === \'0\') {\r\n                            $(\'#CheckPrerequisitesFo" +
                            "rm .prerequisiteFailureDescriptionServiceDown\').prev().hide();\r\n                " +
                            "            $(\'#CheckPrerequisitesForm .prerequisiteFailureDescriptionServiceDo" +
                            "wn\').show();\r\n                        }\r\n                        else {\r\n       " +
                            "                     $(\'#CheckPrerequisitesForm .prerequisiteFailureDescriptionS" +
                            "erviceDown\').prev().show();\r\n                            $(\'#CheckPrerequisitesFo" +
                            "rm .prerequisiteFailureDescriptionServiceDown\').hide();\r\n                        " +
                            "}\r\n                    }\r\n\r\n                    if (data.ReturnValues.CorrectData" +
                            "baseRights !== undefined && data.ReturnValues.CorrectDatabaseRights !== \'\') {\r\n " +
                            "                       if (data.ReturnValues.CorrectDatabaseRights === \'0\') {\r\n   " +
                            "                         $(\'#CheckPrerequisitesForm .prerequisiteFailureDescript" +
                            "ionDbPermissions\').prev().hide();\r\n                            $(\'#CheckPrerequisi" +
                            "tesForm .prerequisiteFailureDescriptionDbPermissions\').show();\r\n                 " +
                            "       }\r\n                        else {\r\n                            $(\'#CheckPrerequ" +
                            "isitesForm .prerequisiteFailureDescriptionDbPermissions\').prev().show();\r\n       " +
                            "                     $(\'#CheckPrerequisitesForm .prerequisiteFailureDescriptionDb" +
                            "Permissions\').hide();\r\n                        }\r\n                    }\r\n\r\n  " +
                            "                  var success = 0;\r\n                    var failure = 0;\r\n       " +
                            "             var startTimeout = 0;\r\n                    for (var i = 0; i < data.Ad" +
                            "dedRows.length; i++) {\r\n                        if (data.AddedRows[i][1] !== \'-" +
                            "1\') {\r\n                            var tableRow = $(\'#CheckPrerequisitesForm tab" +
                            "le tr#prerequisite\' + data.AddedRows[i][0]);\r\n                            if (tableR" +
                            "ow.length > 0) {\r\n                                startTimeout += 800;\r\n                " +
                            "                if (data.AddedRows[i][1] === \'0\') {\r\n                               " +
                            "     setTimeout(setSuccess, startTimeout, tableRow, currentServerName);\r\n          " +
                            "                          success++;\r\n                                }\r\n         " +
                            "                       else {\r\n                                    setTimeout(setFa" +
                            "ilure, startTimeout, tableRow, currentServerName);\r\n                               " +
                            "     failure++;\r\n                                }\r\n                            }\r\n    " +
                            "                        else {\r\n                                success++;\r\n    " +
                            "                        }\r\n                        }\r\n                    }\r\n\r\n     " +
                            "               checkPrerequisiteResultsTimeout = setTimeout(finishPrerequisiteChe" +
                            "cks, startTimeout, success, failure, data.AddedRows.length, currentServerName);\r\n  " +
                            "              }\r\n            });\r\n        }\r\n\r\n        $(document).off(\'click" +
                            "\', \'#dialogRetry\');\r\n        $(document).on(\'click\', \'#dialogRetry\', function " +
                            "(e) {\r\n            e.preventDefault();\r\n            retryPrerequisiteChecks();\r\n" +
                            "        });\r\n\r\n        function retryPrerequisiteChecks() {\r\n            clearTim" +
                            "eout(checkPrerequisiteResultsTimeout);\r\n            var prerequisitesTable = $(" +
                            "\'#CheckPrerequisitesForm table\');\r\n            prerequisitesTable.find(\'.prerequi" +
                            "siteFailure\').hide();\r\n            prerequisitesTable.find(\'.prerequisiteSuccess\').h" +
                            "ide();\r\n            prerequisitesTable.find(\'.prerequisiteVerifying\').show();\r\n   " +
                            "         $(\'#CheckPrerequisitesForm #prerequisiteError\').hide();\r\n            $(\'#" +
                            "dialogRetry\').hide();\r\n            $(\'#CheckPrerequisitesForm #prerequisiteInfo\').show(" +
                            ");\r\n            $.post(\'");
                    // Retry posts the selected server name plus switchingsyncer, which carries
                    // this request's changeserver value, and schedules a results poll after 1000
                    // ms unless the reply reports an error.
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("configuration/ITAssetDataPlatform/ITAssetDataPlatformActions.aspx?action=retrypr" +
                            "erequisitechecks\', { servername: $(\'#CheckPrerequisitesForm #scanServerSelect\').va" +
                            "l(), switchingsyncer: \'");
                    // The changeserver value is URL-encoded before it is placed inside the
                    // single-quoted script string. An absent value produces an empty string there.
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["changeserver"]));
                    @__w.Write("\' }, function (data) {\r\n                if (data.Error) {\r\n                   " +
                            " CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                }\r\n                els" +
                            "e {\r\n                    checkPrerequisiteResultsTimeout = setTimeout(function () " +
                            "{ checkPrerequisiteResults(); }, 1000);\r\n                }\r\n            });\r\n  " +
                            "      }\r\n\r\n        function setSuccess(tableRow, serverName) {\r\n            if " +
                            "(serverName === $(\'#CheckPrerequisitesForm #scanServerSelect\').val()) {\r\n          " +
                            "      tableRow.find(\'.prerequisiteSuccess\').show();\r\n                tableRow.find" +
                            "(\'.prerequisiteFailure\').hide();\r\n                tableRow.find(\'.prerequisiteVerify" +
                            "ing\').hide();\r\n            }\r\n        }\r\n\r\n        function setFailure(tableRow" +
                            ", serverName) {\r\n            if (serverName === $(\'#CheckPrerequisitesForm #scanSe" +
                            "rverSelect\').val()) {\r\n                tableRow.find(\'.prerequisiteSuccess\').hide()" +
                            ";\r\n                tableRow.find(\'.prerequisiteFailure\').show();\r\n               " +
                            " tableRow.find(\'.prerequisiteVerifying\').hide();\r\n                tableRow.next().s" +
                            "how();\r\n            }\r\n        }\r\n\r\n        function finishPrerequisiteChecks(" +
                            "success, failure, length, serverName) {\r\n            if (serverName === $(\'#Check" +
                            "PrerequisitesForm #scanServerSelect\').val()) {\r\n                if (success === le" +
                            "ngth) {\r\n                    $(\'#CheckPrerequisitesForm #prerequisiteError\').hide();\r\n " +
                            "                   $(\'#CheckPrerequisitesForm #prerequisiteSuccess\').show();\r\n  " +
                            "                  $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').removeClass(\'ui" +
                            "-state-disabled\');\r\n                    $(\'.ui-dialog .ui-dialog-buttonset #dia" +
                            "logOK\').prop(\'disabled\', false);\r\n                    $(\'#CheckPrerequisitesForm " +
                            "#prerequisiteInfo\').hide();\r\n                }\r\n                else if (failure +" +
                            " success === length) {\r\n                    $(\'#CheckPrerequisitesForm #prerequ" +
                            "isiteSuccess\').hide();\r\n                    $(\'#CheckPrerequisitesForm #prerequi" +
                            "siteError\').show();\r\n                    $(\'.ui-dialog .ui-dialog-buttonset #dia" +
                            "logRetry\').show();\r\n                    $(\'#CheckPrerequisitesForm #prerequisit" +
                            "eInfo\').hide();\r\n                }\r\n                else {\r\n                  " +
                            "  setTimeout(function () { checkPrerequisiteResults(); }, 5000);\r\n                " +
                            "}\r\n            }\r\n        }\r\n    </script>\r\n\r\n    ");
                    // Renders page child 1, the prerequisite form, after its script.
                    parameterContainer.Controls[1].RenderControl(@__w);
                    @__w.Write("\r\n");
                }
                else {
                    // Cloud login branch: renders child 2.
                    if (((Request["action"] == "addcloudconfiguration") 
                                && (IsPostBack != true))) {
                        // Reads the license object from the cache and casts it to LS.License. Its
                        // members are read right away, so the entry must be present: a null would
                        // throw on the first member access.
                        LS.License licenseInfo = ((LS.License)(LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.LicenseInfo)));
                        // Builds a query-style string from four license fields and the session's
                        // "assetcount" entry, then takes its UTF-8 bytes. For example, assetlimit
                        // 500 and assetcount 120 contribute "&assetlimit=500&assetcount=120".
                        // SessionObjects must be a Dictionary<string, object> holding that key, or
                        // the cast or indexer throws.
                        byte[] encodedAccessBytes = System.Text.Encoding.UTF8.GetBytes(((("pid=" 
                                        + (licenseInfo.OrderReference + ("&email=" 
                                            + (licenseInfo.Orderedby + ("&licensetype=" 
                                                + (licenseInfo.Edition + ("&assetlimit=" 
                                                    + (licenseInfo.Assets + ("&assetcount=" 
                                                        + ((System.Collections.Generic.Dictionary<string, object>)(LS.User.Current().SessionObjects))["assetcount"]))))))))))));
                        // Base64 of those bytes becomes the data parameter of the Get Access link
                        // written into the script below.
                        string encodedAccess = System.Convert.ToBase64String(encodedAccessBytes);
                        // On ready, the script hides OK, prepends the Get Access link to the
                        // button pane and adds a Login button before Cancel. Login or the refresh
                        // image disables the dialog buttons and posts the email and password. On
                        // error it reopens the fields and clears the site list. On success it
                        // locks both fields read-only, shows the hidden rows and fills the sites.
                        // Pressing Enter in the password field clicks Login while Login is
                        // visible.
                        @__w.Write("\r\n\r\n    <style type=\"text/css\">\r\n        .ui-dialog .customDialogButton {\r\n" +
                                "            color: #ffffff;\r\n            background: #0571A6;\r\n            bo" +
                                "rder: solid 1px #045A8B;\r\n            color: #FFFFFF;\r\n            border-ra" +
                                "dius: 3px 3px 3px 3px;\r\n            font-size: 12px;\r\n            line-height" +
                                ": 1.35;\r\n            font-weight: 700;\r\n        }\r\n        #addCloudConfigu" +
                                "rationForm table tr td:first-child {\r\n            width: 80px;\r\n        }\r\n " +
                                "       #addCloudConfigurationForm table input, #addCloudConfigurationForm ta" +
                                "ble select {\r\n            width: 250px;\r\n        }\r\n    </style>\r\n    <scr" +
                                "ipt type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n     " +
                                "       $(\'.ui-dialog .ui-dialog-buttonset .dialogOK\').hide();\r\n            var" +
                                " anchorTag = \'<a href=\"https://content.cloudplatform.example/request-access?data=");
                        // The Base64 text is HTML-encoded because it sits inside an attribute of
                        // markup held in a script string.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(encodedAccess));
                        @__w.Write("\" rel=\"getAccess\" class=\"btn AddForm\" title=\"Get Access\" target=\"_blank\">G" +
                                "et Access</a>\';\r\n            $($(\'.ui-dialog-buttonpane\')[0]).prepend(ancho" +
                                "rTag);\r\n\r\n            $(\'.ui-dialog .ui-dialog-buttonset .dialogCancel\').bef" +
                                "ore(\'<a id=\"loginButton\" class=\"ui-button ui-widget ui-state-default ui-corner" +
                                "-all ui-button-text-only customDialogButton\"><span class=\"ui-button-text\">Login" +
                                "</span></a>\');\r\n        });\r\n\r\n        //Show Hide password\r\n        $(docu" +
                                "ment).off(\'click\', \'#addCloudConfigurationForm #toggleCloudPassword\');\r\n      " +
                                "  $(document).on(\'click\', \'#addCloudConfigurationForm #toggleCloudPassword\', f" +
                                "unction (event) {\r\n            event.preventDefault();\r\n            if ($(\'" +
                                "#\' + event.target.rel).attr(\'type\') === \'password\') {\r\n                var te" +
                                "xt = $(\'#\' + event.target.rel).val();\r\n                $(\"#\" + event.target" +
                                ".rel).after(\'<input type=\"text\" id=\"\' + event.target.rel + \'\" value=\"\" name=" +
                                "\"\' + event.target.rel + \'\"/>\');\r\n                $(\'#\' + event.target.rel)" +
                                ".remove();\r\n                $(\'#\' + event.target.rel).val(text);\r\n          " +
                                "      $(\'#\' + event.target.id).html(\'Hide Password\');\r\n            }\r\n     " +
                                "       else if ($(\'#\' + event.target.rel).attr(\'type\') === \'text\') {\r\n    " +
                                "            var text = $(\'#\' + event.target.rel).val();\r\n                $(\'#" +
                                "\' + event.target.rel).after(\'<input type=\"password\" id=\"\' + event.target.rel" +
                                " + \'\" value=\"\" name=\"\' + event.target.rel + \'\"/>\');\r\n                $(\'#" +
                                "\' + event.target.rel).remove();\r\n                $(\'#\' + event.target.rel" +
                                ").val(text);\r\n                $(\'#\' + event.target.id).html(\"Show Password\")" +
                                ";\r\n            }\r\n            else {\r\n                CustomAlert(\"error show" +
                                "ing/hiding password\", \"Error\", \"error\");\r\n            }\r\n        });\r\n\r\n" +
                                "        $(document).off(\'click\', \'.ui-dialog .ui-dialog-buttonset #loginButton" +
                                ", #addCloudConfigurationForm #refreshSiteList\');\r\n        $(document).on(\'c" +
                                "lick\', \'.ui-dialog .ui-dialog-buttonset #loginButton, #addCloudConfiguration" +
                                "Form #refreshSiteList\', function (e) {\r\n            e.preventDefault();\r\n " +
                                "           enableDisableOkButton();\r\n            $(\'.ui-dialog .ui-dialog-b" +
                                "uttonset #loginButton\').addClass(\'ui-state-disabled\');\r\n            $(\'.ui-d" +
                                "ialog .ui-dialog-buttonset .dialogOK\').prop(\'disabled\', true);\r\n            $" +
                                "(\'.ui-dialog .ui-dialog-buttonset .dialogCancel\').addClass(\'ui-state-disabled\'" +
                                ");\r\n            $(\'.ui-dialog .ui-dialog-buttonset .dialogCancel\').prop(\'di" +
                                "sabled\', true);\r\n            $(\'#addCloudConfigurationForm #refreshSiteList\')." +
                                "prop(\'disabled\', true);\r\n            $.post(\'");
                        // Fills the site list from the reply. With more than one site, a "None
                        // selected..." entry with an empty value comes first; exactly one site is
                        // selected for the user; with none, a red "No Valid Sites Available" entry
                        // appears along with the refresh and create-site controls. Before the
                        // fields are locked, a password shown as text is toggled back to a masked
                        // input.
                        @__w.Write(LS.General.PathPrefix());
                        // enableDisableOkButton enables OK only when the trimmed installation name
                        // and the selected site value are both non-empty. It runs on change and
                        // keyup of the name, on change of the site, and after each authenticate
                        // reply. For example, with one site returned and a name entered, OK is
                        // enabled at once.
                        @__w.Write("configuration/ITAssetDataPlatform/ITAssetDataPlatformActions.aspx?action=auth" +
                                "enticate\',\r\n                {\r\n                    login: $(\'#addCloudCon" +
                                "figurationForm #login\').val(),\r\n                    pw: $(\'#addCloudConfigura" +
                                "tionForm #password\').val()\r\n                }, function (data) {\r\n           " +
                                "         data = JSON.parse(data);\r\n                    if (data.Error) {\r\n   " +
                                "                     CustomAlert(data.Emsg, \'Error\', \'error\');\r\n\r\n           " +
                                "             $(\'#addCloudConfigurationForm #toggleCloudPassword\').show();" +
                                "\r\n                        $(\'#addCloudConfigurationForm #login\').removeAttr(" +
                                "\'readonly\');\r\n                        $(\'#addCloudConfigurationForm #passwor" +
                                "d\').removeAttr(\'readonly\');\r\n                        $(\'#addCloudConfigurati" +
                                "onForm .loginSucceededField\').hide();\r\n                        $(\'.ui-dialog ." +
                                "ui-dialog-buttonset #loginButton\').show();\r\n                        $(\'.ui-d" +
                                "ialog .ui-dialog-buttonset .dialogOK\').hide();\r\n\r\n                        var " +
                                "sitesList = $(\'#addCloudConfigurationForm #sites\');\r\n                        s" +
                                "itesList.find(\'option\').remove();\r\n                    } else {\r\n            " +
                                "            if ($(\'#addCloudConfigurationForm #password\').attr(\'type\') === \'" +
                                "text\') {\r\n                            $(\'#addCloudConfigurationForm #toggleC" +
                                "loudPassword\').trigger(\'click\');\r\n                        }\r\n              " +
                                "          $(\'#addCloudConfigurationForm #toggleCloudPassword\').hide();\r\n    " +
                                "                    $(\'#addCloudConfigurationForm #login\').attr(\'readonly\', \'r" +
                                "eadonly\');\r\n                        $(\'#addCloudConfigurationForm #password" +
                                "\').attr(\'readonly\', \'readonly\');\r\n                        $(\'#addCloudConfig" +
                                "urationForm .loginSucceededField\').show();\r\n                        $(\'.ui-dialo" +
                                "g .ui-dialog-buttonset #loginButton\').hide();\r\n                        $(\'.ui-di" +
                                "alog .ui-dialog-buttonset .dialogOK\').show();\r\n\r\n                        var " +
                                "sitesList = $(\'#addCloudConfigurationForm #sites\');\r\n                        s" +
                                "itesList.find(\'option\').remove();\r\n                        if (data.ReturnVal" +
                                "ues.Sites.length > 1) {\r\n                            sitesList.append(\'<opti" +
                                "on value=\"\">None selected...</option>\');\r\n                        }\r\n        " +
                                "                $.each(data.ReturnValues.Sites, function (index, value) {\r\n    " +
                                "                        sitesList.append($(\'<option></option>\').attr(\'value\'" +
                                ", value.Id).text(value.Name));\r\n                        });\r\n                " +
                                "        if (data.ReturnValues.Sites.length === 1) {\r\n                          " +
                                "  $(\'#addCloudConfigurationForm #sites option:first-child\').attr(\'selected\', \'" +
                                "selected\');\r\n                        }\r\n\r\n                        if (data.Re" +
                                "turnValues.Sites.length > 0) {\r\n                            sitesList.css(" +
                                "\'color\', \'inherit\');\r\n                            $(\'#refreshSiteList\').hid" +
                                "e();\r\n                            $(\'#createSiteLink\').hide();\r\n                " +
                                "        }\r\n                        else {\r\n                            sitesList.c" +
                                "ss(\'color\', \'#ff0000\');\r\n                            sitesList.append(\'<opt" +
                                "ion value=\"\">No Valid Sites Available</option>\');\r\n                         " +
                                "   $(\'#refreshSiteList\').show();\r\n                            $(\'#createSite" +
                                "Link\').show();\r\n                        }\r\n                    }\r\n\r\n        " +
                                "            enableDisableOkButton();\r\n                    $(\'.ui-dialog .ui-" +
                                "dialog-buttonset #loginButton\').removeClass(\'ui-state-disabled\');\r\n         " +
                                "           $(\'.ui-dialog .ui-dialog-buttonset #loginButton\').prop(\'disabled" +
                                "\', false);\r\n                    $(\'.ui-dialog .ui-dialog-buttonset .dialog" +
                                "Cancel\').removeClass(\'ui-state-disabled\');\r\n                    $(\'.ui-dialog" +
                                " .ui-dialog-buttonset .dialogCancel\').prop(\'disabled\', false);\r\n            " +
                                "        $(\'#addCloudConfigurationForm #refreshSiteList\').prop(\'disabled\', fal" +
                                "se);\r\n                });\r\n        });\r\n\r\n        function enableDisableOkB" +
                                "utton() {\r\n            if ($(\'#addCloudConfigurationForm #displayName\').val(" +
                                ").trim() !== \'\' && $(\'#addCloudConfigurationForm #sites\').val().trim() !== \'" +
                                "\') {\r\n                $(\'.ui-dialog .ui-dialog-buttonset .dialogOK\').removeCl" +
                                "ass(\'ui-state-disabled\');\r\n                $(\'.ui-dialog .ui-dialog-buttonse" +
                                "t .dialogOK\').removeAttr(\'disabled\');\r\n            }\r\n            else {\r" +
                                "\n                $(\'.ui-dialog .ui-dialog-buttonset .dialogOK\').addClass(\'ui" +
                                "-state-disabled\');\r\n                $(\'.ui-dialog .ui-dialog-buttonset .dial" +
                                "ogOK\').attr(\'disabled\', \'disabled\');\r\n            }\r\n        }\r\n\r\n        $(d" +
                                "ocument).off(\'change\', \'#addCloudConfigurationForm #displayName\');\r\n        " +
                                "$(document).on(\'change\', \'#addCloudConfigurationForm #displayName\', function " +
                                "() {\r\n            enableDisableOkButton();\r\n        });\r\n\r\n        $(document" +
                                ").off(\'change\', \'#addCloudConfigurationForm #sites\');\r\n        $(document).on" +
                                "(\'change\', \'#addCloudConfigurationForm #sites\', function () {\r\n            ena" +
                                "bleDisableOkButton();\r\n        });\r\n\r\n        $(document).off(\'keyup\', \'#add" +
                                "CloudConfigurationForm #displayName\');\r\n        $(document).on(\'keyup\', \'#add" +
                                "CloudConfigurationForm #displayName\', function () {\r\n            enableDisable" +
                                "OkButton();\r\n        });\r\n\r\n        $(document).off(\'keyup\', \'#addCloudConf" +
                                "igurationForm #password\');\r\n        $(document).on(\'keyup\', \'#addCloudConfig" +
                                "urationForm #password\', function (e) {\r\n            if (e.which == 13 && $" +
                                "(\'.ui-dialog .ui-dialog-buttonset #loginButton\').css(\'display\') !== \'none\') {" +
                                "\r\n                $(\'.ui-dialog .ui-dialog-buttonset #loginButton\').trigger(" +
                                "\'click\');\r\n            }\r\n        });\r\n    </script>\r\n    \r\n    ");
                        // Renders page child 2, the cloud login form, after its script.
                        parameterContainer.Controls[2].RenderControl(@__w);
                        @__w.Write("\r\n");
                    }
                }
            }
        }
        
        /// <summary>
        /// Runs the base initialization, then builds the control tree and registers the two tracked
        /// files. It depends on the constructor having already filled the static dependency list.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_itassetdataplatform_itassetdataplatformactions_aspx.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed number identifying this page type to the runtime.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1203511441;
        }
        
        /// <summary>
        /// Passes the request straight to the base page's processing, which runs the page lifecycle
        /// and, through it, the render methods above.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
