using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace LS.CustomControls
{
    /// <summary>
    /// A password box that browsers do not offer to fill: the visible box (FakeName) is a text
    /// box that CustomControls.js masks, the typed password goes into a hidden field
    /// (RealName), and Enter in the box clicks the Trigger button.
    /// </summary>
    public class LsPasswordControl : WebControl
    {
        public LsPasswordControl() : base(HtmlTextWriterTag.Span)
        {
        }

        /// <summary>
        /// Id and form name of the hidden field that holds the password.
        /// </summary>
        public string RealName { get; set; }

        /// <summary>
        /// Id of the visible box.
        /// </summary>
        public string FakeName { get; set; }

        /// <summary>
        /// Id of the button that Enter in the box clicks.
        /// </summary>
        public string Trigger { get; set; }

        /// <summary>
        /// The posted password.
        /// </summary>
        public string Password
        {
            get { return HttpContext.Current.Request.Form[RealName] ?? ""; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "lspasswordcontrol");
            writer.AddAttribute("data-trigger", Trigger ?? "");
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, FakeName ?? "");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "lspasswordfake");
            writer.AddAttribute(HtmlTextWriterAttribute.AutoComplete, "off");
            writer.AddAttribute("data-real", RealName ?? "");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, RealName ?? "");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, RealName ?? "");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, "");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }
}
