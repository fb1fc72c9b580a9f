// Stands in for ActiveQueryBuilder.View.DatabaseSchemaView.ObjectsSortingType: the order of the
// objects in the object tree.
namespace ActiveQueryBuilder.View.DatabaseSchemaView
{
    public enum ObjectsSortingType
    {
        None,
        ByName
    }
}
