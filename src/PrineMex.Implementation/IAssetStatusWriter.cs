/*
 * Two writes per Asset, a status and an event, each on the caller's connection.
 */
using System.Data;
using PrineMex.BaseClasses;

internal interface IAssetStatusWriter
{
    void MarkAssetStatus(Asset asset, string value, IDbConnection connection);

    void RecordAssetEvent(Asset asset, string value, IDbConnection connection);
}
