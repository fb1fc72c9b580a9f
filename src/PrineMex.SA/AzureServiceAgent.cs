/*
 * Reads a service principal's Azure resources into the domain's resource-group tree, and checks
 * whether such a credential works. Each public scan method passes its arguments to ScanAzure,
 * which builds an authenticated IAzure client, selects the resource groups and then fills them
 * through a fixed sequence of Scan steps. Those steps share one case-insensitive dictionary of
 * ResourceGroup objects. Each step adds its items to the matching group, and later steps read what
 * earlier ones stored, so disks and security groups must be loaded before the interfaces, networks
 * and machines that link to them. The credential checks authenticate the same way and turn SDK and
 * ADAL exceptions into CredentialCheckResult values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using PrineMex.ISA;
using PrineMex.Domain;
using PrineMex.Utilities.HttpClient;
using PrineMex.Domain.AzureScanning;
using PrineMex.Utilities.Logging;
using Microsoft.Azure.Management.Compute.Fluent;
using Microsoft.Azure.Management.Compute.Fluent.Models;
using Microsoft.Azure.Management.Fluent;
using Microsoft.Azure.Management.Network.Fluent;
using Microsoft.Azure.Management.ResourceManager.Fluent;
using Microsoft.Azure.Management.ResourceManager.Fluent.Authentication;
using Microsoft.Azure.Management.ResourceManager.Fluent.Core;
using Microsoft.Rest.Azure;
using PrineMex.Utilities.ELinq;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Microsoft.Azure.Management.ResourceManager.Fluent.Models;
using LogLevel = PrineMex.Utilities.Logging.LogLevel;

namespace PrineMex.SA
{
    public partial class AzureServiceAgent : IAzureServiceAgent
    {
        /// <summary>
        /// Supplies the web proxy that Authenticate applies to every Azure REST client it builds.
        /// </summary>
        private readonly Utilities.HttpClient.IHttpClientFactory clientFactory;

        public AzureServiceAgent(Utilities.HttpClient.IHttpClientFactory httpClientFactory)
        {
            // A null factory is rejected here, so Authenticate can call it without a check.
            this.clientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
        }

        /// <summary>
        ///     Loads all resources in the specified resource group. If no names are specified, all RGs in your default subscription are scanned
        /// </summary>
        public List<Domain.AzureScanning.ResourceGroup> ScanDefaultSubscription(string tenantId, string appId, string secret, List<string> resourceGroupNames = null)
        {
            LogMessage($"Authenticating to Azure tenant {tenantId} with appid: {appId}", level: LogLevel.Debug);
            // A null subscription makes Authenticate use the principal's default subscription, and
            // null or empty names make GetResourceGroups load every group in it.
            return this.ScanAzure(tenantId: tenantId, appId: appId, secret: secret, subscriptionId: null, region: null, resourceGroupNames: resourceGroupNames);
        }

        /// <summary>
        ///     Loads all resources in the specified subscription id. If no names are specified, all RGs in the subscription are scanned
        /// </summary>
        public List<Domain.AzureScanning.ResourceGroup> ScanSubscription(string tenantId, string appId, string secret, string subscriptionId, List<string> resourceGroupNames = null)
        {
            LogMessage($"Scanning subscription {subscriptionId}", level: LogLevel.Debug);
            // Differs from ScanDefaultSubscription only in the subscription passed on; the region
            // filter stays off.
            return this.ScanAzure(tenantId: tenantId, appId: appId, secret: secret, subscriptionId: subscriptionId, region: null, resourceGroupNames: resourceGroupNames);
        }

        /// <summary>
        ///     Loads all resources in the specified region for the default subscription
        /// </summary>
        public List<Domain.AzureScanning.ResourceGroup> ScanRegion(string tenantId, string appId, string secret, string region)
        {
            LogMessage($"Scanning Azure region {region}", level: LogLevel.Debug);
            // Because names are null, every group of the default subscription is loaded first and
            // ScanAzure then keeps only those in this region.
            return this.ScanAzure(tenantId: tenantId, appId: appId, secret: secret, subscriptionId: null, region: region, resourceGroupNames: null);
        }
        /// <summary>
        ///     Loads all resources in the specified resource group
        /// </summary>
        public List<Domain.AzureScanning.ResourceGroup> ScanResourceGroup(string tenantId, string appId, string secret, List<string> resourceGroupNames)
        {
            // string.Join needs a non-null list, so a null resourceGroupNames throws here before
            // any Azure call. An empty list reaches ScanAzure and scans every group.
            LogMessage($"Scanning selected resource groups: {string.Join(",", resourceGroupNames)}", level: LogLevel.Debug);
            return this.ScanAzure(tenantId: tenantId, appId: appId, secret: secret, subscriptionId: null, region: null, resourceGroupNames: resourceGroupNames);
        }

        /// <summary>
        ///     Checks whether the principal has access to the specified resource group
        /// </summary>
        public bool IsValidCredentialForResourceGroup(SystemCredential credential, string resourceGroupName)
        {
            // Stop, if we are missing information
            if (credential?.AzureApplicationId == null || string.IsNullOrWhiteSpace(credential.Username) || string.IsNullOrWhiteSpace(credential.Password))
            {
                // Username is read as the tenant id and Password as the client secret. If any of
                // the three values is missing, the result is false without contacting Azure.
                return false;
            }

            // Authentication failures, lookup failures and a null lookup result all end as false,
            // so the caller cannot tell a missing group from a bad credential.
            try
            {
                // No subscription id is passed, so the group is looked up only in the principal's
                // default subscription.
                var azure = this.Authenticate(tenantId: credential.Username, appId: credential.AzureApplicationId.Value.ToString(), secret: credential.Password);
                var resourceGroup = azure.ResourceGroups.GetByName(resourceGroupName);
                return resourceGroup != null;
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.RalvorixAzureServiceAgent, LogLevel.Error, ex, $"Could not validate credential '{credential.Id} - {credential.Name}' to resource group {resourceGroupName}");
                return false;
            }
        }
        
        /// <summary>
        ///     Checks whether a secret is valid for a specific credential, this by trying to authenticate and list the resource groups
        /// </summary>
        public CredentialCheckResult IsValidCredential(SystemCredential credential, string subscription = null)
        {
            // The checks run in this order and the first gap decides the result. For example, a
            // credential missing both the application id and the secret reports
            // UnknownAzureApplication.
            if (credential == null)
            {
                return CredentialCheckResult.UnknownError;
            }

            if (!credential.AzureApplicationId.HasValue)
            {
                return CredentialCheckResult.UnknownAzureApplication;
            }

            // Username carries the tenant id handed to Authenticate.
            if (string.IsNullOrWhiteSpace(credential.Username))
            {
                return CredentialCheckResult.MissingTenantId;
            }

            // Password carries the client secret handed to Authenticate.
            if (string.IsNullOrWhiteSpace(credential.Password))
            {
                return CredentialCheckResult.MissingSecret;
            }

            try
            {
                // A null or blank subscription falls back to the default subscription inside
                // Authenticate.
                var azure = this.Authenticate(tenantId: credential.Username, appId: credential.AzureApplicationId.Value.ToString(), secret: credential.Password, subscriptionId: subscription);
                // Listing and fully enumerating the groups forces an authenticated request, so bad
                // credentials or missing rights surface here as exceptions. The list itself is
                // discarded.
                azure.ResourceGroups.List().ToList();

                // Success means the principal authenticated and could list resource groups in the
                // chosen subscription.
                return CredentialCheckResult.Success;
            }
            catch (CloudException ex)
            {
                // The AuthorizationFailed code means the principal signed in but may not read
                // resource groups, which maps to MissingPrivileges. Any other cloud error code
                // becomes UnknownError.
                if (string.Equals(ex.Body.Code, "AuthorizationFailed", StringComparison.InvariantCultureIgnoreCase))
                {
                    Logging.LogSection(LogSection.RalvorixAzureServiceAgent, LogLevel.Error, $"Could not validate credential '{credential.Id} - {credential.Name}' to subscription {subscription}");
                    return CredentialCheckResult.MissingPrivileges;
                }

                Logging.LogSection(LogSection.RalvorixAzureServiceAgent, LogLevel.Error, ex, $"Could not validate credential '{credential.Id} - {credential.Name}'");

                return CredentialCheckResult.UnknownError;
            }
            catch (AdalServiceException ex)
            {
                // Token errors are told apart by HTTP status and OAuth error code together: 400
                // with invalid_client maps to UnknownAzureApplication, 400 with invalid_request to
                // MissingTenantId, and 401 with unauthorized_client to MissingSecret.
                if (ex.StatusCode == 400 && string.Equals(ex.ErrorCode, "invalid_client", StringComparison.InvariantCultureIgnoreCase))
                {
                    Logging.LogSection(LogSection.RalvorixAzureServiceAgent, LogLevel.Error, $"Could not validate credential '{credential.Id} - {credential.Name}' to Azure application {credential.AzureApplicationId}");
                    return CredentialCheckResult.UnknownAzureApplication;
                }

                if (ex.StatusCode == 400 && string.Equals(ex.ErrorCode, "invalid_request", StringComparison.InvariantCultureIgnoreCase))
                {
                    Logging.LogSection(LogSection.RalvorixAzureServiceAgent, LogLevel.Error, $"Could not validate credential '{credential.Id} - {credential.Name}' to ID {credential.Username}");
                    return CredentialCheckResult.MissingTenantId;
                }

                if (ex.StatusCode == 401 && string.Equals(ex.ErrorCode, "unauthorized_client", StringComparison.InvariantCultureIgnoreCase))
                {
                    Logging.LogSection(LogSection.RalvorixAzureServiceAgent, LogLevel.Error, $"Could not validate invalid secret/password in '{credential.Id} - {credential.Name}'");
                    return CredentialCheckResult.MissingSecret;
                }

                // A 501 status is reported as NetworkError, the same result as a failed
                // connection.
                if (ex.StatusCode == 501)
                {
                    Logging.LogSection(LogSection.RalvorixAzureServiceAgent, LogLevel.Error, $"Could not validate credential '{credential.Id} - {credential.Name}' because the connection was shut down");
                    return CredentialCheckResult.NetworkError;
                }

                // The inner exception, when present, is logged in place of the wrapper. Unmatched
                // ADAL errors become UnknownError.
                Logging.LogSection(LogSection.RalvorixAzureServiceAgent, LogLevel.Error, ex.InnerException ?? ex, $"Could not validate credential '{credential.Id} - {credential.Name}'");

                return CredentialCheckResult.UnknownError;
            }
            catch (HttpRequestException)
            {
                // When the Azure HttpClient cannot connect
                Logging.LogSection(LogSection.RalvorixAzureServiceAgent, LogLevel.Error, $"Could not validate credential '{credential.Id} - {credential.Name}' because the connection was shut down");
                return CredentialCheckResult.NetworkError;
            }
            catch (Exception ex)
            {
                // Every remaining exception is logged and mapped to UnknownError, so this method
                // reports through its result instead of throwing.
                Logging.LogSection(LogSection.RalvorixAzureServiceAgent, LogLevel.Error, ex, $"Could not validate credential '{credential.Id} - {credential.Name}'");

                return CredentialCheckResult.UnknownError;
            }
        }

        /// <summary>
        /// Returns the selected groups with their disks, security groups, interfaces, networks and
        /// machines attached, or an empty list when no group matches the names and region.
        /// </summary>
        private List<Domain.AzureScanning.ResourceGroup> ScanAzure(string tenantId, string appId, string secret, string subscriptionId, string region, IList<string> resourceGroupNames)
        {
            // This call sits before the try, so exceptions raised while building the client leave
            // the method without the logging below.
            var azure = this.Authenticate(tenantId: tenantId, appId: appId, secret: secret, subscriptionId: subscriptionId);
            List<Domain.AzureScanning.ResourceGroup> resourceGroups;
            try
            {
                // Null or empty names load every group; one name uses a direct lookup; several
                // names filter the full list.
                resourceGroups = GetResourceGroups(azure, resourceGroupNames);

                // Perform the region filter on code since it takes a while to load the resource groups otherwise
                if (!string.IsNullOrWhiteSpace(region))
                {
                    // The comparison ignores case, so a region argument of "WestEurope" keeps
                    // groups whose Region is "westeurope".
                    resourceGroups = resourceGroups.Where(x => string.Equals(x.Region, region, StringComparison.InvariantCultureIgnoreCase)).ToList();
                }

                // Returning here means the Scan steps never receive an empty dictionary, so their
                // Count != 1 test only separates one group from several.
                if (resourceGroups.Count == 0)
                {
                    LogMessage("Could not find Azure Resource Groups", level: LogLevel.Debug);
                    return resourceGroups;
                }

                foreach (var rg in resourceGroups)
                {
                    LogMessage($"Found Resource Group {rg.Name}", level: LogLevel.Debug);
                }

                // Keys ignore case, so a child resource whose ResourceGroupName differs in case
                // from the group's Name still finds its group. Two group names that differ only by
                // case would make ToDictionary throw.
                var resourceGroupByName = resourceGroups.ToDictionary(x => x.Name, x => x, StringComparer.InvariantCultureIgnoreCase);
                // Disks and security groups come first because later steps read them:
                // ScanNetworkInterfaces and ScanNetworks link security groups, and
                // ScanVirtualMachines links disks.
                ScanDisks(azure, resourceGroupByName);
                ScanNetworkSecurityGroups(azure, resourceGroupByName);

                // Public IPs are listed once for the whole subscription and passed in, so each IP
                // configuration is matched in memory without further calls.
                var publicIpAddresses = azure.PublicIPAddresses.List().ToList();
                ScanNetworkInterfaces(azure, resourceGroupByName, publicIpAddresses);
                // ScanNetworks must follow ScanNetworkInterfaces because subnets copy the
                // interfaces' IP configurations. ScanVirtualMachines runs last because it links
                // both disks and interfaces.
                ScanNetworks(azure, resourceGroupByName);
                ScanVirtualMachines(azure, resourceGroupByName);

                // This is logged at Debug, the default level of LogMessage.
                LogMessage("Azure scan successful");
            }
            catch (AdalServiceException ex)
            {
                Logging.LogSection(LogSection.RalvorixAzureServiceAgent, LogLevel.Error, ex.InnerException ?? ex, "Could not perform Azure scan");
                // The inner exception is rethrown when there is one, so callers receive the
                // underlying error instead of the ADAL wrapper.
                throw ex.InnerException ?? ex;
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.RalvorixAzureServiceAgent, LogLevel.Error, ex, "Could not perform Azure scan");
                // Other exceptions are logged and rethrown unchanged.
                throw;
            }

            return resourceGroups;
        }

        /// <summary>
        /// Builds a fluent IAzure client for a service principal in the global Azure cloud. Its
        /// HTTP traffic goes through the factory's proxy when one is configured.
        /// </summary>
        private IAzure Authenticate(string tenantId, string appId, string secret, string subscriptionId = null)
        {
            var credentials = SdkContext.AzureCredentialsFactory.FromServicePrincipal(clientId: appId, clientSecret: secret, tenantId: tenantId, environment: AzureEnvironment.AzureGlobalCloud);
            var restClient = RestClient.Configure().WithEnvironment(AzureEnvironment.AzureGlobalCloud).WithCredentials(credentials).Build();

            // Apply proxy settings to fluent API, they use their own way of HTTP requests.
            var proxy = this.clientFactory.CreateWebProxy(proxySettings: null, logSection: LogSection.RalvorixAzureServiceAgent);
            // A null proxy leaves the REST client on its default connection settings.
            if (proxy != null)
            {
                LogMessage("Using proxy settings");
                // The proxy is set on the root handler because the fluent SDK sends its requests
                // through its own handler, not through clientFactory clients.
                restClient.RootHttpHandler.Proxy = proxy;
                restClient.RootHttpHandler.UseProxy = true;
            }

            var builder = Azure.Authenticate(restClient, tenantId);
            // A null or blank subscription id selects the principal's default subscription through
            // WithDefaultSubscription.
            if (!string.IsNullOrWhiteSpace(subscriptionId))
            {
                return builder.WithSubscription(subscriptionId);
            }

            return builder.WithDefaultSubscription();
        }

        /// <summary>
        ///     Returns all resource groups as a List, optionally filtered by name
        /// </summary>
        private static List<Domain.AzureScanning.ResourceGroup> GetResourceGroups(IAzure azure, IList<string> resourceGroupNames)
        {
            IList<IResourceGroup> azureResourceGroups;
            // Null and an empty list are treated alike and load every group in the subscription.
            if (resourceGroupNames.IsNullOrEmpty())
            {
                // Load all in subscription
                azureResourceGroups = azure.ResourceGroups.List().ToList();
            }
            else if (resourceGroupNames.Count == 1)
            {
                // Attempt to load the one specified
                var resourceGroup = azure.ResourceGroups.GetByName(resourceGroupNames[0]);

                // If this group does not exist, we return an empty list
                if (resourceGroup == null)
                {
                    return new List<Domain.AzureScanning.ResourceGroup>(0);
                }

                // The single group is wrapped in a list so the mapping loop below serves both
                // paths.
                azureResourceGroups = new List<IResourceGroup>(1) { resourceGroup };
            }
            else
            {
                // There are more then one group names specified
                azureResourceGroups = azure.ResourceGroups.List().ToList().Where(x => resourceGroupNames.Contains(x.Name)).ToList();

                // No names found
                if (azureResourceGroups.IsNullOrEmpty())
                {
                    // Several names are matched with the list's own Contains, which for a
                    // List<string> compares exactly. So "rg-a" does not select a group named
                    // "RG-A". When nothing matches, an empty list is returned.
                    return new List<Domain.AzureScanning.ResourceGroup>(0);
                }
            }

            // Only group-level fields are set here; the Scan steps add child resources later.
            // SubscriptionId comes from the client, so each group records the subscription that
            // was scanned. Tags are copied into a new dictionary, or left null when Inner or its
            // Tags are null.
            var resourceGroups = new List<Domain.AzureScanning.ResourceGroup>(azureResourceGroups.Count);
            foreach (var azureResourceGroup in azureResourceGroups)
            {
                var resourceGroup = new Domain.AzureScanning.ResourceGroup
                {
                    Name = azureResourceGroup.Name,
                    ProvisioningState = azureResourceGroup.ProvisioningState,
                    SubscriptionId = azure.SubscriptionId,
                    AzureId = azureResourceGroup.Id,
                    Region = azureResourceGroup.RegionName,
                    Tags = azureResourceGroup.Inner?.Tags?.ToDictionary(x => x.Key, x => x.Value)
                };
                resourceGroups.Add(resourceGroup);
            }

            return resourceGroups;
        }

        /// <summary>
        ///     Loads network interfaces from azure.
        /// </summary>
        private static void ScanNetworkInterfaces(IAzure azure, IReadOnlyDictionary<string, Domain.AzureScanning.ResourceGroup> resourceGroups, IList<IPublicIPAddress> publicIpAddresses)
        {
            // With exactly one group, the listing is scoped to that group. Otherwise the whole
            // subscription is listed and interfaces in unselected groups are skipped below. For
            // example, with two groups selected, interfaces in a third group are dropped by
            // TryGetValue.
            var azureNetworkInterfaces = resourceGroups.Count != 1 ? azure.NetworkInterfaces.List().ToList() : azure.NetworkInterfaces.ListByResourceGroup(resourceGroups.First().Key).ToList();
            // Flattens the security groups stored by ScanNetworkSecurityGroups. That step must run
            // first, or every interface gets a null NetworkSecurityGroup.
            var networkSecurityGroups = resourceGroups.Values.SelectMany(x => x.NetworkSecurityGroups).ToList();

            foreach (var azureNetworkInterface in azureNetworkInterfaces)
            {
                LogMessage($"Iteration over {azureNetworkInterface.ResourceGroupName} > {azureNetworkInterface.Name} network interfaces");

                // The shared dictionary ignores case, so the group name's casing does not have to
                // match.
                if (!resourceGroups.TryGetValue(azureNetworkInterface.ResourceGroupName, out var resourceGroup))
                {
                    continue;
                }

                // The MAC address is changed from dash to colon form, so "00-0D-3A-11-22-33"
                // becomes "00:0D:3A:11:22:33". IsPrimaryNetworkInterface falls back to false when
                // Inner or Primary is null. The security group is matched by exact AzureId and
                // stays null when it is not among the scanned groups.
                var networkInterface = new NetworkInterface
                {
                    AzureId = azureNetworkInterface.Id,
                    Name = azureNetworkInterface.Name,
                    Region = azureNetworkInterface.RegionName,
                    ProvisioningState = azureNetworkInterface.Inner?.ProvisioningState?.ToString(),
                    Tags = azureNetworkInterface.Tags?.ToDictionary(x => x.Key, x => x.Value),
                    MacAddress = azureNetworkInterface.MacAddress?.Replace('-', ':'),
                    IsAcceleratedNetworkingEnabled = azureNetworkInterface.IsAcceleratedNetworkingEnabled,
                    IsIpForwardingEnabled = azureNetworkInterface.IsIPForwardingEnabled,
                    InternalDnsNameLabel = azureNetworkInterface.InternalDnsNameLabel,
                    InternalDomainNameSuffix = azureNetworkInterface.InternalDomainNameSuffix,
                    InternalFqdn = azureNetworkInterface.InternalFqdn,
                    IsPrimaryNetworkInterface = azureNetworkInterface.Inner?.Primary ?? default,
                    DnsServers = azureNetworkInterface.DnsServers?.ToList(),
                    AppliedDnsServers = azureNetworkInterface.AppliedDnsServers?.ToList(),
                    NetworkSecurityGroup = networkSecurityGroups.FirstOrDefault(x => x.AzureId == azureNetworkInterface.NetworkSecurityGroupId)
                };

                LogMessage($"Iterating IPConfigurations for network interface {azureNetworkInterface.Name}");
                // Each IP configuration of the interface gets its own domain entry, with its
                // private address fields taken straight from Azure.
                foreach (var nicIpConfiguration in azureNetworkInterface.IPConfigurations.Values)
                {
                    var ipConfiguration = new NetworkInterfaceIpConfiguration
                    {
                        AzureId = nicIpConfiguration.Inner?.Id,
                        Name = nicIpConfiguration.Name,
                        ProvisioningState = nicIpConfiguration.Inner?.ProvisioningState?.ToString(),
                        PrivateIpAddress = nicIpConfiguration.PrivateIPAddress,
                        PrivateIpAddressVersion = nicIpConfiguration.PrivateIPAddressVersion?.Value,
                        PrivateIpAllocationMethod = nicIpConfiguration.PrivateIPAllocationMethod?.Value,
                        IsPrimary = nicIpConfiguration.IsPrimary
                    };
                    // The Id comparison is ordinal and runs against the subscription-wide public
                    // IP list, so a configuration can pick up an IP that belongs to an unselected
                    // group. When there is no match, the public fields are left unset.
                    var publicIp = publicIpAddresses.FirstOrDefault(x => string.Equals(x.Id, nicIpConfiguration.Inner?.PublicIPAddress?.Id));
                    if (publicIp != null)
                    {
                        ipConfiguration.PublicIpAddress = publicIp.IPAddress;
                        ipConfiguration.PublicIpAddressVersion = publicIp.Version?.Value;
                        ipConfiguration.PublicIpAllocationMethod = publicIp.IPAllocationMethod?.Value;
                        ipConfiguration.Fqdn = publicIp.Fqdn;
                        ipConfiguration.ReverseFqdn = publicIp.ReverseFqdn;
                        ipConfiguration.LeafDomainLabel = publicIp.LeafDomainLabel;
                        ipConfiguration.IdleTimeoutInMinutes = publicIp.IdleTimeoutInMinutes;
                        ipConfiguration.HasAssignedLoadBalancer = publicIp.HasAssignedLoadBalancer;
                    }

                    // ScanNetworks later reads these entries by AzureId and copies them into
                    // subnet IP configurations.
                    networkInterface.IpConfigurations.Add(ipConfiguration);
                }

                // The interface is added to the shared group so ScanNetworks and
                // ScanVirtualMachines can find it.
                resourceGroup.NetworkInterfaces.Add(networkInterface);
            }
        }

        /// <summary>
        ///     Loads network security groups from azure.
        /// </summary>
        private static void ScanNetworkSecurityGroups(IAzure azure, IReadOnlyDictionary<string, Domain.AzureScanning.ResourceGroup> resourceGroups)
        {
            // Slight optimisation for when there is only 1 group
            var networkSecurityGroups = resourceGroups.Count != 1 ? azure.NetworkSecurityGroups.List().ToList() : azure.NetworkSecurityGroups.ListByResourceGroup(resourceGroups.First().Key).ToList();
            // Uses the same listing as the other Scan steps: scoped to one group when exactly one
            // is selected, otherwise subscription-wide with unselected groups skipped.
            foreach (var azureNetworkSecurityGroup in networkSecurityGroups)
            {
                LogMessage($"Iteration over {azureNetworkSecurityGroup.ResourceGroupName} > {azureNetworkSecurityGroup.Name} network security groups");

                if (!resourceGroups.TryGetValue(azureNetworkSecurityGroup.ResourceGroupName, out var resourceGroup))
                {
                    continue;
                }

                var networkSecurityGroupAdd = new NetworkSecurityGroup
                {
                    AzureId = azureNetworkSecurityGroup.Id,
                    Name = azureNetworkSecurityGroup.Name,
                    Region = azureNetworkSecurityGroup.RegionName,
                    ProvisioningState = azureNetworkSecurityGroup.Inner?.ProvisioningState?.ToString(),
                    Tags = azureNetworkSecurityGroup.Tags?.ToDictionary(x => x.Key, x => x.Value)
                };

                LogMessage($"Iterating defaultSecurityRules for network interface {azureNetworkSecurityGroup.Name}");
                // Default rules are added before configured ones, into the same SecurityRules
                // list; only RuleType tells them apart.
                foreach (var securityRule in azureNetworkSecurityGroup.DefaultSecurityRules.Values)
                {
                    // A "*" in protocol, port range or address prefix is stored as "Any". Other
                    // values are kept as given, so "Tcp" stays "Tcp".
                    networkSecurityGroupAdd.SecurityRules.Add(new SecurityRule
                    {
                        AzureId = securityRule.Inner?.Id,
                        RuleType = SecurityRuleType.Default.ToString(),
                        Name = securityRule.Name,
                        ProvisioningState = securityRule.Inner?.ProvisioningState?.ToString(),
                        Access = securityRule.Access,
                        Priority = securityRule.Priority,
                        Description = securityRule.Description,
                        Direction = securityRule.Direction,
                        Protocol = securityRule.Protocol == "*" ? "Any" : securityRule.Protocol,
                        DestinationPortRange = securityRule.DestinationPortRange == "*" ? "Any" : securityRule.DestinationPortRange,
                        SourcePortRange = securityRule.SourcePortRange == "*" ? "Any" : securityRule.SourcePortRange,
                        DestinationAddressPrefix = securityRule.DestinationAddressPrefix == "*" ? "Any" : securityRule.DestinationAddressPrefix,
                        SourceAddressPrefix = securityRule.SourceAddressPrefix == "*" ? "Any" : securityRule.SourceAddressPrefix
                    });
                }

                // Configured rules use the same mapping, including the "*" to "Any" rewrite, with
                // RuleType set to Configured.
                foreach (var securityRule in azureNetworkSecurityGroup.SecurityRules.Values)
                {
                    networkSecurityGroupAdd.SecurityRules.Add(new SecurityRule
                    {
                        AzureId = securityRule.Inner?.Id,
                        RuleType = SecurityRuleType.Configured.ToString(),
                        Name = securityRule.Name,
                        ProvisioningState = securityRule.Inner?.ProvisioningState?.ToString(),
                        Access = securityRule.Access,
                        Priority = securityRule.Priority,
                        Description = securityRule.Description,
                        Direction = securityRule.Direction,
                        Protocol = securityRule.Protocol == "*" ? "Any" : securityRule.Protocol,
                        DestinationPortRange = securityRule.DestinationPortRange == "*" ? "Any" : securityRule.DestinationPortRange,
                        SourcePortRange = securityRule.SourcePortRange == "*" ? "Any" : securityRule.SourcePortRange,
                        DestinationAddressPrefix = securityRule.DestinationAddressPrefix == "*" ? "Any" : securityRule.DestinationAddressPrefix,
                        SourceAddressPrefix = securityRule.SourceAddressPrefix == "*" ? "Any" : securityRule.SourceAddressPrefix
                    });
                }

                // The security group is stored on the group so ScanNetworkInterfaces and
                // ScanNetworks can link to it by AzureId.
                resourceGroup.NetworkSecurityGroups.Add(networkSecurityGroupAdd);
            }
        }

        /// <summary>
        ///     Loads networks from azure
        /// </summary>
        private static void ScanNetworks(IAzure azure, IReadOnlyDictionary<string, Domain.AzureScanning.ResourceGroup> resourceGroups)
        {
            // Scoped to one group when exactly one is selected; otherwise subscription-wide, with
            // unselected groups skipped by TryGetValue.
            var azureNetworks = resourceGroups.Count != 1 ? azure.Networks.List().ToList() : azure.Networks.ListByResourceGroup(resourceGroups.First().Key).ToList();
            var networkSecurityGroups = resourceGroups.Values.SelectMany(x => x.NetworkSecurityGroups).ToList();
            // Reads the IP configurations stored by ScanNetworkInterfaces. If that step had not
            // run, every subnet would get no IP configurations.
            var ipConfigurations = resourceGroups.Values.SelectMany(x => x.NetworkInterfaces).SelectMany(x => x.IpConfigurations).ToList();

            foreach (var azureNetwork in azureNetworks)
            {
                LogMessage($"Iteration over {azureNetwork.ResourceGroupName} > {azureNetwork.Name} networks");

                if (!resourceGroups.TryGetValue(azureNetwork.ResourceGroupName, out var resourceGroup))
                {
                    continue;
                }

                var network = new Domain.AzureScanning.Network
                {
                    AzureId = azureNetwork.Id,
                    Name = azureNetwork.Name,
                    Region = azureNetwork.RegionName,
                    ProvisioningState = azureNetwork.Inner?.ProvisioningState?.ToString(),
                    Tags = azureNetwork.Tags?.ToDictionary(x => x.Key, x => x.Value),
                    IsDdosProtectionEnabled = azureNetwork.IsDdosProtectionEnabled,
                    IsVmProtectionEnabled = azureNetwork.IsVmProtectionEnabled
                };
                LogMessage($"Iterating subnets for network interface {azureNetwork.Name}");

                // Create subnets
                foreach (var azureSubnet in azureNetwork.Subnets.Values)
                {
                    // A subnet takes its Region from the parent network. Its security group is
                    // matched by exact AzureId and is null when not among the scanned groups.
                    var subnet = new Domain.AzureScanning.Subnet
                    {
                        AzureId = azureSubnet.Inner.Id,
                        Name = azureSubnet.Name,
                        Region = azureNetwork.RegionName,
                        ProvisioningState = azureSubnet.Inner?.ProvisioningState?.ToString(),
                        AddressPrefix = azureSubnet.AddressPrefix,
                        NetworkSecurityGroup = networkSecurityGroups.FirstOrDefault(x => x.AzureId == azureSubnet.NetworkSecurityGroupId),
                    };

                    LogMessage($"Found subnet {azureSubnet.Name}");
                    // Holds the subnet's own IP configuration ids, or an empty array when Azure
                    // returns none. Contains on this array compares ordinally.
                    var subnetIpConfigurationIds = azureSubnet.Inner?.IpConfigurations?.Select(x => x.Id).ToArray() ?? new string[0];
                    // Copies fields into new SubnetIpConfiguration objects instead of sharing the
                    // interface's entries. For example, subnet ids {A, B} with stored
                    // configurations A and C copy only A. Configurations of interfaces in
                    // unselected groups were never stored, so they are left out.
                    subnet.SubnetIpConfigurations.AddRange(ipConfigurations.Where(x => subnetIpConfigurationIds.Contains(x.AzureId)).Select(x => new Domain.AzureScanning.SubnetIpConfiguration
                    {
                        AzureId = x.AzureId,
                        Name = x.Name,
                        PrivateIpAddress = x.PrivateIpAddress,
                        PrivateIpAddressVersion = x.PrivateIpAddressVersion,
                        PrivateIpAllocationMethod = x.PrivateIpAllocationMethod,
                        PublicIpAddress = x.PublicIpAddress,
                        PublicIpAddressVersion = x.PublicIpAddressVersion,
                        PublicIpAllocationMethod = x.PublicIpAllocationMethod,
                        Fqdn = x.Fqdn,
                        ReverseFqdn = x.ReverseFqdn,
                        LeafDomainLabel = x.LeafDomainLabel,
                        IdleTimeoutInMinutes = x.IdleTimeoutInMinutes,
                        HasAssignedLoadBalancer = x.HasAssignedLoadBalancer
                    }));

                    // The subnet is added even when it matched no IP configurations.
                    network.Subnets.Add(subnet);
                }

                // The network is stored on its resource group; no later step reads networks back.
                resourceGroup.Networks.Add(network);
            }
        }
        
        /// <summary>
        ///     Loads disks from azure.
        /// </summary>
        private static void ScanDisks(IAzure azure, IReadOnlyDictionary<string, Domain.AzureScanning.ResourceGroup> resourceGroups)
        {
            // Scoped to one group when exactly one is selected; otherwise every disk in the
            // subscription is listed and those in unselected groups are skipped.
            var azureDisks = resourceGroups.Count != 1 ? azure.Disks.List().ToList() : azure.Disks.ListByResourceGroup(resourceGroups.First().Key).ToList();
            foreach (var azureDisk in azureDisks)
            {
                LogMessage($"Iteration over {azureDisk.ResourceGroupName} > {azureDisk.Name} disks");

                if (!resourceGroups.TryGetValue(azureDisk.ResourceGroupName, out var resourceGroup))
                {
                    continue;
                }

                // OsType and CreationSourceType are stored as strings. CreationSourceType is null
                // when the disk has no Source.
                var disk = new Domain.AzureScanning.Disk
                {
                    AzureId = azureDisk.Id,
                    Name = azureDisk.Name,
                    Region = azureDisk.RegionName,
                    ProvisioningState = azureDisk.Inner?.ProvisioningState,
                    Tags = azureDisk.Tags?.ToDictionary(x => x.Key, x => x.Value),
                    CreationMethod = azureDisk.CreationMethod?.Value,
                    OsType = azureDisk.OSType?.ToString(),
                    DiskSizeGb = azureDisk.SizeInGB,
                    StorageAccountType = azureDisk.Sku?.AccountType?.Value,
                    CreationSourceType = azureDisk.Source?.Type.ToString(),
                    TimeCreated = azureDisk.Inner?.TimeCreated,
                    Zones = azureDisk.Inner?.Zones
                };

                // The disk is stored on the group so ScanVirtualMachines can resolve attached
                // disks by id.
                resourceGroup.Disks.Add(disk);

                LogMessage($"Finished loading disk {azureDisk.Name}");
            }
        }

        private static void ScanVirtualMachines(IAzure azure, IReadOnlyDictionary<string, Domain.AzureScanning.ResourceGroup> resourceGroups)
        {
            // Scoped like the other steps. The disks and interfaces below are flattened from
            // earlier steps, so a machine can link only to resources in the selected groups.
            var azureVirtualMachines = resourceGroups.Count != 1 ? azure.VirtualMachines.List().ToList() : azure.VirtualMachines.ListByResourceGroup(resourceGroups.First().Key).ToList();
            var disks = resourceGroups.Values.SelectMany(x => x.Disks).ToList();
            var networkInterfaces = resourceGroups.Values.SelectMany(x => x.NetworkInterfaces).ToList();

            foreach (var azureVirtualMachine in azureVirtualMachines)
            {
                LogMessage($"Iteration over {azureVirtualMachine.ResourceGroupName} > {azureVirtualMachine.Name} virtual machines");

                if (!resourceGroups.TryGetValue(azureVirtualMachine.ResourceGroupName, out var resourceGroup))
                {
                    continue;
                }

                // Links are built from the flattened lists, not just this group's own, so a
                // machine can reference a disk or interface in another selected group.
                var virtualMachine = CreateVirtualMachine(azureVirtualMachine, disks, networkInterfaces);
                resourceGroup.VirtualMachines.Add(virtualMachine);
            }
        }

        /// <summary>
        /// Maps one Azure VM, then adds size capacity, instance view data, image, disks and
        /// interfaces. Name prefers the OS computer name over the resource name. OsType is
        /// "Windows" only when OSProfile has a WindowsConfiguration, and "Linux" otherwise, even
        /// when OSProfile is null.
        /// </summary>
        private static AzureVirtualMachine CreateVirtualMachine(IVirtualMachine azureVirtualMachine, IList<Domain.AzureScanning.Disk> disks, IList<NetworkInterface> networkInterfaces)
        {
            // Create machines
            var virtualMachine = new AzureVirtualMachine
            {
                AzureId = azureVirtualMachine.Id,
                Name = String.IsNullOrWhiteSpace(azureVirtualMachine.ComputerName) ? azureVirtualMachine.Name : azureVirtualMachine.ComputerName,
                Region = azureVirtualMachine.RegionName,
                ProvisioningState = azureVirtualMachine.ProvisioningState,
                Tags = azureVirtualMachine.Tags?.ToDictionary(x => x.Key, x => x.Value),
                BootDiagnosticsStorageUri = azureVirtualMachine.BootDiagnosticsStorageUri,
                IsBootDiagnosticsEnabled = azureVirtualMachine.IsBootDiagnosticsEnabled,
                IsManagedDiskEnabled = azureVirtualMachine.IsManagedDiskEnabled,
                IsManagedServiceIdentityEnabled = azureVirtualMachine.IsManagedServiceIdentityEnabled,
                LicenseType = azureVirtualMachine.LicenseType,
                Size = azureVirtualMachine.Size?.Value,
                PowerState = azureVirtualMachine.PowerState?.Value,
                ManagedServiceIdentityType = azureVirtualMachine.ManagedServiceIdentityType?.ToString(),
                OsType = azureVirtualMachine.OSProfile?.WindowsConfiguration != null ? "Windows" : "Linux"
            };
            LogMessage($"Adding {virtualMachine.Name} to list of azure machines");

            // Add machine size if available
            if (!string.IsNullOrWhiteSpace(virtualMachine.Size))
            {
                // AvailableSizes is called for each machine that has a size, and the size is
                // matched by name ignoring case. Without a match, the capacity fields stay unset.
                IVirtualMachineSize size = azureVirtualMachine.AvailableSizes()?.FirstOrDefault(x => string.Equals(x.Name, virtualMachine.Size, StringComparison.InvariantCultureIgnoreCase));
                if (size != null)
                {
                    virtualMachine.MaxDataDiskCount = size.MaxDataDiskCount;
                    virtualMachine.MemoryInMb = size.MemoryInMB;
                    virtualMachine.NumberOfCores = size.NumberOfCores;
                    virtualMachine.OsDiskSizeInMb = size.OSDiskSizeInMB;
                    virtualMachine.ResourceDiskSizeInMb = size.ResourceDiskSizeInMB;
                }
            }

            // Add instance view if available
            var instanceView = azureVirtualMachine.InstanceView;
            // Without an instance view, OsName, OsVersion and Extensions are not filled.
            if (instanceView != null)
            {
                virtualMachine.OsName = instanceView.OsName;
                virtualMachine.OsVersion = instanceView.OsVersion;
                if (instanceView.Extensions != null)
                {
                    // Each extension keeps only its Name, TypeHandlerVersion and Type.
                    virtualMachine.Extensions.AddRange(instanceView.Extensions.Select(x => new Domain.AzureScanning.VirtualMachineExtension
                    {
                        Name = x.Name,
                        TypeHandlerVersion = x.TypeHandlerVersion,
                        Type = x.Type
                    }));
                }
            }

            // DiskImage is set even when the machine has no image reference; then all four of its
            // fields are null.
            virtualMachine.DiskImage = new DiskImage
            {
                Offer = azureVirtualMachine.StorageProfile?.ImageReference?.Offer, Publisher = azureVirtualMachine.StorageProfile?.ImageReference?.Publisher, Sku = azureVirtualMachine.StorageProfile?.ImageReference?.Sku, Version = azureVirtualMachine.StorageProfile?.ImageReference?.Version
            };

            // Add the OS disk and the data disks, in the shape the DataDisk rows are stored in
            virtualMachine.DataDisks.AddRange(ExtractDataDisks(azureVirtualMachine, disks));

            // Add network interfaces
            if (!azureVirtualMachine.NetworkInterfaceIds.IsNullOrEmpty())
            {
                // Interfaces are added here with a case-sensitive match. The next statement adds
                // the remaining ones that match only when case is ignored, so each interface
                // appears once.
                virtualMachine.NetworkInterfaces.AddRange(networkInterfaces.Where(x => azureVirtualMachine.NetworkInterfaceIds.Contains(x.AzureId)));
                virtualMachine.NetworkInterfaces.AddRange(networkInterfaces.Where(x => !azureVirtualMachine.NetworkInterfaceIds.Contains(x.AzureId) && azureVirtualMachine.NetworkInterfaceIds.Contains(x.AzureId, StringComparer.InvariantCultureIgnoreCase)));
            }

            return virtualMachine;
        }

        /// <summary>
        /// Lazily yields one DataDisk per data disk attached to the machine, filled in from the
        /// scanned disks. The lookups and log lines run only as the caller enumerates.
        /// </summary>
        private static IEnumerable<Domain.AzureScanning.DataDisk> GetDataDisks(IVirtualMachine azureVirtualMachine, IList<Domain.AzureScanning.Disk> disks)
        {
            foreach (var dataDisk in azureVirtualMachine.DataDisks.Values)
            {
                // Looks up the scanned disk by the data disk's Id first, then by its managed disk
                // id, both ignoring case. When neither matches, the disk-derived fields below are
                // null.
                var disk = disks.FirstOrDefault(x => string.Equals(x.AzureId, dataDisk.Id, StringComparison.InvariantCultureIgnoreCase)) ??
                           disks.FirstOrDefault(x => string.Equals(x.AzureId, dataDisk.Inner?.ManagedDisk?.Id, StringComparison.InvariantCultureIgnoreCase));

                // IsAttachedAsDataDisk is true for every entry from here. IsCreateOptionAttached
                // is true only for the Attach create option. DiskSizeGb falls back to the size on
                // the machine's data disk entry when no scanned disk matched.
                var virtualDataDisk = new Domain.AzureScanning.DataDisk
                {
                    AzureId = dataDisk.Id,
                    Name = dataDisk.Name,
                    DiskName = disk?.Name,
                    Region = disk?.Region,
                    ProvisioningState = disk?.ProvisioningState,
                    Tags = disk?.Tags,
                    CreationMethod = disk?.CreationMethod,
                    OsType = disk?.OsType,
                    StorageAccountType = disk?.StorageAccountType,
                    LogicalUnitNumber = dataDisk.Lun,
                    IsAttachedAsDataDisk = true,
                    IsCreateOptionAttached = dataDisk.CreationMethod == DiskCreateOptionTypes.Attach,
                    Caching = dataDisk.CachingType.ToString(),
                    DiskSizeGb = disk?.DiskSizeGb ?? dataDisk.Size
                };

                LogMessage($"Found disk {virtualDataDisk.DiskName} for virtual machine {azureVirtualMachine.Name}");
                yield return virtualDataDisk;
            }
        }

        /// <summary>
        /// Writes to the agent's log section, at Debug unless a level is given.
        /// </summary>
        private static void LogMessage(string message, Exception ex = null, LogLevel level = LogLevel.Debug)
        {
            Logging.LogSection(LogSection.RalvorixAzureServiceAgent, level, ex, message);
        }
    }
}
