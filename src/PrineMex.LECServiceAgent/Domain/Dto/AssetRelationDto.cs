/*
 * Describes a relation between a parent and a child asset by their ids, with a type, an optional
 * position, an optional date range and comments; OnPremId mirrors RelationId.
 */
using System;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetRelationDto : ICloudDto
    {
        private int? relationId;
        private int parentAssetId;
        private int childAssetId;
        private string comments;
        private int type;
        /// <summary>
        /// PosX and PosY are separate nullables, so one may be set without the other.
        /// </summary>
        private int? posX;
        private int? posY;
        /// <summary>
        /// Both dates are optional, and nothing here checks that StartDate comes before EndDate.
        /// </summary>
        private DateTime? startDate;
        private DateTime? endDate;
        private string cloudId;

        public AssetRelationDto() { }

        public int? RelationId { get => relationId; set => relationId = value; }
        public int ParentAssetId { get => parentAssetId; set => parentAssetId = value; }
        public int ChildAssetId { get => childAssetId; set => childAssetId = value; }
        public string Comments { get => comments; set => comments = value; }
        public int Type { get => type; set => type = value; }
        public int? PosX { get => posX; set => posX = value; }
        public int? PosY { get => posY; set => posY = value; }
        public DateTime? StartDate { get => startDate; set => startDate = value; }
        public DateTime? EndDate { get => endDate; set => endDate = value; }
        public string CloudId { get => cloudId; set => cloudId = value; }

        /// <summary>
        /// Null while RelationId is null; a RelationId of 15 yields 15.
        /// </summary>
        public long? OnPremId => RelationId;
    }
}
