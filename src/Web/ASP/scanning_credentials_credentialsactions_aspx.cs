/*
 * Builds the HTML for a credentials dialog in one of three shapes, chosen by the "action" request
 * value: an edit form filled from the first row of the Credentials table, an empty add form whose
 * type-specific rows the browser shows or hides as the credential type changes, or a CSV import
 * form that posts into a hidden iframe. The constructor computes the file dependencies once for
 * the whole process. FrameworkInitialize then builds three HtmlForm children in a fixed order and
 * makes __Render__control1 the page's render method. That method writes script and style, then
 * renders one child by index (0 edit, 1 add, 2 import), so the order of children and those indexes
 * must stay in step. Each render sends no-cache headers, and a postback writes no body.
 */
namespace ASP {
    using LS;
    using LS.Enums;
    using LS.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.XPath;


    /// <summary>
    /// The page class. Credentials, ScanServers, Servers64Bit and the control fields assigned below
    /// (frmEditCredentials, addcredfrm, importForm, ScanSSHLink, FileText) are not declared in this
    /// class, so they come from configuration_Credentials_credentialsactions. The base class must
    /// fill the data members before rendering starts.
    /// </summary>
    public class scanning_credentials_credentialsactions_aspx : configuration_Credentials_credentialsactions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so one flag serves every instance of the page. It becomes true after the first
        /// constructor has stored the dependency list, and later constructors then skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built once in the constructor. FrameworkInitialize
        /// passes it to AddWrappedFileDependencies for each instance, so the constructor has to run
        /// before FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public scanning_credentials_credentialsactions_aspx() {
            // Set on every instance, before the static guard, because the virtual path is per
            // instance while the dependency list is shared.
            base.AppRelativeVirtualPath = "~/Scanning/Credentials/credentialsactions.aspx";
            if ((ASP.scanning_credentials_credentialsactions_aspx.@__initialized == false)) {
                string[] dependencies = new string[2];
                dependencies[0] = "~/Scanning/Credentials/credentialsactions.aspx";
                dependencies[1] = "~/Scanning/Credentials/credentialsactions.aspx.cs";
                // Both the markup file and its code file are listed. A change to either one
                // invalidates the page.
                ASP.scanning_credentials_credentialsactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.scanning_credentials_credentialsactions_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmEditCredentials() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;

            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.@frmEditCredentials = @__ctrl;

            // The delegate replaces the form's normal child rendering. The HTML written by
            // __Renderfrmeditcredentials lands between the form's own open and close tags.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderfrmeditcredentials));
            @__ctrl.Attributes.Add("class", "frmConfigPopup");
            @__ctrl.ID = "frmEditCredentials";
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the edit table for one stored credential. It reads only row 0 of Credentials, so
        /// the table needs at least one row, or the row indexer throws. The type read first decides
        /// every later branch: labels, which inputs exist, which are required, and which extra rows
        /// (Azure, Intune, ChromeOS, SNMP, SSH key, API URL, SCCM) appear. Secret fields never
        /// receive stored values; they are filled with "*****", and the page script clears that
        /// text on focus.
        /// </summary>
        private void @__Renderfrmeditcredentials(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n     ");

    // An unboxing cast, so the Credtype column must hold a value of the enum's underlying type. A
    // DBNull or a different numeric type would make the cast throw before any table markup is
    // written.
    LS.Enums.CredentialType type = (LS.Enums.CredentialType)Credentials.Rows[0]["Credtype"];

            __w.Write("\r\n<table id=\"editcredd\">\r\n<tr>\r\n    \r\n    ");

        // The license comes from the cache and is cast directly. The cache entry must be a
        // License, because a null result would throw on the HasAccessToFeatures call. Without
        // feature access, the types listed below get a warning icon next to "Type:".
        if (!((LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.CACHE_LICENSE)).HasAccessToFeatures()) 
        {
            // SCCM is in this list but not in the later list that embeds the FeatureError page. So
            // an SCCM credential on a restricted license shows the warning icon with no feature
            // message.
            if (type == LS.Enums.CredentialType.Mac
                || type == LS.Enums.CredentialType.Linux
                || type == LS.Enums.CredentialType.Aws
                || type == LS.Enums.CredentialType.Office365
                || type == LS.Enums.CredentialType.Azure
                || type == LS.Enums.CredentialType.Intune
                || type == LS.Enums.CredentialType.ChromeOs
                || type == LS.Enums.CredentialType.Nutanix
                || type == LS.Enums.CredentialType.SCCM) 
            {

            __w.Write("\r\n        <td>Type: <img alt=\"\" src=\"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/Warning16.png\" width=\"16\" height=\"16\" align=\"right\"/></td>\r\n    ");

        }
        else 
        {

            // Both fallbacks write the same plain label. Whether the license is restricted or the
            // type isn't listed, no warning icon is written.
            __w.Write("\r\n        <td>Type: </td>\r\n    ");

        }
    }
    else 
    {

            __w.Write("\r\n        <td>Type: </td>\r\n    ");

    }

            __w.Write("\r\n    <td><img alt=\"\" src=\"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/");

            // GetIcon supplies only the file name, and the path prefix plus "images/" is written
            // in front of it. For example, a prefix of "/" and an icon "windows16.png" give
            // "/images/windows16.png".
            __w.Write(LS.Enums.CredentialTypeMethods.GetIcon(type));

            __w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp;");

            __w.Write(System.Web.HttpUtility.HtmlEncode(type.GetDescription()));

            __w.Write("</td>\r\n    <td> \r\n        <img id=\"infoType\" class=\"popup\" width=\"16\" height=\"16\" align=\"absmiddle\" title=\"\" src=\"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/unknown16.png\" style=\"cursor: help;\" rel=\"i||");

            // The rel value is "i||" followed by the numeric type. The add form's script rebuilds
            // the same format from the selected option, so the help popup reads one format in both
            // forms.
            __w.Write(System.Web.HttpUtility.HtmlEncode(((int)(type))));

            __w.Write("\">\r\n    </td>\r\n</tr>\r\n<tr>\r\n    <td>Name: </td>\r\n    <td>\r\n        ");

        // Only the exact value "1" shows the name as plain text. No "name" input is written then,
        // so a post of this form carries no name field.
        if (!string.IsNullOrEmpty(Request["global"]) && Request["global"] == "1")
        {

            // The raw column object is encoded. A DBNull value renders as an empty string.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Credentials.Rows[0]["Credname"]));

            __w.Write("\r\n        ");

        }
        else
        {

            __w.Write("\r\n            <input type=\"text\" name=\"name\" id=\"name\" class=\"required\" value=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(Credentials.Rows[0]["Credname"]));

            __w.Write("\" autocomplete=\"off\" style=\"width: 270px\" maxlength=\"100\"/>\r\n        ");

        }

            __w.Write("\r\n    </td>\r\n    <td></td>\r\n</tr>\r\n<tr ");

            // For Community credentials the login row is still written but hidden with an inline
            // style. The login input then still exists and is still marked required.
            if (type == LS.Enums.CredentialType.Community)
            {

            __w.Write("style=\"display: none;\" ");

            }

            __w.Write(" >\r\n    <td>");

            // Chooses the label for the first identity field: Aws, Azure, and the
            // Intune/ChromeOs/Nutanix/SCCM group get their own wording, and every other type falls
            // back to "Login:".
            if (type == LS.Enums.CredentialType.Aws)
            {

            __w.Write("\r\n            Access Key:\r\n        ");

            }
            else if (type == LS.Enums.CredentialType.Azure)
            {

            __w.Write("\r\n            Directory ID:\r\n        ");

            }
            else if (type == LS.Enums.CredentialType.Intune || type == LS.Enums.CredentialType.ChromeOs || type == CredentialType.Nutanix || type == CredentialType.SCCM)
            {

            __w.Write("\r\n            Username:\r\n        ");

            }
            else
            {

            __w.Write("\r\n            Login:\r\n        ");

            }

            __w.Write(" </td>\r\n    <td><input type=\"text\"  autocomplete=\"off\" ");

            // Compares the raw column text with "2" rather than using the parsed enum. Browsers do
            // not submit disabled inputs, so for this value the login is never posted back.
            if (Credentials.Rows[0]["Credtype"].ToString() == "2")
            {

            __w.Write("disabled=\"disabled\" ");

            }

            __w.Write(" class=\"required ");

            // Only Windows credentials get the extra validation classes. Client-side rules keyed
            // to these class names then apply to the login.
            if (type == LS.Enums.CredentialType.Windows)
            {

            __w.Write("windowslogin nospecialsigns usernamecheck");

            }

            __w.Write("\" name=\"login\" id=\"login\" value=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(Credentials.Rows[0]["Username"]));

            __w.Write("\" style=\"width: 270px\"/></td>\r\n</tr>\r\n");

            // The Azure application ID row is written only for Azure. Its value comes from the
            // AzureApplicationID column and is encoded.
            if (type == LS.Enums.CredentialType.Azure)
            {     

            __w.Write("    \r\n<tr class=\"azure\">\r\n    <td><label for=\"appId\">Application ID:</label></td>\r\n    <td><input type=\"text\" name=\"appId\" id=\"appId\" class=\"required\" autocomplete=\"off\" placeholder=\"\" style=\"width: 270px;\" value=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(Credentials.Rows[0]["AzureApplicationID"].ToString()));

            __w.Write("\"/></td>\r\n</tr>\r\n");

        }

            __w.Write("\r\n<tr>\r\n    <td>\r\n        ");
// Chooses the label for the secret field by type. ChromeOs matches no branch, so its label cell
// stays empty.
if (type == LS.Enums.CredentialType.Community) { 
            __w.Write("\r\n            Community:\r\n         ");
}
else if (type == LS.Enums.CredentialType.SSHCertificate) { 
            __w.Write("\r\n            Passphrase:\r\n         ");
}
else if (type == LS.Enums.CredentialType.Aws) { 
            __w.Write("\r\n            Secret Key:\r\n        ");
}
else if (type == LS.Enums.CredentialType.Azure) { 
            __w.Write("\r\n            Application Password:\r\n        ");
}
else if (type != LS.Enums.CredentialType.ChromeOs) { 
            __w.Write("\r\n            Password:\r\n        ");
} 
            __w.Write("\r\n        \r\n    </td>\r\n   ");
// Three outcomes: SSHCertificate gets a password input without the required class, because a
// passphrase is optional. ChromeOs gets no input at all. Every other type gets a required input.
// All of them start at "*****".
if (type == LS.Enums.CredentialType.SSHCertificate) { 
            __w.Write("\r\n        <td>\r\n            <input type=\"password\" name=\"password\" id=\"password\" value=\"*****\" autocomplete=\"off\" style=\"width: 270px\"/>\r\n        </td>\r\n        ");
}
else if (type != LS.Enums.CredentialType.ChromeOs) { 
            __w.Write("\r\n        <td>\r\n            <input type=\"password\" name=\"password\" id=\"password\" class=\"required\" value=\"*****\" autocomplete=\"off\" style=\"width: 270px\"/>\r\n        </td>\r\n    ");
} 
            // The show/hide checkbox is written for every type, including ChromeOs, which has no
            // password input. The edit script hides this cell until the user types in the password
            // field.
            __w.Write("\r\n    \r\n     <td><input type=\"checkbox\" class=\"togglePasswordMode\" id=\"togglepassword\"/>\r\n     <label for=\"togglepassword\">\r\n           ");
if (type == LS.Enums.CredentialType.Community) { 
            __w.Write("\r\n            Show Community\r\n           ");
}
else { 
            __w.Write("\r\n            Show password\r\n         ");
} 
            __w.Write("\r\n     </label></td>\r\n</tr>\r\n");

    // The Intune application ID row is written only for Intune, filled from IntuneApplicationID.
    if (type == LS.Enums.CredentialType.Intune)
    {

            __w.Write("    \r\n    <tr class=\"intune\">\r\n        <td><label for=\"intuneAppId\">Application ID:</label></td>\r\n        <td><input type=\"text\" name=\"intuneAppId\" id=\"intuneAppId\" class=\"required\" autocomplete=\"off\" placeholder=\"\" style=\"width: 270px;\" value=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(Credentials.Rows[0]["IntuneApplicationID"].ToString()));

            __w.Write("\"/></td>\r\n    </tr>\r\n");

    }

    // ChromeOs takes a JSON key in a textarea. The key starts as "*****", so the stored key is
    // never sent to the page.
    if (type == CredentialType.ChromeOs) 
    {
            __w.Write(" \r\n        <tr class=\"chromeOs\">\r\n            <td style=\"vertical-align: top;\"><label for=\"chromeOsJsonKey\">JSON Key:</label></td>\r\n            <td><textarea name=\"jsonKey\" id=\"jsonKey\" class=\"required json\" rows=\"13\" style=\"width: 270px\">*****</textarea></td>\r\n            <td  style=\"vertical-align:top\"><img class=\"jsonKeyInfoIcon\" width=\"16\" height=\"16\" style=\"float:right;\" align=\"absmiddle\" title=\"\" src=\"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/unknown16.png\" style=\"cursor: help;\"></td>\r\n        </tr>\r\n    ");

    }

            // All three start at 0. int.TryParse also sets its out value to 0 on failure, so a
            // DBNull (which becomes "") or non-numeric Flags is handled like a value of 0.
            int flags = 0;
            int snmpver = 0;
            int snmpprivacy = 0;

             int.TryParse(Credentials.Rows[0]["Flags"].ToString(), out flags);

            // For Community credentials, Flags chooses the SNMP version checkboxes. v1 is checked
            // unless flags is 2, and v2 is checked unless flags is 1. So 1 gives v1 only, 2 gives
            // v2 only, and 0, 3 or any other value checks both.
            if (type == LS.Enums.CredentialType.Community)
            {

            __w.Write("\r\n        <tr>\r\n            <td>&nbsp;</td>\r\n            <td>\r\n                <table>\r\n                    <tr>\r\n                        <td><input type=\"checkbox\" id=\"usesnmp1\" name=\"usesnmp1\" ");

            switch (flags)
            {
                case 2:
                break;
                default:
                    __w.Write("checked=\"checked\"");
                break;
            }

            __w.Write("/></td>\r\n                        <td><label for=\"usesnmp1\">Use SNMP(v1)</label></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td><input type=\"checkbox\" id=\"usesnmp2\" name=\"usesnmp2\" ");

            if (flags == 2 || flags != 1)
            {
                __w.Write("checked=\"checked\"");
            }

            __w.Write("/></td>\r\n                        <td><label for=\"usesnmp2\">Use SNMP(v2)</label></td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n    ");

       }

            // For SNMPv3 the one Flags number is split into an authentication index (snmpver: 0
            // None, 1 MD5, 2 SHA1) and a privacy index (snmpprivacy: 0 None, 1 DES up to 5 Triple
            // DES). These indexes then pick the selected option in the two selects.
            if (type == LS.Enums.CredentialType.SNMPv3)
            {

            __w.Write("\r\n\r\n    <tr>\r\n        <td><label for=\"password2\">Encryption key:</label></td>\r\n        <td><input type=\"password\" name=\"password2\" id=\"password2\" value=\"*****\" autocomplete=\"off\" style=\"width: 270px\"/></td>\r\n        <td>\r\n            <input type=\"checkbox\" class=\"togglePasswordMode2\" id=\"togglepassword2\"/>\r\n            <label for=\"togglepassword2\">Show encryption key</label>\r\n        </td>\r\n    </tr>\r\n    ");

            // Values 1 and 2 set only the authentication index. Each group of three starting at
            // 16, 32, 48, 64 or 80 sets only the privacy index. Any value not listed leaves both
            // indexes at 0.
            switch (flags)
            {
                case 1:
                    snmpver = 1;
                    break;
                case 2:
                    snmpver = 2;
                    break;
                case 16:
                case 17:
                case 18:
                    snmpprivacy = 1; //Des
                    break;
                case 32:
                case 33:
                case 34:
                    snmpprivacy = 2; //Aes
                    break;
                case 48:
                case 49:
                case 50:
                    snmpprivacy = 3; //Aes192
                    break;
                case 64:
                case 65:
                case 66:
                    snmpprivacy = 4; //Aes256
                    break;
                case 80:
                case 81:
                case 82:
                    snmpprivacy = 5; //Ttds
                    break;
            }

            // Above 16, the authentication index comes from parity instead: even gives 2, odd
            // gives 1. For example, 33 gives AES 128 with MD5, 50 gives AES 192 with SHA1, and 16
            // (not above 16) gives DES with None.
            if (flags > 16)
            {
                if (flags % 2 == 0) snmpver = 2;
                else snmpver = 1;
            }

            __w.Write("\r\n    <tr class=\"snmpv3items\">  \r\n       <td>Authentication type:</td>\r\n        <td>\r\n            <select id=\"authtype\" name=\"authtype\" style=\"width: 270px\">\r\n                <option value=\"0\" ");

            // Exactly one of these checks can be true, because snmpver is always 0, 1 or 2 by this
            // point.
            if (snmpver == 0) { __w.Write("selected=\"selected\""); }

            __w.Write(">None</option>\r\n                <option value=\"1\" ");

            if (snmpver == 1) { __w.Write("selected=\"selected\""); }

            __w.Write(">MD5</option>\r\n                <option value=\"2\" ");

            if (snmpver == 2) { __w.Write("selected=\"selected\""); }

            __w.Write(">SHA1</option>\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    <tr class=\"snmpv3items\">  \r\n       <td>Privacy type:</td>\r\n        <td>\r\n            <select id=\"privacytype\" name=\"privacytype\" style=\"width: 270px\">\r\n                <option value=\"0\" ");

            if (snmpprivacy == 0) { __w.Write("selected=\"selected\""); }

            // In this form the privacy options carry the flag values 16 to 80. The selection,
            // though, is chosen by the 1-to-5 privacy index computed above.
            __w.Write(">None</option>\r\n                <option value=\"16\" ");

            if (snmpprivacy == 1) { __w.Write("selected=\"selected\""); }

            __w.Write(">DES</option>\r\n                <option value=\"32\" ");

            if (snmpprivacy == 2) { __w.Write("selected=\"selected\""); }

            __w.Write(">AES 128</option>\r\n                <option value=\"48\" ");

            if (snmpprivacy == 3) { __w.Write("selected=\"selected\""); }

            __w.Write(">AES 192</option>\r\n                <option value=\"64\" ");

            if (snmpprivacy == 4) { __w.Write("selected=\"selected\""); }

            __w.Write(">AES 256</option>\r\n                <option value=\"80\" ");

            if (snmpprivacy == 5) { __w.Write("selected=\"selected\""); }

            __w.Write(">Triple DES</option>\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    <tr class=\"snmpv3items\">  \r\n        <td>Context:</td>\r\n        <td>\r\n            <input type=\"text\" name=\"context\" id=\"context\" autocomplete=\"off\" style=\"width: 270px\" maxlength=\"100\" value=\"");

            // The SNMPv3 context name is encoded the same way as the other text fields.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Credentials.Rows[0]["Context"]));

            __w.Write("\"/>\r\n        </td>\r\n    </tr>\r\n");

        }

            // For SSH certificates, two rows follow: the private key textarea, which starts as
            // "*****", and an optional sudo password. The sudo row has its own toggle checkbox and
            // a help balloon.
            if(type == LS.Enums.CredentialType.SSHCertificate){

            __w.Write("   \r\n     <tr class=\"sshKey\">\r\n        <td style=\"vertical-align:top\">Private SSH key:</td>\r\n        <td><textarea name=\"sshKey\" id=\"sshKeyArea\" class=\"required\" rows=\"13\" style=\"width: 270px;\">*****</textarea></td>\r\n        <td  style=\"vertical-align:top\"><img class=\"infoIcon\" width=\"16\" height=\"16\" style=\"float:right;\" align=\"absmiddle\" title=\"\" src=\"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/unknown16.png\" style=\"cursor: help;\"></td>\r\n    </tr>\r\n    <tr class=\"sshKey\">\r\n        <td><label for=\"passwordsudo\">Sudo Password</label></td>\r\n        <td><input type=\"password\" name=\"passwordsudo\" id=\"passwordsudo\" value=\"*****\" autocomplete=\"off\" style=\"width: 270px\"/></td>\r\n        <td class=\"frmerrorcontainer\">\r\n            <input type=\"checkbox\" class=\"togglePasswordModeSudo\" id=\"togglepasswordsudo\"/>\r\n            <label for=\"togglepasswordsudo\">Show password</label>\r\n            </td>\r\n        <td>\r\n            <img class=\"infoImageBalloon\" width=\"16\" height=\"16\" style=\"float:right;\" align=\"absmiddle\" title=\"\" src=\"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/unknown16.png\" rel=\"1Used for sudo after initial connection\" style=\"cursor: help;\"/>\r\n        </td>\r\n\r\n    </tr>\r\n");

        }

            // The server URL row is written for both Vsphere and Nutanix. The "url required"
            // classes make it mandatory on the client.
            if (type == LS.Enums.CredentialType.Vsphere || type == LS.Enums.CredentialType.Nutanix)
            {     

            __w.Write("    \r\n    <tr class=\"apiurl\">\r\n        <td><label for=\"apiurl\">Server URL:</label></td>\r\n        <td><input type=\"text\" name=\"apiurl\" id=\"apiurl\" class=\"url required\" autocomplete=\"off\" placeholder=\"https://\" style=\"width: 270px;\" value=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(Credentials.Rows[0]["ApiURL"].ToString()));

            __w.Write("\"/></td>\r\n    </tr>\r\n");

        }

            // Only Nutanix also gets an API key textarea, which starts as "*****" like the other
            // secrets.
            if (type == LS.Enums.CredentialType.Nutanix)
            {     

            __w.Write("  \r\n    <tr class=\"apikey\">\r\n        <td style=\"vertical-align: top;\"><label for=\"apikey\">API Key:</label></td>\r\n        <td><textarea name=\"apikey\" id=\"apikey\" class=\"required\" rows=\"13\" style=\"width: 270px\">*****</textarea></td>\r\n    </tr>\r\n");

        }

            // The SCCM server name is written back from the sccmServer column. The help icon here
            // uses a root-relative "/images/" path, not PathPrefix.
            if (type == LS.Enums.CredentialType.SCCM)
            {     

            __w.Write("    \r\n    <tr class=\"sccmServer\">\r\n        <td><label for=\"sccmServer\">SCCM Server:</label></td>\r\n        <td><input type=\"text\" name=\"sccmServer\" id=\"sccmServer\" class=\"required\" autocomplete=\"off\"  style=\"width: 270px;\" value=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(Credentials.Rows[0]["sccmServer"].ToString()));

            __w.Write("\"/></td>\r\n        <td><img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help; padding-bottom: 4px;\" src=\"/images/unknown16.png\" width=\"16\" height=\"16\" rel=\"<FQDN, Computer Name or IP address\">\r\n        </td>\r\n    </tr>\r\n");

        }

        // The license is checked a second time. For the listed types without feature access, the
        // FeatureError page is run with the numeric UNLIMITED_ASSETS feature as its query value,
        // inside a table row spanning two columns.
        if (!((LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.CACHE_LICENSE)).HasAccessToFeatures()) 
        {
            if (type == LS.Enums.CredentialType.Mac
                || type == LS.Enums.CredentialType.Linux
                || type == LS.Enums.CredentialType.Aws
                || type == LS.Enums.CredentialType.Office365
                || type == LS.Enums.CredentialType.Azure
                || type == LS.Enums.CredentialType.Intune
                || type == LS.Enums.CredentialType.ChromeOs
                || type == LS.Enums.CredentialType.Nutanix) 
            {
            __w.Write("\r\n    <tr>\r\n        <td colspan=\"2\">\r\n        ");

            Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + (int) LS.Enums.Features.UNLIMITED_ASSETS);

            __w.Write("\r\n        </td>\r\n    </tr>\r\n");

            }
        }

            // The hidden field posts the stored type code back unchanged, since the type cannot be
            // edited in this form.
            __w.Write("\r\n</table>\r\n\r\n<input type=\"hidden\" id=\"credtype\" name=\"credtype\" value=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(Credentials.Rows[0]["Credtype"].ToString()));

            __w.Write("\"/>\r\n        \r\n");
        
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlScanSSHLink() {
            System.Web.UI.WebControls.CheckBox @__ctrl;

            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@ScanSSHLink = @__ctrl;

            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "ScanSSHLink";
            @__ctrl.Attributes.Add("class", "togglePasswordMode");
            @__ctrl.Attributes.Add("rel", "password1");
            @__ctrl.Text = "Show password";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControladdcredfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;

            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.@addcredfrm = @__ctrl;

            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderaddcredfrm));
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.Attributes.Add("class", "frmConfigPopup");
            @__ctrl.ID = "addcredfrm";

            System.Web.UI.WebControls.CheckBox @__ctrl1 = this.@__BuildControlScanSSHLink();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            return @__ctrl;
        }

        /// <summary>
        /// Writes one add table that holds the rows for every credential type, most of them hidden
        /// with the "hide" class or display:none. The type select's change script reveals the rows
        /// that fit and toggles their required classes. So every field name the server reads must
        /// exist here even when hidden.
        /// </summary>
        private void @__Renderaddcredfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <div>\r\n        <table id=\"addcreddd\" style=\"width: 620px; table-layout: fixed;\">\r\n            <colgroup>\r\n                <col width=\"150\"/>\r\n                <col width=\"270\"/>\r\n                <col width=\"25\" />\r\n                <col width=\"140\"/>\r\n            </colgroup>\r\n            <tr>\r\n                <td>\r\n                    <span style=\"margin-bottom: 10px;\">Type: \r\n                        <img class=\"unlimitedassetswarning hide\" alt=\"\" src=\"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/Warning16.png\" width=\"16\" height=\"16\" align=\"right\"/>\r\n                    </span>\r\n                </td>                    \r\n                <td>                   \r\n                    <select id=\"type\" name=\"type\" class=\"selectp\" ");

            // With to=Windows or to=uniquewin the select is disabled. Browsers do not post
            // disabled controls, so no "type" value is submitted from it, and the option shown is
            // the preselected Windows entry.
            if (Request["to"] == "Windows" || Request["to"] == "uniquewin")
            {

            __w.Write(" disabled=\"disabled\" ");

            }

            __w.Write(" style=\"width: 270px;\">\r\n                        ");

                        // All enum values are sorted by their description text, so the option
                        // order follows the displayed names, not the numeric values.
                        List<LS.Enums.CredentialType> types = Enum.GetValues(typeof(LS.Enums.CredentialType)).Cast<LS.Enums.CredentialType>().OrderBy(x => x.GetDescription()).ToList();
                        foreach (LS.Enums.CredentialType credType in types)
                        {
                            // Vsphere is never offered for new credentials, even though the edit
                            // form still handles it.
                            if (credType == LS.Enums.CredentialType.Vsphere) continue;

                            // The filter applies only when to=mapping. mtype "dom" or "windows"
                            // allows only Windows. Each of aws, office365, azure, intune and sccm
                            // allows only its own type. mtype "" allows everything. Any other
                            // value, or a missing mtype (which the indexer returns as null, not
                            // ""), allows all types except those five.
                            if (Request["to"] != "mapping"
                                || (((Request["mtype"] != "dom" && Request["mtype"] != "windows") || credType == CredentialType.Windows) //Only Windows cred allowed
                                && (Request["mtype"] != "aws" || credType == CredentialType.Aws) //Only Aws cred allowed
                                && (Request["mtype"] == "aws" || Request["mtype"] == "" || credType != LS.Enums.CredentialType.Aws)
                                && (Request["mtype"] != "office365" || credType == CredentialType.Office365) //Only Office365 cred allowed
                                && (Request["mtype"] == "office365" || Request["mtype"] == "" || credType != LS.Enums.CredentialType.Office365)
                                && (Request["mtype"] != "azure" || credType == CredentialType.Azure) //Only Azure cred allowed
                                && (Request["mtype"] == "azure" || Request["mtype"] == "" || credType != LS.Enums.CredentialType.Azure)
                                && (Request["mtype"] != "intune" || credType == CredentialType.Intune)
                                && (Request["mtype"] == "intune" || Request["mtype"] == "" || credType != LS.Enums.CredentialType.Intune)
                                && (Request["mtype"] != "sccm" || credType == CredentialType.SCCM)
                                && (Request["mtype"] == "sccm" || Request["mtype"] == "" || credType != LS.Enums.CredentialType.SCCM)))
                            {

                            __w.Write("\r\n                                <option  ");

                                    // Windows is always marked selected. If the mapping filter
                                    // removed it, no option carries the mark and the browser falls
                                    // back to the first option.
                                    if (credType == CredentialType.Windows)
                                    { 

                            __w.Write(" selected=\"selected\" ");
 
                                    }

                            __w.Write(" \r\n                                    value=\"");

                            // The option value is the enum's integer. The script compares
                            // this.value with integers written from the same enum, so both sides
                            // follow the enum.
                            __w.Write((int) credType);

                            // data-content holds the HTML that the selectpicker plugin shows for
                            // each option. The description is HTML-encoded before it goes into the
                            // attribute.
                            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");

                                        __w.Write(LS.General.PathPrefix() + "images/" + CredentialTypeMethods.GetIcon(credType));

                            __w.Write("'>&nbsp;<span>");

                                        __w.Write(System.Web.HttpUtility.HtmlEncode(credType.GetDescription()));

                            __w.Write("</span>\">");

                                        __w.Write(System.Web.HttpUtility.HtmlEncode(credType.GetDescription()));

                            __w.Write("\r\n                                </option> \r\n                       \r\n                        ");

                            }
                        }
                    

            __w.Write("\r\n                    </select>\r\n                </td>\r\n                <td>\r\n                    <img id=\"infoType\" class=\"popup\" width=\"16\" height=\"16\" align=\"absmiddle\" title=\"\" src=\"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/unknown16.png\" style=\"cursor: help;\" >\r\n                </td>\r\n            </tr>\r\n            <tr id=\"namerow\">\r\n                <td>Name:</td>\r\n                <td><input type=\"text\" name=\"name\" id=\"name\" class=\"required\" autocomplete=\"off\" style=\"width: 270px\" maxlength=\"100\"/></td>\r\n            </tr>\r\n            <tr id=\"loginrow\">\r\n                <td><label id=\"loginlabel\" ofr=\"login\">Login:</label></td>\r\n                <td>\r\n                <input type=\"text\" name=\"login\" id=\"login\" class=\"required windowslogin nospecialsigns usernamecheck\" autocomplete=\"off\" style=\"width: 270px\" maxlength=\"500\"/>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"azure hide\">\r\n                <td><label for=\"appId\">Application ID:</label></td>\r\n                <td><input type=\"text\" name=\"appId\" id=\"appId\" class=\"azureRequired\" autocomplete=\"off\" placeholder=\"\" style=\"width: 270px;\"/></td>\r\n            </tr>\r\n            <tr id=\"passwordRow\">  \r\n               <td id=\"cellpassword\">Password:</td>\r\n                <td><input type=\"password\" name=\"password\" id=\"password\" class=\"required\" autocomplete=\"off\" style=\"width: 270px\" maxlength=\"500\"/>\r\n                </td>\r\n                <td></td>\r\n                <td>");

            // Controls[0] of this form is the ScanSSHLink checkbox, rendered here in the fourth
            // column of the password row.
            parameterContainer.Controls[0].RenderControl(__w);

            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"intune hide\">\r\n                <td><label for=\"intuneAppId\">Application ID:</label></td>\r\n                <td><input type=\"text\" name=\"intuneAppId\" id=\"intuneAppId\" class=\"intuneRequired\" autocomplete=\"off\" placeholder=\"\" style=\"width: 270px;\"/></td>\r\n            </tr>\r\n            <tr class=\"snmpv3items hide\">\r\n                <td><label for=\"password2\">Encryption key:</label></td>\r\n                <td><input type=\"password\" name=\"password2\" id=\"password2\" autocomplete=\"off\" style=\"width: 270px\"/></td>\r\n                <td></td>\r\n                <td>\r\n                    <input type=\"checkbox\" class=\"togglePasswordMode2\" id=\"togglepassword2\"/>\r\n                    <label for=\"togglepassword2\">Show encryption key</label>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"snmpv3items hide\">  \r\n               <td>Authentication type:</td>\r\n                <td>\r\n                    <select id=\"authtype\" name=\"authtype\" style=\"width: 270px\">\r\n                        <option value=\"0\">None</option>\r\n                        <option value=\"1\">MD5</option>\r\n                        <option value=\"2\">SHA1</option>\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"snmpv3items hide\">  \r\n               <td>Privacy type:</td>\r\n                <td>\r\n                    <select id=\"privacytype\" name=\"privacytype\" style=\"width: 270px\">\r\n                        <option value=\"0\">None</option>\r\n                        <option value=\"1\">DES</option>\r\n                        <option value=\"2\">AES 128</option>\r\n                        <option value=\"3\">AES 192</option>\r\n                        <option value=\"4\">AES 256</option>\r\n                        <option value=\"5\">Triple DES</option>\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"snmpv3items hide\">  \r\n                <td>Context:</td>\r\n                <td>\r\n                    <input type=\"text\" name=\"context\" id=\"context\" autocomplete=\"off\" style=\"width: 270px\" maxlength=\"100\"/>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"snmpv12items\" style=\"display: none;\">\r\n                <td>&nbsp;</td>\r\n                <td>\r\n                    <table>\r\n                        <tr>\r\n                            <td><input type=\"checkbox\" id=\"usesnmp1\" name=\"usesnmp1\" checked=\"checked\"/></td>\r\n                            <td><label for=\"usesnmp1\">Use SNMP(v1)</label></td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td><input type=\"checkbox\" id=\"usesnmp2\" name=\"usesnmp2\" checked=\"checked\"/></td>\r\n                            <td><label for=\"usesnmp2\">Use SNMP(v2)</label></td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n             <tr class=\"sshKey hide\">\r\n                    <td style=\"vertical-align: top;\">Private SSH key:</td>\r\n                    <td><textarea name=\"sshKey\" id=\"sshKey\" class=\"required\" rows=\"13\" style=\"width: 270px\"> </textarea></td>\r\n                 <td style=\"vertical-align: top;\"><img class=\"infoIcon\" width=\"16\" height=\"16\" align=\"absmiddle\" title=\"\" src=\"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/unknown16.png\" style=\"cursor: help; margin-left: 0px;\"></td>\r\n            </tr>\r\n            <tr class=\"sshKey hide\">\r\n                <td><label for=\"passwordsudo\">Sudo Password</label></td>\r\n                <td><input type=\"password\" name=\"passwordsudo\" id=\"passwordsudo\" autocomplete=\"off\" style=\"width: 270px\"/></td>\r\n                <td><img class=\"infoImageBalloon\" width=\"16\" height=\"16\" align=\"absmiddle\" title=\"\" src=\"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/unknown16.png\" rel=\"1Used for sudo after initial connection\" style=\"cursor: help;\"/></td>\r\n                <td>\r\n                    <input type=\"checkbox\" class=\"togglePasswordModeSudo\" id=\"togglepasswordsudo\"/>\r\n                    <label for=\"togglepasswordsudo\">Show password</label>                    \r\n                </td>\r\n            </tr>\r\n            <tr class=\"chromeOs hide\">\r\n                <td style=\"vertical-align: top;\"><label for=\"chromeOsJsonKey\">JSON Key:</label></td>\r\n                <td><textarea name=\"jsonKey\" id=\"jsonKey\" class=\"required json\" rows=\"13\" style=\"width: 270px\"> </textarea></td>\r\n                <td style=\"vertical-align: top;\"><img class=\"jsonKeyInfoIcon\" width=\"16\" height=\"16\" align=\"absmiddle\" title=\"\" src=\"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/unknown16.png\" style=\"cursor: help; margin-left: 0px;\"></td>\r\n            </tr>\r\n            <tr class=\"apiurl\" style=\"display: none;\">\r\n                <td><label for=\"apiurl\">Server URL:</label></td>\r\n                <td><input type=\"text\" name=\"apiurl\" id=\"apiurl\" class=\"url\" autocomplete=\"off\" placeholder=\"https://\" style=\"width: 270px;\"/></td>\r\n            </tr>\r\n            <tr class=\"apikey\" style=\"display: none;\">\r\n                <td style=\"vertical-align: top;\"><label for=\"apiurlvalue\">API Key:</label></td>\r\n                <td><textarea name=\"apikey\" id=\"apikey\" class=\"required\" rows=\"13\" style=\"width: 270px\"> </textarea></td>\r\n            </tr>\r\n            <tr class=\"sccmServer\" style=\"display: none;\">\r\n                <td><label for=\"sccmServerValue\">SCCM Server:</label></td>\r\n                <td><input type=\"text\" name=\"sccmServer\" id=\"sccmServer\" class=\"\" autocomplete=\"off\" style=\"width: 270px;\"/></td>\r\n                <td>\r\n                    <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help; padding-bottom: 4px;\" src=\"/images/unknown16.png\" width=\"16\" height=\"16\" rel=\"<FQDN, Computer Name or IP address\">\r\n                </td>\r\n            </tr>\r\n            ");

            // A select for the Office 365 scan server appears only when there are at least two
            // 64-bit servers. With exactly one server no row is written and the page offers no
            // choice.
            if (Servers64Bit.Count > 1)
            {

            __w.Write("\r\n                <tr class=\"office365info\" style=\"display: none;\">\r\n                    <td><label for=\"scanserver\">Scanserver:</label></td>\r\n                    <td>\r\n                        <select id=\"o365scanserver\" name =\"o365scanserver\" class=\"selectp\">\r\n                            ");

                foreach(string credtype in Servers64Bit)
                {

                            __w.Write("\r\n                                <option value=\"");

                            __w.Write(System.Web.HttpUtility.HtmlEncode(credtype));

                            __w.Write("\">");

                            __w.Write(System.Web.HttpUtility.HtmlEncode(credtype));

                            __w.Write("</option>\r\n                            ");

                }

                            __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n            ");

            }

            // With no 64-bit server at all, an error row is written hidden. The Office 365 branch
            // of the type script shows it and hides the name, login, password and OK button.
            if (Servers64Bit.Count == 0)
            {

            __w.Write("\r\n                <tr><td colspan=\"4\"></td></tr>\r\n                <tr class=\"office365error\" style=\"display: none;\">\r\n                    <td colspan=\"4\">\r\n                        <img src=\"");

                __w.Write(LS.General.PathPrefix());

                __w.Write("images/Error32.png\" alt=\"error\"/>\r\n                        <span>Office 365 scanning only works when your scanning server is installed on a 64-bit operating system.</span>\r\n                    </td>\r\n                </tr>\r\n            ");

            }
                
            // As with Servers64Bit, a scan server select is written only for two or more servers.
            // The script shows it for Intune, ChromeOs, Nutanix and SCCM.
            if (ScanServers.Rows.Count > 1)
            {
 
            __w.Write("\r\n                <tr class=\"scanserverinfo\" style=\"display: none;\">\r\n                    <td><label for=\"scanserver\">Scanserver:</label></td>\r\n                    <td>\r\n                        <select id=\"scanserver\" name =\"scanserver\" class=\"selectp\">\r\n                            ");

                foreach (DataRow scanServer in ScanServers.Rows)
                { 

                            __w.Write("\r\n                                <option value=\"");

                            __w.Write(System.Web.HttpUtility.HtmlEncode(scanServer["Servername"]));

                            __w.Write("\">");

                            __w.Write(System.Web.HttpUtility.HtmlEncode(scanServer["Servername"]));

                            __w.Write("</option>\r\n                            ");

                } 

                             __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n            ");

            }

            __w.Write("\r\n           <tr class=\"unlimitedassetswarning hide\">\r\n                <td colspan=\"4\">\r\n                    ");

                    // The FeatureError output is always embedded here, hidden by class. The type
                    // script removes "hide" for restricted types when the license lacks feature
                    // access.
                    Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + (int) LS.Enums.Features.UNLIMITED_ASSETS);

            __w.Write("\r\n                </td>\r\n            </tr>\r\n        </table>        \r\n    </div>\r\n");

        
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.FileUpload @__BuildControlFileText() {
            System.Web.UI.WebControls.FileUpload @__ctrl;

            @__ctrl = new System.Web.UI.WebControls.FileUpload();
            this.@FileText = @__ctrl;

            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "FileText";
            @__ctrl.Attributes.Add("size", "35");
            @__ctrl.Attributes.Add("accept", ".csv");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlimportForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;

            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.@importForm = @__ctrl;

            @__ctrl.ID = "importForm";
            @__ctrl.Method = "post";
            // The action sends the upload back to this page with action=importcredentials. The
            // JSON written into the iframe body is what uploadDone parses.
            @__ctrl.Action = "/Scanning/credentials/credentialsactions.aspx?action=importcredentials";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.Target = "upload_target";

            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n       <div>\r\n           <table>\r\n               <tr>\r\n                   <td style=\"padding-right:10px;\"><label>Import File (CSV) </label></td>\r\n                   <td>"));

            System.Web.UI.WebControls.FileUpload @__ctrl1 = this.@__BuildControlFileText();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n               </tr>\r\n               <iframe id=\"upload_target\" name=\"upload_target\" style=\"width:0;height:0;border:0px solid #fff;\"></iframe>\r\n           </table>\r\n       </div>  \r\n   "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.scanning_credentials_credentialsactions_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();

            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControlfrmEditCredentials();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);

            System.Web.UI.HtmlControls.HtmlForm @__ctrl8 = this.@__BuildControladdcredfrm();
            @__parser.AddParsedSubObject(@__ctrl8);

            System.Web.UI.HtmlControls.HtmlForm @__ctrl15 = this.@__BuildControlimportForm();
            @__parser.AddParsedSubObject(@__ctrl15);
            // With a render delegate set, the page's children are not rendered automatically. Only
            // __Render__control1 decides which single form to write and where.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Chooses what the response contains from the action value. "editcred" writes the edit
        /// script and form 0, "addcred" writes the add script and form 1, "loadimportcredentials"
        /// writes the upload script and form 2, and any other action writes no body.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            // Together with the two lines before it, this tells browsers and proxies not to reuse
            // the response. Each open of the dialog then fetches fresh data.
            Response.Expires = -1;
            // On a postback nothing is written. Only the cache headers above are sent.
            if (!IsPostBack) {

                // LOAD CREDENTIAL
                if(Request.QueryString["action"] == "editcred"){

            // The edit script sets up the help tooltips and the show/hide toggles. It hides the
            // toggle cells until the matching field is typed in, recomputes the SNMPv3 required
            // rules when the privacy or authentication select changes, and warns once the name
            // reaches 100 characters or the login or password reaches 500.
            __w.Write("\r\n<script type=\"text/javascript\">\r\n\r\n    $(document).ready(function () {\r\n        $(\".infoIcon\").tooltip({ \r\n            content: \"<img src='");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/exampleSSH2.png' />\"        \r\n        });\r\n        $(\".jsonKeyInfoIcon\").tooltip({ \r\n            content: \"<img src='");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/exampleJSONKey.png' />\"        \r\n        });\r\n\r\n        $('#privacytype').trigger('change');\r\n        $('#authtype').trigger('change');\r\n    });\r\n    $(\".togglePasswordMode\").closest(\"td\").hide();\r\n    $(\".togglePasswordMode2\").closest(\"td\").hide();\r\n    $(\".togglePasswordModeSudo\").closest(\"td\").hide();\r\n    $(\"#chkWinp\").closest(\"span\").hide();\r\n    $(\"#password\").on(\"keyup\", function(event) {\r\n        $(\".togglePasswordMode\").closest(\"td\").show();\r\n    });\r\n    $(\"#password2\").on(\"keyup\", function(event) {\r\n        $(\".togglePasswordMode2\").closest(\"td\").show();\r\n    });\r\n    $(\"#passwordsudo\").on(\"keyup\", function (event) {\r\n        $(\".togglePasswordModeSudo\").closest(\"td\").show();\r\n    });\r\n\r\n    $(\"#ui-dialog-title-DialogLoader\").before(\"<img style='float:left; padding-right:5px;' src='");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/");

            // The dialog title icon is chosen again from the stored type, with the same Credtype
            // cast as the edit form, so the same column-type rule applies.
            __w.Write(LS.Enums.CredentialTypeMethods.GetIcon((LS.Enums.CredentialType)Credentials.Rows[0]["Credtype"]));

            // The apostrophe is replaced with &#39; because the value is pasted into a
            // single-quoted value attribute when the input is rebuilt as text or password. Without
            // that, an apostrophe would end the attribute.
            __w.Write("' />\");\r\n\r\n    //Show Hide password\r\n    $(\".togglePasswordMode, .togglePasswordMode2, .togglePasswordModeSudo\").change(function (event) {\r\n        var id = \"\";\r\n        var p = \"\";\r\n\r\n        if (event.currentTarget.getAttribute('class') == 'togglePasswordMode') {\r\n            id = \"password\";\r\n            p = $(\"#password\");\r\n        } else if (event.currentTarget.getAttribute('class') == 'togglePasswordMode2'){\r\n            id = \"password2\";\r\n            p = $(\"#password2\");\r\n        } else {\r\n            id = \"passwordsudo\";\r\n            p = $(\"#passwordsudo\");\r\n        }\r\n\r\n\r\n\r\n        var text = p.val().replace(/\\'/g, '&#39;');\r\n\r\n        //Password is not always required\r\n        var credType = $('#type').val();\r\n        var classLevel = \"\";\r\n        if (credType != 'SNMP(v3)' && credType != 'SSH' && credType != 'SSH  Certificate')\r\n            classLevel = \"class='required'\";\r\n\r\n        if (p.prop(\"type\") == \"password\") {\r\n            if (text == \"*****\") text = \"\";\r\n            p.after(\"<input type='text' \" + classLevel + \" id='\" + id + \"' value='\" + text + \"' name='\" + id + \"' style='width: 270px;'/>\");\r\n            p.remove();\r\n        } else if (p.prop(\"type\") == \"text\") {\r\n            p.after(\"<input type='password' \" + classLevel + \" id='\" + id + \"' value='\" + text + \"' name='\" + id + \"' style='width: 270px;'/>\");\r\n            p.remove();\r\n        } else {\r\n            CustomAlert(\"error showing/hiding password\", \"Error\", \"error\");\r\n        }\r\n\r\n        $('#privacytype').trigger('change');\r\n        $('#authtype').trigger('change');\r\n\r\n        //event.preventDefault();\r\n        ");

                            // With id=SNMP, the toggle script also drops the required class from
                            // the input it has just rebuilt. That rebuilt input would otherwise
                            // get required from classLevel.
                            if (Request.QueryString["id"] == "SNMP")
                            {

            __w.Write("$(\"#\"+id).removeClass(\"required\");");

                            }

            __w.Write("\r\n    });\r\n\r\n    $(\"input[type=password]\").focus(function (event) {\r\n        if ($(this).val() == \"*****\") $(this).val(\"\");\r\n    });\r\n\r\n    //Encryption key is obligatory if an privacy type is selected\r\n    $(document).off('change', '#privacytype');\r\n    $(document).on('change', '#privacytype', function () {\r\n        if ($(this).val() == '0') {\r\n            $('#password2').removeClass('required');\r\n        }\r\n        else $('#password2').addClass('required');\r\n    });\r\n\r\n    $(document).off('change', '#authtype');\r\n    $(document).on('change', '#authtype', function () {\r\n        if ($(this).val() == '0') {\r\n            $('#password').removeClass('required');\r\n        }\r\n        else $('#password').addClass('required');\r\n    });\r\n\r\n    //Trigger event right after event handler is bound\r\n    $('#authtype').trigger('change');\r\n\r\n    //Not all fields are required\r\n    var selectedCred = $('#type').val();\r\n    if (selectedCred == 'SNMP(v3)') {\r\n        $(\"#password\").removeClass('required');\r\n        $(\"#password2\").removeClass('required');\r\n    } else if (selectedCred == 'SSH') {\r\n        $(\"#password\").removeClass('required');\r\n    } else if (selectedCred == 'SSHCertificate') {\r\n        $(\"#password\").removeClass('required');\r\n        $('.sshKey').removeClass('hide');\r\n    }\r\n\r\n    \r\n\r\n    $(document).off(\"keyup change\", '#name');\r\n    $(document).on('keyup change', '#name', function () {\r\n        var currentTarget = $(this);\r\n        var inputLength = currentTarget.val().length;\r\n        $(\".ui-dialog-buttonpane .verror\").remove();\r\n\r\n        if (inputLength >= 100) {\r\n            $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror'><span class='rred'>The allowed max. length of the name is 100 characters.<br /></span><br></div>\");\r\n        }\r\n    });\r\n\r\n    $(document).off(\"keyup change\", '#login, #password');\r\n    $(document).on('keyup change', '#login, #password', function () {\r\n        var currentTarget = $(this);\r\n        var inputLength = currentTarget.val().length;\r\n        $(\".ui-dialog-buttonpane .verror\").remove();\r\n\r\n        if (inputLength >= 500) {\r\n            var fieldname = $(this).closest('td').prev().text();\r\n            fieldname = fieldname.substring(0, fieldname.length - 1).toLowerCase();\r\n            $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror'><span class='rred'>The allowed max. length of the \" + fieldname + \" is 500 characters.<br /></span><br></div>\");\r\n        }\r\n    });\r\n</script>\r\n\r\n<style> \r\n.ui-tooltip{min-width: 440px;}\r\n#frmEditCredentials{min-width: 480px !important;}\r\n.togglePasswordMode, #ScanSSHLink, .togglePasswordModeSudo {margin-top: 2px;}\r\n</style>\r\n\r\n ");

                        // Controls[0] of the page is frmEditCredentials, which writes the edit
                        // table.
                        parameterContainer.Controls[0].RenderControl(__w);

            __w.Write(" \r\n\r\n\r\n");

                }

                // Add CREDENTIAL
                else if(Request["action"] == "addcred" && !IsPostBack){ 

            // The add script wires the type select. Each change clears all fields and errors,
            // resets the selects to 0, and then reveals the rows and required classes for the
            // chosen type. A change is also triggered 5 ms after the page is ready, so the
            // initially selected type's layout is applied.
            __w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\".infoIcon\").tooltip({\r\n            content: \"<img src='");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/exampleSSH2.png' />\"\r\n        });\r\n        $(\".jsonKeyInfoIcon\").tooltip({\r\n            content: \"<img src='");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/exampleJSONKey.png' />\"\r\n        });\r\n        $('#addcreddd .selectp').selectpicker({ 'width': '270px' });\r\n        $('#addcredfrm #__VIEWSTATE').attr('id', '__VIEWSTATE2');\r\n\r\n        setTimeout(function() { $('#type').trigger('change'); }, 5);\r\n    });\r\n    $(\"#ui-dialog-title-DialogLoader\").before(\"<img id='tmpdialogicon' style='float:left; padding-right:5px;' src='");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/windows16.png' />\");\r\n\r\n    $(document).on('change', '#type', function () {\r\n        //Remove all errors\r\n        $('#addcreddd').find('*').removeClass('verror');\r\n        $('div.verror').remove();\r\n\r\n        //Remove all previous entries\r\n        $('#addcreddd').find('input:text').val('');\r\n        $('#addcreddd').find('input:password').val('');\r\n        $('#addcreddd').find('textarea').val('');\r\n        $('#authtype').val('0');\r\n        $('#privacytype').val('0');\r\n        $('.scanserverinfo').hide();\r\n        $('.office365info').hide();\r\n        $('.office365error').hide();\r\n        $('#namerow').show();\r\n        $('#loginrow').show();\r\n        $('#passwordRow').show();\r\n        $('#dialogOK').show();\r\n        $('.apiurl').hide();\r\n        $('.apikey').hide();\r\n        $('.scanserverinfo').hide();\r\n        $('.sccmServer').hide();\r\n\r\n        //Update infoType\r\n        $(\"#infoType\").attr('rel', \"i||\" + this.value);\r\n        $(\"#infoType\").show();\r\n        \r\n        //Value 1 = Windows, 2 = SNMP(v1/v2), 3 = SSH, 4 = VMWare, 5 = SNMP(v3), 6 = SSH Certificate\r\n        //SNMP Community Strings\r\n        var id = \"password\";\r\n\r\n        if (this.value !== '");

            // For every type except Aws, Azure, Intune and ChromeOs, the labels go back to Login
            // and Password first. The branches further down then relabel only the types they
            // handle.
            __w.Write((int)LS.Enums.CredentialType.Aws);

            __w.Write("' && this.value !== '");

            __w.Write((int)LS.Enums.CredentialType.Azure);

            __w.Write("' && this.value !== '");

            __w.Write((int)LS.Enums.CredentialType.Intune);

            __w.Write("'\r\n            && this.value !== '");

            __w.Write((int)LS.Enums.CredentialType.ChromeOs);

            __w.Write("') {\r\n            $('#loginlabel').html('Login:');\r\n            $('#cellpassword').html('Password:');\r\n        }\r\n\r\n        if (this.value === '");

            // Community hides the login row and fills the login with a fixed text, then disables
            // it. It also shows the SNMP v1/v2 checkboxes and relabels the secret field to
            // "Community:".
            __w.Write((int)LS.Enums.CredentialType.Community);

            __w.Write("') {\r\n            $(\"#NoSnmp\").prop(\"visibility\", false);\r\n\r\n            $(\"#login\").prop(\"value\", \"Community String\");\r\n            $(\"#login\").prop(\"disabled\", true);\r\n            $(\"#\" + id).removeClass(\"required\");\r\n\r\n            $(\"#tmpdialogicon\").prop(\"src\", \"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/SNMP16.png\");\r\n\r\n            $(\"#loginrow\").hide();\r\n\r\n\r\n            $('label[for=\"ScanSSHLink\"]').text(\"Show community\");\r\n\r\n            $(\"#cellpassword\").text(\"Community:\");\r\n\r\n            $('.snmpv12items').show();\r\n\r\n        } else {\r\n            $(\"#cellpassword\").text(\"Password:\");\r\n            $('label[for=\"ScanSSHLink\"]').text(\"Show password\");\r\n            $(\"#tmpdialogicon\").prop(\"src\", \"");

            __w.Write(LS.General.PathPrefix());

            // For other types, the dialog icon path is built from the selected option's visible
            // text plus "16.png".
            __w.Write("images/\" + $(this).find('option:selected').text() + \"16.png\");\r\n            $(\"#loginrow\").show();\r\n            $(\"#login\").prop(\"value\", \"\");\r\n            $(\"#login\").prop(\"disabled\", false);\r\n            $(\"#\" + id).addClass(\"required\");\r\n            $('.snmpv12items').hide();\r\n        }\r\n\r\n        if (this.value === '");

            __w.Write((int)LS.Enums.CredentialType.Windows);

            __w.Write("') {\r\n            $(\"#login\").addClass(\"windowslogin\");\r\n            $(\"#login\").addClass(\"nospecialsigns\");            \r\n        } else {\r\n            $(\"#login\").removeClass(\"windowslogin\");\r\n            $(\"#login\").removeClass(\"nospecialsigns\");\r\n        }\r\n\r\n        if (this.value === '");

            // SNMPv3 reveals its extra rows and triggers the authentication change. That makes the
            // password required only when an authentication type other than 0 is chosen.
            __w.Write((int)LS.Enums.CredentialType.SNMPv3);

            __w.Write("') {\r\n            $('.snmpv3items').removeClass('hide');\r\n            $('#authtype').trigger('change');\r\n            $(\"#password\").removeClass('required');\r\n        } else {\r\n            $('.snmpv3items').addClass('hide');\r\n            $(\"#password\").addClass('required');  \r\n        }\r\n\r\n        if (this.value === '");

            __w.Write((int)LS.Enums.CredentialType.Community);

            __w.Write("') {\r\n            $(\"#password\").removeClass('required');\r\n        } else {\r\n            if (this.value != '");

            __w.Write((int)LS.Enums.CredentialType.SNMPv3);

            __w.Write("') $(\"#password\").addClass('required'); \r\n        }\r\n\r\n        if (this.value === '");

            __w.Write((int)LS.Enums.CredentialType.SSHCertificate);

            __w.Write("') {\r\n            $(\"#cellpassword\").text(\"Passphrase:\");\r\n            $(\"#password\").removeClass('required');\r\n            $('.sshKey').removeClass('hide');\r\n        } else {\r\n            if (this.value != '");

            __w.Write((int)LS.Enums.CredentialType.Community);

            __w.Write("') $(\"#cellpassword\").text(\"Password:\");\r\n            $('.sshKey').addClass('hide');\r\n            if (this.value != '");

            __w.Write((int)LS.Enums.CredentialType.SNMPv3);

            __w.Write("' && this.value != '");

            __w.Write((int)LS.Enums.CredentialType.SSH);

            __w.Write("') $(\"#password\").addClass('required');   \r\n        }\r\n\r\n        if (this.value === '");

            __w.Write((int)LS.Enums.CredentialType.Vsphere);

            __w.Write("') {\r\n            $('.apiurl').show();\r\n            $('.apiurl input').addClass('required');  \r\n        } else {\r\n            $('.apiurl').hide();\r\n            $('.apiurl input').removeClass('required');\r\n        }\r\n\r\n        if (this.value === '");

            __w.Write((int)LS.Enums.CredentialType.Azure);

            __w.Write("') {\r\n            $('#loginlabel').html('Directory ID:');\r\n            $('#cellpassword').html('Application Password:');\r\n            $('.azure').removeClass('hide');\r\n            $('.azure .azureRequired').addClass('required');  \r\n        } else {\r\n            $('.azure').addClass('hide');\r\n            $('.azure .azureRequired').removeClass('required');\r\n        }\r\n\r\n        if (this.value === '");

            __w.Write((int)LS.Enums.CredentialType.Intune);

            __w.Write("') {\r\n            $('#loginlabel').html('Username:');\r\n            $('#cellpassword').html('Password:');\r\n            $('.intune').removeClass('hide');\r\n            $('.intune .intuneRequired').addClass('required');  \r\n            $('.scanserverinfo').show();\r\n        } else {\r\n            $('.intune').addClass('hide');\r\n            $('.intune .intuneRequired').removeClass('required');\r\n        }\r\n\r\n        if (this.value === '");

            __w.Write((int)LS.Enums.CredentialType.ChromeOs);

            __w.Write("') {\r\n            $('#loginlabel').html('Username:');\r\n            $('#passwordRow').hide();\r\n            $('.chromeOs').removeClass('hide');\r\n            $('.chromeOs .chromeOsRequired').addClass('required');  \r\n            $('.scanserverinfo').show();\r\n        } else {\r\n            $('.chromeOs').addClass('hide');\r\n            $('.chromeOs .chromeOsRequired').removeClass('required');\r\n        }\r\n\r\n        if (this.value === '");

            __w.Write((int)LS.Enums.CredentialType.Aws);

            __w.Write("') {\r\n            $('#loginlabel').html('Access Key:');\r\n            $('#cellpassword').html('Secret Key:');\r\n        }\r\n\r\n        if (this.value === '");

            __w.Write((int)LS.Enums.CredentialType.Office365);

            __w.Write("') {\r\n            ");

                            // This branch is decided on the server. With no 64-bit server, the
                            // script for Office 365 hides the inputs and the OK button and shows
                            // the error row; otherwise it shows the scan server select.
                            if (Servers64Bit.Count == 0)
                            {
 
            __w.Write("\r\n                $('#namerow').hide();\r\n                $('#loginrow').hide();\r\n                $('#passwordRow').hide();\r\n                $('#dialogOK').hide();\r\n                $('.office365error').show();\r\n            ");

                            }
                            else
                            { 

            __w.Write("\r\n                $('.office365info').show();\r\n            ");

                            } 

            __w.Write("\r\n        } else if (this.value === '");

            __w.Write((int)LS.Enums.CredentialType.Intune);

            __w.Write("') {\r\n            $('.scanserverinfo').show();\r\n        }\r\n\r\n        if (this.value === '");

            __w.Write((int)LS.Enums.CredentialType.Nutanix);

            __w.Write("') {\r\n            $('#apiurl').addClass('required');\r\n            $('.apiurl').show();\r\n            $('.apikey').show();\r\n            $('#loginlabel').html('Username:');\r\n            $('.scanserverinfo').show();\r\n        }\r\n\r\n        if (this.value === '");

            __w.Write((int)LS.Enums.CredentialType.SCCM);

            __w.Write("') {\r\n            $('.sccmServer').show();\r\n            $('.sccmServer input').addClass('required');  \r\n            $('#loginlabel').html('Username:');\r\n            $('.scanserverinfo').show();\r\n        } else {\r\n            $('.sccmServer').hide();\r\n            $('.sccmServer input').removeClass('required');\r\n        }\r\n\r\n        ");
  
                // The license is read on the server. Its result decides whether the
                // restricted-type warning script is written at all or replaced by a line that
                // always hides the warning.
                LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.CACHE_LICENSE);
                if (!license.HasAccessToFeatures())
                {

            __w.Write("\r\n            if (this.value === '");

            __w.Write((int)LS.Enums.CredentialType.Mac);

            __w.Write("' ||\r\n                this.value === '");

            __w.Write((int)LS.Enums.CredentialType.Linux);

            __w.Write("' ||\r\n                this.value === '");

            __w.Write((int)LS.Enums.CredentialType.Aws);

            __w.Write("' ||\r\n                (this.value === '");

            __w.Write((int)LS.Enums.CredentialType.Office365);

            __w.Write("' && '");

            // The server's count is written into the script as a string. Office 365 therefore
            // triggers the warning only when at least one 64-bit server exists, since otherwise
            // its own error row already blocks the form.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Servers64Bit.Count));

            __w.Write("' !== '0') ||\r\n                this.value === '");

            __w.Write((int)LS.Enums.CredentialType.Azure);

            __w.Write("' ||\r\n                this.value === '");

            __w.Write((int)LS.Enums.CredentialType.Intune);

            __w.Write("' ||\r\n                this.value === '");

            __w.Write((int)LS.Enums.CredentialType.ChromeOs);

            __w.Write("' ||\r\n                this.value === '");

            __w.Write((int)LS.Enums.CredentialType.SCCM);

            __w.Write("' ||\r\n                this.value === '");

            __w.Write((int)LS.Enums.CredentialType.Nutanix);

            __w.Write("') {\r\n                $('.unlimitedassetswarning').removeClass('hide');\r\n            } else {\r\n                $('.unlimitedassetswarning').addClass('hide');            \r\n            }\r\n        ");

                }
                else
                {

            __w.Write("\r\n            $('.unlimitedassetswarning').addClass('hide');    \r\n        ");

                }

            // The add toggle swaps the field between password and text inputs, keeping its id and
            // name. Only Windows, Community and VMWare rebuild it with the required class. Then
            // both SNMPv3 selects are re-triggered so their required rules apply to the new
            // element.
            __w.Write("\r\n    });\r\n\r\n\r\n    $(\".togglePasswordMode, .togglePasswordMode2, .togglePasswordModeSudo\").change(function (event) {\r\n        var id = \"\";\r\n\r\n        if (event.currentTarget.getAttribute('class') == 'togglePasswordMode') \r\n            id = \"password\";\r\n        else if (event.currentTarget.getAttribute('class') == 'togglePasswordMode2')\r\n            id = \"password2\";\r\n        else\r\n            id = \"passwordsudo\";\r\n\r\n        var text = $(\"#\" + id).val().replace(/\\'/g, '&#39;');\r\n\r\n        //Password is not always required\r\n        var credType = $('#type').val();\r\n        var classLevel = \"\";\r\n        if (credType === '");

            __w.Write((int)LS.Enums.CredentialType.Windows);

            __w.Write("' || credType === '");

            __w.Write((int)LS.Enums.CredentialType.Community);

            __w.Write("' || credType === '");

            __w.Write((int)LS.Enums.CredentialType.VMWare);

            __w.Write("')\r\n            classLevel = \"class='required'\";\r\n\r\n        if ($(\"#\" + id).prop(\"type\") == \"password\" || $(\"#\" + id).prop(\"type\") == \"password2\") {\r\n            if (text == \"*****\") text = \"\";\r\n            $(\"#\" + id).after(\"<input type='text' \" + classLevel + \" id='\" + id + \"' value='\" + text + \"' name='\" + id + \"' style='width: 270px;'/>\");\r\n            $(\"#\" + id).remove();\r\n        } else if ($(\"#\" + id).prop(\"type\") == \"text\") {\r\n            $(\"#\" + id).after(\"<input type='password'\" + classLevel + \" id='\" + id + \"' value='\" + text + \"' name='\" + id + \"' style='width: 270px;'/>\");\r\n            $(\"#\" + id).remove();\r\n        } else {\r\n            CustomAlert(\"error showing/hiding password\", \"Error\", \"error\");\r\n        }\r\n\r\n        $('#privacytype').trigger('change');\r\n        $('#authtype').trigger('change');\r\n\r\n        //event.preventDefault();\r\n    });\r\n\r\n    $(\"input[type=password]\").focus(function (event) {\r\n        if ($(this).val() == \"*****\") $(this).val(\"\");\r\n    });\r\n\r\n\r\n    $(\"#password\").on(\"blur\", function (event) {\r\n        event.preventDefault();\r\n    });\r\n\r\n    //Encryption key is obligatory if an privacy type is selected\r\n    $(document).off('change', '#privacytype');\r\n    $(document).on('change', '#privacytype', function () {\r\n        if ($(this).val() == '0') {\r\n            $('#password2').removeClass('required');\r\n        }\r\n        else $('#password2').addClass('required');\r\n    });\r\n\r\n    $(document).off('change', '#authtype');\r\n    $(document).on('change', '#authtype', function () {\r\n        if ($(this).val() == '0') {\r\n            $('#password').removeClass('required');\r\n        }\r\n        else $('#password').addClass('required');\r\n    });\r\n\r\n    $(document).off(\"keyup change\", '#name');\r\n    $(document).on('keyup change', '#name', function () {\r\n        var currentTarget = $(this);\r\n        if (currentTarget.val() != '') currentTarget.removeClass('verror');\r\n        var inputLength = currentTarget.val().length;\r\n        $(\".ui-dialog-buttonpane .verror\").remove();\r\n\r\n        if (inputLength >= 100) {\r\n            $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror'><span class='rred'>The allowed max. length of the name is 100 characters.<br /></span><br></div>\");\r\n        }\r\n    });\r\n\r\n    $(document).off(\"keyup change\", '#login, #password');\r\n    $(document).on('keyup change', '#login, #password', function () {\r\n        var currentTarget = $(this);\r\n        var inputLength = currentTarget.val().length;\r\n        $(\".ui-dialog-buttonpane .verror\").remove();\r\n\r\n        if (inputLength >= 500) {\r\n            var fieldname = $(this).closest('td').prev().text();\r\n            fieldname = fieldname.substring(0, fieldname.length - 1).toLowerCase();\r\n            $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror'><span class='rred'>The allowed max. length of the \" + fieldname + \" is 500 characters.<br /></span><br></div>\");\r\n        }\r\n    });\r\n</script>\r\n<style type=\"text/css\">\r\n    .hide \r\n    {\r\n        display: none;   \r\n    }\r\n    .ui-tooltip{min-width: 440px;}\r\n    #add button.btn img {\r\n        float: none;\r\n    }\r\n    #DialogLoader, .appendDialog \r\n    {\r\n        overflow: visible !important;\r\n        height: auto !important;\r\n        max-height: none !important;\r\n        max-width: none !important;\r\n    }\r\n    .togglePasswordMode, #ScanSSHLink, .togglePasswordModeSudo {margin-top: 2px;}\r\n</style>\r\n\r\n");

                        // Controls[1] of the page is addcredfrm, which writes the add table and
                        // the ScanSSHLink checkbox.
                        parameterContainer.Controls[1].RenderControl(__w);

            __w.Write(" \r\n\r\n\r\n");

                }

                // LOAD IMPORT CREDENTIALS
                else if(Request["action"] == "loadimportcredentials" && !IsPostBack)
                {

            // The upload script reads the iframe body after it loads. It expects JSON with Error
            // and Emsg, where Emsg holds the imported row count on success. It closes the dialog
            // and refreshes the list only on success, and an empty body leaves the dialog open
            // with no message.
            __w.Write("\r\n    \r\n        <script type=\"text/javascript\">\r\n            $(document).ready(function () {\r\n                document.getElementById('importForm').onsubmit = function () {\r\n                    document.getElementById('importForm').target = 'upload_target'; //'upload_target' is the name of the iframe\r\n                    $(\"#upload_target\").load(function () { uploadDone(); });\r\n                };\r\n            });\r\n\r\n            function uploadDone() {\r\n                var ret = frames['upload_target'].document.getElementsByTagName(\"body\")[0].innerHTML;\r\n                var success = false;\r\n\r\n                if (ret != \"\") {\r\n                    var r = $.parseJSON(ret); //Parse JSON\r\n                    if (!r.Error) {\r\n                        success = true;\r\n                        CustomAlert(r.Emsg + \" row\" + (parseInt(r.Emsg) > 1 ? \"s\" : \"\") + \" successfully imported.\", \"Import\", \"info\");\r\n                    } else {\r\n                        success = false;\r\n                        CustomAlert(\"The csv file could not be imported. </br> \" + r.Emsg, \"Import\", \"error\");\r\n                    }\r\n                }\r\n                if (success) {\r\n                    $(\"#DialogLoader\").dialog('destroy');\r\n                    $(\"#DialogLoader\").remove();\r\n                    RefreshCredentials(true);\r\n                }\r\n            }\r\n\r\n        </script>\r\n \r\n");

                        // Controls[2] of the page is importForm, with the file input and the
                        // upload_target iframe.
                        parameterContainer.Controls[2].RenderControl(__w);

            __w.Write("   \r\n    \r\n");

                }
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.scanning_credentials_credentialsactions_aspx.@__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 561487208;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
