/*
 * Renders a dashboard widget that lists the largest Exchange mailboxes, with a hidden settings
 * panel for a domain filter and a result count. FrameworkInitialize builds an HtmlForm that holds
 * a save button, adds it as the page's child, and makes RenderPage the page's render delegate.
 * RenderPage writes no-cache headers and a jQuery block that sizes the table and sets the widget
 * title. It then renders the form, whose delegate RenderWidgetForm writes the settings panel,
 * checks the license and writes the mailbox table. DomainFilter, TopMailboxes, FullestMailboxes
 * and TabControlID are inherited members that are only read here.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.Models.Exchange;

namespace ASP {
    public class widgets_exchangefullestmailboxes_aspx : global::Widgets_ExchangeFullestMailboxes {
        /// <summary>
        /// The form added here becomes Controls[0], and RenderPage renders that child by index, so
        /// adding another child first would shift it.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            EnableEventValidation = false;
            InitializeCulture();
            AddParsedSubObject(BuildWidgetForm());
            SetRenderMethodDelegate(RenderPage);
            // ValidateInput only flags the request collections, so validation runs when Form,
            // QueryString or Cookies are next read.
            Request.ValidateInput();
        }

        /// <summary>
        /// The new button is also stored in the inherited save field.
        /// </summary>
        private Button BuildSaveButton() {
            Button button = new Button();
            save = button;
            button.ApplyStyleSheetSkin(this);
            button.CssClass = "widgetssavebutton";
            button.ID = "save";
            button.Text = "Save Settings";
            return button;
        }

        /// <summary>
        /// Target sends the form's posts to the frame or window named frmwidget, and the overflow
        /// style lets the panel scroll.
        /// </summary>
        private HtmlForm BuildWidgetForm() {
            HtmlForm form = new HtmlForm();
            WidgetForm = form;
            form.ID = "WidgetForm";
            form.Target = "frmwidget";
            form.Attributes.Add("style", "overflow: auto;");
            // The button becomes the form's Controls[0], which RenderWidgetForm renders by index
            // inside the edit panel.
            form.Controls.Add(BuildSaveButton());
            // The delegate replaces default child rendering, so everything between the form tags
            // comes from RenderWidgetForm, including the button it renders explicitly.
            form.SetRenderMethodDelegate(RenderWidgetForm);
            return form;
        }

        /// <summary>
        /// The input names stay fixed as domainfilter and topmailboxes, so every widget posts the
        /// same field names, while the ids get TabControlID appended so they stay distinct within
        /// one page.
        /// </summary>
        private void RenderWidgetForm(HtmlTextWriter writer, Control container) {
            writer.Write("\r\n<div class=\"editpanel\" style=\"display: none;padding:4px;\">\r\n");
            writer.Write("<table width=\"100%\" style=\"margin-left: -3px;\">\r\n<tr>\r\n");
            writer.Write("<td><label for=\"domainfilter" + TabControlID + "\">Filter on domain:&nbsp;<input type=\"text\" name=\"domainfilter\" id=\"domainfilter" + TabControlID + "\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(DomainFilter));
            writer.Write("\" style=\"width: 200px;\"/></label></td>\r\n<td></td>\r\n</tr>\r\n<tr>\r\n");
            writer.Write("<td><label for=\"topmailboxes" + TabControlID + "\">Show top <input type=\"text\" id=\"topmailboxes" + TabControlID + "\" name=\"topmailboxes\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(TopMailboxes));
            writer.Write("\" style=\"width: 40px;\"/> fullest mailboxes (max. 50)</label></td>\r\n</tr>\r\n</table>\r\n<br/>\r\n");
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n</div>\r\n");

            // The settings panel is written before this check, so it still appears when the
            // license lacks access; in that case the feature error page for feature 30 is executed
            // and no mailbox markup follows.
            License license = (License)CacheController.GetFromCache(CacheItem.License);
            if (!license.HasAccessToFeatures()) {
                Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + 30);
                return;
            }

            writer.Write("\r\n<div class=\"exchangewidget\" id=\"exchangewidget" + TabControlID + "\" style=\"margin-top: 5px;\">\r\n");
            // An empty list shows a plain "No mailboxes found." text instead of the table.
            if (FullestMailboxes.Count > 0) {
                writer.Write("<div style=\"margin: 0px 5px 10px 10px; float: left;\">\r\n");
                writer.Write("<table class=\"configtable exchangewidgettable\">\r\n<thead>\r\n<tr>\r\n");
                writer.Write("<th>&nbsp;</th>\r\n<th>Name</th>\r\n<th>Alias</th>\r\n<th>Recipient type</th>\r\n<th>Recipient type details</th>\r\n<th>Email address</th>\r\n<th>Size</th>\r\n<th>ExchangeServer</th>\r\n");
                writer.Write("</tr>\r\n</thead>\r\n<tbody>\r\n");
                foreach (ExchangeMailbox mailbox in FullestMailboxes) {
                    writer.Write("<tr>\r\n<td><img alt=\"\" src=\"" + General.PathPrefix() + "images/globe-green.png\" width=\"16\" height=\"16\"/></td>\r\n");
                    writer.Write("<td>" + HttpUtility.HtmlEncode(mailbox.DisplayName) + "</td>\r\n");
                    writer.Write("<td>" + HttpUtility.HtmlEncode(mailbox.Alias) + "</td>\r\n");
                    writer.Write("<td>" + HttpUtility.HtmlEncode(mailbox.RecipientType) + "</td>\r\n");
                    writer.Write("<td>" + HttpUtility.HtmlEncode(mailbox.RecipientTypeDetails) + "</td>\r\n");
                    writer.Write("<td>" + HttpUtility.HtmlEncode(mailbox.EmailAddress) + "</td>\r\n");
                    // TotalBytes is turned into a string and passed to General.FormatMemory, and
                    // the result is HTML-encoded like the other cells.
                    writer.Write("<td>" + HttpUtility.HtmlEncode(General.FormatMemory(mailbox.TotalBytes.ToString(), true)) + "</td>\r\n");
                    // The server name links to Asset.aspx for the mailbox's ServerAssetId, and the
                    // same id is repeated in rel.
                    writer.Write("<td>\r\n<a href=\"" + General.PathPrefix() + "Asset.aspx?assetid=" + HttpUtility.HtmlEncode(mailbox.ServerAssetId));
                    writer.Write("\" class=\"popup\" rel=\"" + HttpUtility.HtmlEncode(mailbox.ServerAssetId) + "\">");
                    writer.Write(HttpUtility.HtmlEncode(mailbox.ExchangeServer));
                    writer.Write("</a>\r\n</td>\r\n</tr>\r\n");
                }
                writer.Write("</tbody>\r\n</table>\r\n</div>\r\n<br class=\"clear\"/>\r\n");
            } else {
                writer.Write("\r\nNo mailboxes found.\r\n");
            }
            writer.Write("</div>\r\n");
        }

        private void RenderPage(HtmlTextWriter writer, Control container) {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            writer.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function() {\r\n");
            // At document ready the table's min-width is set to the container width minus 30 px,
            // so a 600 px container gives 570px.
            writer.Write("        $('#exchangewidget" + TabControlID + " .exchangewidgettable').css('min-width', parseInt($('#exchangewidget" + TabControlID + "').width()) - 30 + 'px');\r\n");
            // The title reads "Exchange: Top 10 Fullest Mailboxes (sales)" for TopMailboxes 10 and
            // DomainFilter sales; the parenthesized part is dropped when the filter is null or
            // empty.
            writer.Write("        $('#WTitle" + TabControlID + "').html('Exchange: Top ");
            writer.Write(HttpUtility.HtmlEncode(TopMailboxes));
            writer.Write(" Fullest Mailboxes ");
            writer.Write(HttpUtility.HtmlEncode(string.IsNullOrEmpty(DomainFilter) ? "" : "(" + DomainFilter + ")"));
            writer.Write("');\r\n    });\r\n</script>\r\n\r\n<div class=\"dragbox-content\">\r\n    <form>\r\n    </form>\r\n    ");
            // Controls[0] is WidgetForm, so its output comes from RenderWidgetForm.
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n</div>");
        }
    }
}
