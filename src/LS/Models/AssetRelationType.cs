namespace LS.Models
{
    /// <summary>
    /// A kind of relation (tsysAssetRelationTypes), e.g. "Connected to"; ReverseName reads the
    /// relation from the other side.
    /// </summary>
    public class AssetRelationType
    {
        public int RelationTypeId { get; set; }
        public string Name { get; set; }
        public string ReverseName { get; set; }
        public string RelationTypeIcon10 { get; set; }
        public string RelationTypeIcon16 { get; set; }
    }
}
