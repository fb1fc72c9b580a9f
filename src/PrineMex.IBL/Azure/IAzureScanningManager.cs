using System.Collections.Generic;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.HttpClient;
using EntityFramework.Toolkit;

namespace PrineMex.IBL.Azure
{
    /// <summary>
    /// Service that handles all kind of Azure scanning operations
    /// </summary>
    public interface IAzureScanningManager
    {
        /// <summary>
        /// Scans the target for resource groups and nested resources
        /// </summary>
        /// <value> The filters that need to be applied to the scan.
        /// Make sure that a filter with target type SUBSCRIPTION also has
        /// ITargetScanningObject.TargetValue set to the correct subscription id.
        /// Regions will either be taken from TargetScanningObject or all regions will be scanned.
        /// Resource groups will either come from TargetScanningObject, or all resource groups.
        /// </value>
        List<ResourceGroup> ScanTarget(string tenantId, string appId, string secret, List<AzureScanningFilter> filters);

        /// <summary>
        /// Scans the default subscription in the Azure AD specified by the tenantId, regardless of regions and/or resource groups.
        /// </summary>
        List<ResourceGroup> ScanDefaultSubscription(string tenantId, string appId, string secret);

        /// <summary>
        /// Scans a subscription for resource groups and nested resources
        /// </summary>
        List<ResourceGroup> ScanSubscription(string tenantId, string appId, string secret, string subscriptionId);

        /// <summary>
        /// Scans a region for resource groups and nested resources
        /// </summary>
        List<ResourceGroup> ScanRegion(string tenantId, string appId, string secret, string region);

        /// <summary>
        /// Scans a resource group for nested resources.
        /// </summary>
        List<ResourceGroup> ScanResourceGroup(string tenantId, string appId, string secret, string resourceGroupName);

        /// <summary>
        /// Rescan this resource group.
        /// </summary>
        /// <param name="assetId"></param>
        bool RescanAsset(int assetId);

        /// <summary>
        /// Returns success so a failed save can be handled by the caller.
        /// </summary>
        bool SaveResourceGroups(List<ResourceGroup> resourceGroups, IDbContext dbContext);
        /// <summary>
        /// subscription is optional; when null, no subscription is passed for the check.
        /// </summary>
        CredentialCheckResult IsValidCredential(SystemCredential credential, string subscription = null);

        /// <summary>
        /// Interrupts the scanning for the given scan server
        /// </summary>
        void Interrupt(string scanServer, IAzureScanningTargetRepository azureScanningTargetRepository, IDbContextFactory dbContextFactory);
    }
}
