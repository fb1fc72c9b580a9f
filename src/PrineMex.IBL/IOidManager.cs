/*
 * Process takes an asset's id, type, manufacturer, model, IP range, SNMP provider, IP, SQL Server
 * flag, scan server and a context, and returns a bool.
 */
using PrineMex.Domain;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.IBL {
    public interface IOidManager {
        bool Process(int assetId, AssetTypes assetType, string manufacturer, string model, int ipRangeId, SnmpProvider snmpProvider, string ipAddress, bool isSqlServer, string scanServer, EntityFramework.Toolkit.IDbContext dbContext);
    }
}
