/*
 * Renders a license and system-information page inside the Config.master layout and also serves it
 * as an HTTP handler. The constructor records the files the page depends on, once per app domain,
 * in two static fields. FrameworkInitialize then builds the control tree, registers those
 * dependencies and turns on request validation. The tree holds two named content templates whose
 * build methods attach render delegates: __RenderContent1 writes the head styles and jQuery
 * handlers, and __RenderContent2 writes the license tables. Rendering reads license, status,
 * agent-license and service data from members of the Configuration_Default base class, and those
 * members must hold values by the time the page renders.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.Drawing.Text;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.WebControls;
    using System.Web.UI;
    using System.Web;
    using System.Xml.XPath;
    using System.Xml.Xsl;

    using Page=System.Web.UI.Page;
    using System.Globalization;
    
    
    /// <summary>
    /// Inherits the page logic and data members from Configuration_Default and implements
    /// IHttpHandler, so the runtime can hand a request straight to ProcessRequest. All markup comes
    /// from the two render methods below; no server controls are declared.
    /// </summary>
    public class configuration_default_aspx : global::Configuration_Default, global::System.Web.IHttpHandler {
        
        
        /// <summary>
        /// Static, so one flag is shared by every instance in the app domain. It is set to true
        /// only after __fileDependencies has been assigned, so later constructions skip rebuilding
        /// the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the result of GetWrappedFileDependencies. It is typed as object because it is only
        /// passed back unchanged to AddWrappedFileDependencies in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// DebuggerNonUserCode marks the member as non-user code, so a debugger using Just My Code
        /// steps over it. The constructor sets the virtual path on every instance but builds the
        /// dependency list only while __initialized is false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public configuration_default_aspx() {
            string[] dependencies;
            // The app-relative path must match the page's real location, because the runtime
            // resolves relative references and the master page against it.
            this.AppRelativeVirtualPath = "~/configuration/Default.aspx";
            if ((global::ASP.configuration_default_aspx.@__initialized == false)) {
                // The array holds five entries: this page, its master, the outer master and two
                // code-behind files. Adding another master or code file means growing the array
                // and adding that path, or edits to the new file are not tracked.
                dependencies = new string[5];
                dependencies[0] = "~/configuration/Default.aspx";
                dependencies[1] = "~/configuration/Config.master";
                dependencies[2] = "~/main.master";
                dependencies[3] = "~/main.master.cs";
                dependencies[4] = "~/configuration/Default.aspx.cs";
                // Wraps the paths in the runtime's dependency form and stores the result
                // statically, where FrameworkInitialize picks it up on every request.
                global::ASP.configuration_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_default_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// No child controls are created. The container's output is whatever __RenderContent1
        /// writes once the delegate is attached.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head block. It holds the title, CSS that centres columns six to nine of the
        /// agent-license table, and jQuery handlers that talk to dialog pages and read JSON replies
        /// with Error and Emsg fields.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // Inside the script, the #totalquantity offset runs only when the table body has rows.
            // On an empty jQuery set, position() returns undefined and reading .left would throw.
            // The key and add dialogs reload the page when Error is false and otherwise show Emsg.
            __w.Write("\r\n    <title>Ralvorix License | Configuration</title>\r\n  <style type=\"text/css\">\r\n    #tblagentlicenses .licenseusage \r\n    {\r\n        text-align: center; \r\n        width: 80px;\r\n    }\r\n    #tblagentlicenses tr td:nth-child(8), #tblagentlicenses tr td:nth-child(7), #tblagentlicenses tr td:nth-child(6), #tblagentlicenses tr td:nth-child(9)\r\n    {\r\n        text-align: center;   \r\n    }\r\n  </style>\r\n   <script type=\"text/javascript\">\r\n\r\n       $(document).ready(function () {\r\n           $(\"#navigationLeft a#license\").addClass(\"active\");\r\n\r\n           if ($(\'#tblagentlicenses tbody tr\').length > 0) {\r\n               $(\'#totalquantity\').css(\'left\', $(\'#tblagentlicenses tr:last-child td:nth-child(5)\').position().left + 2 + \'px\');\r\n               $(\'#totalquantity\').css(\'top\', $(\'#tblagentlicenses tr:last-child td:nth-child(5)\').position().top + 30 + \'px\');\r\n           }\r\n\r\n           $(\"#showkey\").on(\"click\", function (event) {\r\n               event.preventDefault();\r\n\r\n               StandardDialog(\"licenseSaveKey.aspx\", \"License Key\", function (data) {\r\n\r\n                   var d = $.parseJSON(data);\r\n                   if (d.Error == false) window.location.reload(false);\r\n                   else {\r\n                       CustomAlert(d.Emsg, \"Error\", \"error\");\r\n                       return false;\r\n                   }\r\n\r\n               }, undefined, undefined, undefined, {\r\n                   preSubmitAction: function () {\r\n                       openActivationTab(activationUrl);\r\n                   }\r\n               });\r\n           });\r\n\r\n           $(\"#doUpdate\").on(\"change\", function (event) {\r\n               event.preventDefault();\r\n               var element = $(this);\r\n               $.post(\"");
            // The prefix lands inside a double-quoted JavaScript string that forms the
            // updateConfig.aspx URL, so it is written raw.
            __w.Write(global::LS.General.PathPrefix());
            // The change handler posts the checkbox's data-description attribute and this.checked,
            // which is true or false, as query values. The add, edit and delete handlers are bound
            // on document, so they match links by id or class at click time. Delete first asks for
            // confirmation and posts to the link's href only when the user agrees.
            __w.Write("configuration/updateConfig.aspx?action=update&description=\" + element.attr(\'data-description\') + \"&value=\" + this.checked);\r\n           });\r\n\r\n           $(\'#licenseWarningsList\').css(\'width\', parseInt($(\'#licensetable tr td:nth-child(2)\').width()) + \'px\');\r\n       });\r\n\r\n        $(document).on(\'click\', \'#addagentlicense\', function (e) {\r\n            e.preventDefault();\r\n            StandardDialog($(this).attr(\'href\'), \"Add license\", function (data) {\r\n                var d = $.parseJSON(data);\r\n                \r\n                if (d.Error == false) {\r\n                    window.location.reload(false);\r\n                }\r\n                else {\r\n                    CustomAlert(d.Emsg, \"Error\", \"error\");\r\n                    return false;\r\n                }\r\n            }, undefined, undefined, undefined, {\r\n                preSubmitAction: function () {\r\n                    openActivationTab(activationUrl);\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).on(\'click\', \'.editagentlicense\', function (e) {\r\n            e.preventDefault();\r\n            StandardDialog($(this).attr(\'href\'), \"Editing agent license\", function (data) {\r\n                var d = $.parseJSON(data);\r\n\r\n                if (d.Error == false) {\r\n                    window.location.reload(false);\r\n                }else {\r\n                    CustomAlert(d.Emsg, \"Error\", \"error\");\r\n                    return false;\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).on(\'click\', \'.deleteagentlicense\', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            CustomConfirmdialog(\'Are you sure you want to delete this row?\', function (data) {\r\n                if (data) {\r\n                    $.post(element.attr(\'href\'), function (d) {\r\n                        d = $.parseJSON(d);\r\n                        if (d.Error == false) window.location.reload(false);\r\n                        else {\r\n                            CustomAlert(d.Emsg, \"Error\", \"error\");\r\n                            return false;\r\n                        }\r\n                    });\r\n                }\r\n            });\r\n        });\r\n   </script>\r\n\r\n");
        }
        
        /// <summary>
        /// Same pattern as the head template: the MainContent container gets no children and only
        /// renders what __RenderContent2 writes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the main table top to bottom: current license, purchase or upgrade link,
        /// validity, scanserver and asset limits, licensed assets, agents, the licenses sub-table,
        /// browser, database, versions and update setting. Feature warnings, support and legal
        /// sections follow. Branches are driven by LicenseStatus, license fields and the session
        /// asset count.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <div class=\"configbartop\">Your Ralvorix License <a href=\"https://www.vendor.example/kb/86/applying-your-license.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
            __w.Write(global::LS.General.PathPrefix());
            // The opening td is left unclosed, so the optional style attribute written next lands
            // inside the tag, and the write that follows closes it with ">".
            __w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Help</a></div>    \r\n <table cellspacing=\"0\" cellpadding=\"8\" style=\"border:1px solid #b6b6b6;\" id=\"licensetable\">\r\n   <tr>\r\n     <td align=\"right\" valign=\"top\" style=\"border-right:1px solid #b6b6b6;\tbackground-color:#f6f6f6;\">Currently using:</td>\r\n     <td ");
            // Any status other than Valid turns the license name red.
            if ((LicenseStatus != LS.LicenseStatus.Valid)) {
                __w.Write("style=\"color:#FF0000;\"");
            }
            __w.Write(">\r\n        <b>");
            __w.Write(this.license.DisplayName);
            __w.Write("</b>\r\n        ");
            // Server.Execute runs FeatureError.aspx as a child request and writes its output to
            // the current response. The feature number is passed as a query value.
            if ((this.license.HasAccessToFeatures() == false)) {
                __w.Write("\r\n             <br />\r\n             ");
                this.Server.Execute(global::LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 1);
            }
            __w.Write("\r\n     </td>\r\n </tr>\r\n ");
            // A Trial edition always gets a purchase link. Other editions get an upgrade link only
            // when the status is not Valid, so a valid paid license adds no row here.
            if ((LicenseEdition == global::LS.Enums.LicenseType.Trial)) {
                __w.Write("\r\n     <tr>\r\n         <td style=\"border-right:1px solid #b6b6b6;\tbackground-color:#f6f6f6;\">&nbsp;</td>\r\n         <td style=\"font-weight:bold; color:#FF0000;\" class=\"lijntje\"><a href=\"https://www.vendor.example/purchase.aspx\" target=\"_blank\" class=\"btn\"><img src=\"../images/shopping-basket.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp;Purchase license online</a></td>\r\n     </tr>");
            }
            else {
                if ((LicenseStatus != LS.LicenseStatus.Valid)) {
                    __w.Write("\r\n   <tr>\r\n     <td style=\"border-right:1px solid #b6b6b6;\tbackground-color:#f6f6f6;\">&nbsp;</td>\r\n     <td style=\"font-weight:bold; color:#FF0000;\" class=\"lijntje\"><a href=\"https://www.vendor.example/quotes/currentCustomer.aspx?customer=Current+Customer\" target=\"_blank\" class=\"btn\"><img src=\"../images/shopping-basket.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp;Purchase upgrade online</a></td>\r\n   </tr>");
                }
            }
            __w.Write("\r\n\r\n   <tr>\r\n     <td align=\"right\" valign=\"top\" style=\"border-right:1px solid #b6b6b6;\tbackground-color:#f6f6f6;\">License valid until:</td>\r\n       ");
            // One cell is written per known status. A status outside these five writes no cell,
            // which leaves the row with just its label.
            if ((LicenseStatus == LS.LicenseStatus.InvalidKeyForCompany)) {
                __w.Write("\r\n           <td style=\"font-weight:bold; color:#FF0000;\" >You already used a trial key. This key is unauthorized.</td>\r\n       ");
            }
            else if ((LicenseStatus == LS.LicenseStatus.Expired)) {
                __w.Write("\r\n     <td style=\"font-weight:bold; color:#FF0000;\" >Expired! (");
                // The expiry date uses the current user's DateFormat and is HTML-encoded before
                // output.
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.license.Validto.ToString(LS.User.Current().DateFormat)));
                __w.Write(")</td>\r\n     ");
            }
            else if ((LicenseStatus == LS.LicenseStatus.NoKey)) {
                __w.Write("\r\n     <td style=\"font-weight:bold; color:#FF0000;\">No Key found!</td>\r\n     ");
            }
            else if ((LicenseStatus == LS.LicenseStatus.Banned)) {
                __w.Write("\r\n     <td style=\"color:#FF0000;\"><strong>Your Ralvorix license key with order reference number ");
                __w.Write(this.license.OrderReference);
                __w.Write(" is invalid.</strong><br />\r\n       <br />\r\nYour data has not been deleted, but no more scanning will take place until a valid license key is applied.<br />\r\n<br />\r\nThe key you are using has been blocked because the order associated with it has been canceled or refunded.<br />\r\nIf you upgraded to a different licensing plan or had a duplicate order refunded, it is possible that you are using the key of your old/refunded order.<br />\r\n<br />\r\nContact <a href=\"mailto:sales@vendor.example\">sales@vendor.example</a> for more information and provide your order reference number or a copy of your invalid key.</td>\r\n     ");
            }
            else if ((LicenseStatus == LS.LicenseStatus.Valid)) {
                __w.Write("\r\n     <td>");
                // A Valid license whose Validto falls on or before today is still shown, in red,
                // with "+ 10 extra days". For example, a Validto of today at midnight takes this
                // branch, and a Validto of tomorrow does not.
                if ((this.license.Validto <= global::System.DateTime.Now.Date)) {
                    __w.Write("<span style=\"font-weight:bold; color:#FF0000;\" >");
                    __w.Write(Validuntil);
                    __w.Write(" + 10 extra days</span>");
                }
                else {
                    __w.Write(Validuntil);
                    __w.Write(" ");
                }
                __w.Write("</td>\r\n        \r\n     ");
            }
            __w.Write("\r\n   </tr>\r\n   ");
            // Pro always shows a fixed text of three servers. Enterprise shows a row only when
            // Scanservers is above zero. Every other edition, and Enterprise with zero, gets no
            // scanserver row.
            if ((this.license.Edition == global::LS.Enums.LicenseType.Pro)) {
                __w.Write("\r\n   <tr>\r\n     <td align=\"right\" style=\"border-right:1px solid #b6b6b6; background-color:#f6f6f6;\">Scanserver limit:</td>\r\n     <td class=\"lijntje\">Limited to 3 scanning servers.</td>\r\n   </tr>\r\n  ");
            }
            if ((this.license.Edition == global::LS.Enums.LicenseType.Enterprise && this.license.Scanservers > 0)) {
                __w.Write("\r\n   <tr>\r\n     <td align=\"right\" style=\"border-right:1px solid #b6b6b6; background-color:#f6f6f6;\">Scanserver limit:</td>\r\n       ");
                // The edition test repeats the outer one, so only the count decides. The value
                // 100001 is displayed as unlimited, and any other positive count is printed as the
                // limit.
                if ((this.license.Edition == global::LS.Enums.LicenseType.Enterprise && this.license.Scanservers == 100001)) {
                    __w.Write("\r\n           <td>Unlimited scanning servers.</td>\r\n       ");
                }
                else {
                    __w.Write("\r\n            <td>Limited to ");
                    __w.Write(this.license.Scanservers);
                    __w.Write(" scanning servers.</td>\r\n       ");
                }
                __w.Write("\r\n   </tr>\r\n    ");
            }
            // The asset text is built first and written later, only if no asset warning takes its
            // place. The checks run in order: unauthorized key, expired key, Assets of zero
            // meaning unlimited, and finally a numeric limit. An expired key with Assets of zero
            // therefore still reads as limited to 100.
            string assetLimit;
            if ((this.license.Status == LS.LicenseStatus.InvalidKeyForCompany)) {
                assetLimit = "Limited to 100 assets because your key is unauthorized, buy a license <a href='https://www.vendor.example/price-quote/?customer=Upgrading%20Company'>here</a>";
            }
            else if ((this.license.Status == LS.LicenseStatus.Expired)) {
                assetLimit = "Limited to 100 assets because your key is expired";
                if ((this.license.Edition == global::LS.Enums.LicenseType.Trial)) {
                    assetLimit += ", buy a license <a href='https://www.vendor.example/price-quote/?customer=Upgrading%20Company'>here</a> for additional assets.";
                }
                else {
                    assetLimit += ", renew <a href='https://www.vendor.example/price-quote/?customer=Upgrading%20Company'>here</a> for additional assets.";
                }
            }
            else if ((this.license.Assets == 0)) {
                assetLimit = "Unlimited assets";
            }
            else {
                // For example, Assets 250 on a valid Pro key gives "Limited to 250 assets, upgrade
                // for additional assets." Trial, Banned and NoKey get the buy wording instead. The
                // text carries anchor tags, so it is written without encoding.
                assetLimit = "Limited to " + this.license.Assets + " assets";
                if ((this.license.Edition == global::LS.Enums.LicenseType.Trial || this.license.Status == LS.LicenseStatus.Banned || this.license.Status == LS.LicenseStatus.NoKey)) {
                    assetLimit += ", buy a license <a href='https://www.vendor.example/price-quote/?customer=Upgrading%20Company'>here</a> for additional assets.";
                }
                else {
                    assetLimit += ", <a href='https://www.vendor.example/price-quote/?customer=Upgrading%20Company'>upgrade</a> for additional assets.";
                }
            }
            __w.Write("\r\n    <tr>\r\n        <td align=\"right\" style=\"border-right:1px solid #b6b6b6; background-color:#f6f6f6;\" valign=\"top\">Asset limit:</td>\r\n        <td class=\"lijntje\">\r\n            ");
            // The current user's SessionObjects must be a Dictionary<string, object> holding a
            // boxed int under "assetcount". Otherwise the cast or the key lookup throws. The first
            // check that is true wins, and its FeatureError fragment replaces the limit text.
            if (this.license.Above10PercentOfAssetLimitMargin((int)((Dictionary<string, object>)LS.User.Current().SessionObjects)["assetcount"])) {
                this.Server.Execute(global::LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 15);
            }
            else if (this.license.AboveAssetLimit((int)((Dictionary<string, object>)LS.User.Current().SessionObjects)["assetcount"])) {
                this.Server.Execute(global::LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 16);
            }
            else if (this.license.Above95PercentOfAssetLimit((int)((Dictionary<string, object>)LS.User.Current().SessionObjects)["assetcount"])) {
                this.Server.Execute(global::LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 10);
            }
            else {
                // Reached only when none of the three asset checks is true.
                __w.Write(assetLimit);
                __w.Write(" \r\n            ");
            }
            __w.Write("\r\n        </td>\r\n    </tr>\r\n   <tr>\r\n        <td align=\"right\" style=\"border-right:1px solid #b6b6b6; background-color:#f6f6f6; white-space: nowrap;\">\r\n            <img class=\"infoType popup\" width=\"16\" height=\"16\" align=\"absmiddle\" title=\"\" src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("images/unknown16.png\" style=\"cursor: help;\" rel=\"i||licensedassets\">\r\n            Licensed assets:\r\n        </td>\r\n        <td><span ");
            // Turns the count red only when it is above the limit, using the same session value
            // read again.
            if (this.license.AboveAssetLimit((int)((Dictionary<string, object>)LS.User.Current().SessionObjects)["assetcount"])) {
                __w.Write("style=\"color: red;\"");
            }
            __w.Write(">");
            // The int is boxed to object so that the HtmlEncode(object) overload encodes its text
            // form.
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)((Dictionary<string, object>)LS.User.Current().SessionObjects)["assetcount"]));
            __w.Write("</span></td>\r\n   </tr>   \r\n   ");
            // Without an agent trial, a non-Trial edition shows the licensed count next to the
            // active count. An agent trial shows only the active count. A Trial edition without an
            // agent trial gets no agents row.
            if ((this.license.Edition != global::LS.Enums.LicenseType.Trial && !this.license.AgentTrial)) {
                __w.Write("\r\n   <tr>\r\n        <td align=\"right\" style=\"border-right:1px solid #b6b6b6; background-color:#f6f6f6;\">Licensed agents:</td>\r\n        <td class=\"lijntje\">\r\n            <span>");
                __w.Write(this.license.LicensedAgents);
                __w.Write("</span>&nbsp;<span>(");
                __w.Write(activeagents);
                __w.Write(" active agent");
                // The plural is chosen on equality with one: 1 gives "agent", while 0 or 2 give
                // "agents".
                __w.Write(activeagents == 1 ? "" : "s");
                __w.Write(")</span>\r\n        </td>\r\n   </tr>\r\n   ");
            }
            else if (this.license.AgentTrial) {
                __w.Write("\r\n        <tr>\r\n            <td align=\"right\" style=\"border-right:1px solid #b6b6b6; background-color:#f6f6f6;\">Used agents:</td>\r\n            <td class=\"lijntje\">\r\n                <span>");
                __w.Write(activeagents);
                __w.Write(" active agent");
                __w.Write(activeagents == 1 ? "" : "s");
                __w.Write("</span>\r\n            </td>\r\n       </tr>\r\n    ");
            }
            // The sub-table has eleven columns. The head CSS centres columns six to nine (#
            // agents, Valid until, Days left, In use), and the script anchors #totalquantity to
            // the fifth (Ordered by) in the last row. Reordering the headers shifts those
            // positions.
            __w.Write("\r\n    <tr>\r\n        <td align=\"right\" valign=\"top\" style=\"border-right:1px solid #b6b6b6;\tbackground-color:#f6f6f6;\">Licenses:</td>\r\n        <td style=\"border-bottom:1px solid #b6b6b6;\">\r\n        \r\n            <a id=\"addagentlicense\" href=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("configuration/HelpdeskLicensesActions.aspx?action=addagentlicense\" class=\"btn AddForm\" title=\"Add license\"><img src=\"");
            __w.Write(global::LS.General.PathPrefix());
            // The first body row always describes the main license, whatever its status.
            __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px;\"/>&nbsp;Add license</a>\r\n            <br class=\"clear\"/>\r\n            <br/>\r\n        \r\n            <table  class=\"configtable\" id=\"tblagentlicenses\" style=\"margin: 5px 0px 5px 0px;\">\r\n                <thead>\r\n                    <th width=\"16\">&nbsp;</th>\r\n                    <th>Type</th>\r\n                    <th>Status</th>\r\n                    <th>Order reference</th>\r\n                    <th>Ordered by</th>\r\n                    <th># agents</th>\r\n                    <th>Valid until</th>\r\n                    <th>Days left</th>\r\n                    <th>In use</th>\r\n                    <th width=\"16\">&nbsp;</th>\r\n                    <th width=\"16\">&nbsp;</th>\r\n                </thead>\r\n                <tbody>\r\n                \r\n                    \r\n                    <tr style=\"background-color: #D1F2FF;\">\r\n                        <td><img alt=\"\" src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("images/license_key.png\" width=\"16\" height=\"16\"/></td>\r\n                        <td>Ralvorix license</td>\r\n                        <td class=\"lock\"><img style=\"margin: 0 auto;\" alt=\"Valid\" src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("images/");
            // The icon is "online" only for a Valid status that is either Trial or no more than
            // ten days past Validto. TimeSpan.Days truncates toward zero. Twelve days past gives
            // -12, which shows "bug". Ten and a half days past gives -10, which still shows
            // "online".
            __w.Write((this.license.Status == LS.LicenseStatus.Valid && (this.license.Edition == global::LS.Enums.LicenseType.Trial || (this.license.Validto - global::System.DateTime.Now).Days >= -10)) ? "online" : "bug");
            __w.Write(".png\" width=\"16\" height=\"16\"/></td>\r\n                        <td class=\"loc k\"><span ");
            // The order reference is bold red only for Expired or Banned. Both reference and
            // orderer are HTML-encoded.
            if ((this.license.Status == LS.LicenseStatus.Expired || this.license.Status == LS.LicenseStatus.Banned)) {
                __w.Write("style=\"font-weight:bold; color:#FF0000;\"");
            }
            __w.Write(">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.license.OrderReference));
            __w.Write("</span></td>\r\n                        <td class=\"lock\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.license.Orderedby));
            // The # agents cell is the fixed text 1 for this row.
            __w.Write("</td>\r\n                        <td class=\"lock\">1</td>\r\n                        <td class=\"lock\">\r\n                            ");
            // An unauthorized key shows a red slash instead of a date. Otherwise the same rule as
            // the summary row applies: on or before today adds the "+ 10 extra days" note.
            if ((this.license.Status != LS.LicenseStatus.InvalidKeyForCompany)) {
                if ((this.license.Validto <= global::System.DateTime.Now.Date)) {
                    __w.Write("\r\n                                        <span style=\"font-weight:bold; color:#FF0000;\" >");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(Validuntil + " + 10 extra days"));
                    __w.Write(" </span>\r\n                                    ");
                }
                else {
                    __w.Write(System.Web.HttpUtility.HtmlEncode(Validuntil));
                    __w.Write("\r\n                                    ");
                }
            }
            else {
                __w.Write("\r\n                            <span style=\"font-weight:bold; color:#FF0000;\" >/</span>\r\n                                ");
            }
            __w.Write("\r\n                        </td>\r\n                        <td class=\"lock\">\r\n                            ");
            if ((this.license.Status != LS.LicenseStatus.InvalidKeyForCompany)) {
                // At or after Validto, the cell shows GraceDaysLeft in red. Before it, the cell
                // shows the truncated whole days remaining. A Validto of tomorrow at midnight,
                // seen at 15:00 today, is nine hours away and prints 0.
                if ((this.license.Validto <= global::System.DateTime.Now.Date)) {
                    __w.Write("\r\n                                    <span style=\"font-weight:bold; color:#FF0000;\">");
                    __w.Write(this.license.GraceDaysLeft);
                    __w.Write("</span>\r\n                                ");
                }
                else {
                    __w.Write(System.Web.HttpUtility.HtmlEncode((object)(this.license.Validto - global::System.DateTime.Now).Days));
                    __w.Write("\r\n                                ");
                }
            }
            else {
                __w.Write("\r\n                                <span style=\"font-weight:bold; color:#FF0000;\" >/</span>\r\n                                ");
            }
            __w.Write("\r\n                        </td>\r\n                        <td class=\"lock\"><img style=\"margin: 0 auto;\" alt=\"Valid\" src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("images/");
            // Unlike the status icon above, this depends only on Status being Valid, with no
            // ten-day allowance.
            __w.Write(this.license.Status != LS.LicenseStatus.Valid ? "bug" : "online");
            __w.Write(".png\" width=\"16\" height=\"16\"/></td>\r\n                        <td class=\"lock\"><a href=\"#\" id=\"showkey\"><img src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("images/edit.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" /></a></td>\r\n                        <td class=\"lock\"></td>\r\n                    </tr>\r\n\r\n                    \r\n                    ");
            // The help desk agents row appears for an agent trial, or when exactly one agent is
            // licensed. In the second case, AgentTrial is false, so the row renders as expired
            // with red text and a bug icon.
            if ((this.license.AgentTrial || this.license.LicensedAgents == 1)) {
                __w.Write("\r\n                        <tr style=\"background-color: #D1F2FF;\">\r\n                            <td><img src=\"");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write("images/agent.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n                            <td> Help Desk Agents</td>\r\n                            <td class=\"lock\"><img style=\"margin: 0 auto;\" alt=\"Valid\" src=\"");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write("images/");
                __w.Write(!this.license.AgentTrial ? "bug" : "online");
                __w.Write(".png\" width=\"16\" height=\"16\"/></td>\r\n                            <td class=\"lock\" ");
                if (!this.license.AgentTrial) {
                    __w.Write("style=\"font-weight:bold; color:#FF0000;\"");
                }
                __w.Write(">Trial</td>\r\n                            <td class=\"lock\">&nbsp;</td>\r\n                            <td class=\"lock\" ");
                if (!this.license.AgentTrial) {
                    __w.Write("style=\"font-weight:bold; color:#FF0000;\"");
                }
                __w.Write(">Unlimited</td>\r\n                            ");
                if (this.license.AgentTrial) {
                    __w.Write("\r\n                                <td class=\"lock\">\r\n                                    ");
                    // The end is compared with DateTime.Now, including the time, whereas the main
                    // license compares against today's date. So the trial turns red at the exact
                    // moment it ends.
                    if ((this.license.AgentTrialValidTo <= global::System.DateTime.Now)) {
                        __w.Write("\r\n                                        <span style=\"font-weight:bold; color:#FF0000;\" >");
                        __w.Write(agenttrialvalidto);
                        __w.Write("</span>\r\n                                    ");
                    }
                    else {
                        __w.Write(agenttrialvalidto);
                        __w.Write("\r\n                                    ");
                    }
                    __w.Write(" \r\n                                </td>\r\n                                <td class=\"lock\">\r\n                                    ");
                    if ((this.license.AgentTrialValidTo <= global::System.DateTime.Now)) {
                        __w.Write("\r\n                                        <span style=\"font-weight:bold; color:#FF0000;\" >");
                        // Once the trial has ended, TotalDays is zero or negative and the int cast
                        // truncates toward zero. Ended 2.7 days ago gives -2. The future branch
                        // below uses Days, which also truncates.
                        __w.Write((int)(this.license.AgentTrialValidTo - global::System.DateTime.Now).TotalDays);
                        __w.Write("</span>\r\n                                    ");
                    }
                    else {
                        __w.Write((this.license.AgentTrialValidTo - global::System.DateTime.Now).Days);
                        __w.Write("\r\n                                    ");
                    }
                    __w.Write("\r\n                                </td>\r\n                                <td class=\"lock\">\r\n                                    ");
                    if ((this.license.AgentTrialValidTo <= global::System.DateTime.Now)) {
                        __w.Write("\r\n                                        <img style=\"margin: 0 auto;\" alt=\"Valid\" src=\"");
                        __w.Write(global::LS.General.PathPrefix());
                        __w.Write("images/bug.png\" width=\"16\" height=\"16\"/>\r\n                                    ");
                    }
                    else {
                        __w.Write("\r\n                                        <img style=\"margin: 0 auto;\" alt=\"In use\" src=\"");
                        __w.Write(global::LS.General.PathPrefix());
                        __w.Write("images/online.png\" width=\"16\" height=\"16\"/>\r\n                                    ");
                    }
                    __w.Write("\r\n                                </td>\r\n                            ");
                }
                else {
                    __w.Write("\r\n                                <td class=\"lock\"><span style=\"font-weight:bold; color:#FF0000;\" >Expired</span></td>\r\n                                <td class=\"lock\"></td>\r\n                                <td class=\"lock\"><img style=\"margin: 0 auto;\" alt=\"Valid\" src=\"");
                    __w.Write(global::LS.General.PathPrefix());
                    __w.Write("images/bug.png\" width=\"16\" height=\"16\"/></td>\r\n                            ");
                }
                __w.Write("\r\n                            <td class=\"lock\">&nbsp;</td>\r\n                            <td class=\"lock\"></td>\r\n                        </tr>\r\n                    ");
            }
            // Counts agent rows whose status string is "Banned". The notice after the table uses
            // this count to decide whether to show itself and whether to use singular or plural
            // wording.
            int agentsbanned = 0;
            // Each row must have the columns agentlicensestatus, agentorderreference,
            // agentOrderedby, agentlicensequantity, agentvalidto, assigned and licenseid. Indexing
            // a DataRow by a missing column name throws.
            foreach (global::System.Data.DataRow agentlicense in this.agentlicenses.Rows) {
                string color = "inherit";
                // The status is compared by its exact, case-sensitive string form, so only
                // "ValidKey" counts as valid.
                bool issskeyvalid = agentlicense["agentlicensestatus"].ToString() == "ValidKey";
                if (agentlicense["agentlicensestatus"].ToString() == "Banned") agentsbanned++;
                __w.Write("\r\n                        <tr style=\"color: ");
                __w.Write(color);
                __w.Write(";\">\r\n                            <td><img alt=\"\" src=\"");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write("images/hdlicenses.png\" width=\"16\" height=\"16\"/></td>\r\n                            <td>Agent license</td>\r\n                            <td>\r\n                                <img style=\"margin: 0 auto;\" alt=\"Valid\" src=\"");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write("images/");
                __w.Write((issskeyvalid ? "online" : "bug"));
                __w.Write(".png\" width=\"16\" height=\"16\"/>                                                                                                       \r\n                            </td>\r\n                            <td>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(agentlicense["agentorderreference"]));
                __w.Write("</td>\r\n                            <td>");
                __w.Write(agentlicense["agentOrderedby"]);
                __w.Write("</td>\r\n                            <td>");
                __w.Write(agentlicense["agentlicensequantity"]);
                __w.Write("</td>\r\n                            <td>\r\n                                ");
                // A DBNull end date leaves the cell empty. Inside the try, a failed cast or a
                // Substring on a string shorter than 11 characters is swallowed, and rendering
                // moves on to the next cell.
                if ((agentlicense["agentvalidto"] != System.DBNull.Value)) {
                    try {
                        global::System.TimeSpan remaining = ((System.DateTime)(agentlicense["agentvalidto"])) - System.DateTime.Now;
                        // Fewer than 11 whole days left, including any past date, shows red with
                        // the extra-days note. For example, 10 days and 23 hours gives Days 10,
                        // which is red, and 11 days gives normal text.
                        if ((remaining.Days < 11)) {
                            __w.Write("\r\n                                            <span style=\"font-weight:bold; color:#FF0000;\" >");
                            // The date is formatted with the user's DateTimeFormat under the
                            // invariant culture, and the first 11 characters are kept. With a
                            // pattern like "dd/MM/yyyy HH:mm", that is the ten date characters
                            // plus the following space.
                            __w.Write(System.Web.HttpUtility.HtmlEncode(((System.DateTime)(agentlicense["agentvalidto"])).ToString(LS.User.Current().DateTimeFormat, global::System.Globalization.CultureInfo.InvariantCulture).Substring(0, 11)));
                            __w.Write(" + 10 extra days</span>\r\n                                        ");
                        }
                        else {
                            __w.Write(System.Web.HttpUtility.HtmlEncode(((System.DateTime)(agentlicense["agentvalidto"])).ToString(LS.User.Current().DateTimeFormat, global::System.Globalization.CultureInfo.InvariantCulture).Substring(0, 11)));
                            __w.Write("\r\n                                        ");
                        }
                    }
                    catch {
                    }
                }
                __w.Write("\r\n                            </td>\r\n                            <td>\r\n                                ");
                if ((agentlicense["agentvalidto"] != System.DBNull.Value)) {
                    // When the end date minus ten days is on or before today, the cell shows
                    // truncated TotalDays plus ten. The cast binds before the addition. Three days
                    // past gives -3 + 10 = 7, and 4.5 days ahead gives 4 + 10 = 14.
                    if ((((System.DateTime)(agentlicense["agentvalidto"])).AddDays(-10) <= System.DateTime.Now.Date)) {
                        __w.Write("\r\n\t                                <span style=\"font-weight:bold; color:#FF0000;\" >");
                        __w.Write(((int)(((System.DateTime)(agentlicense["agentvalidto"])) - System.DateTime.Now).TotalDays + 10).ToString());
                        __w.Write("</span>\r\n                                ");
                    }
                    else {
                        // Otherwise, the whole days remaining, truncated toward zero.
                        __w.Write((((System.DateTime)(agentlicense["agentvalidto"])) - System.DateTime.Now).Days);
                        __w.Write("\r\n                                ");
                    }
                }
                __w.Write("\r\n                            </td>\r\n                            <td>\r\n                                ");
                // A banned key gets the blocked text. Otherwise, the agenttrial member being true
                // shows "no", a valid key shows the assigned column, and anything else shows a
                // slash.
                if (agentlicense["agentlicensestatus"].ToString() == "Banned") {
                    __w.Write("\r\n                                    <b style=\"color: #ff0000;\">Blocked license key</b>    \r\n                                ");
                }
                else {
                    __w.Write(agenttrial ? "no" : issskeyvalid ? agentlicense["assigned"].ToString() : "/");
                    __w.Write("\r\n                                ");
                }
                // The edit and delete links carry licenseid in the query. The head script finds
                // them by the classes editagentlicense and deleteagentlicense, so those class
                // names must stay in step with the script.
                __w.Write("\r\n                            </td>\r\n                            <td><a href=\"");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write("configuration/HelpdeskLicensesActions.aspx?action=editagentlicense&id=");
                __w.Write(agentlicense["licenseid"]);
                __w.Write("\" class=\"editagentlicense\"><img alt=\"\" src=\"");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write("images/edit.png\" width=\"16\" height=\"16\"/></a></td>\r\n                            <td style=\"text-align: center;\">        \r\n                                <a href=\"");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write("configuration/HelpdeskLicensesActions.aspx?action=deletekey&id=");
                __w.Write(agentlicense["licenseid"]);
                __w.Write("\" class=\"table-action-deletelink deleteagentlicense\"><img alt=\"\" src=\"");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a>\r\n                            </td>\r\n                        </tr>  \r\n                    ");
            }
            __w.Write("\r\n                </tbody>\r\n            </table>\r\n            ");
            // With one banned key, the notice reads "The key ... has been". With two or more, it
            // reads "The keys ... have been".
            if (agentsbanned > 0) {
                __w.Write("\r\n                <br class=\"clear\"/><br/>\r\n                <div style=\"color: #FF0000;\">\r\n                    One or more of your agent license keys are invalid.<br />\r\n                    <br />\r\n                    The key");
                __w.Write(agentsbanned > 1 ? "s" : "");
                __w.Write(" you are using ha");
                __w.Write(agentsbanned > 1 ? "ve" : "s");
                __w.Write(" been blocked because the order associated with it has been canceled or refunded.<br />\r\n                    If you upgraded to a different licensing plan or had a duplicate order refunded, it is possible that you are using a key of your old/refunded order.<br />\r\n                    <br />\r\n                    Contact <a href=\"mailto:sales@vendor.example\">sales@vendor.example</a> for more information and provide your order reference number or a copy of your invalid key.\r\n                </div>\r\n            ");
            }
            __w.Write("\r\n        </td>\r\n    </tr>\r\n   <tr>\r\n     <td align=\"right\" valign=\"top\" style=\"border-right:1px solid #b6b6b6;\tbackground-color:#f6f6f6;\">Current Browser:</td>\r\n     <td style=\"border-bottom:1px solid #b6b6b6;\"><b>");
            // The browser description from GetIEBrowserMode is HTML-encoded before output.
            __w.Write(HttpUtility.HtmlEncode(LS.General.GetIEBrowserMode()));
            __w.Write("</b></td>\r\n   </tr>\r\n   <tr>\r\n     <td align=\"right\" valign=\"top\" style=\"border-right:1px solid #b6b6b6;\tbackground-color:#f6f6f6;\">Current Database:</td>\r\n     <td style=\"border-bottom:1px solid #b6b6b6;\"><b>");
            // Application["IsSqlServer"] must hold a boxed bool, because unboxing null or another
            // type throws. When it is true, the data source name from LS.DB follows the label.
            if ((bool)Application["IsSqlServer"])
            {
                __w.Write("SQL server: ");
                __w.Write(LS.DB.GetDataSource());
            }
            else
            {  
                __w.Write("SQL Compact");
            }              
            __w.Write("</b></td>\r\n   </tr>\r\n   <tr>\r\n     <td width=\"110\" align=\"right\" valign=\"top\" style=\"border-right:1px solid #b6b6b6;\tbackground-color:#f6f6f6;\">Current Version:</td>\r\n     <td style=\"border-bottom:1px solid #b6b6b6;\"><table border=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"padding:2px;\">\r\n       <tr>\r\n         <td style=\"text-align:left\"><strong>Website Version:</strong></td>\r\n         <td align=\"right\" class=\"stippel\">");
            __w.Write(HttpUtility.HtmlEncode(Webversion));
            __w.Write("</td>\r\n       </tr>\r\n       ");
            // Each row of Dsservices adds one line with its servername and version, both
            // HTML-encoded. An empty table leaves only the website version.
            foreach (DataRow service in Dsservices.Rows) {
                __w.Write("\r\n       <tr>\r\n         <td style=\"text-align:left\" ><strong><img src=\"../images/server.png\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;");
                __w.Write(System.Web.HttpUtility.HtmlEncode(service["servername"]));
                __w.Write("</strong></td>\r\n         <td align=\"right\" class=\"stippel\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(service["version"]));
                __w.Write("</td>\r\n       </tr>\r\n       ");
            }
            // Both versions are HTML-encoded into the query string. The separator is written as
            // &amp; so the href stays valid HTML.
            __w.Write("\r\n     </table></td>\r\n   </tr>\r\n   <tr>\r\n     <td align=\"right\" valign=\"top\" style=\"border-right:1px solid #b6b6b6;\tbackground-color:#f6f6f6;\">Updates:</td>\r\n     <td><a href=\"https://www.vendor.example/update.aspx?s="); __w.Write(HttpUtility.HtmlEncode(Serviceversion)); __w.Write("&amp;ws="); __w.Write(HttpUtility.HtmlEncode(Webversion)); __w.Write("\" target=\"_blank\" class=\"btn\"><img src=\"../images/refresh.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" />&nbsp;Check for updates now</a><br />\r\n      \r\n       <input type=\"checkbox\" data-description=\"Automatically check for updates once a week\" ");
            // Updates only sets the initial checked state. Later changes are posted by the head
            // script's #doUpdate handler, using this input's data-description attribute.
            if (Updates) {
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" id=\"doUpdate\" name=\"doUpdate\" />\r\n      <label for=\"doUpdate\">Automatically check for updates once a week.</label></td>\r\n   </tr>\r\n </table>\r\n    \r\n");
            // Uses the same HasAccessToFeatures test as the name cell. When access is missing, a
            // list of eighteen FeatureError fragments is executed in fixed order, one per list
            // item. The head script then sizes the list to the second column of the main table.
            if (!this.license.HasAccessToFeatures()) {
                __w.Write("\r\n    <br />\r\n    <table cellspacing=\"0\" cellpadding=\"8\" style=\"border:1px solid #b6b6b6;\">\r\n        <tr>\r\n            <td align=\"right\" valign=\"top\" style=\"border-right:1px solid #b6b6b6; width: 114px; background-color:#f6f6f6;\">License Warnings:</td>\r\n            <td>\r\n                <ul style=\"list-style: none; margin: 0px; padding: 0px;\" id=\"licenseWarningsList\">\r\n                    <li>\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 34);
                __w.Write("\r\n                    </li>\r\n                    <li>\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 38);
                __w.Write("\r\n                    </li>\r\n                    <li>\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 19);
                __w.Write("\r\n                    </li>\r\n                    <li>\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 22);
                __w.Write("\r\n                    </li>\r\n                    <li>\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 31);
                __w.Write("\r\n                    </li>\r\n                    <li>\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 7);
                __w.Write("\r\n                    </li>\r\n                    <li>\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 39);
                __w.Write("\r\n                    </li>\r\n                    <li>\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 4);
                __w.Write("\r\n                    </li>\r\n                    <li>\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 23);
                __w.Write("\r\n                    </li>\r\n                    <li>\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 36);
                __w.Write("\r\n                    </li>\r\n                    <li>\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 3);
                __w.Write("\r\n                    </li>\r\n                    <li>\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 35);
                __w.Write("\r\n                    </li>\r\n                    <li>\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 5);
                __w.Write("\r\n                    </li>\r\n                    <li>\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 18);
                __w.Write("\r\n                    </li>\r\n                    <li>\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 37);
                __w.Write("\r\n                    </li>\r\n                    <li>\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 25);
                __w.Write("\r\n                    </li>\r\n                    <li>\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 6);
                __w.Write("\r\n                    </li>\r\n                    <li>\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 24);
                __w.Write("\r\n                    </li>\r\n                </ul>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n");
            }
            // Closes the license section with static support and legal tables. No member data is
            // read here.
            __w.Write("\r\n\r\n<div class=\"clear\"></div>\r\n\r\n <div class=\"configbar\">Ralvorix support</div><table cellspacing=\"0\" cellpadding=\"6\" border=\"0\" >\r\n    <tbody><tr>\r\n          <td align=\"left\"><img src=\"../images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> <strong>Got a question?</strong></td>\r\n        </tr>\r\n        <tr>\r\n          <td align=\"left\"><table cellspacing=\"0\" cellpadding=\"4\" border=\"0\" style=\"border:1px solid #b6b6b6;padding:4px;\">\r\n            <tr>\r\n              <td><img width=\"16\" height=\"16\" src=\"../images/email.png\" /></td>\r\n              <td class=\"stippel\"><a href=\"mailto:support@vendor.example\"> support@vendor.example </a></td>\r\n            </tr>\r\n            <tr>\r\n              <td><img width=\"16\" height=\"16\" src=\"../images/email.png\" /></td>\r\n              <td class=\"stippel\"><a href=\"mailto:sales@vendor.example\">sales@vendor.example</a></td>\r\n            </tr>\r\n            <tr>\r\n              <td><img src=\"../images/lookup.png\" width=\"16\" height=\"16\" /></td>\r\n              <td class=\"stippel\"><a href=\"http://www.vendor.example/kb/\" target=\"_blank\">Online knowledgebase</a></td>\r\n            </tr>\r\n\t\t\t            <tr>\r\n              <td><img width=\"16\" height=\"16\" src=\"../images/flag_us.png\" /></td>\r\n              <td class=\"stippel\">+1 555 010 0199</td>\r\n            </tr>\r\n            <tr>\r\n              <td><img width=\"16\" height=\"16\" src=\"../images/flag_uk.png\" /></td>\r\n              <td class=\"stippel\">+44 20 7946 0999</td>\r\n            </tr>\r\n            <tr>\r\n              <td><img width=\"16\" height=\"16\" src=\"../images/flag_belgium.png\" /></td>\r\n              <td class=\"stippel\">+32 2 000 00 00</td>\r\n            </tr>\r\n\r\n          </table>     </td>\r\n        </tr>\r\n        </tbody></table>\r\n\r\n<div class=\"clear\"></div>\r\n\r\n<div class=\"configbar\">Ralvorix legal info</div><table cellspacing=\"0\" cellpadding=\"6\" border=\"0\" >\r\n    <tbody>\r\n    <tr>\r\n        <td align=\"left\">\r\n            <table cellspacing=\"0\" cellpadding=\"4\" border=\"0\" style=\"border:1px solid #b6b6b6;padding:4px;\">\r\n                <tr>\r\n                    <td><img width=\"16\" height=\"16\" src=\"../images/document-text.png\" /></td>\r\n                    <td class=\"stippel\"><a href=\"https://www.vendor.example/terms-of-use/\" target=\"_blank\">Terms of use</a></td>\r\n                </tr>\r\n                <tr>\r\n                    <td><img width=\"16\" height=\"16\" src=\"../images/document-text.png\" /></td>\r\n                    <td class=\"stippel\"><a href=\"https://www.vendor.example/privacy-policy/\" target=\"_blank\">Privacy policy</a></td>\r\n                </tr>\r\n                <tr>\r\n                    <td><img width=\"16\" height=\"16\" src=\"../images/document-text.png\" /></td>\r\n                    <td class=\"stippel\"><a href=\"https://www.vendor.example/third-party-software/\" target=\"_blank\">Third-party components</a></td>\r\n                </tr>\r\n            </table>\r\n        </td>\r\n    </tr>\r\n    </tbody></table>\r\n");
        }
        
        /// <summary>
        /// Applies the page settings: Config.master as master, UTF-8 responses, and view state and
        /// event validation off. It then calls InitializeCulture and registers the two content
        /// templates. The names "HeadContent" and "MainContent" must match ContentPlaceHolder IDs
        /// in the master, or the page fails to load.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(configuration_default_aspx @__ctrl) {
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "Config.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // These top-level children are whitespace literals only. A page with a master may hold
            // nothing else outside its content templates.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        /// <summary>
        /// Order matters here. The base call runs first, then the control tree is built, then the
        /// static dependencies stored by the constructor are attached. ValidateInput makes later
        /// reads of form, query string and cookie values throw HttpRequestValidationException when
        /// they hold markup-like input.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_default_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant rather than a value computed from instance state, so every
        /// instance reports the same type hash.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1044768296;
        }
        
        /// <summary>
        /// Delegates to the base Page implementation, which runs the full page lifecycle and,
        /// through it, the render delegates above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
