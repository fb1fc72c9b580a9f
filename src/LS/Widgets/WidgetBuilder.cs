using System.Collections.Generic;
using System.Text;
using System.Web;
using LS.Models.WidgetBuilder;

namespace LS.Widgets
{
    /// <summary>
    /// Writes widget content as HTML.
    /// </summary>
    public class WidgetBuilder
    {
        /// <summary>
        /// The items as nested lists; depth is the level of the first list (its class
        /// "level{depth}").
        /// </summary>
        public string RenderDisplayPrintItems(List<DisplayPrintItem> items, int depth)
        {
            var html = new StringBuilder();
            if (items == null || items.Count == 0)
            {
                return "";
            }
            html.Append("<ul class=\"level").Append(depth).Append("\">");
            foreach (DisplayPrintItem item in items)
            {
                html.Append("<li");
                if (!string.IsNullOrEmpty(item.Value))
                {
                    html.Append(" data-oid=\"").Append(HttpUtility.HtmlAttributeEncode(item.Value)).Append('"');
                }
                html.Append("><span>").Append(HttpUtility.HtmlEncode(item.Name));
                if (!string.IsNullOrEmpty(item.Value))
                {
                    html.Append(" <i>(").Append(HttpUtility.HtmlEncode(item.Value)).Append(")</i>");
                }
                html.Append("</span>").Append(RenderDisplayPrintItems(item.Childnodes, depth + 1)).Append("</li>");
            }
            html.Append("</ul>");
            return html.ToString();
        }
    }
}
