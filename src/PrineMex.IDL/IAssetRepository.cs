using System;
using System.Collections;
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.IDL
{
  /// <summary>
  /// The AssetRepository interface.
  /// </summary>    
  public interface IAssetRepository : IRepositoryBase<Asset>, ILsGenericRepository<Asset>, ILsRepository
  {
    /// <summary>
    /// Loads a single asset by its numeric id.
    /// </summary>
    Asset GetAsset(int assetId, [NotNull] IDbContext context);
    /// <summary>
    /// Asset custom data is loaded only when includeAssetCustom is true; by default it is left out.
    /// </summary>
    IList<Asset> GetAssetByIds(List<int> assetIds, [NotNull] IDbContext context, bool includeAssetCustom = false);
    IList<Asset> GetAssetByCloudIds(List<string> cloudIds, IDbContext context, bool includeAssetCustom = false);
    /// <summary>
    /// Restricts the requested ids to assets that belong to the named scan server.
    /// </summary>
    IList<Asset> GetAssetByIdsAndScanServer(List<int> assetIds, string scanServer, [NotNull] IDbContext context);
    /// <summary>
    /// Looks up by the asset's unique key string rather than its numeric id.
    /// </summary>
    Asset GetAssetByAssetUnique(string computerUnique, [NotNull] IDbContext context);
    IList<Asset> GetAssetsFromGroup(int groupId, [NotNull] IDbContext context);
    /// <summary>
    /// Matches a single MAC address; the overload further down matches against a list of them.
    /// </summary>
    Asset GetAssetByMacAddress(string macAddress, [NotNull] IDbContext context);
    /// <summary>
    /// Removes by id; the overloads below take either entities or a list of ids.
    /// </summary>
    void Remove(int id, [NotNull] IDbContext context);
    void Remove(List<Asset> assets, [NotNull] IDbContext context);
    void Remove(List<int> ids, [NotNull] IDbContext context);
    /// <summary>
    /// A VMware-specific lookup by unique key, kept apart from the general list lookup below.
    /// </summary>
    IList<Asset> GetAssetByAssetUniqueForVmWare(List<string> assetUniques, IDbContext context);
    IList<Asset> GetAssetByAssetUnique(List<string> assetUniques, [NotNull] IDbContext context);

    /// <summary>
    /// Retrieves the asset by the given mac address
    /// </summary>
    /// <param name="allMacs">The given mac address to retrieve its corresponding asset from</param>
    /// <param name="context">The database connection</param>
    /// <returns>The asset that has been retrieved with the give mac address</returns>
    Asset GetAssetByMacAddress(List<string> allMacs, [NotNull] IDbContext context);

    /// <summary>
    /// Looks up an asset by its UUID string.
    /// </summary>
    Asset GetAssetByUuid(string uuid, [NotNull] IDbContext context);

    /// <summary>
    /// Sets the last performance scan date.
    /// </summary>
    /// <param name="assetId">The asset id.</param>
    /// <param name="scanDateTime">The scan date time.</param>
    /// <param name="context">The database connection</param>
    void SetLastPerformanceScanDate(int assetId, DateTime scanDateTime, [NotNull] IDbContext context);

    Asset GetAssetByName(string assetName, [NotNull] IDbContext context);
    /// <summary>
    /// The name is matched within the given domain, so the same name in two domains stays distinct.
    /// </summary>
    Asset GetAssetByAssetNameInDomain(string assetName, string domainName, [NotNull] IDbContext context);
    Asset GetAssetByIpAddress(string ipAddress, [NotNull] IDbContext context);

    /// <summary>
    /// Looks for a Hyper-V guest by MAC; the VMware variant below is separate because each guest
    /// kind is matched apart.
    /// </summary>
    Asset GetHyperVGuestAssetByMac(string mac, IDbContext context);
    Asset GetVmwareGuestAssetByMac(string mac, IDbContext context);
    /// <summary>
    /// Returns assets of the listed types whose last-seen time is older than the given cutoff.
    /// </summary>
    List<Asset> GetAssetRadarAssetsNotLastSeen(DateTime olderThanDateTime, List<AssetTypes> assetTypes, IDbContext context);

    /// <summary>
    /// Returns one last-seen entry per matching MAC address, using the MacAddressLastSeen type.
    /// </summary>
    IList<MacAddressLastSeen> GetLastSeenByMacAddresses(List<string> macAddresses, [NotNull] IDbContext context);

    /// <summary>
    /// Gets all Asset Ids that have the AssetCustomState set to 1 (Ignored)
    /// </summary>
    /// <param name="serverName">The scan server where it's looking</param>
    /// <param name="context">The db context</param>
    /// <returns>List of asset ids with their respective asset unique</returns>
    Dictionary<int, string> GetAllAssetIdsWithAssetCustomState1(string serverName, [NotNull] IDbContext context);

    /// <summary>
    /// Gets Asset Ids that have the AssetCustomState set to 1 (Ignored)
    /// </summary>
    /// <param name="assetIds">The asset ids to check on</param>
    /// <param name="serverName">The scan server where it's looking</param>
    /// <param name="context">The db context</param>
    /// <returns>List of asset ids with their respective asset unique</returns>
    Dictionary<int, string> GetAssetIdsWithAssetCustomState1(List<int> assetIds, string serverName,
      [NotNull] IDbContext context);

    /// <summary>
    /// Lists assets that have not yet been added to recognition.
    /// </summary>
    IList<Asset> GetAssetsNotYetAddedToRecognition(IDbContext context);
  }
}
