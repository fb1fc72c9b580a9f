/*
 * Serves the add-widget popup form. Framework setup adds one HtmlForm whose contents are written
 * by RenderForm, then replaces the page's own rendering with RenderPage. RenderPage always sends
 * no-cache headers but outputs the form only on a non-postback request whose action is addWidget;
 * any other request gets an empty body. The icon options come from the Icons list, which the base
 * class fills in Page_Load before rendering.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ASP {
    
    
    public partial class configuration_widgets_widgetactions_aspx : global::configuration_Widgets_WidgetActions {

        public configuration_widgets_widgetactions_aspx()
        {
            AppRelativeVirtualPath = "~/configuration/Widgets/WidgetActions.aspx";
        }

        /// <summary>
        /// Page setup mirrors the table page: UTF-8 output, no view state, no event validation,
        /// then request validation switched on last.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            EnableEventValidation = false;
            InitializeCulture();

            // The form is the page's only parsed child, which is why RenderPage can reach it as
            // Controls[0].
            HtmlForm form = new HtmlForm();
            form.Attributes["class"] = "frmConfigPopup";
            form.SetRenderMethodDelegate(RenderForm);
            ((IParserAccessor)this).AddParsedSubObject(form);

            SetRenderMethodDelegate(RenderPage);
            Request.ValidateInput();
        }

        private void RenderPage(HtmlTextWriter writer, Control container)
        {
            // Expires of -1 marks the response as already expired, so together with the two
            // no-cache headers a fresh form is fetched each time.
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;

            // The headers above are sent even when this test fails and nothing is rendered.
            if (!IsPostBack && Request["action"] == "addWidget")
            {
                container.Controls[0].RenderControl(writer);
                writer.Write("\r\n");
            }
        }

        /// <summary>
        /// The input names controlname, pagename, icon, AssetManagement, Helpdesk and Canedit are
        /// the keys the form posts. Both permission boxes start checked, while Canedit starts
        /// unchecked.
        /// </summary>
        private void RenderForm(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n    <table border=\"0\" cellspacing=\"0\" cellpadding=\"1\">" +
                "\r\n      <tr>\r\n        <td>Widget Name:&nbsp;</td>" +
                "\r\n        <td><input type=\"text\" id=\"controlname\" name=\"controlname\" class=\"required\" style=\"width:240px;\"/></td>\r\n      </tr>" +
                "\r\n      <tr>\r\n        <td>Web page:&nbsp;</td>" +
                "\r\n        <td><input type=\"text\" id=\"pagename\" name=\"pagename\" class=\"required\" style=\"width:240px;\"/></td>\r\n      </tr>" +
                "\r\n      <tr>\r\n        <td>Icon:&nbsp;</td>" +
                "\r\n        <td><select id=\"icon\" name=\"icon\" style=\"width:240px;\">\r\n          ");

            // No option is marked selected, so the first icon in the list is the default.
            foreach (string icon in Icons)
            {
                string encodedIcon = HttpUtility.HtmlEncode(icon);
                writer.Write("\r\n          <option value=\"" + encodedIcon + "\">" + encodedIcon + "</option>\r\n          ");
            }

            writer.Write("\r\n        </select></td>\r\n      </tr>" +
                "\r\n      <tr>\r\n          <td>Access Permissions:&nbsp;</td>" +
                "\r\n          <td><label><input type=\"checkbox\" id=\"IsAssetManagement\" name=\"AssetManagement\" checked=\"checked\"/>&nbsp;Asset Management</label></td>\r\n      </tr>" +
                "\r\n      <tr>\r\n        <td>&nbsp;</td>" +
                "\r\n        <td><label><input type=\"checkbox\" id=\"IsHelpdesk\" name=\"Helpdesk\" checked=\"checked\"/>&nbsp;Helpdesk (Agent)</label></td>\r\n      </tr>" +
                "\r\n      <tr>\r\n        <td>Additional Option:&nbsp;</td>" +
                "\r\n        <td><label><input type=\"checkbox\" id=\"Canedit\" name=\"Canedit\"/>&nbsp;Can edit</label></td>\r\n      </tr>" +
                "\r\n    </table>" +
                "\r\n    <p><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/lightbulb.png\">&nbsp;Widgets must be placed in the /WidgetsCustom folder.</p>\r\n  ");
        }
    }
}
