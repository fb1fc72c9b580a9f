// Stands in for ActiveQueryBuilder.Web.WebForms.Grid: the part of the query builder's layout with
// that name, rendered as an empty container for the query it is bound to.
namespace ActiveQueryBuilder.Web.WebForms
{
    public class Grid : QueryBuilderPart
    {
        protected override string PartClass
        {
            get { return "qb-ui-grid"; }
        }
    }
}
