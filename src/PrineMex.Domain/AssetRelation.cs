using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by AssetRelationMap.
    /// </summary>
    public class AssetRelation
    {
        public int Id { get; set; }

        public int? ParentAssetID { get; set; }

        public int? ChildAssetID { get; set; }

        public int? Type { get; set; }

        public string Comments { get; set; }

        public DateTime Lastchanged { get; set; }

        public int? posX { get; set; }

        public int? posY { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }
    }
}
