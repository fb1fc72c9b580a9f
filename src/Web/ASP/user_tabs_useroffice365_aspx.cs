namespace ASP {
    using System;
    using System.Linq;
    
    
    public class user_tabs_useroffice365_aspx : global::UserOffice365, global::System.Web.IHttpHandler {
        private static bool __initialized;
        private static object __fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public user_tabs_useroffice365_aspx() {
            string[] dependencies;
            base.AppRelativeVirtualPath = "~/User/Tabs/UserOffice365.aspx";
            if ((global::ASP.user_tabs_useroffice365_aspx.__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/User/Tabs/UserOffice365.aspx";
                dependencies[1] = "~/User/Tabs/UserOffice365.aspx.cs";
                global::ASP.user_tabs_useroffice365_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.user_tabs_useroffice365_aspx.__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.user_tabs_useroffice365_aspx __ctrl) {
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            
            
            __w.Write("\r\n\r\n<div id=\"userdata");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(7));
            __w.Write("\" class=\"userdataTab\">\r\n    <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px; margin" +
                    "-top: -1px;\">\r\n        <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.AdUserDataType.Office365Data)));
            __w.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;\r\n    " +
                    "    Office 365 Information\r\n        <span id=\"lastuserscan\" class=\"lastuserscan" +
                    "\">\r\n            ");
 if (Office365UserData != null && Office365UserData.Organization != null) { 
            __w.Write("\r\n                    &nbsp;-&nbsp;\r\n                    Last scanned:&nbsp" +
                    ";");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(Office365UserData.Organization.LastScan.ToString(LS.User.Current().DateTimeFormat)));
            __w.Write("\r\n            ");
 } 
            __w.Write("\r\n        </span>\r\n    </div>\r\n    ");
 if (((LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License)).HasAccessToFeatures()) { 
 if (Office365UserData != null) {
            var listOne = 0; 
            __w.Write("\r\n        <div class=\"cbar\" style=\"margin: -1px 0px 0px 0px;\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/user.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" " +
                    "/>&nbsp;User Information</div>\r\n        ");

            // Sort properties
            var colOne = Office365UserData.GetType().GetProperties().OrderBy(x => x.Name).ToList();

            
            
            __w.Write("\r\n        <table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cellpadding=\"2" +
                    "\">\r\n            <tr>\r\n                <td valign=\"top\">\r\n                    " +
                    "<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n           " +
                    "             ");

                foreach (var prop in colOne)
                {
                    var value = prop.GetValue(Office365UserData, null);
                    var key = prop.Name;
                    if (value != null && !string.IsNullOrEmpty(value.ToString()) && key != "UserId" && key != "Groups"
                        && key != "Licenses" && key != "AssignedPlans" && key != "Domain" && key != "Mailboxes" && key != "Organization"
                        && key != "ManagerUserdomain" && key != "ManagerUsername" && key != "OrganizationId")
                    {
                        if(key != "ManagerUpn" || string.IsNullOrEmpty(Office365UserData.ManagerDisplayName))
                        {
                            if(key != "IsGlobalAdministrator" || (bool)value)
                            {
                                if(key == "RefreshTokensValidFromDateTime") {
                                    key = "RefreshTokensValidFrom";
                                }

                                if (listOne++ % 10 == 0)
                                {
            
            __w.Write("\r\n                    </table>\r\n                </td>\r\n                " +
                    "<td valign=\"top\" class=\"stipleft\">\r\n                    <table width=\"100%" +
                    "\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >   \r\n                       " +
                    "     ");
 } 
            __w.Write("\r\n                            <tr>\r\n                                <td wi" +
                    "dth=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\">\r\n          " +
                    "                          <strong>");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(key == "ManagerUpn" || key == "ManagerDisplayName" ? "Manager" : LS.Strings.CamelCaseSplit(key)));
            __w.Write(":</strong>&nbsp;\r\n                                </td>\r\n                 " +
                    "               <td align=\"left\" class=\"stippel\" style=\"");
 if (key == "DistinguishedName") { 
            __w.Write("white-space: normal; max-width: 400px; word-wrap: break-word;");
 } else { 
            __w.Write("white-space: nowrap;");
 } 
            __w.Write("\">\r\n                                    \r\n                                    " +
                    "");
 if (key == "IsGlobalAdministrator") { 
            __w.Write("\r\n                                        <img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/administrator.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp" +
                    ";\r\n                                    ");
 } 
            __w.Write("");
 if (key == "PasswordPolicies" && value.ToString() == "DisableStrongPassword") { 
            __w.Write("\r\n                                        <img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/sign_error.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp;\r\n " +
                    "                                   ");
 } 
            __w.Write("");
 if (key == "AccountEnabled" && (bool)value) { 
            __w.Write("\r\n                                        <img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/check-circle.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp" +
                    ";\r\n                                    ");
 } 
            __w.Write("");
 if (prop.PropertyType == typeof(bool?) || prop.PropertyType == typeof(bool)) { 
            __w.Write(global::System.Web.HttpUtility.HtmlEncode((bool)value ? "yes" : "no"));
            __w.Write("\r\n                                    ");
 } else if (prop.PropertyType == typeof(DateTime?) || prop.PropertyType == typeof(DateTime)) { 
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(((DateTime)value).ToString(LS.User.Current().DateTimeFormat)));
            __w.Write("\r\n                                    ");
 } else if (key == "Mail") { 
            __w.Write("\r\n                                        <a href=\"mailto:");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(value));
            __w.Write("\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(value));
            __w.Write("</a>\r\n                                    ");
 } else if (key == "Department") { 
            __w.Write("\r\n                                        <a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Report/report.aspx?det=web50Office365Department&title=Office365%20Department:%20");
            __w.Write(global::System.Web.HttpUtility.UrlEncode(value.ToString()));
            __w.Write("&@tenantid=");
            __w.Write(global::System.Web.HttpUtility.UrlEncode(Office365UserData.Organization?.TenantId.ToString()));
            __w.Write("&@department=");
            __w.Write(global::System.Web.HttpUtility.UrlEncode(value.ToString()));
            __w.Write("\" title=\"");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(value));
            __w.Write("\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(value));
            __w.Write("</a>\r\n                                    ");
 } else if (key == "ManagerDisplayName") { 
            __w.Write("");
 if (!string.IsNullOrEmpty(Office365UserData.ManagerUserdomain) && !string.IsNullOrEmpty(Office365UserData.ManagerUsername)) { 
            __w.Write("\r\n                                            <a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("User.aspx?username=");
            __w.Write(global::System.Web.HttpUtility.UrlEncode(Office365UserData.ManagerUsername));
            __w.Write("&userdomain=");
            __w.Write(global::System.Web.HttpUtility.UrlEncode(Office365UserData.ManagerUserdomain));
            __w.Write("\" class=\"popup\" rel=\"u||");
            __w.Write(global::System.Web.HttpUtility.UrlEncode(Office365UserData.ManagerUserdomain));
            __w.Write("||");
            __w.Write(global::System.Web.HttpUtility.UrlEncode(Office365UserData.ManagerUsername));
            __w.Write("\" style=\"color: #0084B4;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(Office365UserData.ManagerDisplayName));
            __w.Write("</a>\r\n                                        ");
 } else { 
            __w.Write("");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(Office365UserData.ManagerDisplayName));
            __w.Write("\r\n                                        ");
 } 
            __w.Write("");
 } else { 
            __w.Write("");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(value));
            __w.Write("    \r\n                                    ");
 } 
            __w.Write("\r\n                                </td>\r\n                            </tr>\r\n " +
                    "                       ");
 
                            }
                        }
                    }
                } 
            __w.Write("\r\n                    </table>\r\n                </td>\r\n            </tr" +
                    ">\r\n        </table>\r\n        <br/>\r\n        ");
 if (Office365UserData.Organization != null || Office365UserData.Domain != null) { 
            __w.Write("\r\n            <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=" +
                    "\"0\">\r\n                <tr>\r\n                    <td valign=\"top\">\r\n         " +
                    "               ");
 if (Office365UserData.Organization != null) {
                        var listTwo = 0; 
            __w.Write("\r\n                            <div class=\"cbar\" style=\"margin-left: 0px; margin-" +
                    "bottom: 0px;\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/office365_16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"a" +
                    "bsbottom\" />&nbsp;Organization</div>\r\n                            <table class=" +
                    "\"wrapa\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                         " +
                    "       <tr>\r\n                                    <td align=\"right\" valign=\"top\">" +
                    "<strong>Display Name:</strong>&nbsp;</td>\r\n                                    <td" +
                    " align=\"left\" class=\"stippel\">\r\n                                        <a href=" +
                    "\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Software/OrganizationOffice365.aspx?tenantid=");
            __w.Write(global::System.Web.HttpUtility.UrlEncode(Office365UserData.Organization.TenantId.ToString()));
            __w.Write("\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(Office365UserData.Organization.Displayname));
            __w.Write("</a>\r\n                                    </td>\r\n                              " +
                    "  </tr>\r\n                                <tr>\r\n                                  " +
                    "  <td align=\"right\" valign=\"top\"><strong>Tenant Id:</strong>&nbsp;</td>\r\n       " +
                    "                             <td align=\"left\" class=\"stippel\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(Office365UserData.Organization.TenantId));
            __w.Write("</td>\r\n                                </tr>\r\n                                ");
 if (!string.IsNullOrEmpty(Office365UserData.Organization.Country)) { 
            __w.Write("\r\n                                    <tr>\r\n                                     " +
                    "   <td align=\"right\" valign=\"top\"><strong>Country:</strong>&nbsp;</td>\r\n          " +
                    "                              <td align=\"left\" class=\"stippel\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(Office365UserData.Organization.Country));
            __w.Write("</td>\r\n                                    </tr>\r\n                             " +
                    "   ");
 } 
            __w.Write("");
 if (!string.IsNullOrEmpty(Office365UserData.Organization.CountryName)) { 
            __w.Write("\r\n                                    <tr>\r\n                                     " +
                    "   <td align=\"right\" valign=\"top\"><strong>Country Name:</strong>&nbsp;</td>\r\n    " +
                    "                                <td align=\"left\" class=\"stippel\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(Office365UserData.Organization.CountryName));
            __w.Write("</td>\r\n                                    </tr>\r\n                             " +
                    "   ");
 } 
            __w.Write("");
 if (!string.IsNullOrEmpty(Office365UserData.Organization.City)) { 
            __w.Write("\r\n                                    <tr>\r\n                                     " +
                    "   <td align=\"right\" valign=\"top\"><strong>City:</strong>&nbsp;</td>\r\n            " +
                    "                        <td align=\"left\" class=\"stippel\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(Office365UserData.Organization.City));
            __w.Write("</td>\r\n                                    </tr>\r\n                             " +
                    "   ");
 } 
            __w.Write("");
 if (Office365UserData.Organization.PostalCode != null) { 
            __w.Write("\r\n                                    <tr>\r\n                                     " +
                    "   <td align=\"right\" valign=\"top\"><strong>Postal Code:</strong>&nbsp;</td>\r\n     " +
                    "                               <td align=\"left\" class=\"stippel\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(Office365UserData.Organization.PostalCode));
            __w.Write("</td>\r\n                                    </tr>\r\n                             " +
                    "   ");
 } 
            __w.Write("");
 if (!string.IsNullOrEmpty(Office365UserData.Organization.State)) { 
            __w.Write("\r\n                                    <tr>\r\n                                     " +
                    "   <td align=\"right\" valign=\"top\"><strong>State:</strong>&nbsp;</td>\r\n            " +
                    "                        <td align=\"left\" class=\"stippel\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(Office365UserData.Organization.State));
            __w.Write("</td>\r\n                                    </tr>\r\n                             " +
                    "   ");
 } 
            __w.Write("");
 if (!string.IsNullOrEmpty(Office365UserData.Organization.Street)) { 
            __w.Write("\r\n                                    <tr>\r\n                                     " +
                    "   <td align=\"right\" valign=\"top\"><strong>Street:</strong>&nbsp;</td>\r\n            " +
                    "                        <td align=\"left\" class=\"stippel\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(Office365UserData.Organization.Street));
            __w.Write("</td>\r\n                                    </tr>\r\n                             " +
                    "   ");
 } 
            __w.Write("");
 if (!string.IsNullOrEmpty(Office365UserData.Organization.TelephoneNumber)) { 
            __w.Write("\r\n                                    <tr>\r\n                                     " +
                    "   <td align=\"right\" valign=\"top\"><strong>Telephone Number:</strong>&nbsp;</td>\r\n" +
                    "                                        <td align=\"left\" class=\"stippel\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(Office365UserData.Organization.TelephoneNumber));
            __w.Write("</td>\r\n                                    </tr>\r\n                             " +
                    "   ");
 }
                                if (Office365UserData.Organization.DirSyncEnabled != null) { 
            __w.Write("\r\n                                    <tr>\r\n                                     " +
                    "   <td align=\"right\" valign=\"top\"><strong>Directory Sync:</strong>&nbsp;</td>\r\n   " +
                    "                                     <td align=\"left\" class=\"stippel\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(Office365UserData.Organization.DirSyncEnabled.Value ? "Enabled" : "Disabled"));
            __w.Write("</td>\r\n                                    </tr>\r\n                             " +
                    "   ");
 } 
            __w.Write("");
 if (Office365UserData.Organization.CompanyLastDirSyncTime != null) { 
            __w.Write("\r\n                                    <tr>\r\n                                     " +
                    "   <td align=\"right\" valign=\"top\"><strong>Last Directory Sync:</strong>&nbsp;</td" +
                    ">\r\n                                        <td align=\"left\" class=\"stippel\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(Office365UserData.Organization.CompanyLastDirSyncTime.Value.ToString(LS.User.Current().DateTimeFormat)));
            __w.Write("</td>\r\n                                    </tr>\r\n                             " +
                    "   ");
 } 
            __w.Write("\r\n                            </table>\r\n                            <br/>\r\n " +
                    "                       ");
 } 
            __w.Write("\r\n                    </td>\r\n                    <td valign=\"top\">\r\n      " +
                    "                  ");
 if (Office365UserData.Domain != null) {
                        var listTwo = 0; 
            __w.Write("\r\n                            <div class=\"cbar\" style=\"margin-left: 0px; margin-" +
                    "bottom: 0px;\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/domain.gif\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbotto" +
                    "m\" />&nbsp;Domain</div>\r\n                            ");

                            // Sort properties
                            var colTwo = Office365UserData.Domain.GetType().GetProperties().OrderBy(x => x.Name).ToList();


            __w.Write("\r\n                            <table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cel" +
                    "lpadding=\"2\">\r\n                                <tr>\r\n                             " +
                    "       <td valign=\"top\">\r\n                                        <table width=\"10" +
                    "0%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                              " +
                    "              ");

                                foreach (var prop in colTwo)
                                {
                                    var value = prop.GetValue(Office365UserData.Domain, null);
                                    var key = prop.Name;
                                    if (value != null && !string.IsNullOrEmpty(value.ToString()) && key != "OrganizationId" && key != "DomainId")
                                    {
                                        if (listTwo++ % 10 == 0)
                                        {
            
            __w.Write("\r\n                                        </table>\r\n                         " +
                    "           </td>\r\n                                    <td valign=\"top\" class=\"" +
                    "stipleft\">\r\n                                        <table width=\"100%\" border=\"" +
                    "0\" cellpadding=\"2\" cellspacing=\"0\" >   \r\n                                     " +
                    "           ");
 } 
            __w.Write("\r\n                                                <tr>\r\n                         " +
                    "           <td width=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap" +
                    ";\"><strong>");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.Strings.CamelCaseSplit(key)));
            __w.Write(":</strong>&nbsp;</td>\r\n                                                    <" +
                    "td align=\"left\" class=\"stippel\" style=\"white-space: nowrap;\">\r\n                   " +
                    "                     ");
 if (prop.PropertyType == typeof(bool?) || prop.PropertyType == typeof(bool)) { 
            __w.Write("");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode((bool)value ? "yes" : "no"));
            __w.Write("\r\n                                                        ");
 } else { 
            __w.Write("");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(value));
            __w.Write("    \r\n                                                        ");
 } 
            __w.Write("   \r\n                                                    </td>\r\n             " +
                    "                                   </tr>\r\n                                     " +
                    "       ");
 
                                    }
                                } 
            __w.Write("\r\n                                        </table>\r\n                         " +
                    "           </td>\r\n                                </tr>\r\n                         " +
                    "   </table>\r\n                            <br/>\r\n                        ");
 } 
            __w.Write("\r\n                    </td>\r\n                </tr>\r\n            </table>" +
                    "\r\n        ");
 } 
 if (Office365UserData.Mailboxes.Count > 0) {
                        listOne = 0; 
            __w.Write("\r\n            <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\"" +
                    "><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/mail.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom" +
                    "\" />&nbsp;Mailbox");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(Office365UserData.Mailboxes.Count > 1 ? "es" : ""));
            __w.Write("</div>\r\n            ");
 if (Office365UserData.Mailboxes.Count == 1) {

                                // Sort properties
                                var colTwo = Office365UserData.Mailboxes[0].GetType().GetProperties().OrderBy(x => x.Name).ToList();
            
            __w.Write("\r\n                <table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cellpad" +
                    "ding=\"2\">\r\n                    <tr>\r\n                        <td valign=\"top" +
                    "\">\r\n                            <table width=\"100%\" border=\"0\" cellpadding=" +
                    "\"2\" cellspacing=\"0\" >\r\n                                ");

                                foreach (var prop in colTwo)
                                {
                                    var value = prop.GetValue(Office365UserData.Mailboxes[0], null);
                                    var key = prop.Name;
                                    if (value != null && !string.IsNullOrEmpty(value.ToString()) && key != "OrganizationId" && key != "MailboxId" && key != "UserPrincipalName")
                                    {
                                        if (listOne++ % 10 == 0)
                                        {
            
            __w.Write("\r\n                            </table>\r\n                        </td>" +
                    "\r\n                        <td valign=\"top\" class=\"stipleft\">\r\n              " +
                    "              <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" > " +
                    "  \r\n                                    ");
 } 
            __w.Write("\r\n                                    <tr>\r\n                                     " +
                    "   <td width=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.Strings.CamelCaseSplit(key)));
            __w.Write(":</strong>&nbsp;</td>\r\n                                        <td align=\"left" +
                    "\" class=\"stippel\" style=\"white-space: nowrap;\">\r\n                              " +
                    "              ");
 if (prop.PropertyType == typeof(bool?) || prop.PropertyType == typeof(bool)) { 
            __w.Write("");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode((bool)value ? "yes" : "no"));
            __w.Write("\r\n                                            ");
 } else if (key == "PrimaryEmail") { 
            __w.Write("\r\n                                                <a href=\"mailto:");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(value.ToString()));
            __w.Write("\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(value.ToString()));
            __w.Write("</a>\r\n                                            ");
 } else { 
            __w.Write("");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(value));
            __w.Write("    \r\n                                            ");
 } 
            __w.Write("   \r\n                                        </td>\r\n                        " +
                    "         </tr>\r\n                                    ");
 
                                    }
                                } 
            __w.Write("\r\n                            </table>\r\n                        </td>\r\n  " +
                    "                  </tr>\r\n                </table>\r\n            ");
 } else { 
            __w.Write("\r\n                <div>\r\n                    <table width=\"100%\" cellspacin" +
                    "g=\"0\" cellpadding=\"2\" border=\"0\">\r\n                        <thead>\r\n         " +
                    "                   <th class=\"tblcell\" valign=\"middle\" align=\"left\" style=\"width" +
                    ": 10px;\">&nbsp;</th>\r\n                            <th class=\"tblcell\" valign=\"mi" +
                    "ddle\" align=\"left\">Displayname</th>\r\n                            <th class=\"tbl" +
                    "cell\" valign=\"middle\" align=\"left\">Alias</th>\r\n                            <th c" +
                    "lass=\"tblcell\" valign=\"middle\" align=\"left\">Primary Email</th>\r\n               " +
                    "             <th class=\"tblcell\" valign=\"middle\" align=\"left\">Email Addresses</" +
                    "th>\r\n                            <th class=\"tblcell\" valign=\"middle\" align=\"lef" +
                    "t\">Recipient Type</th>\r\n                            <th class=\"tblcell\" valign=\"m" +
                    "iddle\" align=\"left\">Recipient Type Details</th>\r\n                            <th" +
                    " width=\"100%\" class=\"tblcell\">&nbsp;</th>\r\n                        </thead>\r\n     " +
                    "                   <tbody>\r\n                            ");
 var i = 0; foreach(var box in Office365UserData.Mailboxes) {
            __w.Write("\r\n                                <tr ");
 if (++i % 2 != 0) { 
            __w.Write("class=\"ne\"");
 } 
            __w.Write(">\r\n                                    <td class=\"lef\" style=\"white-space: no" +
                    "wrap;\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/globe-green.png\" width=\"10\" height=\"10\"/></td>\r\n                    " +
                    "                <td class=\"lef\" style=\"white-space: nowrap;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(box.DisplayName));
            __w.Write("</td>\r\n                                    <td class=\"lef\" style=\"white-space" +
                    ": nowrap;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(box.Alias));
            __w.Write("</td>\r\n                                    <td class=\"lef\" style=\"white-space" +
                    ": nowrap;\"><a href=\"mailto:");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(box.PrimaryEmail));
            __w.Write("\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(box.PrimaryEmail));
            __w.Write("</a></td>\r\n                                    <td class=\"lef\" style=\"white-s" +
                    "pace: nowrap;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(box.EmailAddresses));
            __w.Write("</td>\r\n                                    <td class=\"lef\" style=\"white-space" +
                    ": nowrap;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(box.RecipientType));
            __w.Write("</td>\r\n                                    <td class=\"lef\" style=\"white-space" +
                    ": nowrap;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(box.RecipientTypeDetails));
            __w.Write("</td>\r\n                                    <td width=\"100%\" class=\"lef\">&nbsp;" +
                    "</td>\r\n                                </tr>\r\n                            ");
 } 
            __w.Write("\r\n                        </tbody>\r\n                    </table>\r\n            " +
                    "    </div>\r\n            ");
 } 
            __w.Write("\r\n            <br/>\r\n        ");
 } 
 if (Office365UserData.Groups.Count > 0) { 
            __w.Write("\r\n            <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\"" +
                    "><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/group.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom" +
                    "\" />&nbsp;Groups</div>\r\n            <div>\r\n                <table width=\"100%\"" +
                    " cellspacing=\"0\" cellpadding=\"2\" border=\"0\">\r\n                    <thead>\r\n      " +
                    "                  <th class=\"tblcell\" valign=\"middle\" align=\"left\" style=\"width:" +
                    " 10px;\">&nbsp;</th>\r\n                        <th class=\"tblcell\" valign=\"middle\"" +
                    " align=\"left\">Name</th>\r\n                        <th class=\"tblcell\" valign=\"" +
                    "middle\" align=\"left\">Description</th>\r\n                        <th class=\"tblce" +
                    "ll\" valign=\"middle\" align=\"left\">Type</th>\r\n                        <th class=\"" +
                    "tblcell\" valign=\"middle\" align=\"left\">Mail</th>\r\n                        <th cla" +
                    "ss=\"tblcell\" valign=\"middle\" align=\"left\">Nickname</th>\r\n                     " +
                    "   <th class=\"tblcell\" valign=\"middle\" align=\"left\">Proxy Addresses</th>\r\n     " +
                    "                   <th width=\"100%\" class=\"tblcell\">&nbsp;</th>\r\n               " +
                    "     </thead>\r\n                    <tbody>\r\n                        ");
 var i = 0; foreach(var group in Office365UserData.Groups) {
            __w.Write("\r\n                            <tr ");
 if (++i % 2 != 0) { 
            __w.Write("class=\"ne\"");
 } 
            __w.Write(">\r\n                                <td class=\"lef\" style=\"white-space: nowrap;" +
                    "\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/adgroup.png\" width=\"10\" height=\"10\"/></td>\r\n                          " +
                    "      <td class=\"lef\" style=\"white-space: nowrap;\">\r\n                            " +
                    "        <a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Report/report.aspx?det=web50Office365Group&title=Office365%20Group:%20");
            __w.Write(global::System.Web.HttpUtility.UrlEncode(group.DisplayName));
            __w.Write("&@groupid=");
            __w.Write(global::System.Web.HttpUtility.UrlEncode(group.GroupId.ToString()));
            __w.Write("\" title=\"");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(group.DisplayName));
            __w.Write("\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(group.DisplayName));
            __w.Write("</a>\r\n                                </td>\r\n                                <td cl" +
                    "ass=\"lef\" style=\"white-space: nowrap;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(group.Description));
            __w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: " +
                    "nowrap;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(group.GroupType));
            __w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: no" +
                    "wrap;\"><a href=\"mailto:");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(group.Mail));
            __w.Write("\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(group.Mail));
            __w.Write("</a></td>\r\n                                <td class=\"lef\" style=\"white-space" +
                    ": nowrap;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(group.MailNickname));
            __w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: no" +
                    "wrap;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(group.ProxyAddresses));
            __w.Write("</td>\r\n                                <td width=\"100%\" class=\"lef\">&nbsp;</" +
                    "td>\r\n                            </tr>\r\n                        ");
 } 
            __w.Write("\r\n                    </tbody>\r\n                </table>\r\n            </div>" +
                    "\r\n            <br/>\r\n        ");
 } 
 if (Office365UserData.Licenses.Count > 0) { 
            __w.Write("\r\n            <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\"" +
                    "><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/license.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbotto" +
                    "m\" />&nbsp;Assigned Licenses</div>\r\n            <div>\r\n                <table wid" +
                    "th=\"100%\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\">\r\n                    <thea" +
                    "d>\r\n                        <th class=\"tblcell\" valign=\"middle\" align=\"left\" st" +
                    "yle=\"width: 10px;\">&nbsp;</th>\r\n                        <th class=\"tblcell\" valign" +
                    "=\"middle\" align=\"left\">Display Name</th>\r\n                        <th class=\"tb" +
                    "lcell\" valign=\"middle\" align=\"left\">Sku Part Number</th>\r\n                      " +
                    "  <th class=\"tblcell\" valign=\"middle\" align=\"left\">Capability Status</th>\r\n   " +
                    "                     <th class=\"tblcell\" valign=\"middle\" align=\"left\">Consumed " +
                    "Units</th>\r\n                        <th class=\"tblcell\" valign=\"middle\" align=\"l" +
                    "eft\">Prepaid Units Enabled</th>\r\n                        <th class=\"tblcell\" val" +
                    "ign=\"middle\" align=\"left\">Prepaid Units Suspended</th>\r\n                        <" +
                    "th class=\"tblcell\" valign=\"middle\" align=\"left\">Prepaid Units Warning</th>\r\n          " +
                    "              <th class=\"tblcell\" valign=\"middle\" align=\"left\">Applies To</th>\r" +
                    "\n                        <th width=\"100%\" class=\"tblcell\">&nbsp;</th>\r\n             " +
                    "       </thead>\r\n                    <tbody>\r\n                        ");
 var i = 0; foreach(var license in Office365UserData.Licenses) {
            __w.Write("\r\n                            <tr ");
 if (++i % 2 != 0) { 
            __w.Write("class=\"ne\"");
 } 
            __w.Write(">\r\n                                <td class=\"lef\" style=\"white-space: nowrap;" +
                    "\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/licensesm.gif\" width=\"10\" height=\"10\"/></td>\r\n                        " +
                    "        <td class=\"lef\" style=\"white-space: nowrap;\">\r\n                          " +
                    "          <a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Report/report.aspx?det=web50Office365LicenseUsers&title=Office365%20Users%20With%2" +
                    "0License:%20");
            __w.Write(global::System.Web.HttpUtility.UrlEncode(license.DisplayName));
            __w.Write("&@id=");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(license.LicenseId));
            __w.Write("\" title=\"");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(license.DisplayName));
            __w.Write("\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(license.DisplayName));
            __w.Write("</a>\r\n                                </td>\r\n                                <td" +
                    " class=\"lef\" style=\"white-space: nowrap;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(license.SkuPartNumber));
            __w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: no" +
                    "wrap;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(license.CapabilityStatus));
            __w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: no" +
                    "wrap; text-align: right;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(license.ConsumedUnits));
            __w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: no" +
                    "wrap; text-align: right;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(license.PrepaidUnitsEnabled));
            __w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: no" +
                    "wrap; text-align: right;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(license.PrepaidUnitsSuspended));
            __w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: no" +
                    "wrap; text-align: right;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(license.PrepaidUnitsWarning));
            __w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: no" +
                    "wrap;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(license.AppliesTo));
            __w.Write("</td>\r\n                                <td width=\"100%\" class=\"lef\">&nbsp;</" +
                    "td>\r\n                            </tr>\r\n                        ");
 } 
            __w.Write("\r\n                    </tbody>\r\n                </table>\r\n            </div>" +
                    "\r\n            <br/>\r\n        ");
 } 
 if (Office365UserData.AssignedPlans.Count > 0) { 
            __w.Write("\r\n            <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\"" +
                    "><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/license.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbotto" +
                    "m\" />&nbsp;Assigned Plans</div>\r\n            <div>\r\n                <table widt" +
                    "h=\"100%\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\">\r\n                    <thead" +
                    ">\r\n                        <th class=\"tblcell\" valign=\"middle\" align=\"left\" styl" +
                    "e=\"width: 10px;\">&nbsp;</th>\r\n                        <th class=\"tblcell\" valign=" +
                    "\"middle\" align=\"left\">Service</th>\r\n                        <th class=\"tblcel" +
                    "l\" valign=\"middle\" align=\"left\">Capability Status</th>\r\n                        " +
                    "<th class=\"tblcell\" valign=\"middle\" align=\"left\">Assigned Time Stamp</th>\r\n    " +
                    "                    <th width=\"100%\" class=\"tblcell\">&nbsp;</th>\r\n               " +
                    "     </thead>\r\n                    <tbody>\r\n                        ");
 var i = 0; foreach(var plan in Office365UserData.AssignedPlans) {
            __w.Write("\r\n                            <tr ");
 if (++i % 2 != 0) { 
            __w.Write("class=\"ne\"");
 } 
            __w.Write(">\r\n                                <td class=\"lef\" style=\"white-space: nowrap;" +
                    "\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/licensesm.gif\" width=\"10\" height=\"10\"/></td>\r\n                        " +
                    "        <td class=\"lef\" style=\"white-space: nowrap;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(plan.Service));
            __w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: no" +
                    "wrap;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(plan.CapabilityStatus));
            __w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: no" +
                    "wrap;\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(plan.AssignedTimeStamp.ToString(LS.User.Current().DateTimeFormat)));
            __w.Write("</td>\r\n                                <td width=\"100%\" class=\"lef\">&nbsp;</" +
                    "td>\r\n                            </tr>\r\n                        ");
 } 
            __w.Write("\r\n                    </tbody>\r\n                </table>\r\n            </div>" +
                    "\r\n            <br/>\r\n        ");
 } 
 } else { 
            __w.Write("\r\n        Office 365 user data missing.\r\n    ");
 } } else { 
            base.Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&" + "feature=" + (int)global::LS.Enums.Feature.Office365Data);
 } 
            __w.Write("\r\n</div>");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.user_tabs_useroffice365_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1158718817;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
