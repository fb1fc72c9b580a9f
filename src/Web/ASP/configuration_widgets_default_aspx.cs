/*
 * Builds the widget configuration page by filling the master page's two placeholders: a fixed head
 * block of script and styles, and a main block that is written straight to the output at render
 * time. The main block writes a table header, then one locked, read-only row for each
 * StandardWidgets row, then one editable row for each Widgets row, then a hidden template row.
 * Both tables and the Icons list are public fields that the base class fills in Page_Load, so they
 * must be loaded before rendering starts. The two row writers share two helpers: one writes an
 * icon URL, and the other writes the pair of permission checkboxes from the decoded category
 * flags.
 */
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using LS.Enums;

namespace ASP {
    
    
    public partial class configuration_widgets_default_aspx : global::configuration_Widgets_Default {

        /// <summary>
        /// Head block emitted as a single literal. The script marks the left-menu widgets link
        /// active, makes every .configtable editable against WidgetActions.aspx, and points a row's
        /// first-column image at ../../images/ plus the chosen value when its icon select changes.
        /// It also makes a click on a permission label click the input just before it; the
        /// .WidgetPermission rule keeps those checkboxes inline beside their labels.
        /// </summary>
        private const string HeadMarkup =
            "\r\n  <title>Widget Options | Configuration</title>" +
            "\r\n    <script type=\"text/javascript\">" +
            "\r\n        $(document).ready(function () {\r\n" +
            "\r\n            //set menu act" +
            "\r\n            $(\"#navigationLeft a#widgets\").addClass(\"active\");" +
            "\r\n            //editable configtable\r\n" +
            "\r\n            window.tables = MakeConfigtablesArray(\".configtable\", \"WidgetActions.aspx\");\r\n" +
            "\r\n            //change icon after select" +
            "\r\n            $(document).on(\"change\", \"#widgettable tr td select\", function (event) {" +
            "\r\n                $(this).closest(\"tr\").find(\"td:nth-child(1) img\").attr(\"src\", \"../../images/\" + $(this).val());" +
            "\r\n            });" +
            "\r\n        });\r\n" +
            "\r\n        $(document).on('click', '#widgettable label', function () {" +
            "\r\n            $(this).prev().trigger('click');" +
            "\r\n        });" +
            "\r\n        " +
            "\r\n    </script>" +
            "\r\n    <style type=\"text/css\">" +
            "\r\n        " +
            "\r\n    .disabled {\r\n        color: grey;\r\n    }" +
            "\r\n        " +
            "\r\n    .WidgetPermission {\r\n        display: inline !important;\r\n    }\r\n" +
            "\r\n    #widgettable label {\r\n        cursor: pointer;\r\n    }\r\n" +
            "\r\n    </style>\r\n";

        public configuration_widgets_default_aspx()
        {
            // Virtual path the runtime associates with this compiled page.
            AppRelativeVirtualPath = "~/configuration/Widgets/Default.aspx";
        }

        /// <summary>
        /// Runs before the control tree exists. It sets the master page, UTF-8 output, and turns
        /// off view state and event validation, then registers the content templates by placeholder
        /// name. Those names must match ContentPlaceHolder IDs in Config.master, or the content has
        /// nowhere to go.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            Title = "";
            MasterPageFile = "~/configuration/Config.master";
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            EnableEventValidation = false;
            InitializeCulture();
            AddContentTemplate("HeadContent", new CompiledTemplateBuilder(BuildHeadContent));
            AddContentTemplate("MainContent", new CompiledTemplateBuilder(BuildMainContent));
            // Turns on request validation, which is then applied as form, query string and cookie
            // values are read later in the request.
            Request.ValidateInput();
        }

        /// <summary>
        /// Head content is one parsed literal child of the placeholder container.
        /// </summary>
        private void BuildHeadContent(Control container)
        {
            ((IParserAccessor)container).AddParsedSubObject(new LiteralControl(HeadMarkup));
        }

        private void BuildMainContent(Control container)
        {
            // The container gets no child controls; it renders by calling RenderMainContent. The
            // rows are therefore written only at render time, after Page_Load has loaded the
            // tables.
            container.SetRenderMethodDelegate(RenderMainContent);
        }

        private void RenderMainContent(HtmlTextWriter writer, Control container)
        {
            // Site-relative links get the LS.General.PathPrefix() value written in front of them,
            // while the hint and delete images use ../../ relative to this page's folder.
            writer.Write("\r\n    <div class=\"configbartop\">Web Widgets <a href=\"https://help.vendor.example/kb/53/How-to-create-custom-widgets.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Help</a></div>   \r\n" +
                "\r\n  <div class=\"content\">" +
                "\r\n        <img src=\"../../images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> <span style=\"color:#3300FF\">You can create your own Web Widgets to extend Ralvorix functionality.  Custom widgets must be placed in the /WidgetsCustom folder.</span><br />" +
                "\r\n        <br />" +
                "\r\n        <a href=\"");
            writer.Write(LS.General.PathPrefix());
            // The Add link's rel holds the id of the table it targets, widgettable, and its href
            // opens the action page with action=addWidget.
            writer.Write("configuration/Widgets/WidgetActions.aspx?action=addWidget\" title=\"Add Widget\" class=\"btn AddForm\" rel=\"widgettable\"><img src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Custom Widget</a><br />" +
                "\r\n        <br class=\"clear\" />" +
                "\r\n        <table class=\"configtable\" id=\"widgettable\">" +
                "\r\n            <thead>\r\n                <tr>" +
                "\r\n                    <th width=\"20\"></th>" +
                "\r\n                    <th>Can edit</th>" +
                "\r\n                    <th>Permissions</th>" +
                "\r\n                    <th>Widget name</th>" +
                "\r\n                    <th>Webpage<span style=\"color: grey;\"> (/WidgetsCustom)</span></th>" +
                "\r\n                    <th>Icon<span style=\"color: grey;\"> (/WidgetsCustom/Images)</span></th>" +
                "\r\n                    <th class=\"dummy\"></th>" +
                "\r\n                    <th></th>" +
                "\r\n                </tr>\r\n            </thead>" +
                "\r\n            <tbody>\r\n                ");

            // Standard widgets are listed first and locked; custom widgets follow in table order.
            foreach (DataRow row in StandardWidgets.Rows)
            {
                RenderStandardWidget(writer, row);
            }

            foreach (DataRow row in Widgets.Rows)
            {
                RenderCustomWidget(writer, row);
            }

            // Hidden template row kept last in tbody. It has the same axis cells (controlname,
            // path, rid) and the same delete link as a custom row, but all its values are empty.
            writer.Write("\r\n                <tr class=\"dummy\">" +
                "\r\n                    <td></td>\r\n                    <td></td>\r\n                    <td></td>" +
                "\r\n                    <td axis=\"controlname\"></td>" +
                "\r\n                    <td axis=\"path\"></td>" +
                "\r\n                    <td></td>" +
                "\r\n                    <td class=\"dummy\" axis=\"rid\"></td>" +
                "\r\n                    <td><a href=\"#\" rel=\"delwidgets\" class=\"table-action-deletelink\"><img src=\"../../images/delete16.png\"></a></td>" +
                "\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n    </div>\r\n");
        }

        /// <summary>
        /// Writes a read-only row. The disabled class greys the text, both inputs are disabled, and
        /// the rid cell and last cell stay empty, so no delete link appears. The path and icon are
        /// shown as plain file names, not as a select.
        /// </summary>
        private void RenderStandardWidget(HtmlTextWriter writer, DataRow row)
        {
            writer.Write("\r\n                      <tr class=\"disabled\">\r\n                        <td class=\"lock\"><img src=\"");
            RenderIconSource(writer, row);
            writer.Write("\"/></td>\r\n                        <td><input disabled=\"disabled\" title=\"Canedit\" type=\"checkbox\" ");
            // The unboxing cast requires a real bool; a DBNull in CanEdit would throw
            // InvalidCastException.
            if ((bool)row["CanEdit"])
            {
                writer.Write("checked=\"checked\"");
            }
            writer.Write(" /></td>\r\n                        <td>");
            // Category is a flag value decoded into a list. A value with both the AssetManagement
            // and Helpdesk flags set renders both boxes checked.
            RenderPermissions(writer, GetWidgetCategories((int)row["Category"]), true);
            writer.Write("\r\n                        </td>\r\n                        <td  class=\"lock\">");
            writer.Write(HttpUtility.HtmlEncode(row["ControlName"]));
            writer.Write("</td>\r\n                        <td class=\"lock\">");
            // Only the part after the last '/' is shown; for example,
            // "WidgetsCustom/Sub/page.aspx" shows as "page.aspx".
            writer.Write(HttpUtility.HtmlEncode(getFileName(row["Path"].ToString())));
            writer.Write("</td>\r\n                        <td class=\"lock\">");
            writer.Write(HttpUtility.HtmlEncode(getFileName(row["Icon"].ToString())));
            writer.Write("</td>\r\n                        <td class=\"dummy\" axis=\"rid\"></td>" +
                "\r\n                        <td class=\"lock\"></td>\r\n                     </tr>\r\n                ");
        }

        /// <summary>
        /// Writes an editable row. The axis attributes label the controlname, path and rid cells,
        /// and rid carries the row's ControlID; the icon is chosen from a select instead of shown
        /// as text.
        /// </summary>
        private void RenderCustomWidget(HtmlTextWriter writer, DataRow row)
        {
            writer.Write("\r\n                     <tr>\r\n                        <td><img src=\"");
            RenderIconSource(writer, row);
            writer.Write("\"/></td>\r\n                        <td><input title=\"Canedit\" type=\"checkbox\" ");
            if ((bool)row["CanEdit"])
            {
                writer.Write("checked=\"checked\"");
            }
            writer.Write(" /></td>\r\n                        <td>");
            RenderPermissions(writer, GetWidgetCategories((int)row["Category"]), false);
            writer.Write("\r\n                        </td>                 \r\n                        <td axis=\"controlname\">");
            writer.Write(HttpUtility.HtmlEncode(row["ControlName"]));
            writer.Write("</td>\r\n                        <td axis=\"path\" >");
            writer.Write(HttpUtility.HtmlEncode(getFileName(row["Path"].ToString())));
            writer.Write("</td>\r\n                        <td>\r\n                            <select title=\"icon\">\r\n                                ");

            // One option per Icons entry. The option whose raw name equals the row icon's file
            // name is preselected, while its value and text are HTML-encoded. If nothing matches,
            // the browser shows the first option.
            foreach (string icon in Icons)
            {
                string encodedIcon = HttpUtility.HtmlEncode(icon);
                writer.Write("\r\n                                        <option value=\"" + encodedIcon + "\" ");
                if (getFileName(row["Icon"].ToString()) == icon)
                {
                    writer.Write(" selected=\"selected\"");
                }
                writer.Write(">" + encodedIcon + "</option>\r\n                                   ");
            }

            writer.Write("\r\n                            </select>\r\n                        </td>\r\n                        <td class=\"dummy\" axis=\"rid\">");
            writer.Write(HttpUtility.HtmlEncode(row["ControlID"]));
            writer.Write("</td>\r\n                         <td><a href=\"#\" rel=\"delwidgets\" class=\"table-action-deletelink\"><img src=\"../../images/delete16.png\"></a></td>" +
                "\r\n                    </tr>\r\n                ");
        }

        /// <summary>
        /// Writes an img src value: the path prefix, then the row's Icon after
        /// LS.Strings.StripLeftSlash. That path is URL-path-encoded and then attribute-encoded, so
        /// spaces and quotes cannot break the attribute.
        /// </summary>
        private static void RenderIconSource(HtmlTextWriter writer, DataRow row)
        {
            writer.Write(LS.General.PathPrefix());
            writer.Write(HttpUtility.HtmlAttributeEncode(HttpUtility.UrlPathEncode(LS.Strings.StripLeftSlash(row["Icon"].ToString()))));
        }

        /// <summary>
        /// Writes exactly two checkboxes, AssetManagement then Helpdesk, each checked when the list
        /// contains that category; any other category in the list is not shown. The title
        /// attributes name the field each box stands for, and the empty div separates the pair.
        /// </summary>
        private static void RenderPermissions(HtmlTextWriter writer, List<WidgetCategory> categories, bool disabled)
        {
            // Standard rows pass true so both boxes are disabled; custom rows get an empty
            // attribute.
            string disabledAttribute = disabled ? " disabled=\"disabled\"" : "";

            writer.Write("\r\n                            <input class=\"WidgetPermission\"" + disabledAttribute + " title=\"IsAssetManagement\" type=\"checkbox\" \r\n                                   ");
            if (categories.Contains(WidgetCategory.AssetManagement))
            {
                writer.Write("\r\n                                        checked=\"checked\"\r\n                                   ");
            }
            writer.Write("/>\r\n                            <label>Asset Management</label>\r\n                            <div></div>");

            writer.Write("\r\n                            <input class=\"WidgetPermission\"" + disabledAttribute + " title=\"IsHelpdesk\" type=\"checkbox\" \r\n                                   ");
            if (categories.Contains(WidgetCategory.Helpdesk))
            {
                writer.Write("\r\n                                        checked=\"checked\"\r\n                                   ");
            }
            writer.Write("/>\r\n                            <label>Helpdesk (Agent)</label>");
        }
    }
}
