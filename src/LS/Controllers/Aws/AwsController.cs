using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Models.AWS;

namespace LS.Controllers.Aws
{
    /// <summary>
    /// The AWS inventory of an asset: its VPC (container) or EC2 instance as models for the
    /// asset sections, or as tables for the sections that list one field per column.
    /// </summary>
    public class AwsController
    {
        private readonly AwsRepository _repository;

        public AwsController(AwsRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// The VPC scanned as the given asset, or null. The flags choose which parts are loaded;
        /// a part below one that is not loaded is not loaded either (e.g. no subnet blocks without
        /// subnets).
        /// </summary>
        public AwsContainer GetAwsContainerByAssetId(int assetId, bool includeSubnets, bool includeSubnetIpv6CidrBlocks, bool includeInstances,
            bool includeSecurityGroups, bool includeSecurityGroupPermissions, bool includeSecurityGroupPermissionIpRanges,
            bool includeInstanceSecurityGroups, bool includeVolumes, bool includeElasticGpus, bool includeNetworkInterfaces, bool includeIpAddresses)
        {
            DataTable containers = _repository.GetContainerByAssetId(assetId);
            if (containers.Rows.Count == 0)
            {
                return null;
            }
            AwsContainer container = ToContainer(containers.Rows[0]);
            LoadContainer(container, includeSubnets, includeSubnetIpv6CidrBlocks, includeInstances, includeSecurityGroups, includeSecurityGroupPermissions,
                includeSecurityGroupPermissionIpRanges, includeInstanceSecurityGroups, includeVolumes, includeElasticGpus, includeNetworkInterfaces, includeIpAddresses);
            return container;
        }

        /// <summary>
        /// Every scanned VPC with all its parts.
        /// </summary>
        public List<AwsContainer> GetAwsContainers()
        {
            List<AwsContainer> containers = _repository.GetContainers().Rows.Cast<DataRow>().Select(ToContainer).ToList();
            foreach (AwsContainer container in containers)
            {
                LoadContainer(container, true, true, true, true, true, true, true, true, true, true, true);
            }
            return containers;
        }

        public List<AwsRegion> GetAwsRegions()
        {
            return _repository.GetRegions().Rows.Cast<DataRow>().Select(row => new AwsRegion
            {
                RegionId = row.Value<int>("ID"),
                Code = row.Value<string>("Code"),
                Name = row.Value<string>("Name"),
                Icon = row.Value<string>("Icon")
            }).ToList();
        }

        /// <summary>
        /// The instance scanned as the given asset, without its parts, or null.
        /// </summary>
        public AwsInstance GetAwsInstanceByAwsAssetId(int assetId)
        {
            DataTable instances = _repository.GetInstanceByAssetId(assetId);
            return instances.Rows.Count == 0 ? null : ToInstance(instances.Rows[0]);
        }

        /// <summary>
        /// The instance scanned as the given asset with the parts the flags ask for, or null.
        /// </summary>
        public AwsInstance GetAwsInstanceAndExtrasByAwsAssetId(int assetId, bool includeAmi, bool includeSecurityGroups, bool includeSecurityGroupPermissions,
            bool includeSecurityGroupPermissionIpRanges, bool includeVolumes, bool includeElasticGpus, bool includeNetworkInterfaces, bool includeIpAddresses,
            bool includeHost)
        {
            AwsInstance instance = GetAwsInstanceByAwsAssetId(assetId);
            if (instance == null)
            {
                return null;
            }
            var instances = new List<AwsInstance> { instance };
            if (includeSecurityGroups)
            {
                List<AwsSecurityGroup> groups = ReadSecurityGroups(instance.AwsContainerId, includeSecurityGroupPermissions, includeSecurityGroupPermissionIpRanges);
                AddInstanceSecurityGroups(instances, _repository.GetInstanceSecurityGroups(instance.AwsInstanceId, null), groups);
            }
            AddInstanceParts(instances, instance.AwsInstanceId, null, includeVolumes, includeElasticGpus, includeNetworkInterfaces, includeIpAddresses);
            if (includeAmi && instance.AwsAmiId.HasValue)
            {
                DataTable amis = _repository.GetAmiById(instance.AwsAmiId.Value);
                if (amis.Rows.Count > 0)
                {
                    instance.AwsAmi = new AwsAmi { AwsAmiId = amis.Rows[0].Value<int>("ID"), ImageId = amis.Rows[0].Value<string>("ImageID"), Name = amis.Rows[0].Value<string>("Name") };
                }
            }
            if (includeHost && instance.AwsHostId.HasValue)
            {
                DataTable hosts = _repository.GetHostById(instance.AwsHostId.Value);
                if (hosts.Rows.Count > 0)
                {
                    DataRow row = hosts.Rows[0];
                    instance.AwsHost = new AwsHost { AwsHostId = row.Value<int>("Id"), HostId = row.Value<string>("HostID"), InstanceType = row.Value<string>("InstanceType"), State = row.Value<string>("State") };
                }
            }
            return instance;
        }

        /// <summary>
        /// The security groups of an instance, each with its rules and their address ranges.
        /// </summary>
        public List<AwsInstanceSecurityGroup> GetAwsInstanceSecurityGroupsByAwsInstanceId(int awsInstanceId)
        {
            DataTable links = _repository.GetInstanceSecurityGroups(awsInstanceId, null);
            if (links.Rows.Count == 0)
            {
                return new List<AwsInstanceSecurityGroup>();
            }
            List<AwsSecurityGroup> groups = ReadSecurityGroups(_repository.GetContainerIdOfInstance(awsInstanceId), true, true);
            return ToInstanceSecurityGroups(links, groups);
        }

        public DataTable GetAwsInstanceByAssetId(int assetId)
        {
            return _repository.GetInstanceDetailsByAssetId(assetId);
        }

        public DataTable GetAwsAmiByAwsAmiId(int? awsAmiId)
        {
            return _repository.GetAmiDetailsById(awsAmiId);
        }

        public DataTable GetAwsHostByAwsHostId(int? awsHostId)
        {
            return _repository.GetHostDetailsById(awsHostId);
        }

        public DataTable GetAwsTagsByAwsInstanceId(int awsInstanceId)
        {
            return _repository.GetTagDetailsByInstanceId(awsInstanceId);
        }

        public DataTable GetAwsVolumesByAwsInstanceId(int awsInstanceId)
        {
            return _repository.GetVolumeDetailsByInstanceId(awsInstanceId);
        }

        public DataTable GetAwsNetworkInterfacesByAwsInstanceId(int awsInstanceId)
        {
            return _repository.GetNetworkInterfaceDetailsByInstanceId(awsInstanceId);
        }

        public DataTable GetAwsInstancesByAwsContainerId(int awsContainerId)
        {
            return _repository.GetInstanceDetailsByContainerId(awsContainerId);
        }

        public DataTable GetAwsSecurityGroupByAwsContainerId(int awsContainerId)
        {
            return _repository.GetSecurityGroupDetailsByContainerId(awsContainerId);
        }

        private void LoadContainer(AwsContainer container, bool includeSubnets, bool includeSubnetIpv6CidrBlocks, bool includeInstances,
            bool includeSecurityGroups, bool includeSecurityGroupPermissions, bool includeSecurityGroupPermissionIpRanges,
            bool includeInstanceSecurityGroups, bool includeVolumes, bool includeElasticGpus, bool includeNetworkInterfaces, bool includeIpAddresses)
        {
            int containerId = container.AwsContainerId;
            if (includeSubnets)
            {
                container.AwsSubnets = _repository.GetSubnetsByContainerId(containerId).Rows.Cast<DataRow>().Select(row => new AwsSubnet
                {
                    AwsSubnetId = row.Value<int>("SubnetId"),
                    AwsContainerId = row.Value<int>("AwsContainerId"),
                    SubnetId = row.Value<string>("AwsId"),
                    AvailabilityZone = row.Value<string>("AvailabilityZone"),
                    AvailableIpAddressCount = row.Value<int>("AvailableIpAddressCount"),
                    CidrBlock = row.Value<string>("CidrBlock"),
                    DefaultForAz = row.Value<bool>("IsDefaultForAz"),
                    MapPublicIpOnLaunch = row.Value<bool>("IsMapPublicIpOnLaunch"),
                    State = row.Value<string>("State"),
                    VpcId = row.Value<string>("VpcId"),
                    LastChanged = row.Value<System.DateTime>("LastChanged")
                }).ToList();
                if (includeSubnetIpv6CidrBlocks)
                {
                    foreach (DataRow row in _repository.GetSubnetIpv6CidrBlocksByContainerId(containerId).Rows)
                    {
                        int subnetId = row.Value<int>("SubnetId");
                        AwsSubnet subnet = container.AwsSubnets.FirstOrDefault(x => x.AwsSubnetId == subnetId);
                        if (subnet != null)
                        {
                            subnet.AwsSubnetIpv6CidrBlocks.Add(new AwsSubnetIpv6CidrBlock
                            {
                                AwsSubnetIpv6CidrBlockId = row.Value<int>("SubnetIpv6CidrId"),
                                AwsSubnetId = subnetId,
                                Ipv6CidrBlock = row.Value<string>("Ipv6CidrBlock"),
                                LastChanged = row.Value<System.DateTime>("LastChanged")
                            });
                        }
                    }
                }
            }
            if (includeSecurityGroups)
            {
                container.AwsSecurityGroups = ReadSecurityGroups(containerId, includeSecurityGroupPermissions, includeSecurityGroupPermissionIpRanges);
            }
            if (includeInstances)
            {
                container.AwsInstances = _repository.GetInstancesByContainerId(containerId).Rows.Cast<DataRow>().Select(ToInstance).ToList();
                if (includeInstanceSecurityGroups)
                {
                    List<AwsSecurityGroup> groups = container.AwsSecurityGroups.Count > 0 || includeSecurityGroups
                        ? container.AwsSecurityGroups
                        : ReadSecurityGroups(containerId, includeSecurityGroupPermissions, includeSecurityGroupPermissionIpRanges);
                    AddInstanceSecurityGroups(container.AwsInstances, _repository.GetInstanceSecurityGroups(null, containerId), groups);
                }
                AddInstanceParts(container.AwsInstances, null, containerId, includeVolumes, includeElasticGpus, includeNetworkInterfaces, includeIpAddresses);
                foreach (AwsSubnet subnet in container.AwsSubnets)
                {
                    subnet.AwsInstances = container.AwsInstances.Where(x => x.AwsSubnetId == subnet.AwsSubnetId).ToList();
                }
            }
        }

        private List<AwsSecurityGroup> ReadSecurityGroups(int containerId, bool includePermissions, bool includeIpRanges)
        {
            List<AwsSecurityGroup> groups = _repository.GetSecurityGroupsByContainerId(containerId).Rows.Cast<DataRow>().Select(row => new AwsSecurityGroup
            {
                AwsSecurityGroupId = row.Value<int>("id"),
                AwsContainerId = row.Value<int>("awscontainerid"),
                GroupId = row.Value<string>("groupid"),
                Name = row.Value<string>("name"),
                OwnerId = row.Value<string>("ownerid"),
                Description = row.Value<string>("description"),
                LastChanged = row.Value<System.DateTime>("lastchanged")
            }).ToList();
            if (!includePermissions)
            {
                return groups;
            }
            List<AwsSecurityGroupPermission> permissions = _repository.GetSecurityGroupPermissionsByContainerId(containerId).Rows.Cast<DataRow>().Select(row => new AwsSecurityGroupPermission
            {
                AwsSecurityGroupPermissionId = row.Value<int>("SecurityGroupPermissionId"),
                AwsSecurityGroupId = row.Value<int>("SecurityGroupId"),
                FromPort = row.Value<int?>("FromPort"),
                ToPort = row.Value<int?>("ToPort"),
                IpProtocol = row.Value<string>("IpProtocol"),
                IsInbound = row.Value<bool?>("IsInbound"),
                LastChanged = row.Value<System.DateTime?>("LastChanged")
            }).ToList();
            if (includeIpRanges)
            {
                foreach (DataRow row in _repository.GetSecurityGroupPermissionIpRangesByContainerId(containerId).Rows)
                {
                    int permissionId = row.Value<int>("awssecuritygrouppermissionid");
                    AwsSecurityGroupPermission permission = permissions.FirstOrDefault(x => x.AwsSecurityGroupPermissionId == permissionId);
                    if (permission != null)
                    {
                        permission.AwsSecurityGroupPermissionIpRanges.Add(new AwsSecurityGroupPermissionIpRange
                        {
                            AwsSecurityGroupPermissionIpRangeId = row.Value<int>("id"),
                            AwsSecurityGroupPermissionId = permissionId,
                            CidrIp = row.Value<string>("cidrip"),
                            Description = row.Value<string>("description")
                        });
                    }
                }
            }
            foreach (AwsSecurityGroup group in groups)
            {
                group.AwsSecurityGroupPermissions = permissions.Where(x => x.AwsSecurityGroupId == group.AwsSecurityGroupId).ToList();
            }
            return groups;
        }

        private static void AddInstanceSecurityGroups(List<AwsInstance> instances, DataTable links, List<AwsSecurityGroup> groups)
        {
            List<AwsInstanceSecurityGroup> instanceGroups = ToInstanceSecurityGroups(links, groups);
            foreach (AwsInstance instance in instances)
            {
                instance.AwsInstanceSecurityGroups = instanceGroups.Where(x => x.AwsInstanceId == instance.AwsInstanceId).ToList();
            }
        }

        private static List<AwsInstanceSecurityGroup> ToInstanceSecurityGroups(DataTable links, List<AwsSecurityGroup> groups)
        {
            return links.Rows.Cast<DataRow>().Select(row =>
            {
                int groupId = row.Value<int>("SecurityGroup_Id");
                return new AwsInstanceSecurityGroup
                {
                    AwsInstanceId = row.Value<int>("Instance_Id"),
                    AwsSecurityGroupId = groupId,
                    AwsSecurityGroups = groups.Where(x => x.AwsSecurityGroupId == groupId).ToList()
                };
            }).ToList();
        }

        private void AddInstanceParts(List<AwsInstance> instances, int? instanceId, int? containerId, bool includeVolumes, bool includeElasticGpus,
            bool includeNetworkInterfaces, bool includeIpAddresses)
        {
            Dictionary<int, AwsInstance> byId = instances.ToDictionary(x => x.AwsInstanceId);
            if (includeVolumes)
            {
                foreach (DataRow row in _repository.GetVolumes(instanceId, containerId).Rows)
                {
                    AwsInstance instance;
                    if (byId.TryGetValue(row.Value<int>("AwsInstanceId"), out instance))
                    {
                        instance.AwsVolumes.Add(new AwsVolume
                        {
                            AwsVolumeId = row.Value<int>("Id"),
                            AwsInstanceId = instance.AwsInstanceId,
                            VolumeId = row.Value<string>("VolumeId"),
                            Size = row.Value<int?>("Size"),
                            State = row.Value<string>("Status"),
                            VolumeType = row.Value<string>("VolumeType")
                        });
                    }
                }
            }
            if (includeElasticGpus)
            {
                foreach (DataRow row in _repository.GetElasticGpus(instanceId, containerId).Rows)
                {
                    AwsInstance instance;
                    if (byId.TryGetValue(row.Value<int>("awsInstanceId"), out instance))
                    {
                        instance.AwsElasticGpus.Add(new AwsElasticGpu
                        {
                            AwsElasticGpuId = row.Value<int>("awsElasticGpuId"),
                            AwsInstanceId = instance.AwsInstanceId,
                            ElasticGpuId = row.Value<string>("elasticGpuId"),
                            Type = row.Value<string>("type"),
                            State = row.Value<string>("state")
                        });
                    }
                }
            }
            if (includeNetworkInterfaces)
            {
                var interfaces = new Dictionary<int, AwsNetworkInterface>();
                foreach (DataRow row in _repository.GetNetworkInterfaces(instanceId, containerId).Rows)
                {
                    AwsInstance instance;
                    if (byId.TryGetValue(row.Value<int>("RelAwsInstanceId"), out instance))
                    {
                        var networkInterface = new AwsNetworkInterface
                        {
                            AwsNetworkInterfaceId = row.Value<int>("RelAwsNetworkInterfaceId"),
                            AwsInstanceId = instance.AwsInstanceId,
                            NetworkInterfaceId = row.Value<string>("NetworkInterfaceId"),
                            MacAddress = row.Value<string>("MacAddress"),
                            PrivateDnsName = row.Value<string>("PrivateDnsName"),
                            PrivateIpAddress = row.Value<string>("PrivateIpAddress"),
                            Status = row.Value<string>("Status")
                        };
                        interfaces[networkInterface.AwsNetworkInterfaceId] = networkInterface;
                        instance.AwsNetworkInterfaces.Add(networkInterface);
                    }
                }
                if (includeIpAddresses)
                {
                    foreach (DataRow row in _repository.GetIpAddresses(instanceId, containerId).Rows)
                    {
                        AwsNetworkInterface networkInterface;
                        if (interfaces.TryGetValue(row.Value<int>("RelAwsNetworkInterfaceId"), out networkInterface))
                        {
                            networkInterface.AwsIpAddresses.Add(row.Value<string>("IpAddress"));
                        }
                    }
                }
            }
        }

        private static AwsContainer ToContainer(DataRow row)
        {
            return new AwsContainer
            {
                AwsContainerId = row.Value<int>("awsContainerId"),
                AssetId = row.Value<int>("assetId"),
                AssetName = row.Value<string>("AssetName"),
                Type = row.Value<string>("type"),
                IsDefault = row.Value<bool?>("isDefault"),
                State = row.Value<string>("containerState"),
                VpcId = row.Value<string>("vpcId"),
                Region = row.Value<string>("regionName"),
                RegionCode = row.Value<string>("regionCode"),
                InstanceTenancy = row.Value<string>("instanceTenancy"),
                LastChanged = row.Value<System.DateTime>("lastChanged")
            };
        }

        private static AwsInstance ToInstance(DataRow row)
        {
            return new AwsInstance
            {
                AwsInstanceId = row.Value<int>("Id"),
                AwsContainerId = row.Value<int>("AwsContainerId"),
                AwsSubnetId = row.Value<int?>("AwsSubnetId"),
                AwsAmiId = row.Value<int?>("AmiId"),
                AwsHostId = row.Value<int?>("HostId"),
                AssetId = row.Value<int>("AssetId"),
                AssetName = row.Value<string>("AssetName"),
                InstanceId = row.Value<string>("InstanceId"),
                Name = row.Value<string>("Name"),
                InstanceType = row.Value<string>("InstanceType"),
                State = row.Value<string>("State"),
                Region = row.Value<string>("Region"),
                RegionCode = row.Value<string>("RegionCode"),
                AvailabilityZone = row.Value<string>("AvailabilityZone"),
                PrivateIpAddress = row.Value<string>("PrivateIpAddress"),
                PublicIpAddress = row.Value<string>("PublicIpAddress"),
                LastChanged = row.Value<System.DateTime>("LastChanged")
            };
        }
    }
}
