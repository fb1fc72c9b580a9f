// Stands in for the common base of the Active Query Builder WebForms controls: a control bound to
// a query builder, rendered as a div that the query builder's id and the part's name identify.
using System.Web.UI;
using System.Web.UI.WebControls;
using ActiveQueryBuilder.Web.Server;

namespace ActiveQueryBuilder.Web.WebForms
{
    public abstract class QueryBuilderPart : WebControl
    {
        protected QueryBuilderPart() : base(HtmlTextWriterTag.Div)
        {
        }

        public QueryBuilder QueryBuilder { get; set; }

        /// <summary>
        /// The CSS class of the part, e.g. "qb-ui-canvas".
        /// </summary>
        protected abstract string PartClass { get; }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, PartClass);
            if (QueryBuilder != null)
            {
                writer.AddAttribute("data-querybuilder", QueryBuilder.Id);
            }
        }
    }
}
