/*
 * Renders a helpdesk widget that lists ticket counts per ticket state, with a hidden selector for
 * choosing which tickets to count. FrameworkInitialize adds a form holding a save button and makes
 * RenderPage the page's render delegate. RenderPage writes no-cache headers, CSS scoped to this
 * widget, and a script that sets the title, preselects the saved type and relabels the button. It
 * then renders the form, whose delegate RenderWidgetForm writes the selector, the button and one
 * link per row of the inherited data table. The inherited members type, title, data and
 * TabControlID are only read here.
 */
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
namespace ASP
{
    public class widgets_tickets_aspx : global::Widgets_Tickets
    {
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            ContentType = "text/html";
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            EnableEventValidation = false;
            InitializeCulture();
            AddParsedSubObject(BuildWidgetForm());
            SetRenderMethodDelegate(RenderPage);
            Request.ValidateInput();
        }

        /// <summary>
        /// The button gets no Text here; the script written by RenderPage sets its value attribute
        /// to a translated "Save Settings".
        /// </summary>
        private Button BuildSaveButton()
        {
            Button button = new Button();
            save = button;
            button.ApplyStyleSheetSkin(this);
            button.CssClass = "widgetssavebutton";
            button.ID = "save";
            return button;
        }

        private HtmlForm BuildWidgetForm()
        {
            HtmlForm form = new HtmlForm();
            WidgetForm = form;
            form.ID = "WidgetForm";
            form.Target = "frmwidget";
            // The button becomes the form's Controls[0], which RenderWidgetForm renders by index.
            form.Controls.Add(BuildSaveButton());
            form.SetRenderMethodDelegate(RenderWidgetForm);
            return form;
        }

        private void RenderWidgetForm(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n<div class=\"editpanel\" style=\"display: none; padding: 4px;\">\r\n");
            writer.Write("<table width=\"100%\" style=\"margin-left: -3px;\" id=\"widgettable" + TabControlID + "\">\r\n");
            // The select keeps the fixed id "type", and the RenderPage script finds it through the
            // widgettable id, which has TabControlID appended. The option values 1 and 2 are the
            // same strings that the type field holds.
            writer.Write("<tr>\r\n<td>\r\n<select id=\"type\" name=\"type\">\r\n");
            writer.Write("<option value=\"1\">" + Tr.Do("My assigned tickets", Tr.TranslationEncoding.Html) + "</option>\r\n");
            writer.Write("<option value=\"2\">" + Tr.Do("My teams' tickets", Tr.TranslationEncoding.Html) + "</option>\r\n");
            writer.Write("</select>\r\n</td>\r\n</tr>\r\n</table>\r\n<br />\r\n");
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n</div>\r\n<table id=\"tickettbl" + TabControlID + "\">\r\n<tbody>\r\n");
            // Each row is read by the column names ticketstateid, color, statename and amount, and
            // the DataRow indexer throws ArgumentException if any of these columns is missing.
            foreach (DataRow row in data.Rows)
            {
                writer.Write("<tr>\r\n<td valign=\"top\">\r\n<a href=\"");
                writer.Write(General.PathPrefix());
                writer.Write("helpdesk/Tickets.aspx?tst=");
                writer.Write(HttpUtility.HtmlEncode(row["ticketstateid"]));
                // Only type "1" adds the current user's id, so state 3 and user 7 give
                // helpdesk/Tickets.aspx?tst=3&uid=7, while any other type links with tst alone.
                writer.Write(type == "1" ? "&uid=" + LS.User.Current().UserId : "");
                writer.Write("\"\r\n style=\"display: inline-block; width: 95%; padding: 5px;\">\r\n<div>\r\n<span class=\"ticketstate\" style=\"");
                // The color column's text goes as-is at the start of the style attribute, ahead of
                // the padding declarations.
                writer.Write(row["color"]);
                writer.Write(" padding-top: 1px; padding-bottom: 1px; float: left;\">");
                writer.Write(HttpUtility.HtmlEncode(row["statename"]));
                writer.Write("</span>\r\n<span style=\"float: right; padding-right: 5px; font-weight: bold;\">");
                writer.Write(row["amount"]);
                writer.Write("</span>\r\n</div>\r\n</a>\r\n</td>\r\n</tr>\r\n");
            }
            // When data has no rows, the loop writes nothing and this single "No tickets." row
            // fills the table.
            if (data.Rows.Count == 0)
            {
                writer.Write("<tr>\r\n<td>\r\n");
                writer.Write(Tr.Do("No tickets", Tr.TranslationEncoding.Html));
                writer.Write(".\r\n</td>\r\n</tr>\r\n");
            }
            writer.Write("</tbody>\r\n</table>\r\n");
        }

        private void RenderPage(HtmlTextWriter writer, Control container)
        {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            writer.Write("\r\n<style type=\"text/css\">\r\n");
            writer.Write("    #tickettbl" + TabControlID + "\r\n    {\r\n        width: 100%;\r\n    }\r\n");
            writer.Write("    #tickettbl" + TabControlID + " a\r\n    {\r\n        color: black;\r\n    }\r\n");
            // Every rule is prefixed with the tickettbl id plus TabControlID, so several ticket
            // widgets on one page keep separate styles.
            writer.Write("    #tickettbl" + TabControlID + " a > span:first-child\r\n    {\r\n        padding-top: 5px;\r\n        padding-bottom: 10px;\r\n        width: 140px;\r\n    }\r\n");
            writer.Write("    #tickettbl" + TabControlID + " a:hover\r\n    {\r\n        background-color: whitesmoke;\r\n    }\r\n");
            writer.Write("    #tickettbl" + TabControlID + " tbody tr td:first-child img\r\n    {\r\n        margin-right: 6px;\r\n    }\r\n");
            writer.Write("    #tickettbl" + TabControlID + " a:hover\r\n    {\r\n        text-decoration: none;\r\n        -webkit-user-select: none;\r\n        -khtml-user-select: none;\r\n        -moz-user-select: none;\r\n        -o-user-select: none;\r\n        user-select: none;\r\n    }\r\n");
            writer.Write("</style>\r\n<script type=\"text/javascript\">\r\n\r\n    $(document).ready(function () {\r\n");
            // The title element is looked up in window.top.document, the topmost browsing context,
            // not in this page's own document.
            writer.Write("        $('#WTitle" + TabControlID + "', window.top.document).html(\"");
            writer.Write(Strings.CamelCase(title));
            // This preselects the option matching the stored type; if type is neither 1 nor 2,
            // jQuery finds no matching option.
            writer.Write("\");\r\n        $('#widgettable" + TabControlID + " #type').val('");
            writer.Write(type);
            // This sets the value of every input inside the edit panel that holds widgettable,
            // which includes the rendered save button.
            writer.Write("');\r\n        $('#widgettable" + TabControlID + "').parent().find('input').attr('value', '");
            writer.Write(Tr.Do("Save Settings", Tr.TranslationEncoding.JavaScript));
            writer.Write("');\r\n    });\r\n\r\n</script>\r\n<div class=\"dragbox-content\">\r\n    <form>\r\n    </form>\r\n    ");
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n    ");
            // The AutoRefresh(50) output is placed after the form, inside the content div.
            writer.Write(AutoRefresh(50));
            writer.Write("\r\n</div>\r\n");
        }
    }
}
