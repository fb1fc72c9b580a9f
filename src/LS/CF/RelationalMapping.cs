using System.Data;

namespace LS.CF
{
    /// <summary>
    /// The relation types assets and users can be linked by (tsysAssetRelationTypes).
    /// </summary>
    public static class RelationalMapping
    {
        public static void Load(ref DataTable relationTypes)
        {
            relationTypes = DB.ExecuteDataset(@"SELECT RelationTypeID, Name, ReverseName, RelationTypeIcon10, RelationTypeIcon16, Standard
FROM tsysAssetRelationTypes ORDER BY Name");
        }
    }
}
