// Stands in for ActiveQueryBuilder.Web.WebForms.SqlEditor: the text editor of the query, rendered as
// a textarea that holds the query builder's SQL.
using System.Web;
using System.Web.UI;

namespace ActiveQueryBuilder.Web.WebForms
{
    public class SqlEditor : QueryBuilderPart
    {
        protected override string PartClass
        {
            get { return "qb-ui-editor"; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "$sql");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "qb-ui-editor-text");
            writer.RenderBeginTag(HtmlTextWriterTag.Textarea);
            writer.Write(HttpUtility.HtmlEncode(QueryBuilder == null ? "" : QueryBuilder.SQL));
            writer.RenderEndTag();
        }
    }
}
