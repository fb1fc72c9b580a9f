using System;

namespace LS.Models
{
    /// <summary>
    /// A relation between an asset and a user, an OU or an AD group (tblAssetUserRelations).
    /// Greyed marks a relation that has ended.
    /// </summary>
    public class AssetUserRelation
    {
        public int RelationId { get; set; }
        public int AssetId { get; set; }
        public string AssetName { get; set; }
        public string AssetTypeIcon16 { get; set; }
        public string Username { get; set; }
        public string Userdomain { get; set; }

        /// <summary>
        /// The user's display name from Active Directory, when known.
        /// </summary>
        public string User { get; set; }
        public string Ou { get; set; }
        public int? AdObjectId { get; set; }
        public string AdGroupName { get; set; }
        public bool IsLocalUser { get; set; }
        public AssetRelationType Type { get; set; }
        public string Comments { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool? Greyed { get; set; }
    }
}
