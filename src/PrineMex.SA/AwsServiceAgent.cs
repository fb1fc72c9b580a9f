/*
 * Scans one AWS region's EC2 resources through the AWS SDK and maps the responses into the
 * domain's container, instance, AMI and host objects. It also checks credentials and region codes
 * on their own. Scan stores the region, a scan timestamp and an EC2 client in fields, then builds
 * VPC containers first. The image IDs of the instances in those containers drive the AMI request,
 * and hosts are fetched only when at least one container exists. Building containers fetches VPCs,
 * their instances, security groups and subnets, then maps raw instances per VPC, joining volumes,
 * credit settings, elastic GPUs and network interface details by ID. Host, image,
 * credit-specification and elastic GPU requests fall back to empty lists when they fail, while
 * failures in the other requests leave Scan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Amazon;
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.Runtime;
using PrineMex.ISA;
using PrineMex.Domain.AWS.EC2;
using PrineMex.Domain.Enums;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.URI;
using EC2Tag = PrineMex.Domain.AWS.EC2.Tag;
using Host = PrineMex.Domain.AWS.EC2.Host;
using Image = Amazon.EC2.Model.Image;
using Instance = Amazon.EC2.Model.Instance;
using Ec2Instance = PrineMex.Domain.AWS.EC2.Instance;
using ProductCode = PrineMex.Domain.AWS.EC2.ProductCode;
using GroupIdentifier = Amazon.EC2.Model.GroupIdentifier;
using SecurityGroup = PrineMex.Domain.AWS.EC2.SecurityGroup;
using Volume = PrineMex.Domain.AWS.EC2.Volume;
using NetworkInterface = Amazon.EC2.Model.NetworkInterface;
using IpAddress = PrineMex.Domain.AWS.EC2.IpAddress;
using ElasticGpu = PrineMex.Domain.AWS.EC2.ElasticGpu;
using Subnet = Amazon.EC2.Model.Subnet;
using Vpc = Amazon.EC2.Model.Vpc;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.SA
{
    public class AwsServiceAgent : IAwsServiceAgent
    {
        /// <summary>
        /// _client, _region and _currentDateTime hold the state of one scan. Scan assigns them
        /// before any private helper runs, and every helper that calls AWS goes through _client, so
        /// those helpers only work after Scan has set it.
        /// </summary>
        private AmazonEC2Client _client;
        private string _region;
        /// <summary>
        /// This is the database time passed into Scan, not the clock. It becomes LastChanged on the
        /// mapped objects, so all rows from one scan share a single value.
        /// </summary>
        private DateTime _currentDateTime;
        private readonly IClientProxySettingsProvider _clientProxySettingsProvider;

        public AwsServiceAgent(IClientProxySettingsProvider clientProxySettingsProvider)
        {
            // A null provider fails at construction rather than later inside GetClient, where
            // every client creation asks it for proxy settings.
            _clientProxySettingsProvider = clientProxySettingsProvider ??
                                           throw new ArgumentNullException(
                                               nameof(clientProxySettingsProvider));
        }

        /// <summary>
        ///     Only needs this parameter in case something fails
        /// </summary>
        /// <param name="param"></param>
        /// <param name="methodName"></param>
        private void ThrowExceptionWhenNullOrWhitespaceParam(string param, string methodName)
        {
            // Null, empty and whitespace-only values all fail. For example, a value of two spaces
            // logs a Debug line naming the caller given in methodName, then throws
            // ArgumentException.
            if (!string.IsNullOrWhiteSpace(param))
            {
                return;
            }

            Log(nameof(ThrowExceptionWhenNullOrWhitespaceParam) + " from " + methodName + " was empty",
                null, LogLevel.Debug);

            throw new ArgumentException("The given parameter is null or whitespace.");
        }

        /// <summary>
        /// Main method to <see cref="Scan(string, string, string, DateTime, List{string})"/>
        /// </summary>
        /// <param name="accessKey"></param>
        /// <param name="secretKey"></param>
        /// <param name="region"></param>
        /// <param name="vpcIds"></param>
        public Ec2ScannedData Scan(string accessKey, string secretKey, string region, DateTime dbDateTime, List<string> vpcIds = null)
        {
            var containers = new List<Container>();
            var amis = new List<Ami>();
            var hosts = new List<Host>();

            var returnvalue = new Ec2ScannedData();
            try
            {
                // The keys are checked before any field changes, so a blank key throws
                // ArgumentException; the general catch below logs and rethrows it.
                var credentials = GetSecretCredentials(accessKey, secretKey);
                _currentDateTime = dbDateTime;

                // The region and client are kept in fields because every helper below sends its
                // requests through _client. GetClient throws for a region code that matches no
                // endpoint system name.
                _region = region;
                _client = GetClient(credentials, region);

                // This sets TLS 1.2 on the process-wide ServicePointManager, so it affects other
                // HTTP traffic in the process too. It runs after the client exists but before the
                // first request, which goes out in GetContainers.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                
                containers.AddRange(GetContainers(vpcIds));
                
                // Collects the image ID of every instance across all containers, duplicates
                // included. Each container holds at least one instance, so this list is empty
                // exactly when containers is empty.
                var imageIds = containers.SelectMany(_ => _.Instances).Select(_ => _.ImageId).ToList();
                
                if (imageIds.Count > 0)
                {
                    // AMIs are requested only for images that the scanned instances use.
                    amis.AddRange(GetAmis(imageIds));
                }
                
                if (containers.Count > 0)
                {
                    // Hosts are not filtered by VPC: when any container exists, every dedicated
                    // host the region reports is included.
                    hosts.AddRange(GetHosts());
                }

                returnvalue.Containers = containers;
                returnvalue.Amis = amis;
                returnvalue.Hosts = hosts;
                return returnvalue;
            }
            
            catch (AmazonEC2Exception e)
            {
                // EC2 service errors are logged with the region and rethrown unchanged, so callers
                // still see the SDK exception. The next catch does the same for everything else,
                // including blank-key and unknown-region errors.
                Log("An error occured whilst retrieving data for AWS VPCs in " + _region, e, LogLevel.Error);
                throw;
            }
            
            catch (Exception e)
            {
                Log("An error occured whilst retrieving data for AWS VPCs.", e, LogLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Main method to <see cref="Scan(string, string, string, DateTime, List{string})"/>
        /// </summary>
        /// <returns></returns>
        private List<Host> GetHosts()
        {
            // GetAwsHosts returns an empty list on any failure, so this yields no hosts rather
            // than throwing when the host request fails.
            var hosts = GetAwsHosts();
            return GetProducedHosts(hosts);
        }

        /// <summary>
        /// Main method to <see cref="Scan(string, string, string, DateTime, List{string})"/>
        /// </summary>
        /// <param name="imageIds"></param>
        /// <returns></returns>
        private List<Ami> GetAmis(List<string> imageIds)
        {
            // A failed image request yields an empty list. Each returned image then goes through
            // DateTime.Parse, which throws for a creation date it cannot read.
            var images = GetAwsImages(imageIds);
            return GetAmis(images);
        }

        /// <summary>
        /// Used to verify that the given credentials can be used to create a client for the given region
        /// </summary>
        /// <param name="accessKey"></param>
        /// <param name="secretKey"></param>
        /// <returns></returns>
        public CredentialCheckResult IsValidCredentials(string accessKey, string secretKey,
            AwsScanningRegion scanningRegion = null, string scanningRegionCode = "")
        {
            // The result starts as Successful and is replaced only in a catch block, so any call
            // that gets through the probe below reports success.
            var credentialCheckResult = CredentialCheckResult.Successful;

            // The region's Name is used only in log text, while Code below selects the endpoint.
            // With no scanningRegion, both fall back to scanningRegionCode.
            var region = scanningRegion?.Region?.Name ?? scanningRegionCode;
            try
            {
                var credentials = GetSecretCredentials(accessKey, secretKey);
                var regionCode = scanningRegion?.Region?.Code ?? scanningRegionCode;
                var client = GetClient(credentials, regionCode);
                // A DescribeVpcs call serves as the probe. Its response is discarded; only whether
                // it throws matters.
                client.DescribeVpcs(new DescribeVpcsRequest());
            }
            catch (AmazonServiceException e)
            {
                // AuthFailure, compared ignoring case, means the keys were rejected: ErrorText is
                // set when a region object was given, and the result is AutenticationFailed. Any
                // other service error returns Failed and leaves ErrorText untouched.
                if (string.Equals(e.ErrorCode, "AuthFailure", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (scanningRegion != null)
                    {
                        scanningRegion.ErrorText = "Accesskey id or Secretkey is incorrect.";
                    }
                    
                    Log("Invalid credentials; access key: " + accessKey + ", region: " + region + " .", null,
                        LogLevel.Error);

                    credentialCheckResult = CredentialCheckResult.AutenticationFailed;
                }
                else
                {
                    Log("Exception for invalid credentials; access key: " + accessKey + ".", null, LogLevel.Error);

                    credentialCheckResult = CredentialCheckResult.Failed;
                }
            }
            catch (Exception e)
            {
                // Failures that are not service errors return Error and copy the message into
                // ErrorText. Examples are the ArgumentException for blank keys and the exception
                // GetClient throws for an unknown region code.
                if (scanningRegion != null)
                {
                    scanningRegion.ErrorText = e.Message;
                }
                    
                Log(e.GetInnermostExceptionMessage() + " from ISA, region: " + region + ", access key: " + accessKey + " .",
                    null, LogLevel.Error);

                credentialCheckResult = CredentialCheckResult.Error;
            }

            return credentialCheckResult;
        }

        /// <summary>
        ///     Used to verify that the given regioncode is a known AWS region
        /// </summary>
        /// <returns></returns>
        public bool IsValidRegion(string regionCode)
        {
            // Matching uses ordinal, case-sensitive equality against each endpoint's SystemName,
            // so "eu-west-1" passes and "EU-WEST-1" fails. GetClient uses the same lookup, so a
            // region accepted here also resolves there.
            if (RegionEndpoint.EnumerableAllRegions.FirstOrDefault(_ => _.SystemName == regionCode) == null)
            {
                Log("The given region is invalid: " + regionCode, null, LogLevel.Debug);
                return false;
            }

            return true;
        }
        
        private BasicAWSCredentials GetSecretCredentials(string accessKey, string secretKey)
        {
            // Both keys are checked before any credentials object exists, so blank input never
            // reaches the SDK.
            ThrowExceptionWhenNullOrWhitespaceParam(accessKey, nameof(GetSecretCredentials));
            ThrowExceptionWhenNullOrWhitespaceParam(secretKey, nameof(GetSecretCredentials));

            Log("Getting credentials..", null, LogLevel.Debug);
            return new BasicAWSCredentials(accessKey, secretKey);
        }

        private AmazonEC2Client GetClient(BasicAWSCredentials credentials, string region)
        {
            // This is the same SystemName lookup as IsValidRegion. The log line below runs before
            // the null check, so an unknown region first logs empty name fields.
            var regionEndpoint =
                RegionEndpoint.EnumerableAllRegions.FirstOrDefault(_ => _.SystemName == region);
            
            Log("Amazon.RegionEndpoint.SystemName" + regionEndpoint?.SystemName +
                " | Amazon.RegionEndPoint.DisplayName (Not Mandatory field)" + regionEndpoint?.DisplayName,
                null, LogLevel.Debug);

            if (regionEndpoint == null)
            {
                Log("The given region is invalid: " + region, null, LogLevel.Debug);
                // An unknown region surfaces as a NullReferenceException whose message carries the
                // region. IsValidCredentials turns it into Error, and Scan logs and rethrows it.
                throw new NullReferenceException("The given region is invalid: " + region);
            }

            // A null settings object means a direct connection to the endpoint. Otherwise the
            // client is built from an AmazonEC2Config that carries the proxy.
            var clientProxySettings = _clientProxySettingsProvider.GetClientProxySettings();
            AmazonEC2Client client;
            if (clientProxySettings !=null)
            {
                Log($"ClientConfig built for proxy.", null, LogLevel.Debug);
                // Url is overwritten on the settings object itself before use. The proxy address
                // joins that Url and Port with a colon, so a Port of 8080 ends the address with
                // ":8080".
                clientProxySettings.Url = UriHelper.SetValidProtocolToUrl(clientProxySettings.Url, true);
                var proxy = new WebProxy {
                    Address = new System.Uri($"{clientProxySettings.Url}:{clientProxySettings.Port}"),
                    BypassProxyOnLocal = false,
                    UseDefaultCredentials = false,
                    Credentials = clientProxySettings.Credential
                };
                
                var config = new AmazonEC2Config();
                config.SetWebProxy(proxy);
                config.RegionEndpoint = regionEndpoint;
                // Validate runs after the region endpoint is set, so the config is checked with
                // both the proxy and the region in place.
                config.Validate();
                client = new AmazonEC2Client(credentials, config);
            }
            else
            {
                client = new AmazonEC2Client(credentials, regionEndpoint);
            }

            Log("authenticated credentials", null, LogLevel.Debug);

            return client;
        }

        private List<Instance> GetAwsInstances(List<string> vpcIds)
        {
            Log("Requesting instances..", null, LogLevel.Debug);
            // The vpc-id filter limits results to the given VPCs. Instances come back grouped in
            // reservations, which the last line flattens into one list.
            var request = new DescribeInstancesRequest
            {
                Filters = new List<Filter>
                {
                    new Filter
                    {
                        Name = "vpc-id",
                        Values = vpcIds
                    }
                }
            };

            var response = _client.DescribeInstances(request);

            Log("Response instance status code: " + response.HttpStatusCode, null, LogLevel.Debug);

            return response.Reservations.SelectMany(_ => _.Instances).ToList();
        }

        private List<Ec2Instance> GetInstances(List<Instance> awsInstances, List<SecurityGroup> securityGroups)
        {
            var producedInstances = new List<Ec2Instance>();

            // Credit specifications, volumes and elastic GPUs are fetched for the whole region on
            // every call, even for an empty instance list. They are indexed by instance ID, so
            // each instance below costs a lookup instead of a request. A missing key yields an
            // empty sequence, which gives null CpuCredits and empty volume and GPU lists.
            var cpuCreditsLookup = GetCreditSpecifications().ToLookup(_ => _.InstanceId, _ => _.CpuCredits);
            // Unattached volumes have a null InstanceId and group under a null key that no
            // instance ID matches, so they end up on no instance.
            var volumesLookup = GetVolumes().ToLookup(_ => _.InstanceId);
            var elasticGpusLookup = GetElasticGpus().ToLookup(_ => _.InstanceId);
            // The region display and system names come from the endpoint chosen in GetClient, so
            // every instance in a scan carries the same region.
            var regionEndpoint = _client.Config.RegionEndpoint;

            foreach (var awsInstance in awsInstances)
            {
                Log("Getting produced instance for InstanceId: " + awsInstance.InstanceId, null, LogLevel.Debug);

                // Platform falls back to GNU/Linux when AWS reports none, and ThreadsPerCore
                // becomes 0 when unset. The profile and state-reason fields stay null when AWS
                // leaves them out.
                var producedInstance = new Ec2Instance
                {
                    Region = regionEndpoint.DisplayName,
                    RegionCode = regionEndpoint.SystemName,
                    AvailabilityZone = awsInstance.Placement.AvailabilityZone,
                    GroupName = awsInstance.Placement.GroupName,
                    InstanceId = awsInstance.InstanceId,
                    Architecture = awsInstance.Architecture,
                    Hypervisor = awsInstance.Hypervisor,
                    Kernel = awsInstance.KernelId,
                    Platform = (awsInstance.Platform ?? "GNU/Linux"),
                    KeyPairName = awsInstance.KeyName,
                    State = awsInstance.State.Name,
                    RootDeviceName = awsInstance.RootDeviceName,
                    RootDeviceType = awsInstance.RootDeviceType,
                    PublicIpAddress = awsInstance.PublicIpAddress,
                    PublicDnsName = awsInstance.PublicDnsName,
                    VirtualizationType = awsInstance.VirtualizationType,
                    InstanceProfileArn = awsInstance.IamInstanceProfile?.Arn,
                    InstanceProfileId = awsInstance.IamInstanceProfile?.Id,
                    CoreCount = awsInstance.CpuOptions.CoreCount,
                    ThreadsPerCore = awsInstance.CpuOptions.ThreadsPerCore.GetValueOrDefault(),
                    InstanceType = awsInstance.InstanceType.Value,
                    VpcId = awsInstance.VpcId,
                    ImageId = awsInstance.ImageId,
                    SubnetId = awsInstance.SubnetId,
                    StateReason = awsInstance.StateReason?.Message,
                    StateTransitionReason = awsInstance.StateTransitionReason,
                    EnaSupport = awsInstance.EnaSupport,
                    LaunchTime = awsInstance.LaunchTime,
                    PrivateDnsName = awsInstance.PrivateDnsName,
                    PrivateIpAddress = awsInstance.PrivateIpAddress,
                    RamdiskId = awsInstance.RamdiskId,
                    SourceDestCheck = awsInstance.SourceDestCheck,
                    SriovNetSupport = awsInstance.SriovNetSupport,
                    LastChanged = _currentDateTime
                };

                // The group IDs are captured so that the VPC's fully mapped groups can be matched
                // to this instance below.
                var securityGroupIds = awsInstance.SecurityGroups.Select(_ => _.GroupId).ToList();

                Log("Getting CpuCredits for InstanceId: " + producedInstance.InstanceId, null, LogLevel.Debug);
                // Only the first credit value for the instance is kept; an instance without one
                // gets null.
                producedInstance.CpuCredits = cpuCreditsLookup[awsInstance.InstanceId].FirstOrDefault();

                Log("Getting Volumes for InstanceId: " + producedInstance.InstanceId, null, LogLevel.Debug);
                producedInstance.Volumes = volumesLookup[awsInstance.InstanceId].ToList();

                Log("Getting ElasticGpus for InstanceId: " + producedInstance.InstanceId, null, LogLevel.Debug);
                producedInstance.ElasticGpus = elasticGpusLookup[awsInstance.InstanceId].ToList();

                Log("Getting NetworkInterfaces for InstanceId: " + producedInstance.InstanceId, null, LogLevel.Debug);
                // GetNetworkInterfaces sends a region-wide DescribeNetworkInterfaces request each
                // time it runs, which is once per instance.
                producedInstance.NetworkInterfaces = GetNetworkInterfaces(awsInstance.NetworkInterfaces);
                Log("Done getting NetworkInterfaces for InstanceId: " + producedInstance.InstanceId + ".", null,
                    LogLevel.Debug);

                Log("Getting SecurityGroups for InstanceId: " + producedInstance.InstanceId, null, LogLevel.Debug);
                // With a list given, the instance gets the VPC's mapped groups, permissions
                // included, whose IDs it references; a referenced ID missing from that list is
                // simply left out. Only a null list falls back to minimal groups built from the
                // instance's own identifiers.
                producedInstance.SecurityGroups =
                    securityGroups?.Where(_ => securityGroupIds.Contains(_.GroupId)).ToList() ??
                    GetSecurityGroups(awsInstance.SecurityGroups);
                Log("AwsServiceAgent.GetProducedSecurityGroups(): ", null, LogLevel.Debug);

                Log("Getting ProductCodes for InstanceId: " + producedInstance.InstanceId, null, LogLevel.Debug);
                producedInstance.ProductCodes = GetProductCodes(awsInstance.ProductCodes);
                Log("Done getting ProductCodes", null, LogLevel.Debug);

                // Tag keys compare ordinally and case-sensitively. The first Name and Environment
                // values win, or null when absent, and all tags are still copied below.
                producedInstance.Name = awsInstance.Tags.Where(_ => _.Key == "Name")
                    .Select(_ => _.Value).FirstOrDefault();
                producedInstance.Environment = awsInstance.Tags.Where(_ => _.Key == "Environment")
                    .Select(_ => _.Value).FirstOrDefault();

                Log("Getting Tags for InstanceId: " + producedInstance.InstanceId, null, LogLevel.Debug);
                producedInstance.Tags = GetTags(awsInstance.Tags);
                Log("Done getting Tags", null, LogLevel.Debug);

                Log("Done producing instance", null, LogLevel.Debug);
                producedInstances.Add(producedInstance);
            }

            return producedInstances;
        }

        private List<Amazon.EC2.Model.Host> GetAwsHosts()
        {
            // Any failure, including a service error, is logged at Debug and turned into an empty
            // list, so a host problem never stops the scan.
            try
            {
                Log("Requesting hosts..", null, LogLevel.Debug);
                var request = new DescribeHostsRequest();
                var response = _client.DescribeHosts(request);
                Log("Response for hosts recieved..", null, LogLevel.Debug);

                return response.Hosts;
            }
            catch (Exception e)
            {
                Log("Exception retrieving hosts: " + e.Message, null, LogLevel.Debug);

                return new List<Amazon.EC2.Model.Host>();
            }
        }

        private List<Host> GetProducedHosts(IEnumerable<Amazon.EC2.Model.Host> hosts)
        {
            Log("AwsServiceAgent.GetProducedHosts(): ", null, LogLevel.Debug);
            var returnList = new List<Host>();

            foreach (var host in hosts)
            {
                // AutoPlacement is true only for the exact, case-sensitive value "on"; any other
                // value maps to false.
                var producedHost = new Host
                {
                    HostId = host.HostId,
                    AutoPlacement = host.AutoPlacement.Value.Equals("on"),
                    AvailabilityZone = host.AvailabilityZone
                };
                producedHost.AvailableVCpus = host.AvailableCapacity?.AvailableVCpus;
                producedHost.Cores = host.HostProperties?.Cores;
                producedHost.TotalVCpus = host.HostProperties?.TotalVCpus;
                producedHost.Sockets = host.HostProperties?.Sockets;
                producedHost.InstanceType = host.HostProperties?.InstanceType;
                // DateTime.MinValue is treated as having no release time and is stored as null.
                producedHost.ReleaseTime = host.ReleaseTime == DateTime.MinValue
                    ? (DateTime?) null
                    : host.ReleaseTime;
                // Only the first capacity entry is read; if the list is present but empty, both
                // values are left null.
                producedHost.AvailableCapacity =
                    host.AvailableCapacity?.AvailableInstanceCapacity?.FirstOrDefault()?.AvailableCapacity;
                producedHost.TotalCapacity =
                    host.AvailableCapacity?.AvailableInstanceCapacity?.FirstOrDefault()?.TotalCapacity;
                producedHost.State = host.State.Value;
                // Only instance IDs are kept here; the full instance records are mapped separately
                // through the containers.
                producedHost.InstanceIds = host.Instances.Select(_ => _.InstanceId).ToList();
                producedHost.LastChanged = _currentDateTime;
                returnList.Add(producedHost);
            }

            Log("AwsServiceAgent.GetProducedHosts(): return producedHosts!", null, LogLevel.Debug);
            return returnList;
        }

        private List<Image> GetAwsImages(List<string> imageIds)
        {
            // Any failure is logged at Debug and gives an empty list, so Scan then returns no AMIs
            // instead of failing.
            try
            {
                Log("Requesting images..", null, LogLevel.Debug);
                var request = new DescribeImagesRequest { ImageIds = imageIds };
                var response = _client.DescribeImages(request);
                Log("Response images recieved", null, LogLevel.Debug);

                return response.Images;
            }
            catch (Exception e)
            {
                Log("Exception retrieving images: " + e.Message, null, LogLevel.Debug);

                return new List<Image>();
            }
        }

        private List<Ami> GetAmis(IEnumerable<Image> images)
        {
            var returnList = new List<Ami>();
            Log("GetAmis:", null, LogLevel.Debug);

            foreach (var image in images)
            {
                // CreationDate is parsed from the string AWS returns using DateTime.Parse under
                // the current culture. A value it cannot read throws, and since this loop has no
                // catch, the exception leaves Scan. Platform falls back to GNU/Linux, as it does
                // for instances.
                var producedAmi = new Ami
                {
                    ImageId = image.ImageId,
                    Architecture = image.Architecture,
                    CreationDate = DateTime.Parse(image.CreationDate),
                    Description = image.Description,
                    EnaSupport = image.EnaSupport,
                    ImageLocation = image.ImageLocation,
                    ImageOwnerAlias = image.ImageOwnerAlias,
                    ImageType = image.ImageType,
                    Name = image.Name,
                    OwnerId = image.OwnerId,
                    Public = image.Public,
                    State = image.State,
                    StateReason = image.StateReason?.Message,
                    RootDeviceName = image.RootDeviceName,
                    RootDeviceType = image.RootDeviceType,
                    SriovNetSupport = image.SriovNetSupport,
                    VirtualizationType = image.VirtualizationType,
                    Hypervisor = image.Hypervisor,
                    Platform = (image.Platform ?? "GNU/Linux"),
                    LastChanged = _currentDateTime
                };
                returnList.Add(producedAmi);
            }

            Log("AwsServiceAgent.GetAmis(): return producedAmis!", null, LogLevel.Debug);
            return returnList;
        }

        /// <summary>
        /// Writes a given string to the inhouse file formatter, and adds in the LogSection.
        /// uses nullable type of <see cref="Exception"/> exception, in order for the body-less overload 
        /// </summary>
        /// <param name="log"></param> The string to write to the inhouse file formatter
        /// <param name="exception"></param> Exception to show
        /// <param name="alertLevel"></param> Can be between 
        /// <see cref="LogLevel.Critical"/>, LogSection.Critical<= Value <=LogSection.Debug" LogSection.Debug"
        private static void Log(string log, Exception exception, LogLevel alertLevel)
        {
            // Every message from this class goes to the AwsScanner section. The exception argument
            // is null for plain messages.
            Logging.LogSection(LogSection.AwsScanner, alertLevel, exception, log);
        }

        private EC2Tag GetTag(Amazon.EC2.Model.Tag tag)
        {
            // Like the other small mappers below, this stamps _currentDateTime, so the timestamp
            // is only correct after Scan has set that field.
            var returnTag = new EC2Tag
            {
                Key = tag.Key,
                Value = tag.Value,
                LastChanged = _currentDateTime
            };
            return returnTag;
        }

        private ProductCode GetProductCode(Amazon.EC2.Model.ProductCode productCode)
        {
            var returnProductcode = new ProductCode
            {
                ProductCodeId = productCode.ProductCodeId,
                ProductCodeType = productCode.ProductCodeType,
                LastChanged = _currentDateTime
            };
            return returnProductcode;
        }

        private SecurityGroup GetSecurityGroup(GroupIdentifier securityGroup)
        {
            var returnSecGroup = new SecurityGroup
            {
                GroupId = securityGroup.GroupId,
                Name = securityGroup.GroupName,
                LastChanged = _currentDateTime,
            };

            return returnSecGroup;
        }

        private IpAddress GetIpAddress(Amazon.EC2.Model.InstanceIpv6Address ipv6Address)
        {
            // The two GetIpAddress overloads differ only in the address type passed along with the
            // address. Method-group selection in GetIpAddresses picks one by the element type.
            return new IpAddress(ipv6Address.Ipv6Address, AwsIpAddressType.Ipv6, _currentDateTime);
        }

        private IpAddress GetIpAddress(Amazon.EC2.Model.InstancePrivateIpAddress privateIpAddress)
        {
            return new IpAddress(privateIpAddress.PrivateIpAddress, AwsIpAddressType.Ipv4, _currentDateTime);
        }

        private PrineMex.Domain.AWS.EC2.Volume GetVolume(Amazon.EC2.Model.Volume volume)
        {
            // Only the first attachment is read. An unattached volume gets a null InstanceId and
            // null attachment fields, and a volume with several attachments is linked only to its
            // first instance. CreationDate becomes DateTime's default when AWS gives no time.
            var returnVolume = new Volume
            {
                CreationDate = volume.CreateTime.GetValueOrDefault(),
                Size = volume.Size,
                State = volume.State,
                VolumeType = volume.VolumeType.Value,
                IsEncrypted = volume.Encrypted,
                VolumeId = volume.VolumeId,
                InstanceId = volume.Attachments.Select(_ => _.InstanceId).FirstOrDefault(),
                SnapShotId = volume.SnapshotId,
                IsDeleteOnTermation = volume.Attachments.FirstOrDefault()?.DeleteOnTermination,
                AvailabilityZone = volume.AvailabilityZone,
                KmsKeyId = volume.KmsKeyId,
                AttachTime = volume.Attachments.FirstOrDefault()?.AttachTime,
                Device = volume.Attachments.FirstOrDefault()?.Device,
                AttachmentState = volume.Attachments.FirstOrDefault()?.State,
                LastChanged = _currentDateTime
            };

            return returnVolume;
        }

        private ElasticGpu GetElasticGpu(Amazon.EC2.Model.ElasticGpus elasticGpu)
        {
            // Health and state are stored as the string values of their SDK constants.
            return new ElasticGpu
            {
                ElasticGpuId = elasticGpu.ElasticGpuId,
                Health = elasticGpu.ElasticGpuHealth.Status.Value,
                State = elasticGpu.ElasticGpuState.Value,
                Type = elasticGpu.ElasticGpuType,
                AvailabilityZone = elasticGpu.AvailabilityZone,
                InstanceId = elasticGpu.InstanceId,
                LastChanged = _currentDateTime
            };
        }

        private List<AwsSubnet> GetAwsSubnets(List<string> vpcIds)
        {
            Log("Getting subnets..", null, LogLevel.Debug);
            // Fetches the subnets of the given VPCs, then maps them with the overload that takes
            // an SDK subnet sequence.
            var subnets = GetSubnets(vpcIds);
            return GetAwsSubnets(subnets);
        }

        private List<Subnet> GetSubnets(List<string> vpcIds)
        {
            // Uses the same vpc-id filter as the instance and security group requests, so all
            // three cover the same VPCs.
            var request = new DescribeSubnetsRequest
            {
                Filters = new List<Filter>
                {
                    new Filter
                    {
                        Name = "vpc-id",
                        Values = vpcIds
                    }
                }
            };
            var response = _client.DescribeSubnets(request);
            Log("Response subnets status code: " + response.HttpStatusCode, null, LogLevel.Debug);

            return response.Subnets;
        }

        private List<AwsSubnet> GetAwsSubnets(IEnumerable<Subnet> subnets)
        {
            Log("AwsServiceAgent.GetSubnets(): ", null, LogLevel.Debug);

            var returnList = new List<AwsSubnet>();
            // isFirst limits the IPv6 progress log lines to the first subnet, so they are not
            // repeated for every subnet.
            var isFirst = true;

            foreach (var subnet in subnets)
            {
                // Missing counts and flags default to 0 and false through GetValueOrDefault.
                var producedSubnet = new AwsSubnet
                {
                    SubnetId = subnet.SubnetId,
                    AvailabilityZone = subnet.AvailabilityZone,
                    AvailableIpAddressCount = subnet.AvailableIpAddressCount.GetValueOrDefault(),
                    CidrBlock = subnet.CidrBlock,
                    IsDefaultForAz = subnet.DefaultForAz.GetValueOrDefault(),
                    IsMapPublicIpOnLaunch = subnet.MapPublicIpOnLaunch.GetValueOrDefault(),
                    State = subnet.State.Value,
                    VpcId = subnet.VpcId,
                    LastChanged = _currentDateTime
                };

                if (isFirst)
                {
                    Log("Getting subnet ipv6 cidr blocks..", null, LogLevel.Debug);
                }

                producedSubnet.SubnetIpv6Cidrs = GetIpv6Cidrs(subnet.Ipv6CidrBlockAssociationSet);

                if (isFirst)
                {
                    Log("AwsServiceAgent.GetSubnetIpv6Cidr(): ", null, LogLevel.Debug);
                    isFirst = false;
                }

                returnList.Add(producedSubnet);
            }

            Log("AwsServiceAgent.GetSubnets(): return producedSubnets!", null, LogLevel.Debug);
            return returnList;
        }

        private List<SubnetIpv6Cidr> GetIpv6Cidrs(List<SubnetIpv6CidrBlockAssociation> awsIpv6Cidr)
        {
            var returnList = new List<SubnetIpv6Cidr>();
            foreach (var ipv6CidrBlock in awsIpv6Cidr)
            {
                // Each IPv6 block keeps the state of its association along with its CIDR text.
                var producedIpv6Cidr = new SubnetIpv6Cidr
                {
                    Ipv6CidrBlock = ipv6CidrBlock.Ipv6CidrBlock,
                    State = ipv6CidrBlock.Ipv6CidrBlockState.State,
                    LastChanged = _currentDateTime
                };
                returnList.Add(producedIpv6Cidr);
            }

            return returnList;
        }

        private List<EC2Tag> GetTags(IEnumerable<Amazon.EC2.Model.Tag> tags)
        {
            // Each of these three list mappers projects a sequence through the single-item mapper
            // above it.
            return tags.Select(GetTag).ToList();
        }

        private List<ProductCode> GetProductCodes(IEnumerable<Amazon.EC2.Model.ProductCode> productCodes)
        {
            return productCodes.Select(GetProductCode).ToList();
        }

        private List<SecurityGroup> GetSecurityGroups(IEnumerable<GroupIdentifier> securityGroups)
        {
            // The groups built here carry only an ID and a name, with no VPC, owner or
            // permissions. GetInstances uses them only when it receives no group list.
            return securityGroups.Select(GetSecurityGroup).ToList();
        }

        private List<SecurityGroup> GetProducedSecurityGroups(IReadOnlyList<Amazon.EC2.Model.SecurityGroup> awsSecurityGroups)
        {
            Log("Getting produced SecurityGroups for VpcId: " + awsSecurityGroups[0]?.VpcId, null, LogLevel.Debug);
            var producedSecurityGroups = new List<SecurityGroup>();
            foreach (var awsSecurity in awsSecurityGroups)
            {
                // A missing egress list is replaced by an empty one, so that group's permission
                // mapping then produces only inbound entries.
                var producedSecurityGroup = new SecurityGroup
                {
                    GroupId = awsSecurity.GroupId,
                    Name = awsSecurity.GroupName,
                    VpcId = awsSecurity.VpcId,
                    OwnerId = awsSecurity.OwnerId,
                    Description = awsSecurity.Description,
                    LastChanged = _currentDateTime,
                    SecurityGroupPermissions = GetSecurityGroupPermissions(awsSecurity.IpPermissions,
                        awsSecurity.IpPermissionsEgress  ?? new List<IpPermission>())
                };
                producedSecurityGroups.Add(producedSecurityGroup);
            }

            Log("AwsServiceAgent.GetProducedSecurityGroups(): ", null, LogLevel.Debug);
            return producedSecurityGroups;
        }

        private List<SecurityGroupPermission> GetSecurityGroupPermissions(IEnumerable<IpPermission> permissions,
            IEnumerable<IpPermission> permissionsEgress)
        {
            var producedPermissions = new List<SecurityGroupPermission>();
            // Ingress rules come first and are marked IsInbound true, then egress rules are marked
            // false. Two ingress rules and one egress rule give three entries, the last one
            // outbound. Ports and protocol are copied as AWS reports them.
            foreach (var permission in permissions)
            {
                var producedPermission = new SecurityGroupPermission
                {
                    FromPort = permission.FromPort,
                    ToPort = permission.ToPort,
                    IpProtocol = permission.IpProtocol,
                    IsInbound = true,
                    LastChanged = _currentDateTime,
                    SecurityGroupPermissionIpRanges = GetIpRanges(permission.Ipv4Ranges, permission.Ipv6Ranges)
                };
                producedPermissions.Add(producedPermission);
            }

            foreach (var permission in permissionsEgress)
            {
                var producedPermission = new SecurityGroupPermission
                {
                    FromPort = permission.FromPort,
                    ToPort = permission.ToPort,
                    IpProtocol = permission.IpProtocol,
                    IsInbound = false,
                    LastChanged = _currentDateTime,
                    SecurityGroupPermissionIpRanges = GetIpRanges(permission.Ipv4Ranges, permission.Ipv6Ranges)
                };
                producedPermissions.Add(producedPermission);
            }

            return producedPermissions;
        }

        private List<SecurityGroupPermissionIpRange> GetIpRanges(IEnumerable<IpRange> ipv4Ranges,
            IEnumerable<Ipv6Range> ipv6Ranges)
        {
            var producedRanges = new List<SecurityGroupPermissionIpRange>();

            // IPv4 and IPv6 CIDRs share the CidrIp field, with IPv4 first. Afterwards only the
            // form of the address tells them apart.
            foreach (var ipRange in ipv4Ranges)
            {
                var producedIpRange = new SecurityGroupPermissionIpRange
                {
                    CidrIp = ipRange.CidrIp,
                    Description = ipRange.Description,
                    LastChanged = _currentDateTime
                };
                producedRanges.Add(producedIpRange);
            }

            foreach (var ipRange in ipv6Ranges)
            {
                var producedIpRange = new SecurityGroupPermissionIpRange
                {
                    CidrIp = ipRange.CidrIpv6,
                    Description = ipRange.Description,
                    LastChanged = _currentDateTime
                };
                producedRanges.Add(producedIpRange);
            }

            return producedRanges;
        }

        private List<AwsNetworkInterface> GetNetworkInterfaces(IEnumerable<InstanceNetworkInterface> instanceNetworkInterfaces)
        {
            var producedNetworkInterfaces = new List<AwsNetworkInterface>();

            // The region's full interface list is fetched and indexed by ID. It supplies fields
            // that the instance's own interface records do not carry.
            var allNetworkInterfacesResults = GetAllNetworkInterfaces();
            var networkInterfacesLookup =
                allNetworkInterfacesResults.ToLookup(_ => _.NetworkInterfaceId);

            foreach (var networkInterface in instanceNetworkInterfaces)
            {
                Log($"AwsServiceAgent.GetNetworkInterfaces(): { networkInterface.NetworkInterfaceId}",
                    null,LogLevel.Debug);
                var producedNetworkInterface = new AwsNetworkInterface
                {
                    NetworkInterfaceId = networkInterface.NetworkInterfaceId,
                    PrivateIpAddress = networkInterface.PrivateIpAddress,
                    PrivateDnsName = networkInterface.PrivateDnsName,
                    MacAddress = networkInterface.MacAddress,
                    AttachTime = networkInterface.Attachment.AttachTime,
                    IsDeleteOnTermination = networkInterface.Attachment.DeleteOnTermination,
                    Description = networkInterface.Description,
                    LastChanged = _currentDateTime
                };

                // An interface missing from the region list leaves the type, requester and zone
                // fields null.
                var matchNetworkInterface =
                    networkInterfacesLookup[producedNetworkInterface.NetworkInterfaceId].FirstOrDefault();
                producedNetworkInterface.InterfaceType = matchNetworkInterface?.InterfaceType;
                producedNetworkInterface.RequesterId = matchNetworkInterface?.RequesterId;
                producedNetworkInterface.IsRequesterManaged = matchNetworkInterface?.RequesterManaged;
                producedNetworkInterface.AvailabilityZone = matchNetworkInterface?.AvailabilityZone;

                Log("Getting IpAddresses..",null, LogLevel.Debug);
                producedNetworkInterface.IpAddresses =
                    GetIpAddresses(networkInterface.Ipv6Addresses, networkInterface.PrivateIpAddresses);
                Log("Done getting IpAddresses..", null, LogLevel.Debug);

                producedNetworkInterfaces.Add(producedNetworkInterface);
            }

            return producedNetworkInterfaces;
        }

        private List<NetworkInterface> GetAllNetworkInterfaces()
        {
            var request = new DescribeNetworkInterfacesRequest();
            var response = _client.DescribeNetworkInterfaces(request);
            return response.NetworkInterfaces;
        }

        private List<IpAddress> GetIpAddresses(IEnumerable<Amazon.EC2.Model.InstanceIpv6Address> ipv6Addresses,
            IEnumerable<Amazon.EC2.Model.InstancePrivateIpAddress> privateIpAddresses)
        {
            // IPv6 addresses come first, then private IPv4 addresses, each tagged with its type.
            // One IPv6 and two IPv4 addresses give three entries in that order.
            var producedIpAddresses = ipv6Addresses
                .Select(GetIpAddress)
                .Concat(privateIpAddresses.Select(GetIpAddress))
                .ToList();
            Log("Done getting IpAddresses..", null, LogLevel.Debug);
            
            return producedIpAddresses;
        }

        private List<Volume> GetVolumes()
        {
            Log("Requesting Volumes..", null, LogLevel.Debug);

            // Requests every volume in the region, not only those of the scanned VPCs;
            // GetInstances matches them to instances by ID.
            var request = new DescribeVolumesRequest();
            var response = _client.DescribeVolumes(request);

            Log("Response Volumes status code: " + response.HttpStatusCode, null, LogLevel.Debug);
            Log("Volumes received!", null, LogLevel.Debug);

            var producedVolumes = response.Volumes.Select(GetVolume).ToList();

            Log("Volumes produced!", null, LogLevel.Debug);
            
            return producedVolumes;
        }

        private List<Amazon.EC2.Model.InstanceCreditSpecification> GetCreditSpecifications()
        {
            // A failure falls back to an empty list, which leaves CpuCredits null for every
            // instance in the scan.
            try
            {
                Log("Requesting CreditSpecifications..", null, LogLevel.Debug);
                var request = new DescribeInstanceCreditSpecificationsRequest();
                var response = _client.DescribeInstanceCreditSpecifications(request);
                Log("Response CreditSpecifications status code: " + response.HttpStatusCode, null, LogLevel.Debug);
                
                return response.InstanceCreditSpecifications;
            }
            catch (Exception e)
            {
                Log("CreditSpecifications couldn't be retreived because: " + e.Message, null, LogLevel.Debug);
                return new List<Amazon.EC2.Model.InstanceCreditSpecification>();
            }
        }

        private List<ElasticGpu> GetElasticGpus()
        {
            // A failure in either the request or the mapping falls back to an empty list, so
            // instances then get no GPUs.
            try
            {
                Log("Requesting ElasticGpus..", null, LogLevel.Debug);
                var request = new DescribeElasticGpusRequest();
                var response = _client.DescribeElasticGpus(request);
                Log("Response ElasticGpus status code: " + response.HttpStatusCode, null, LogLevel.Debug);
                Log("ElasticGpus received!", null, LogLevel.Debug);
                var producedElasticGpus = response.ElasticGpuSet.Select(GetElasticGpu).ToList();

                Log("ElasticGpus produced!", null, LogLevel.Debug);
                
                return producedElasticGpus;
            }
            catch (Exception e)
            {
                Log("ElasticGpus couldn't be retrieved because: " + e.Message, null, LogLevel.Debug);
                
                return new List<ElasticGpu>();
            }
        }

        private List<Amazon.EC2.Model.SecurityGroup> GetAwsSecurityGroups(List<string> vpcIds)
        {
            Log("Requesting SecurityGroups..", null, LogLevel.Debug);

            // Filtered by the VPC IDs that GetVpcs returned, so each group's VpcId matches a
            // container that GetProducedContainers may build.
            var request = new DescribeSecurityGroupsRequest
            {
                Filters = new List<Filter>
                {
                    new Filter
                    {
                        Name = "vpc-id",
                        Values = vpcIds
                    }
                }
            };
            var response = _client.DescribeSecurityGroups(request);
            Log("Response SecurityGroups status code: " + response.HttpStatusCode, null, LogLevel.Debug);

            return response.SecurityGroups;
        }

        private List<Vpc> GetVpcs(List<string> vpcIds)
        {
            Log("Getting Vpcs:", null, LogLevel.Debug);

            // When IsNullOrEmpty reports true for vpcIds, every VPC in the region is described;
            // otherwise only the listed IDs are requested.
            var response = vpcIds.IsNullOrEmpty() ? _client.DescribeVpcs(new DescribeVpcsRequest()) : _client.DescribeVpcs(new DescribeVpcsRequest { VpcIds = vpcIds });

            Log("Response Vpcs status code: " + response.HttpStatusCode, null, LogLevel.Debug);
            return response.Vpcs;
        }

        /// <summary>
        /// Main method to <see cref="Scan(string, string, string, DateTime, List{string})"/>
        /// </summary>
        /// <returns></returns>
        private List<Container> GetContainers(List<string> vpcIds)
        {
            var containers = new List<Container>();

            // The produced list is copied into a new list, so the caller gets its own List
            // instance.
            var producedContainers = GetProducedContainers(vpcIds);
            containers.AddRange(producedContainers);
            
            return containers;
        }

        private List<Container> GetProducedContainers(List<string> vpcIds)
        {
            Log("Getting vpc container..", null, LogLevel.Debug);

            var awsVpcs = GetVpcs(vpcIds);
            // The IDs that AWS actually returned, not the caller's list, drive the instance,
            // security group and subnet requests. An unrestricted scan therefore still filters
            // those requests by every VPC found.
            var producedVpcIds = awsVpcs.Select(_ => _.VpcId).ToList();
            var instances = GetAwsInstances(producedVpcIds);
            var instancesLookup = instances.ToLookup(_ => _.VpcId);

            var producedContainers = new List<Container>();
            // Count is the number of distinct VPC IDs among the instances, so zero means no
            // instances at all. In that case the security group and subnet requests are skipped.
            if (instancesLookup.Count == 0)
            {
                Log("No instances or vpcs found in AWS!", null, LogLevel.Debug);
                return producedContainers;
            }

            var awsSecurityGroups = GetAwsSecurityGroups(producedVpcIds);
            var producedSecurityGroups = GetProducedSecurityGroups(awsSecurityGroups);
            var producedSecurityGroupsLookup =
                producedSecurityGroups.ToLookup(_ => _.VpcId);

            var awsSubnets = GetAwsSubnets(producedVpcIds);
            var producedSubnetsLookup = awsSubnets.ToLookup(_ => _.VpcId);

            foreach (var awsVpc in awsVpcs)
            {
                // Each VPC's mapped groups are passed to GetInstances, so the instances share
                // these group objects, permissions included, with the container.
                var producedSecurityGroupsForVpc = producedSecurityGroupsLookup[awsVpc.VpcId].ToList();
                var instancesForVpc = instancesLookup[awsVpc.VpcId].ToList();
                var producedInstances = GetInstances(instancesForVpc, producedSecurityGroupsForVpc);

                // A VPC with no instances produces no container. Every returned container
                // therefore holds at least one instance, which makes Scan's image ID list
                // non-empty whenever a container exists.
                if (producedInstances.Count <= 0)
                {
                    continue;
                }

                Log("Getting produced container for VpcId: " + awsVpc.VpcId, null, LogLevel.Debug);
                
                var producedContainer = new Container
                {
                    Type = AwsContainerType.VPC.ToString(),
                    IsDefault = awsVpc.IsDefault,
                    State = awsVpc.State.Value,
                    VpcId = awsVpc.VpcId,
                    LastChanged = _currentDateTime,
                    SecurityGroups = producedSecurityGroupsForVpc,
                    InstanceTenancy = awsVpc.InstanceTenancy.Value
                };
                producedContainer.Instances = producedInstances;
                // Subnets come from the region-wide lookup keyed by VPC; a VPC without subnets
                // gets an empty list.
                producedContainer.Subnets = producedSubnetsLookup[producedContainer.VpcId].ToList();
                
                producedContainer.Name = (awsVpc.Tags.Where(_ => _.Key == "Name")
                    .Select(_ => _.Value).FirstOrDefault());
                
                // Each subnet also receives the instances whose SubnetId matches. With subnets A
                // and B and instances only in A, B ends up with an empty list. The same instance
                // objects appear under both the container and its subnet.
                foreach (var subnet in producedContainer.Subnets) {
                    subnet.Instances = producedInstances.Where(_ => _.SubnetId == subnet.SubnetId).ToList();
                }
                
                // The region fields come from the client's endpoint, matching those already set on
                // each instance.
                producedContainer.Region = _client.Config.RegionEndpoint.DisplayName;
                producedContainer.RegionCode = _client.Config.RegionEndpoint.SystemName;
                
                Log("Done producing container for VpcId: " + awsVpc.VpcId, null, LogLevel.Debug);
                producedContainers.Add(producedContainer);
            }

            return producedContainers;
        }
    }
}
