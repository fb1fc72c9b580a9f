namespace PrineMex.Domain.Lec.Enums
{
    /// <summary>
    /// The kind of a message written to the outbound message log (column MessageType) and sent to
    /// the cloud platform. Values up to 100 are row changes recorded by the change tracking
    /// triggers; values above 100 come from the agent's own managed objects (acknowledgements,
    /// status data) and are never filtered by the journal black list.
    /// </summary>
    public enum OnPremToLecMessageAction
    {
        NotSpecified = 0,

        Insert = 1,
        Update = 2,
        Delete = 3,

        Ping = 101,
        Save = 102,
        Add = 103,
        Action = 104,
        AddOrUpdate = 105,
        Patch = 106,
        CustomAction = 107,
        InvalidAction = 108,
        NotImplementedAction = 109,
        Error_Message_WronglyFormatted = 110,

        FullData = 120,
        PartialData = 121,
        DataCompare = 122,
        DataUpdate = 123,
        DataPatch = 124,
        DataDelete = 125,

        InstallationActions = 130,
        Probe = 131,
        ScanningTargetAction = 132,

        AssetAdded = 140,
        AssetUpdated = 141,
        AssetDeleted = 142,
        AssetActionReceived = 143,

        AssetRadarAdd = 150,
        AssetRadarRemove = 151,
        AssetRadarDataReceived = 152,
        AssetRadarDataUpdated = 153,

        AddAssetGroupLink = 160,
        UpdateAssetGroupLink = 161,
        DeleteAssetGroupLink = 162,
        ExecuteAssetGroupLink = 163,

        AddAssetTypeExclusion = 170,
        UpdateAssetTypeExclusion = 171,
        DeleteAssetTypeExclusion = 172,
        AddException = 173,
        UpdateException = 174,
        DeleteException = 175,
        Exclusion_WorkgroupOrDomainExclusion_Add = 176,
        Exclusion_WorkgroupOrDomainExclusion_Update = 177,
        Exclusion_WorkgroupOrDomainExclusion_Delete = 178,

        AddCredential = 180,
        UpdateCredential = 181,
        RemoveCredential = 182,

        AddLocalScanningTargetSettings = 190,
        UpdateLocalScanningTargetSettings = 191,
        DeleteLocalScanningTargetSettings = 192,
        AddScanningTargetError = 193,
        UpdateScanningTargetError = 194,
        DeleteScanningTargetError = 195,
    }
}
