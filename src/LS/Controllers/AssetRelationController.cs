using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Enums;
using LS.Models;

namespace LS.Controllers
{
    /// <summary>
    /// The relations of an asset with other assets and with users, OUs and AD groups.
    /// </summary>
    public class AssetRelationController
    {
        private readonly AssetRelationRepository _repository;

        public AssetRelationController(AssetRelationRepository repository)
        {
            _repository = repository;
        }

        public List<AssetRelation> GetParentRelations(int assetId)
        {
            return ToAssetRelations(_repository.GetParentRelations(assetId));
        }

        public List<AssetRelation> GetChildRelations(int assetId)
        {
            return ToAssetRelations(_repository.GetChildRelations(assetId));
        }

        /// <summary>
        /// The user relations of an asset of the given relation type (a value that is no type,
        /// e.g. -1, gives all), with or without those that have ended, for one user name or
        /// (empty) for all.
        /// </summary>
        public List<AssetUserRelation> GetAssetUserRelations(int assetId, RelationType relationType, bool includeEnded, string username)
        {
            int relationTypeId = Enum.IsDefined(typeof(RelationType), relationType) ? (int)relationType : -1;
            return ToAssetUserRelations(_repository.GetAssetUserRelations(assetId, relationTypeId, includeEnded, username));
        }

        /// <summary>
        /// The assets related to a user directly, through the user's OU or through the AD groups
        /// with the given object ids.
        /// </summary>
        public List<AssetUserRelation> GetAssetUserRelations(string username, string userdomain, string ou, List<int> adObjectIds)
        {
            return ToAssetUserRelations(_repository.GetAssetUserRelations(username, userdomain, ou, adObjectIds));
        }

        /// <summary>
        /// The relation types to choose from; all kinds of relation share one list of types.
        /// </summary>
        public List<AssetRelationType> GetAssetRelationTypes(RelationType relationType)
        {
            return _repository.GetAssetRelationTypes().Rows.Cast<DataRow>().Select(ToRelationType).ToList();
        }

        public DataTable GetCombinedRelations(int assetId)
        {
            return _repository.GetCombinedRelations(assetId);
        }

        public bool HasLocation(int assetId)
        {
            return _repository.HasLocation(assetId);
        }

        private static List<AssetRelation> ToAssetRelations(DataTable relations)
        {
            return relations.Rows.Cast<DataRow>().Select(row => new AssetRelation
            {
                RelationId = row.Value<int>("RelationID"),
                ParentAssetId = row.Value<int>("ParentAssetID"),
                ParentAssetName = row.Value<string>("ParentAssetName") ?? "",
                IconParent = row.Value<string>("IconParent"),
                ChildAssetId = row.Value<int>("ChildAssetID"),
                ChildAssetName = row.Value<string>("ChildAssetName") ?? "",
                IconChild = row.Value<string>("IconChild"),
                Type = ToRelationType(row),
                Comments = row.Value<string>("Comments"),
                StartDate = row.Value<DateTime?>("StartDate"),
                EndDate = row.Value<DateTime?>("EndDate")
            }).ToList();
        }

        private static List<AssetUserRelation> ToAssetUserRelations(DataTable relations)
        {
            return relations.Rows.Cast<DataRow>().Select(row =>
            {
                DateTime? endDate = row.Value<DateTime?>("EndDate");
                return new AssetUserRelation
                {
                    RelationId = row.Value<int>("Id"),
                    AssetId = row.Value<int>("AssetID"),
                    AssetName = row.Value<string>("AssetName"),
                    AssetTypeIcon16 = row.Value<string>("AssetTypeIcon16"),
                    Username = row.Value<string>("Username"),
                    Userdomain = row.Value<string>("Userdomain"),
                    User = row.Value<string>("Displayname") ?? row.Value<string>("Username"),
                    Ou = row.Value<string>("Ou"),
                    AdObjectId = row.Value<int?>("AdObjectId"),
                    AdGroupName = row.Value<string>("AdGroupName"),
                    IsLocalUser = row.Value<bool>("IsLocalUser"),
                    Type = ToRelationType(row),
                    Comments = row.Value<string>("Comments"),
                    StartDate = row.Value<DateTime?>("StartDate"),
                    EndDate = endDate,
                    Greyed = endDate.HasValue && endDate.Value < DateTime.Now
                };
            }).ToList();
        }

        private static AssetRelationType ToRelationType(DataRow row)
        {
            return new AssetRelationType
            {
                RelationTypeId = row.Value<int>("RelationTypeID"),
                Name = row.Value<string>("Name"),
                ReverseName = row.Value<string>("ReverseName"),
                RelationTypeIcon10 = row.Value<string>("RelationTypeIcon10"),
                RelationTypeIcon16 = row.Value<string>("RelationTypeIcon16")
            };
        }
    }
}
