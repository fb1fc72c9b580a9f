// Stands in for ActiveQueryBuilder.Web.WebForms.QueryBuilderControl: the root of the query builder
// on a page, with the jQuery UI theme it is drawn in.
using System.Web.UI;

namespace ActiveQueryBuilder.Web.WebForms
{
    public class QueryBuilderControl : QueryBuilderPart
    {
        public QueryBuilderControl()
        {
            Theme = "";
        }

        public string Theme { get; set; }

        protected override string PartClass
        {
            get { return "qb-ui" + (string.IsNullOrEmpty(Theme) ? "" : " qb-theme-" + Theme); }
        }
    }
}
