// Stands in for ActiveQueryBuilder.Web.WebForms.SubQueryNavigationBar: the part of the query builder's layout with
// that name, rendered as an empty container for the query it is bound to.
namespace ActiveQueryBuilder.Web.WebForms
{
    public class SubQueryNavigationBar : QueryBuilderPart
    {
        protected override string PartClass
        {
            get { return "qb-ui-subquery-navigation"; }
        }
    }
}
