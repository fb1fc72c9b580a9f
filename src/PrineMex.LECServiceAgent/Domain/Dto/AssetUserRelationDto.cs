/*
 * Describes a user-to-asset relation by user name, domain and Ou rather than by a user id, with a
 * type, comments and an optional date range.
 */
using System;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    /// <summary>
    /// Unlike the other DTOs here it does not implement ICloudDto and has no CloudId or OnPremId.
    /// </summary>
    public class AssetUserRelationDto
    {
        private string username;
        private string userdomain;
        /// <summary>
        /// Nullable; nothing here requires an asset id to be present.
        /// </summary>
        private int? assetId;
        private int type;
        private string comments;
        private DateTime? startDate;
        private DateTime? endDate;
        private string ou;

        public AssetUserRelationDto() { }

        public string Username { get => username; set => username = value; }
        public string Userdomain { get => userdomain; set => userdomain = value; }
        public int? AssetId { get => assetId; set => assetId = value; }
        public int Type { get => type; set => type = value; }
        public string Comments { get => comments; set => comments = value; }
        public DateTime? StartDate { get => startDate; set => startDate = value; }
        public DateTime? EndDate { get => endDate; set => endDate = value; }
        public string Ou { get => ou; set => ou = value; }
    }
}
