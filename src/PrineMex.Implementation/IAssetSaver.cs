/*
 * Writes one string value for an Asset over a caller-supplied connection.
 */
using System.Data;
using PrineMex.BaseClasses;

internal interface IAssetSaver
{
    void SaveAssetField(Asset asset, string value, IDbConnection connection);
}
