/*
 * Exchange scanning over WMI: checks whether an asset is an active Exchange server in its domain,
 * scans and parses through a ManagementScope with credentials, and saves results.
 * ScanAndParseExchange takes a context, while ScanParseAndSaveExchange takes a raw connection and
 * also saves. Other members decide whether a scan is due, look for a running Exchange service and
 * delete an old server's data.
 */
using PrineMex.Domain;
using PrineMex.Domain.Exchange;
using System.Collections.Generic;
using System.Data;
using EntityFramework.Toolkit;
using System.Management;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.IBL
{
  public interface IExchangeManager
  {
    bool IsActiveExchangeServerInDomain(Asset asset, List<SystemCredential> credentials);
    ExchangeScanResult ScanAndParseExchange(string assetUnique, ManagementScope scope, List<SystemCredential> credentials, IDbContext dbContext);
    ExchangeScanResult ScanParseAndSaveExchange(string assetUnique, ManagementScope scope, List<SystemCredential> credentials, IDbConnection connection);
    void Save(ExchangeScanResult scanResult, IDbContext dbContext);
    bool IsScanNow(int assetId, int waitTime, IDbContext dbContext);
    /// <summary>
    /// Takes its own ConnectionOptions next to the scope instead of credentials.
    /// </summary>
    bool HasRunningExchangeService(ManagementScope scoped, ConnectionOptions options);
    void DeleteOldServerData(int assetId, ExchangeServer server, IDbContext dbContext);
  }
}
