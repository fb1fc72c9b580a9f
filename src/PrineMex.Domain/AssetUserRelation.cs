using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by AssetUserRelationMap.
    /// </summary>
    public class AssetUserRelation
    {
        public int Id { get; set; }

        public string Username { get; set; }

        public string Userdomain { get; set; }

        public int? AssetId { get; set; }

        public int? Type { get; set; }

        public string Comments { get; set; }

        public DateTime Lastchanged { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public string Ou { get; set; }

        public int? AdObjectId { get; set; }

        public bool IsLocalUser { get; set; }

        public virtual Asset Asset { get; set; }
    }
}
