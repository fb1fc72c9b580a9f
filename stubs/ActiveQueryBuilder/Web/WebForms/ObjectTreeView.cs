// Stands in for ActiveQueryBuilder.Web.WebForms.ObjectTreeView: the tree of database objects the
// query can use, with its display settings.
using ActiveQueryBuilder.Core;
using ActiveQueryBuilder.View.DatabaseSchemaView;

namespace ActiveQueryBuilder.Web.WebForms
{
    public class ObjectTreeView : QueryBuilderPart
    {
        public bool ShowDescriptionInTooltip { get; set; }

        public MetadataType DefaultExpandMetadataType { get; set; }

        public bool DefaultExpandFolderNodes { get; set; }

        public ObjectsSortingType SortingType { get; set; }

        protected override string PartClass
        {
            get { return "qb-ui-tree"; }
        }
    }
}
