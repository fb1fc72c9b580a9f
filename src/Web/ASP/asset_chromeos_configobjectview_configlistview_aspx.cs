/*
 * Renders stored asset configuration as HTML table rows through two page classes. The first shows
 * one object as label and value pairs, and the second shows a list of items as a grid of columns.
 * Each constructor records the page path and, on first construction of its type, a list of file
 * dependencies that every instance then shares. FrameworkInitialize attaches __Render__control1 as
 * the render delegate, registers the dependencies and turns on request validation, and rendering
 * then writes straight into the supplied writer. Both renderers check Licence.HasAccessToFeatures
 * first and, when it fails, execute a feature error page. Otherwise each value is formatted by
 * column or property name first and then by property type.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Reflection;
    
    
    /// <summary>
    /// Renders the single record in Data as a vertical list of rows, each with a bold label and its
    /// value, taking the rows from Properties in order.
    /// </summary>
    public class asset_chromeos_configobjectview_aspx : global::Asset_ChromeOs_ConfigDataTableRowView, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set after the first instance builds the dependency list, so later constructions skip
        /// that work and reuse the shared static value.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped form of the page and code-behind paths, filled once in the constructor and
        /// passed to AddWrappedFileDependencies on every request.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public asset_chromeos_configobjectview_aspx() {
            this.AppRelativeVirtualPath = "~/Asset/ChromeOs/ConfigObjectView.aspx";
            if ((global::ASP.asset_chromeos_configobjectview_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/Asset/ChromeOs/ConfigObjectView.aspx";
                dependencies[1] = "~/Asset/ChromeOs/ConfigObjectView.aspx.cs";
                global::ASP.asset_chromeos_configobjectview_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.asset_chromeos_configobjectview_aspx.@__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.asset_chromeos_configobjectview_aspx @__ctrl) {
            this.InitializeCulture();
            // With this delegate set, the page output comes entirely from __Render__control1
            // rather than from child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Returns early after writing the feature error markup when the licence check fails, so
        /// Data and Properties are never read in that case.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter w, System.Web.UI.Control parameterContainer) {

            if (!Licence.HasAccessToFeatures()) {

w.Write("\r\n    <tr>\r\n        <td>\r\n            <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n" +
"                <tr>\r\n                    <td>\r\n                        ");
 // The feature is passed to the error page as the integer value of its enum member.
 Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)LS.Feature.ChromeOs)); 
w.Write("\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n        </td>\r\n    " +
"</tr>\r\n");

                return;
            }

            // A null Data produces the single "No information found." row in place of the table.
            if (Data != null) {

w.Write("\r\n    <tr>\r\n        <td>\r\n            <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing" +
"=\"0\">\r\n                ");
 // rowNumber counts only rows actually written. If the first and third properties render and the
 // second is skipped, they become rows 1 and 2, so striping still alternates.
 var rowNumber = 1; 

                foreach (var p in Properties) {
                    // Names are lowercased before the lookup, so ExcludedColumns is matched
                    // against lowercase names.
                    if (!ExcludedColumns.Contains(p.Name.ToLowerInvariant())) {
                        var value = p.GetValue(Data, null);
                        // A property that is null, or whose ToString is empty, writes no row at
                        // all and does not advance rowNumber.
                        if (value != null && !string.IsNullOrEmpty(value.ToString())) {

w.Write("\r\n                            <tr ");
// Only even-numbered rows get the ne class, which gives alternating row styling.
if (rowNumber % 2 == 0) {
w.Write("class=\"ne\"");
}
w.Write(">\r\n                                <td align=\"right\" valign=\"top\" class=\"stippel\" sty" +
"le=\"white-space: nowrap; padding-left: 24px;\"><b>");
// The label is built from the property name itself, passed through CamelCaseSplit and then
// HTML-encoded.
w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.CamelCaseSplit(p.Name)));
w.Write(":&nbsp;</b></td>\r\n                                <td valign=\"top\" class=\"stippel\" st" +
"yle=\"white-space: nowrap\">\r\n                                    ");
 // The four name checks run before any type check, so a matching name decides the output even when
 // the property is a date, bool or long.
 if (p.Name.ToLowerInvariant() == "status") {
// The status, osversion and orgunitpath values each become a link to a report filtered by that
// value. The same encoded value appears in the title, the filter parameter and the link text.
w.Write("\r\n                                        <a href=\"");
w.Write(LS.General.PathPrefix());
w.Write("Report/report.aspx?det=web50getbychromeosstatus&title=All%20Chrome%20OS%20asset" +
"s%20with%20the%20status%20");
w.Write(System.Web.HttpUtility.HtmlEncode(value));
w.Write("&@status=");
w.Write(System.Web.HttpUtility.HtmlEncode(value));
w.Write("\">");
w.Write(System.Web.HttpUtility.HtmlEncode(value));
w.Write("</a>\r\n                                    ");
 } else if (p.Name.ToLowerInvariant() == "osversion") {
w.Write("\r\n                                        <a href=\"");
w.Write(LS.General.PathPrefix());
w.Write("Report/report.aspx?det=web50getbychromeososversion&title=All%20Chrome%20OS%20ass" +
"ets%20with%20OS%20version%20");
w.Write(System.Web.HttpUtility.HtmlEncode(value));
w.Write("&@version=");
w.Write(System.Web.HttpUtility.HtmlEncode(value));
w.Write("\">");
w.Write(System.Web.HttpUtility.HtmlEncode(value));
w.Write("</a>\r\n                                    ");
 } else if (p.Name.ToLowerInvariant() == "orgunitpath") {
w.Write("\r\n                                        <a href=\"");
w.Write(LS.General.PathPrefix());
w.Write("Report/report.aspx?det=web50getbychromeosou&title=");
w.Write(System.Web.HttpUtility.HtmlEncode(value));
w.Write("&@ou=");
w.Write(System.Web.HttpUtility.HtmlEncode(value));
w.Write("\">");
w.Write(System.Web.HttpUtility.HtmlEncode(value));
w.Write("</a>\r\n                                    ");
 } else if (p.Name.ToLowerInvariant() == "annotateduser") {
                            // This branch needs Data to be a ChromeOsEntity whenever a property
                            // named annotateduser is listed, because it reads the user fields
                            // through that cast.
                            var asset = (LS.Models.ChromeOs.ChromeOsEntity)Data;
                            var username = asset.Username;
                            var userdomain = asset.Userdomain;
                            var displayname = asset.Displayname;
                            
                            // A link is built only when both domain and user name are non-empty.
                            // Otherwise the property's own value is shown as plain text.
                            if (!string.IsNullOrEmpty(userdomain) && !string.IsNullOrEmpty(username)) {

w.Write("\r\n                                            <a href=\"");
w.Write(LS.General.PathPrefix());
w.Write("user.aspx?username=");
// The href and the rel value (u||domain||user) use URL encoding, while the visible text uses HTML
// encoding.
w.Write(System.Web.HttpUtility.UrlEncode(username));
w.Write("&amp;userdomain=");
w.Write(System.Web.HttpUtility.UrlEncode(userdomain));
w.Write("\" class=\"popup\" rel=\"u||");
w.Write(System.Web.HttpUtility.UrlEncode(userdomain));
w.Write("||");
w.Write(System.Web.HttpUtility.UrlEncode(username));
w.Write("\" style=\"color: #0084B4;\">\r\n                                                ");
 if (!string.IsNullOrEmpty(displayname)) { 
w.Write(System.Web.HttpUtility.HtmlEncode(displayname));
w.Write("\r\n                                                ");
 } else {
w.Write(System.Web.HttpUtility.HtmlEncode(userdomain));
w.Write("\\");
w.Write(System.Web.HttpUtility.HtmlEncode(username));
w.Write("\r\n                                                ");
 } 
w.Write("\r\n                                            </a>\r\n                                            ");

                            } else {
w.Write(System.Web.HttpUtility.HtmlEncode(value));
w.Write("\r\n                                            ");

                            }

w.Write("\r\n                                    ");
} else if (p.PropertyType == typeof(DateTime) || ((p.PropertyType== typeof(Nullable<DateTime>)))) {
w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)value).ToString(LS.User.Current().DateTimeFormat)));
w.Write("\r\n                                    ");
} else if (p.PropertyType == typeof(bool) || ((p.PropertyType== typeof(Nullable<bool>)))) {
// Null values were filtered out earlier, so the cast always has a value here. True renders as yes
// and false as no.
w.Write(System.Web.HttpUtility.HtmlEncode((bool)value?"yes":"no"));
w.Write("\r\n                                    ");
} else if (p.PropertyType == typeof(long) || ((p.PropertyType== typeof(Nullable<long>)))) {
                                            // Longs whose lowercased name is in MemoryColumns go
                                            // through FormatMemory with its flag set to true.
                                            // Other longs are written as their plain digits.
                                            if (MemoryColumns.Contains(p.Name.ToLowerInvariant())) {
w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(LS.General.FormatMemory(value.ToString(), true))));
w.Write("\r\n                                                ");
 } else { 
w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(value.ToString())));
w.Write("\r\n                                            ");
 } 
} else {
// Every remaining type is written from a second GetValue call and HTML-encoded.
w.Write(System.Web.HttpUtility.HtmlEncode(p.GetValue(Data, null)));
w.Write("\r\n                                    ");
}
w.Write("\r\n                                </td>\r\n                                <td valign=\"" +
"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\r\n                            </tr>\r\n    " +
"                        ");
 // Advanced only after a row has been written.
 rowNumber++;
                        }
                    }
                }

w.Write("\r\n            </table>\r\n        </td>\r\n    </tr>\r\n");

            } else {

w.Write("\r\n    <tr>\r\n        <td>\r\n            <br />\r\n            &nbsp;No information found.<b" +
"r />\r\n            <br />\r\n        </td>\r\n    </tr>\r\n");

            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Order matters here: base initialization runs first, then the render delegate is
            // attached, then dependencies are registered, and finally input validation is enabled.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.asset_chromeos_configobjectview_aspx.@__fileDependencies);
            // Turns on request validation, so later reads of form, query string and cookie values
            // are checked when they are accessed.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed number as this page type's hash code. Nothing in the class feeds
            // into it.
            return 1235320391;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            // Hands the request straight to the base page, which runs the lifecycle, including
            // FrameworkInitialize and rendering.
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Reflection;
    
    /// <summary>
    /// Renders DataList as a grid. It has one header row built from ShownColumns and one body row
    /// per item, and each body row starts with an icon cell and ends with a filler cell.
    /// </summary>
    public class asset_chromeos_configlistview_aspx : global::Asset_ChromeOs_ConfigDataTableView, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time construction of the shared dependency list for this page type.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Filled once in the constructor and registered on every request in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public asset_chromeos_configlistview_aspx() {
            this.AppRelativeVirtualPath = "~/Asset/ChromeOs/ConfigListView.aspx";
            if ((global::ASP.asset_chromeos_configlistview_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/Asset/ChromeOs/ConfigListView.aspx";
                dependencies[1] = "~/Asset/ChromeOs/ConfigListView.aspx.cs";
                global::ASP.asset_chromeos_configlistview_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.asset_chromeos_configlistview_aspx.@__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.asset_chromeos_configlistview_aspx @__ctrl) {
            @__ctrl.Title = "";
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter w, System.Web.UI.Control parameterContainer) {

            // The table is drawn when there is data or when the licence check fails. An unlicensed
            // user therefore sees the column headers and then the error, even for an empty list.
            // Only a licensed empty list gets "No information found."
            if (DataList.Count > 0 || !Licence.HasAccessToFeatures()) {

w.Write("\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <table width=\"100%\" border=\"0\" cellp" +
"adding=\"2\" cellspacing=\"0\">\r\n                <thead>\r\n                    <tr class=\"sml\">" +
"\r\n                        <td valign=\"middle\" class=\"tblcell\"></td>\r\n              " +
"          ");
 // Each header cell shows the entry's Value. Body cells use the Key of the same entry, so headers
 // and cells stay in the same order.
 foreach (KeyValuePair<string, string> header in ShownColumns) { 
w.Write("\r\n                            <td valign=\"middle\" class=\"tblcell\" style=\"white-space" +
": nowrap\">");
w.Write(System.Web.HttpUtility.HtmlEncode(header.Value));
w.Write("</td>\r\n                        ");
 } 
w.Write("\r\n                        <td valign=\"middle\" class=\"tblcell\" width=\"100%\">&nbsp;</td" +
">\r\n                    </tr>\r\n                </thead>\r\n                ");
 if (!Licence.HasAccessToFeatures()) {
// Closes the header table, executes the error page in a table of its own, and then opens a new
// table so that the closing tags written after the loop still pair up.
w.Write("\r\n            </table>\r\n            <table width=\"100%\" border=\"0\" cellpadding=\"2\" " +
"cellspacing=\"0\">\r\n                <tr>\r\n                    <td>\r\n                       " +
" ");
 Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)LS.Feature.ChromeOs)); 
w.Write("\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n            <" +
"table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                ");
} else {
 // Row striping works as in the single-record view, and here every item advances the count.
 var rowNumber = 1; 

                    foreach (var oa in DataList) {

w.Write("\r\n                        <tr ");
 if (rowNumber % 2 == 0) {
w.Write("class=\"ne\"");
}
w.Write(">\r\n                            <td width=\"16\" valign=\"top\" class=\"stippel\">\r\n         " +
"                       <img src=\"");
w.Write(System.Web.HttpUtility.HtmlEncode(ImagePath));
w.Write("\" width=\"16\" height=\"16\" />\r\n                                ");
 // col restarts for each row and counts shown columns from 1. Only the first reflected column gets
 // the lef class.
 var col = 0; 
w.Write("\r\n                            </td>\r\n                            ");

                                foreach (KeyValuePair<string, string> column in ShownColumns) {
                                    col++;
                                    // The user column skips reflection and casts the item to
                                    // ChromeOsRecentUser, so DataList items must be of that type
                                    // whenever this key is shown.
                                    if (column.Key == "user") {

w.Write("\r\n                                        <td valign=\"top\" class=\"cll\" align=\"left\" style=\"" +
"white-space: nowrap;\">\r\n                                            ");

                                            var user = (LS.Models.ChromeOs.ChromeOsRecentUser)oa;
                                            var username = user.Username;
                                            var userdomain = user.Userdomain;
                                            var email = user.Email;
                                            var displayname = user.Displayname;
                                            // Without both domain and user name, the email is
                                            // shown as plain text in place of a link.
                                            if (!string.IsNullOrEmpty(userdomain) && !string.IsNullOrEmpty(username)) {

w.Write("\r\n                                                <a href=\"");
w.Write(LS.General.PathPrefix());
w.Write("user.aspx?username=");
w.Write(System.Web.HttpUtility.UrlEncode(username));
w.Write("&amp;userdomain=");
w.Write(System.Web.HttpUtility.UrlEncode(userdomain));
w.Write("\" class=\"popup\" rel=\"u||");
w.Write(System.Web.HttpUtility.UrlEncode(userdomain));
w.Write("||");
w.Write(System.Web.HttpUtility.UrlEncode(username));
w.Write("\" style=\"color: #0084B4;\">\r\n                                                    ");
 if (!string.IsNullOrEmpty(displayname)) { 
w.Write(System.Web.HttpUtility.HtmlEncode(displayname));
w.Write("\r\n                                                    ");
 } else {
w.Write(System.Web.HttpUtility.HtmlEncode(userdomain));
w.Write("\\");
w.Write(System.Web.HttpUtility.HtmlEncode(username));
w.Write("\r\n                                                    ");
 } 
w.Write("\r\n                                                </a>\r\n                                     " +
"       ");

                                            } else {
w.Write(System.Web.HttpUtility.HtmlEncode(email));
w.Write("\r\n                                            ");

                                            }
w.Write("\r\n                                        </td>\r\n                                    ");
                                    } else {
                                        // Other keys are resolved per item and per column against
                                        // public instance properties, ignoring case, so a
                                        // lowercase key still matches a property whose name has
                                        // capital letters.
                                        PropertyInfo p = oa.GetType().GetProperty(column.Key,
                                                            BindingFlags.Public | BindingFlags.Instance
                                                                          | BindingFlags.IgnoreCase);

                                        // A key with no matching property still writes an empty
                                        // cell, which keeps the body columns aligned with the
                                        // headers.
                                        if (p != null) {
                                            var value = p.GetValue(oa, null);
w.Write("\r\n                                            <td valign=\"top\" \r\n              " +
"                                  ");
 // Memory columns are right-aligned, the first column uses lef, and the rest use cll left-aligned.
 // MemoryColumns is checked with the key as given, without lowercasing.
 if (MemoryColumns.Contains(column.Key)) {
w.Write("\r\n                                                    class=\"cll\" align=\"right\"\r\n      " +
"                                          ");

                                                }
                                                else if (col != 1) {
w.Write("\r\n                                                    class=\"cll\" align=\"left\" \r\n    " +
"                                            ");

                                                }
                                                else {
w.Write("\r\n                                                    class=\"lef\"\r\n                 " +
"                               ");

                                                }
w.Write(" \r\n                                                style=\"white-space: nowrap;\">\r\n  " +
"                                          \r\n                                                ");

                                // The checks run in order: a plain DateTime uses DateTimeFormat,
                                // and a nullable DateTime uses DateFormat only when it has a
                                // value. A null nullable DateTime falls through to
                                // Convert.ToString, which yields an empty string for null.
                                if (p.PropertyType == typeof(DateTime)) {
w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(((DateTime)value).ToString(LS.User.Current().DateTimeFormat))));
w.Write(" \r\n                                                ");

                                } else if (p.PropertyType == typeof(DateTime?) && value != null && !string.IsNullOrEmpty(value.ToString())) {
w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(((DateTime)value).ToString(LS.User.Current().DateFormat))));
w.Write("  \r\n                                                ");

                                } else if (p.PropertyType == typeof(bool) || ((p.PropertyType== typeof(Nullable<bool>)))) {
w.Write(System.Web.HttpUtility.HtmlEncode((bool)value?"yes":"no"));
w.Write("\r\n                                                ");

                                } else if (p.PropertyType == typeof(long) || ((p.PropertyType== typeof(Nullable<long>)))) {
                                    // Memory columns go through FormatMemory with its flag set to
                                    // true, and other longs print their digits.
                                    if (MemoryColumns.Contains(column.Key)) {
w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(LS.General.FormatMemory(value.ToString(), true))));
w.Write("\r\n                                                    ");
 }
                                    else {
w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(value.ToString())));
w.Write("\r\n                                                    ");
 }
                                }
                                else if (column.Key == "activetime" && p.PropertyType == typeof(Nullable<int>)) {
                                    // totalSeconds holds whole seconds after dividing the
                                    // millisecond value by 1000. For example, 93,784,000 ms gives
                                    // 93,784 s, which is 1 day, 2 hours, 3 minutes and 4 seconds.
                                    // Parts that are zero are left out, so a value under one
                                    // second renders an empty cell.
                                    int totalSeconds = (int)value / 1000;

                                    // Each unit is the whole count for that size minus what the
                                    // larger units already took. For 93,784 s, 93,784 / 3600 = 26,
                                    // and subtracting 24 hours for the day leaves 2 hours.
                                    var days = totalSeconds / 60 / 60 / 24;
                                    var hours = (totalSeconds / 60 / 60) - days * 24;
                                    var minutes = (totalSeconds / 60) - (hours * 60) - days * 24 * 60;
                                    var seconds = totalSeconds - (minutes * 60) - (hours * 60 * 60) - days * 24 * 60 * 60;

// Every part except seconds adds its own trailing space, so the parts join with spaces between
// them.
w.Write(System.Web.HttpUtility.HtmlEncode(days > 0 ? days + " days " : ""));
w.Write(System.Web.HttpUtility.HtmlEncode(hours > 0 ? hours + " hours " : ""));
w.Write(System.Web.HttpUtility.HtmlEncode(minutes > 0 ? minutes + " minutes " : ""));
w.Write(System.Web.HttpUtility.HtmlEncode(seconds > 0 ? seconds + " seconds" : ""));
w.Write("\r\n                                                ");

                                }
                                else {
// Any other type is written through Convert.ToString, which turns null into an empty cell.
w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(Convert.ToString(value))));
w.Write("  \r\n                                                ");
 }
w.Write("\r\n                                            </td>\r\n                              " +
"          ");
 }
                                        else { 
// Placeholder cell for a key that no property on this item matches.
w.Write("\r\n                                            <td>&nbsp;</td> \r\n                         " +
"               ");
 } 
                                    }
                            }
// The filler cell matches the width-100% header cell that closes the header row.
w.Write("\r\n                            <td class=\"lef\" style=\"white-space: nowrap\">&nbsp;</td>\r" +
"\n                        </tr>\r\n                        ");
 rowNumber++; } 
                }
// Also closes the table that was reopened after the feature error output.
w.Write("\r\n            </table>\r\n        </td>\r\n    </tr>\r\n");

            } else {

// Reached only when the licence check passes and DataList is empty.
w.Write("\r\n    <tr>\r\n        <td>\r\n            <br />\r\n            &nbsp;No information found.<b" +
"r />\r\n            <br />\r\n        </td>\r\n    </tr>\r\n");

            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Same order as the single-record page: base initialization, render delegate,
            // dependencies, then request validation.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.asset_chromeos_configlistview_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed hash code for this page type. Nothing in the class feeds into it.
            return 1235320391;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            // Hands the request straight to the base page, which runs the lifecycle, including
            // FrameworkInitialize and rendering.
            base.ProcessRequest(context);
        }
    }
}
