namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// A relation found between the scanned asset and another asset, saved to tblAssetRelations.
    /// </summary>
    public class Relation
    {
        public enum RelationDirection
        {
            BIDIRECTIONAL,
            FROM_OTHER,
            TO_OTHER
        }

        public RelationDirection Direction { get; set; }

        public int RelatedAssetId { get; set; }

        public int Type { get; set; }

        public string Comment { get; set; }
    }
}
