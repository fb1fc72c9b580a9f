using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace LS.DAL
{
    /// <summary>
    /// Relations between assets (tblAssetRelations, the table the scanning service also writes
    /// discovered relations to), between assets and users, OUs or AD groups
    /// (tblAssetUserRelations) and their types (tsysAssetRelationTypes).
    /// </summary>
    public class AssetRelationRepository
    {
        private const string AssetRelationSelect = @"SELECT r.RelationID, r.ParentAssetID, r.ChildAssetID, r.Comments, r.StartDate, r.EndDate,
    p.AssetName AS ParentAssetName, pt.AssetTypeIcon16 AS IconParent, c.AssetName AS ChildAssetName, ct.AssetTypeIcon16 AS IconChild,
    r.Type AS RelationTypeID, t.Name, t.ReverseName, t.RelationTypeIcon10, t.RelationTypeIcon16
FROM tblAssetRelations r
INNER JOIN tblAssets p ON p.AssetID = r.ParentAssetID
INNER JOIN tsysAssetTypes pt ON pt.AssetType = p.Assettype
INNER JOIN tblAssets c ON c.AssetID = r.ChildAssetID
INNER JOIN tsysAssetTypes ct ON ct.AssetType = c.Assettype
LEFT OUTER JOIN tsysAssetRelationTypes t ON t.RelationTypeID = r.Type";

        private const string UserRelationSelect = @"SELECT u.Id, u.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon16, u.Username, u.Userdomain,
    tblADusers.Displayname, u.Ou, u.AdObjectId, tblADObjects.sAMAccountName AS AdGroupName, u.IsLocalUser, u.Comments, u.StartDate, u.EndDate,
    u.Type AS RelationTypeID, t.Name, t.ReverseName, t.RelationTypeIcon10, t.RelationTypeIcon16
FROM tblAssetUserRelations u
INNER JOIN tblAssets ON tblAssets.AssetID = u.AssetID
INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
LEFT OUTER JOIN tsysAssetRelationTypes t ON t.RelationTypeID = u.Type
LEFT OUTER JOIN tblADusers ON tblADusers.Username = u.Username AND tblADusers.Userdomain = u.Userdomain
LEFT OUTER JOIN tblADObjects ON tblADObjects.ADObjectID = u.AdObjectId";

        /// <summary>
        /// Relations in which the asset is the child.
        /// </summary>
        public DataTable GetParentRelations(int assetId)
        {
            return DB.ExecuteDataset(AssetRelationSelect + " WHERE r.ChildAssetID = @assetId ORDER BY p.AssetName", DB.NewDBParameter("@assetId", assetId));
        }

        /// <summary>
        /// Relations in which the asset is the parent.
        /// </summary>
        public DataTable GetChildRelations(int assetId)
        {
            return DB.ExecuteDataset(AssetRelationSelect + " WHERE r.ParentAssetID = @assetId ORDER BY c.AssetName", DB.NewDBParameter("@assetId", assetId));
        }

        /// <summary>
        /// The user, OU and AD group relations of an asset; a relation type id below 0 gives all
        /// types, an empty user name all users.
        /// </summary>
        public DataTable GetAssetUserRelations(int assetId, int relationTypeId, bool includeEnded, string username)
        {
            string sql = UserRelationSelect + " WHERE u.AssetID = @assetId";
            var parameters = new List<SqlParameter> { DB.NewDBParameter("@assetId", assetId) };
            if (relationTypeId >= 0)
            {
                sql += " AND u.Type = @type";
                parameters.Add(DB.NewDBParameter("@type", relationTypeId));
            }
            if (!includeEnded)
            {
                sql += " AND (u.EndDate IS NULL OR u.EndDate > GETDATE())";
            }
            if (!string.IsNullOrEmpty(username))
            {
                sql += " AND u.Username = @username";
                parameters.Add(DB.NewDBParameter("@username", username));
            }
            return DB.ExecuteDataset(sql + " ORDER BY u.StartDate DESC, u.Username", parameters.ToArray());
        }

        /// <summary>
        /// The asset relations of a user: those made to the user, to the user's OU and to the AD
        /// groups with the given object ids.
        /// </summary>
        public DataTable GetAssetUserRelations(string username, string userdomain, string ou, List<int> adObjectIds)
        {
            string sql = UserRelationSelect + " WHERE (u.Username = @username AND u.Userdomain = @userdomain)";
            var parameters = new List<SqlParameter> { DB.NewDBParameter("@username", username), DB.NewDBParameter("@userdomain", userdomain) };
            if (!string.IsNullOrEmpty(ou))
            {
                sql += " OR u.Ou = @ou";
                parameters.Add(DB.NewDBParameter("@ou", ou));
            }
            if (adObjectIds != null && adObjectIds.Count > 0)
            {
                sql += " OR u.AdObjectId IN (" + string.Join(", ", adObjectIds.Select((id, index) => "@adObjectId" + index)) + ")";
                parameters.AddRange(adObjectIds.Select((id, index) => DB.NewDBParameter("@adObjectId" + index, id)));
            }
            return DB.ExecuteDataset(sql + " ORDER BY tblAssets.AssetName", parameters.ToArray());
        }

        public DataTable GetAssetRelationTypes()
        {
            return DB.ExecuteDataset("SELECT RelationTypeID, Name, ReverseName, RelationTypeIcon10, RelationTypeIcon16 FROM tsysAssetRelationTypes ORDER BY Name");
        }

        /// <summary>
        /// All relations of an asset in one list, as the relations section shows them: the
        /// related asset (otherassetid, assetname, icon) or user (isuser 1: uname, udom, Ou,
        /// AdObjectId, AdGroupName, IsLocalUser), the type seen from this asset (Type, iconType)
        /// and whether the relation has ended (greyed).
        /// </summary>
        public DataTable GetCombinedRelations(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT r.ChildAssetID AS otherassetid, c.AssetName AS assetname, ct.AssetTypeIcon16 AS icon, t.RelationTypeIcon16 AS iconType,
    t.Name AS Type, r.Comments, r.StartDate AS startDate, r.EndDate, 0 AS isuser, NULL AS uname, NULL AS udom, NULL AS Ou, NULL AS AdObjectId,
    NULL AS AdGroupName, 0 AS IsLocalUser, CASE WHEN r.EndDate < GETDATE() THEN 1 ELSE 0 END AS greyed
FROM tblAssetRelations r
INNER JOIN tblAssets c ON c.AssetID = r.ChildAssetID
INNER JOIN tsysAssetTypes ct ON ct.AssetType = c.Assettype
LEFT OUTER JOIN tsysAssetRelationTypes t ON t.RelationTypeID = r.Type
WHERE r.ParentAssetID = @assetId
UNION ALL
SELECT r.ParentAssetID, p.AssetName, pt.AssetTypeIcon16, t.RelationTypeIcon16, t.ReverseName, r.Comments, r.StartDate, r.EndDate, 0, NULL, NULL, NULL,
    NULL, NULL, 0, CASE WHEN r.EndDate < GETDATE() THEN 1 ELSE 0 END
FROM tblAssetRelations r
INNER JOIN tblAssets p ON p.AssetID = r.ParentAssetID
INNER JOIN tsysAssetTypes pt ON pt.AssetType = p.Assettype
LEFT OUTER JOIN tsysAssetRelationTypes t ON t.RelationTypeID = r.Type
WHERE r.ChildAssetID = @assetId
UNION ALL
SELECT NULL, NULL, NULL, t.RelationTypeIcon16, t.ReverseName, u.Comments, u.StartDate, u.EndDate, 1, u.Username, u.Userdomain, u.Ou, u.AdObjectId,
    tblADObjects.sAMAccountName, CASE WHEN u.IsLocalUser = 1 THEN 1 ELSE 0 END, CASE WHEN u.EndDate < GETDATE() THEN 1 ELSE 0 END
FROM tblAssetUserRelations u
LEFT OUTER JOIN tsysAssetRelationTypes t ON t.RelationTypeID = u.Type
LEFT OUTER JOIN tblADObjects ON tblADObjects.ADObjectID = u.AdObjectId
WHERE u.AssetID = @assetId", DB.NewDBParameter("@assetId", assetId));
        }

        /// <summary>
        /// Whether the asset is placed in a location.
        /// </summary>
        public bool HasLocation(int assetId)
        {
            object count = DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssetRelations WHERE Assetid = @assetid AND relationtype = 63", DB.NewDBParameter("@assetid", assetId));
            return count != null && count.ToString() != "0";
        }
    }
}
