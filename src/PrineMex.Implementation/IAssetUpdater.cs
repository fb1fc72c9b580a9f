/*
 * Updates asset records by section and assigns monitors; Monitor here is the Ralvorix.Remote.Core
 * type, not System.Threading.Monitor.
 */
using System.Collections.Generic;
using System.Data;
using PrineMex.BaseClasses;
using Monitor = Ralvorix.Remote.Core.Monitor;

internal interface IAssetUpdater
{
    void UpdateAssetRecord(Asset asset, string section, IDbConnection connection);

    void AssignMonitorsToAsset(List<Monitor> monitors, Asset asset, IDbConnection connection, bool replace);
}
