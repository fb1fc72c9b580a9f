using System;

namespace LS.Models
{
    /// <summary>
    /// A relation between two assets (tblAssetRelations), with the names and type icons of both.
    /// </summary>
    public class AssetRelation
    {
        public int RelationId { get; set; }
        public int ParentAssetId { get; set; }
        public string ParentAssetName { get; set; }
        public string IconParent { get; set; }
        public int ChildAssetId { get; set; }
        public string ChildAssetName { get; set; }
        public string IconChild { get; set; }
        public AssetRelationType Type { get; set; }
        public string Comments { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
