using System;
using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads the AWS inventory the scanning service writes (its EF maps of AWS.EC2): VPCs
    /// (ast.awsContainers), subnets, EC2 instances (aws.EC2Instance), security groups and their
    /// rules, volumes, elastic GPUs, network interfaces, tags, AMIs and dedicated hosts.
    /// Every part can be read for one instance or for all instances of one VPC.
    /// </summary>
    public class AwsRepository
    {
        private const string ContainerSelect = @"SELECT c.awsContainerId, c.assetId, tblAssets.AssetName, c.type, c.isDefault, c.containerState, c.vpcId,
    c.regionName, c.regionCode, c.instanceTenancy, c.lastChanged
FROM ast.awsContainers c INNER JOIN tblAssets ON tblAssets.AssetID = c.assetId";

        private const string InstanceSelect = @"SELECT i.Id, i.AwsContainerId, i.AwsSubnetId, i.AmiId, i.HostId, i.AssetId, tblAssets.AssetName, i.InstanceId,
    i.Name, i.InstanceType, i.State, i.Region, i.RegionCode, i.AvailabilityZone, i.PrivateIpAddress, i.PublicIpAddress, i.LastChanged
FROM aws.EC2Instance i INNER JOIN tblAssets ON tblAssets.AssetID = i.AssetId";

        // The parts of instances are read for one instance (@instanceId) or for all instances
        // of one VPC (@containerId).
        private const string ByInstance = " WHERE i.Id = @instanceId";
        private const string ByContainer = " WHERE i.AwsContainerId = @containerId";

        public DataTable GetContainerByAssetId(int assetId)
        {
            return DB.ExecuteDataset(ContainerSelect + " WHERE c.assetId = @assetId", DB.NewDBParameter("@assetId", assetId));
        }

        public DataTable GetContainers()
        {
            return DB.ExecuteDataset(ContainerSelect + " ORDER BY tblAssets.AssetName");
        }

        public DataTable GetRegions()
        {
            return DB.ExecuteDataset("SELECT ID, Code, Name, Icon FROM dbo.AwsRegion ORDER BY Name");
        }

        public DataTable GetSubnetsByContainerId(int containerId)
        {
            return DB.ExecuteDataset(@"SELECT SubnetId, AwsContainerId, AwsId, AvailabilityZone, AvailableIpAddressCount, CidrBlock, IsDefaultForAz,
    IsMapPublicIpOnLaunch, State, VpcId, LastChanged
FROM dbo.Subnet WHERE AwsContainerId = @containerId ORDER BY AwsId", DB.NewDBParameter("@containerId", containerId));
        }

        public DataTable GetSubnetIpv6CidrBlocksByContainerId(int containerId)
        {
            return DB.ExecuteDataset(@"SELECT b.SubnetIpv6CidrId, b.SubnetId, b.Ipv6CidrBlock, b.LastChanged
FROM dbo.SubnetIpv6Cidr b INNER JOIN dbo.Subnet s ON s.SubnetId = b.SubnetId
WHERE s.AwsContainerId = @containerId ORDER BY b.Ipv6CidrBlock", DB.NewDBParameter("@containerId", containerId));
        }

        public DataTable GetInstanceByAssetId(int assetId)
        {
            return DB.ExecuteDataset(InstanceSelect + " WHERE i.AssetId = @assetId", DB.NewDBParameter("@assetId", assetId));
        }

        public DataTable GetInstancesByContainerId(int containerId)
        {
            return DB.ExecuteDataset(InstanceSelect + ByContainer + " ORDER BY tblAssets.AssetName", DB.NewDBParameter("@containerId", containerId));
        }

        public int GetContainerIdOfInstance(int instanceId)
        {
            object containerId = DB.ExecuteScalar("SELECT AwsContainerId FROM aws.EC2Instance WHERE Id = @instanceId", DB.NewDBParameter("@instanceId", instanceId));
            return containerId == null || containerId == DBNull.Value ? 0 : Convert.ToInt32(containerId);
        }

        public DataTable GetSecurityGroupsByContainerId(int containerId)
        {
            return DB.ExecuteDataset(@"SELECT id, awscontainerid, groupid, name, ownerid, description, lastchanged
FROM dbo.core_securitygroup WHERE awscontainerid = @containerId ORDER BY name", DB.NewDBParameter("@containerId", containerId));
        }

        public DataTable GetSecurityGroupPermissionsByContainerId(int containerId)
        {
            return DB.ExecuteDataset(@"SELECT p.SecurityGroupPermissionId, p.SecurityGroupId, p.FromPort, p.ToPort, p.IpProtocol, p.IsInbound, p.LastChanged
FROM dbo.SecurityGroupPermission p INNER JOIN dbo.core_securitygroup g ON g.id = p.SecurityGroupId
WHERE g.awscontainerid = @containerId", DB.NewDBParameter("@containerId", containerId));
        }

        public DataTable GetSecurityGroupPermissionIpRangesByContainerId(int containerId)
        {
            return DB.ExecuteDataset(@"SELECT r.id, r.awssecuritygrouppermissionid, r.cidrip, r.description
FROM dbo.core_securitygrouppermissionipranges r
INNER JOIN dbo.SecurityGroupPermission p ON p.SecurityGroupPermissionId = r.awssecuritygrouppermissionid
INNER JOIN dbo.core_securitygroup g ON g.id = p.SecurityGroupId
WHERE g.awscontainerid = @containerId", DB.NewDBParameter("@containerId", containerId));
        }

        /// <summary>
        /// The links of instances to security groups: the join table EF names after the
        /// many-to-many of Instance.SecurityGroups.
        /// </summary>
        public DataTable GetInstanceSecurityGroups(int? instanceId, int? containerId)
        {
            return ReadInstanceParts(@"SELECT isg.Instance_Id, isg.SecurityGroup_Id
FROM dbo.InstanceSecurityGroup isg INNER JOIN aws.EC2Instance i ON i.Id = isg.Instance_Id", instanceId, containerId);
        }

        public DataTable GetVolumes(int? instanceId, int? containerId)
        {
            return ReadInstanceParts(@"SELECT v.Id, v.AwsInstanceId, v.VolumeId, v.Size, v.Status, v.VolumeType
FROM dbo.Volume v INNER JOIN aws.EC2Instance i ON i.Id = v.AwsInstanceId", instanceId, containerId);
        }

        public DataTable GetElasticGpus(int? instanceId, int? containerId)
        {
            return ReadInstanceParts(@"SELECT g.awsElasticGpuId, g.awsInstanceId, g.elasticGpuId, g.type, g.state
FROM ast.awsElasticGpus g INNER JOIN aws.EC2Instance i ON i.Id = g.awsInstanceId", instanceId, containerId);
        }

        public DataTable GetNetworkInterfaces(int? instanceId, int? containerId)
        {
            return ReadInstanceParts(@"SELECT n.RelAwsNetworkInterfaceId, n.RelAwsInstanceId, n.NetworkInterfaceId, n.MacAddress, n.PrivateDnsName,
    n.PrivateIpAddress, n.Status
FROM dbo.EntAwsNetworkInterfaces n INNER JOIN aws.EC2Instance i ON i.Id = n.RelAwsInstanceId", instanceId, containerId);
        }

        public DataTable GetIpAddresses(int? instanceId, int? containerId)
        {
            return ReadInstanceParts(@"SELECT a.RelAwsNetworkInterfaceId, a.IpAddress
FROM dbo.EntAwsIpAddresses a
INNER JOIN dbo.EntAwsNetworkInterfaces n ON n.RelAwsNetworkInterfaceId = a.RelAwsNetworkInterfaceId
INNER JOIN aws.EC2Instance i ON i.Id = n.RelAwsInstanceId", instanceId, containerId);
        }

        public DataTable GetAmiById(int amiId)
        {
            return DB.ExecuteDataset("SELECT ID, ImageID, Name FROM dbo.Ami WHERE ID = @amiId", DB.NewDBParameter("@amiId", amiId));
        }

        public DataTable GetHostById(int hostId)
        {
            return DB.ExecuteDataset("SELECT Id, HostID, InstanceType, State FROM ec2.Host WHERE Id = @hostId", DB.NewDBParameter("@hostId", hostId));
        }

        /// <summary>
        /// The instance of an asset as the instance section lists it, one field per column.
        /// </summary>
        public DataTable GetInstanceDetailsByAssetId(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT InstanceId, Name, InstanceType, State, StateReason, StateTransitionReason, Architecture, Platform, Hypervisor,
    VirtualizationType, ImageId, Kernel, RamdiskId, KeyName, LaunchTime, LifeCycle, Environment, CoreCount, ThreadsPerCore, CpuCredits,
    Region, RegionCode, AvailabilityZone, GroupName, PrivateDnsName, PrivateIpAddress, PublicDnsName, PublicIpAddress, RootDeviceName,
    RootDeviceType, SourceDestCheck, SriovNetSupport, EnaSupport, InstanceProfileArn, InstanceProfileId, LastChanged
FROM aws.EC2Instance WHERE AssetId = @assetId", DB.NewDBParameter("@assetId", assetId));
        }

        public DataTable GetAmiDetailsById(int? amiId)
        {
            return DB.ExecuteDataset(@"SELECT ID AS AWSAmiId, ImageID, Name, Description, Architecture, CreationDate, EnaSupport, ImageLocation,
    ImageOwnerAlias, ImageType, OwnerId, [Public], State, StateReason, Platform, Hypervisor, RootDeviceName, RootDeviceType,
    SriovNetSupport, VirtualizationType
FROM dbo.Ami WHERE ID = @amiId", DB.NewDBParameter("@amiId", amiId));
        }

        public DataTable GetHostDetailsById(int? hostId)
        {
            return DB.ExecuteDataset(@"SELECT Id AS AWSHostId, HostID, InstanceType, State, AvailabilityZone, AutoPlacement, Sockets, Cores, TotalVCpus,
    AvailableVCpus, TotalCapacity, AvailableCapacity, ReleaseTime, LastChanged
FROM ec2.Host WHERE Id = @hostId", DB.NewDBParameter("@hostId", hostId));
        }

        public DataTable GetTagDetailsByInstanceId(int instanceId)
        {
            return DB.ExecuteDataset("SELECT [Key], [Value] FROM dbo.Tag WHERE AwsInstanceId = @instanceId ORDER BY [Key]", DB.NewDBParameter("@instanceId", instanceId));
        }

        /// <summary>
        /// The volumes of an instance as the volume section lists them; Size is in bytes.
        /// </summary>
        public DataTable GetVolumeDetailsByInstanceId(int instanceId)
        {
            return DB.ExecuteDataset(@"SELECT VolumeId, VolumeType, CAST(Size AS bigint) * 1073741824 AS Size, Iops, Status AS State, AttachmentState,
    AttachTime, AvailabilityZone, IsEncrypted, KmsKeyId, IsDeleteOnTermination, CreationDate, LastChanged
FROM dbo.Volume WHERE AwsInstanceId = @instanceId ORDER BY VolumeId", DB.NewDBParameter("@instanceId", instanceId));
        }

        public DataTable GetNetworkInterfaceDetailsByInstanceId(int instanceId)
        {
            return DB.ExecuteDataset(@"SELECT NetworkInterfaceId, Description, InterfaceType, MacAddress, PrivateIpAddress, PrivateDnsName AS PrivateDns,
    SubnetId, AvailabilityZone, Status, AttachTime, IsSourceDestChecked, IsDeleteOnTermination, OwnerId, RequesterId, IsRequesterManaged,
    LastChanged
FROM dbo.EntAwsNetworkInterfaces WHERE RelAwsInstanceId = @instanceId ORDER BY NetworkInterfaceId", DB.NewDBParameter("@instanceId", instanceId));
        }

        /// <summary>
        /// The instances of a VPC as the instance list shows them; AssetId links each name to
        /// its asset.
        /// </summary>
        public DataTable GetInstanceDetailsByContainerId(int containerId)
        {
            return DB.ExecuteDataset(@"SELECT i.AssetId, COALESCE(i.Name, tblAssets.AssetName) AS Name, i.InstanceId, i.InstanceType, i.State,
    i.ImageId AS AMIGroupID, i.AvailabilityZone, i.PrivateIpAddress, i.PublicIpAddress, i.LaunchTime, i.LastChanged
FROM aws.EC2Instance i INNER JOIN tblAssets ON tblAssets.AssetID = i.AssetId
WHERE i.AwsContainerId = @containerId ORDER BY Name", DB.NewDBParameter("@containerId", containerId));
        }

        public DataTable GetSecurityGroupDetailsByContainerId(int containerId)
        {
            return DB.ExecuteDataset(@"SELECT groupid AS GroupId, name AS Name, description AS Description, ownerid AS OwnerId, lastchanged AS LastChanged
FROM dbo.core_securitygroup WHERE awscontainerid = @containerId ORDER BY name", DB.NewDBParameter("@containerId", containerId));
        }

        private static DataTable ReadInstanceParts(string select, int? instanceId, int? containerId)
        {
            if (instanceId.HasValue)
            {
                return DB.ExecuteDataset(select + ByInstance, DB.NewDBParameter("@instanceId", instanceId.Value));
            }
            return DB.ExecuteDataset(select + ByContainer, DB.NewDBParameter("@containerId", containerId));
        }
    }
}
