using System.Data;

/// <summary>
/// The assets a deployment targets: those this scan server handles (Ids) and those of other scan
/// servers (OtherIds), each a table with an AssetID column.
/// </summary>
internal sealed class DeploymentGetId
{
    public DataTable Ids { get; set; }

    public DataTable OtherIds { get; set; }

    /// <summary>
    /// False when the package's report has no AssetID column, so no asset could be taken from it.
    /// </summary>
    public bool HasAssetIdColumn { get; set; } = true;
}
