/*
 * Serves the ticket-import configuration page, where an administrator uploads a CSV file and sees
 * the results for each row. The constructor stores a shared file-dependency list once per
 * application domain. FrameworkInitialize then builds the control tree, which sets Config.master
 * as the master page and registers the HeadContent and MainContent templates; their build methods
 * attach render delegates. At render time, __RenderContent1 writes the title, style and script
 * into the head, and __RenderContent writes the form and the result areas. The script posts the
 * chosen file to HelpdeskActions.aspx with action=importtickets and fills the result areas from
 * the JSON reply; the permission check comes from Page_Load in the base class.
 */
namespace ASP {
    using System;
    using System.Configuration;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LS;
    using System.Web.Profile;
    using System.Web.SessionState;

    public class configuration_tickettransfer_tickettransfer_aspx : global::configuration_TicketTransfer_TicketTransfer, System.Web.IHttpHandler {
        /// <summary>
        /// Static, so every instance in the application domain shares it; it is set once the
        /// dependency list has been stored, so later constructions skip rebuilding that list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped form of the five dependency paths: the page, its code file, both master pages
        /// and the outer master's code file. It is built once in the constructor and attached to
        /// each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_tickettransfer_tickettransfer_aspx() {
            string[] dependencies;
            // Set on every instance, outside the one-time block, because this is per-instance
            // state rather than shared state.
            this.AppRelativeVirtualPath = "~/configuration/TicketTransfer/TicketTransfer.aspx";
            if ((global::ASP.configuration_tickettransfer_tickettransfer_aspx.@__initialized == false)) {
                dependencies = new string[5];
                dependencies[0] = "~/configuration/TicketTransfer/TicketTransfer.aspx";
                dependencies[1] = "~/configuration/TicketTransfer/TicketTransfer.aspx.cs";
                dependencies[2] = "~/configuration/Config.master";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                // Stored before the flag is set; FrameworkInitialize hands this object to
                // AddWrappedFileDependencies for each new instance.
                global::ASP.configuration_tickettransfer_tickettransfer_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_tickettransfer_tickettransfer_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // The delegate replaces normal child rendering: when the HeadContent area renders,
            // __RenderContent1 writes its markup straight to the writer.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head markup. The script keeps two variables: importFile, the FileList taken
        /// from the input's change event, and ready. The change event sets ready to true, and the
        /// click handler checks it and clears it before posting, so each selection yields at most
        /// one upload. The button's disabled class is only styling, because the click handler tests
        /// ready, not the class. Only the first selected file is appended, under the form key
        /// importFile, and processData and contentType set to false let the browser send it as
        /// multipart form data.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <title>Import Tickets | Configuration</title>\r\n    <style>\r\n         .standardTable tr:nth-child(even) {\r\n             background: none repeat scroll 0 0 #F6F6F6;\r\n         }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n            var importFile;\r\n            var ready = false;\r\n            \r\n            $(document).ready(function() {\r\n                $(\"#navigationLeft a#tickettransfer\").addClass(\"active\");\r\n            });\r\n\r\n            $(document).on(\'change\', \'#importFileInput\', function (event) {\r\n                importFile = event.target.files;\r\n                ready = true;\r\n                $(\'#importBtn\').removeClass(\'disabled\');\r\n            });\r\n\r\n            $(document).on(\'click\', \"#importBtn\", function () {\r\n                if (ready) {\r\n                    var data = new FormData();\r\n                    data.append(\"importFile\", importFile[0]);\r\n                    $(\'#frfileupload\').contents().find(\'#loading\').css(\"visibility\", \"visible\");\r\n                    ready = false;\r\n                    $(\'#importBtn\').addClass(\'disabled\');\r\n\r\n                    $.ajax({\r\n                        url: \'");
            // PathPrefix output is spliced into a JavaScript string and concatenated directly in
            // front of the helpdesk/ and images/ paths, so every URL the script builds depends on
            // it.
            @__w.Write(LS.General.PathPrefix());
            // The reply is read as JSON with the fields error, success, failure, message and
            // rowerrors. When error is false, only the success count is shown and the row-error
            // table is hidden.
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=importtickets\',\r\n                        type: \'POST\',\r\n                        data: data,\r\n                        cache: true,\r\n                        dataType: \'json\',\r\n                        processData: false,\r\n                        contentType: false,\r\n                        beforeSend: function () {\r\n                            ready = false;\r\n                            $(\"#importInfo\").hide(\"slide\", { direction: \'up\' }, 600, function () {\r\n                                $(\"#loading\").show(\"fade\");\r\n                            });\r\n                        },\r\n                        success: function (data) {\r\n                            $(\"#errormessage\").remove();\r\n                            if (!data.error) {\r\n                                $(\"#messageIcon\").attr(\"src\", \"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/evinformation.png\");\r\n                                $(\"#messageblock\").append($(\"<span/>\", { id: \"errormessage\", text: \"The ticket import was successful.\" }));\r\n                                $(\"#importInfo\").show(\"slide\", { direction: \'up\' }, 1000);\r\n                                $(\"#successCount\").html(data.success).parent().parent().show();\r\n                                $(\"#failCount\").html(data.failure).parent().parent().hide();\r\n                                $(\'#rowErrors\').hide();\r\n\r\n                            } else {\r\n                                $(\"#messageIcon\").attr(\"src\", \"");
            @__w.Write(LS.General.PathPrefix());
            // In the error branch, the message is shown in red, the fail count replaces the
            // success count, and the row-error tbody is emptied before rows are added; each
            // entry's rowNumber and message become one two-cell row. Both the success callback and
            // the AJAX error callback hide #loading and, 1000 ms later, call resetForm to clear
            // the file input. A new file must then be chosen before ready becomes true again.
            @__w.Write("images/everror.png\");\r\n                                $(\"#messageblock\").append($(\"<span/>\", { id: \"errormessage\", text: data.message }).css(\"color\", \"red\"));\r\n                                $(\"#successCount\").html(data.success).parent().parent().hide();\r\n                                $(\"#failCount\").html(data.failure).parent().parent().show();\r\n\r\n                                var table = $(\"#rowErrors\");\r\n                                table.find(\"tbody\").empty();\r\n\r\n                                if (data.rowerrors.length != 0) {\r\n                                    $.each(data.rowerrors, function (index, rowError) {\r\n                                        var row = $(\"<tr/>\");\r\n                                        row.append($(\"<td/>\").text(rowError.rowNumber).css(\"padding-left\", \"5px\"));\r\n                                        row.append($(\"<td/>\").text(rowError.message).css(\"color\", \"red\"));\r\n                                        table.append(row);\r\n\r\n                                    });\r\n                                    table.show();\r\n                                } else {\r\n                                    table.hide();\r\n                                }\r\n                                timeout = window.setTimeout(function () {\r\n                                    $(\"#loading\").hide(\"fade\", function () {\r\n                                        $(\"#importInfo\").show(\"slide\", { direction: \'up\' }, 600, function () { });\r\n                                    });\r\n                                }, 700);\r\n\r\n                            }\r\n                            $(\"#loading\").hide();\r\n                            setTimeout(function () { if ($(\"#loading\").css(\'display\') != \'none\') $(\"#loading\").hide(); resetForm(); }, 1000);\r\n                        },\r\n                        error: function (data, error) {\r\n                            $(\"#loading\").hide();\r\n                            setTimeout(function () { if ($(\"#loading\").css(\'display\') != \'none\') $(\"#loading\").hide(); resetForm(); }, 1000);\r\n                        }\r\n                    });\r\n                }\r\n            });\r\n            \r\n            function resetForm() {\r\n                resetFormElement($(\'#importFileInput\'));\r\n            }\r\n    </script>\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent(System.Web.UI.Control @__ctrl) {
            // Same pattern as the head: __RenderContent becomes the render method of the
            // MainContent area.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent));
        }
        
        /// <summary>
        /// Writes the page body. The element ids it emits (importFileInput, importBtn, loading,
        /// importInfo, messageblock, messageIcon, successCount, failCount, rowErrors) are the ones
        /// the head script selects, so renaming one means changing both places. The loading and
        /// importInfo blocks start hidden, and only the script shows them.
        /// </summary>
        private void @__RenderContent(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <div class=\"configbartop\">Import Tickets</div>\r\n            <div>\r\n                <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("templates\\ImportTickets.xlsx\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/page_excel.png\"/> Download Import Template</a>\r\n            </div>\r\n            <div class=\"lijntje\" style=\"margin: 15px 0; width: 615px\"></div>\r\n            <div style=\"width:600px;background:#ffffd5;padding:7px;color:#262626;line-height:20px;border-radius: 3px;\">\r\n                <table>\r\n                    <tr>\r\n                        <td valign=\"top\"><img style=\"width: 16px; height: 16px;\" alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lightbulb.png\" /></td>\r\n                        <td valign=\"top\">\r\n                            Consecutive rows with the same value for the OLD_TICKET_ID column will be imported as notes of a single ticket.\r\n                            <br /><br />\r\n                            The date format used in your .CSV must be the same one configured in the upper right corner of the web console, followed by the time. If your date format is ");
            // Single quotes, which mark literal text in .NET custom date formats, are stripped for
            // display; a format of dd'-'MM'-'yyyy is shown as dd-MM-yyyy. The value is
            // HTML-encoded because it comes from a user setting.
            @__w.Write(Server.HtmlEncode(LS.User.Current().DateFormat.Replace("\'", "")));
            @__w.Write(" for instance, a correct date entry would be ");
            // The sample is the current time in the user's format, followed by a space and hh:mm.
            // hh is the 12-hour hour with no AM/PM marker, so at 15:30 the sample ends in 03:30.
            @__w.Write(Server.HtmlEncode(DateTime.Now.ToString(LS.User.Current().DateFormat + " hh:mm")));
            @__w.Write(".\r\n                            <br /><br />\r\n                            Users and agents can be added using either their domain + username combination or e-mail address.\r\n                            <br /><br />\r\n                            If your tickets have CC users, submit their e-mail addresses in the CCUsers column, separating multiple users with \'|\'.\r\n                            <br /><br />\r\n                            If you\'ve set up more custom fields for your tickets than indicated in the import template, add each field as a column at the end of the template\'s column list. Make sure to use the exact field name as configured under Configuration\\Ticket Content in the web console.\r\n                            <br /><br />\r\n                            If your tickets have attached files, place these files in the following website folder prior to importing your .CSV: ");
            // AppDomainAppPath is the application root's physical folder on the server, so the
            // administrator sees the real disk location; the subfolder name follows as literal
            // text with backslashes.
            @__w.Write(Server.HtmlEncode(HttpRuntime.AppDomainAppPath));
            @__w.Write("helpdesk\\ticketimportfiles. Within your .CSV file, submit the file names in the Attachments column, separating multiple attachments with \'|\'.\r\n                            <br /><br />\r\n                            It is advised not to actively use the helpdesk while importing data.\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </div>\r\n            <div class=\"lijntje\" style=\"margin: 15px 0; width: 615px\"></div>\r\n            <div style=\"padding:6px; background: rgb(248, 248, 248); border: 1px solid rgb(189, 189, 189); border-radius: 3px;width: 600px; margin-bottom: 15px\">\r\n                <table style=\"width: 100%\">\r\n                     <tr>\r\n                         <td style=\"vertical-align: top\"><div style=\"width:96px;background: white;height: 21px;padding: 5px;border: 1px solid rgb(189, 189, 189);border-radius: 3px;\"><span style=\"position: relative; top: 3px;\">");
            @__w.Write(LS.Tr.Do("File location"));
            // The input's id and name and the button's id are what the head script binds to
            // through delegated document handlers, so these plain elements need no server-side
            // controls.
            @__w.Write(":</span></div></td>\r\n                         <td><input type=\"file\" accept=\".csv\" id=\"importFileInput\" name=\"importFileInput\" style=\"width:470px; border: 1px solid rgb(189, 189, 189); padding: 5px; border-radius: 4px; background: white;\"/></td>\r\n                     </tr>\r\n                     <tr>\r\n                         <td>&nbsp;</td>\r\n                         <td>\r\n                            <label style=\"margin-left: 15px;\">Only .CSV files are accepted.</label>\r\n                            <input style=\"float: right;\" type=\"button\" id=\"importBtn\" value=\"Import\" class=\"btn disabled\"/>\r\n                         </td>\r\n                     </tr>\r\n                </table>\r\n            </div>\r\n            <div style=\"display:none; text-align: center; vertical-align: central; margin:10px; width: 600px;\" id=\"loading\" >\r\n                <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/loading.gif\" width=\"24\" height=\"24\"/>\r\n                <br class=\"clear\"/>\r\n                <span>");
            @__w.Write(LS.Tr.Do("Treating File"));
            @__w.Write(" ...</span>\r\n            </div>\r\n            <div style=\"display: none\" id=\"importInfo\">\r\n                    <div id=\"messageblock\" style=\"border: 1px solid rgb(189, 189, 189); border-radius: 4px; background: rgb(248, 248, 248); margin-bottom: 5px; padding:10px;width: 592px;\">\r\n                        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/evinformation.png\" style=\"vertical-align: middle\" id=\"messageIcon\" width=\"16\" height=\"16\"/>\r\n                    </div>\r\n                    <div style=\"background: rgb(248, 248, 248); padding: 10px; border-radius: 3px; border: 1px solid rgb(189, 189, 189);width: 592px;\">\r\n                        <div style=\"background: white; padding: 5px; border-radius: 3px; margin-bottom: 5px; border: 1px solid rgb(158, 158, 158); display: inline-block;\">\r\n                            <table>\r\n                            <tbody>\r\n                                <tr>\r\n                                    <td><img src=\"/images/s1.png\" width=\"10\" height=\"10\"></td>\r\n                                    <td><span>Successful Imports:</span></td>\r\n                                    <td><span id=\"successCount\"></span></td>\r\n                                </tr>\r\n                                \r\n                                <tr>\r\n                                    <td><img src=\"/images/s2.png\" width=\"10\" height=\"10\"></td>\r\n                                    <td><span>Errors:</span></td>\r\n                                    <td><span id=\"failCount\"></span></td>\r\n                                </tr>\r\n                            </tbody>\r\n                            </table>\r\n                        </div>\r\n                        <table id=\"rowErrors\" class=\"standardTable configtable\" style=\"white-space: normal; float: inherit; width: 591px;\">\r\n                            <thead>\r\n                                <tr>\r\n                                    <th style=\"width: 25px\">Row</th>\r\n                                    <th>Message</th>\r\n                                </tr>\r\n                            </thead>\r\n                            <tbody></tbody>\r\n                        </table>\r\n                    </div>    \r\n            </div>                 \r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.configuration_tickettransfer_tickettransfer_aspx @__ctrl) {
            // The parser accessor is used only to add the two newline literals that sit outside
            // the Content sections.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The master page, encoding and the view-state and event-validation switches are set
            // here, during FrameworkInitialize, ahead of the later page lifecycle stages.
            @__ctrl.MasterPageFile = "~/configuration/Config.master";
            @__ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are off; the page never posts back to itself, since
            // the import goes by AJAX to another page.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // HeadContent and MainContent must match ContentPlaceHolder ids in the master page
            // chain, or the content has nowhere to render.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_tickettransfer_tickettransfer_aspx.@__fileDependencies);
            // Turns on ASP.NET request validation for this request. Later reads of Form,
            // QueryString or Cookies then throw HttpRequestValidationException on markup-like
            // values. It runs after the base setup, the control tree and the dependencies have
            // been attached.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // A fixed value for this page class, returned to the framework through this override;
            // it must stay the same for the class.
            return -60139297;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Runs the standard Page lifecycle, in which the base class's Page_Load permission
            // check happens before rendering.
            base.ProcessRequest(context);
        }
    }
}
