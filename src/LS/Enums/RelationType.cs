namespace LS.Enums
{
    /// <summary>
    /// Which relation types a list is for: relations between assets and users (User), between
    /// users and assets as an asset page shows them (UserAsset), or all. Relation types are one
    /// list (tsysAssetRelationTypes) used for all of them.
    /// </summary>
    public enum RelationType
    {
        All = 0,
        User = 1,
        UserAsset = 2
    }
}
