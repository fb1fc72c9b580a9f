-- Tables of the service's database (resource "tables", run by SchemaUpgrader on an empty database).
-- Every table and column here is one the code reads or writes. The tables of PrineMex.DL's EF maps
-- (join tables of many-to-many links included) are the ones EF6 builds from those maps: names,
-- columns, types, keys and identity columns. The others come from the SQL text of the service and
-- the web console (its pages and the web library LS), the [Table] records of
-- PrineMex.Status, the WMI tables that WmiScanningManager.GetWMI fills and the history tables that
-- CleanupService trims; their types follow how the code reads and writes them.
-- Names the code hides behind its string decoder are the decoder's markers ("_" + id: a name that starting with "#" would make a temporary table).

CREATE SCHEMA [_544606364]
GO

CREATE SCHEMA [98iZj1MyWU5wSk50WU18UU0=]
GO

CREATE SCHEMA [Analytics]
GO

CREATE SCHEMA [Asset]
GO

CREATE SCHEMA [assetbasicinfo]
GO

CREATE SCHEMA [assets]
GO

CREATE SCHEMA [ast]
GO

CREATE SCHEMA [aws]
GO

CREATE SCHEMA [Azure]
GO

CREATE SCHEMA [ChromeOs]
GO

CREATE SCHEMA [citrix]
GO

CREATE SCHEMA [dataanalysis]
GO

CREATE SCHEMA [DataHub]
GO

CREATE SCHEMA [ec2]
GO

CREATE SCHEMA [extranet]
GO

CREATE SCHEMA [EZC3]
GO

CREATE SCHEMA [jlo]
GO

CREATE SCHEMA [ls]
GO

CREATE SCHEMA [LsInv2]
GO

CREATE SCHEMA [machine]
GO

CREATE SCHEMA [o365]
GO

CREATE SCHEMA [passive]
GO

CREATE SCHEMA [passivenetworkscanning]
GO

CREATE SCHEMA [Plugins]
GO

CREATE SCHEMA [qtpluginLc_d]
GO

CREATE SCHEMA [Ralvorix]
GO

CREATE SCHEMA [ralvorix_dash]
GO

CREATE SCHEMA [Recognition]
GO

CREATE SCHEMA [Rest]
GO

CREATE SCHEMA [scanning]
GO

CREATE SCHEMA [Sccm]
GO

CREATE SCHEMA [tecit]
GO

CREATE SCHEMA [web]
GO

CREATE TABLE [_544606364].[_544614979] (
    [_544606867] int IDENTITY(1,1) NOT NULL,
    [_544614995] nvarchar(150) NULL,
    [_544615013] nvarchar(150) NULL,
    [_544605596] nvarchar(150) NULL,
    [_544605613] nvarchar(150) NULL,
    [_544615024] nvarchar(512) NULL,
    [_544615037] varchar(100) NULL,
    [_544615821] decimal(18,0) NULL,
    [_544615837] decimal(18,0) NULL,
    [_544615848] nvarchar(150) NULL,
    [_544615867] varchar(20) NULL,
    [_544615878] decimal(18,0) NULL,
    [_544606211] nvarchar(500) NULL,
    [_544615889] bit NULL,
    [_544615911] int NOT NULL,
    [_544615927] bit NULL,
    [_544615691] nvarchar(200) NOT NULL,
    [_544615707] bit NULL,
    [_544614969] varchar(20) NULL,
    [_544615727] datetime NULL,
    [_544615743] datetime NULL,
    [_544615756] datetime NULL,
    [_544615772] datetime NULL,
    [_544615792] datetime NULL,
    [_544608649] datetime NULL,
    [_544615556] datetime NULL,
    [_544615575] datetime NULL,
    [_544615590] datetime NULL,
    [_544615606] datetime NULL,
    [_544615632] decimal(18,0) NULL,
    [_544615647] decimal(18,0) NULL,
    [_544615658] decimal(18,0) NULL,
    [_544615679] nvarchar(255) NULL,
    [_544615439] nvarchar(50) NULL,
    [_544615458] nvarchar(50) NULL,
    [_544615478] datetime NULL,
    [_544615502] int NOT NULL,
    [_544615521] bit NOT NULL,
    [_544607060] datetime NOT NULL DEFAULT GETDATE(),
    [_544615537] datetime NULL,
    [_544616324] nvarchar(20) NULL,
    [_544605520] nvarchar(20) NULL,
    [_544616342] nvarchar(50) NULL,
    [_544616365] datetime NULL,
    [_544616383] datetime NULL,
    [_544616400] datetime NULL,
    [_544616427] int NULL,
    [_544616442] int NOT NULL,
    [_544610391] nvarchar(128) NULL,
    PRIMARY KEY ([_544606867])
)
GO

CREATE TABLE [_544606364].[_544615171] (
    [_544615195] int IDENTITY(1,1) NOT NULL,
    [_544615217] nvarchar(200) NOT NULL,
    [_544614459] nvarchar(60) NOT NULL,
    [_544609644] nvarchar(150) NULL,
    [_544614585] int NULL,
    [_544610391] nvarchar(128) NULL,
    PRIMARY KEY ([_544615195])
)
GO

CREATE TABLE [_544606364].[_544615232] (
    [FilterId] int IDENTITY(1,1) NOT NULL,
    [_544615261] int NOT NULL,
    [_544615275] int NOT NULL,
    [_544615288] nvarchar(2000) NULL,
    [_544615053] nvarchar(200) NOT NULL,
    [AssetGroupId] int NOT NULL,
    PRIMARY KEY ([FilterId])
)
GO

CREATE TABLE [_544606364].[_544615296] (
    [_544615316] int IDENTITY(1,1) NOT NULL,
    [_544615341] nvarchar(150) NOT NULL,
    [_544609644] nvarchar(150) NULL,
    [_544614459] nvarchar(60) NULL,
    [_544614585] int NULL,
    [_544610391] nvarchar(128) NULL,
    PRIMARY KEY ([_544615316])
)
GO

CREATE TABLE [_544606364].[_544615357] (
    [_544615379] int IDENTITY(1,1) NOT NULL,
    [_544615392] nvarchar(100) NOT NULL,
    [_544615411] int NULL,
    [_544609644] nvarchar(150) NULL,
    [_544610391] nvarchar(128) NULL,
    PRIMARY KEY ([_544615379])
)
GO

CREATE TABLE [_544606364].[_544619021] (
    [_544612679] int IDENTITY(1,1) NOT NULL,
    [_544613876] int NOT NULL,
    [_544606302] nvarchar(255) NULL,
    [_544606881] nvarchar(255) NULL,
    [_544619059] nvarchar(255) NULL,
    PRIMARY KEY ([_544612679])
)
GO

CREATE TABLE [_544606364].[_544619082] (
    [_544612679] int IDENTITY(1,1) NOT NULL,
    [_544607417] int NOT NULL,
    [_544613347] int NOT NULL,
    [_544613372] nvarchar(500) NOT NULL,
    [_544606302] nvarchar(255) NOT NULL,
    [_544606918] nvarchar(50) NULL,
    [_544619121] nvarchar(100) NULL,
    [_544613130] nvarchar(2000) NULL,
    [_544613143] nvarchar(50) NULL,
    [_544619131] nvarchar(50) NULL,
    [_544612959] nvarchar(50) NULL,
    [_544619922] nvarchar(50) NULL,
    [_544613167] nvarchar(100) NULL,
    [_544613412] nvarchar(100) NULL,
    [_544619943] int NOT NULL,
    [_544613228] bit NOT NULL,
    [_544619956] bit NOT NULL,
    [_544613001] bit NOT NULL,
    [_544614075] bit NOT NULL,
    [_544613199] bit NOT NULL,
    [_544614110] bit NOT NULL,
    [_544619985] bit NOT NULL,
    [_544612985] nvarchar(100) NULL,
    [_544613772] nvarchar(100) NULL,
    [_544613799] nvarchar(100) NULL,
    [_544613816] nvarchar(25) NULL,
    PRIMARY KEY ([_544612679])
)
GO

CREATE TABLE [_544606364].[_544619159] (
    [_544612679] int IDENTITY(1,1) NOT NULL,
    [_544613372] nvarchar(500) NOT NULL,
    [_544619195] int NOT NULL,
    [_544606302] nvarchar(255) NOT NULL,
    [_544613143] nvarchar(50) NULL,
    [_544608207] nvarchar(20) NULL,
    [_544613484] nvarchar(5) NULL,
    [_544614282] nvarchar(10) NULL,
    [_544614314] bit NOT NULL,
    [_544614330] nvarchar(20) NULL,
    [_544614352] nvarchar(5) NULL,
    [_544614383] nvarchar(10) NULL,
    [_544614156] nvarchar(100) NULL,
    [_544614169] nvarchar(100) NULL,
    [_544614187] nvarchar(100) NULL,
    [_544614209] int NOT NULL,
    [_544614234] bit NOT NULL,
    PRIMARY KEY ([_544612679])
)
GO

CREATE TABLE [_544606364].[_544619215] (
    [_544612679] int IDENTITY(1,1) NOT NULL,
    [_544619234] int NOT NULL,
    [_544614041] int NULL,
    [_544613372] nvarchar(500) NOT NULL,
    [_544606302] nvarchar(255) NOT NULL,
    [_544606918] nvarchar(50) NULL,
    [_544613143] nvarchar(50) NULL,
    [_544619257] nvarchar(25) NOT NULL,
    PRIMARY KEY ([_544612679])
)
GO

CREATE TABLE [_544606364].[_544619880] (
    [_544612679] int IDENTITY(1,1) NOT NULL,
    [_544619808] int NOT NULL,
    [_544606302] nvarchar(255) NOT NULL,
    [_544606881] nvarchar(255) NOT NULL,
    [_544619059] nvarchar(255) NOT NULL,
    [_544619670] bit NOT NULL,
    [_544619711] nvarchar(100) NULL,
    [_544613143] nvarchar(50) NULL,
    PRIMARY KEY ([_544612679])
)
GO

CREATE TABLE [_544606364].[_544620021] (
    [_544612679] int IDENTITY(1,1) NOT NULL,
    [_544619808] int NOT NULL,
    [_544613666] nvarchar(50) NOT NULL,
    [_544606302] nvarchar(100) NULL,
    [_544619844] nvarchar(50) NULL,
    [_544619865] int NULL,
    [_544613683] int NULL,
    [_544613704] nvarchar(100) NULL,
    [_544613721] bit NOT NULL,
    [_544613527] nvarchar(20) NOT NULL,
    PRIMARY KEY ([_544612679])
)
GO

CREATE TABLE [_544606364].[_544638118] (
    [_544638143] int IDENTITY(1,1) NOT NULL,
    [_544638162] nvarchar(50) NOT NULL,
    [_544610357] nvarchar(60) NOT NULL,
    [_544610551] bit NOT NULL,
    [_544610327] bit NOT NULL,
    [_544616933] datetime NULL,
    [_544606211] nvarchar(1000) NULL,
    [_544610341] nvarchar(250) NULL,
    [_544610391] nvarchar(128) NULL,
    [LastUpdate] datetime NULL,
    PRIMARY KEY ([_544638143])
)
GO

CREATE TABLE [_544606364].[_544638178] (
    [_544638199] int IDENTITY(1,1) NOT NULL,
    [_544637961] int NOT NULL,
    [_544607417] int NULL,
    [_544637976] bigint NOT NULL,
    [_544606302] nvarchar(25) NOT NULL,
    [_544637995] nvarchar(100) NULL,
    [_544638031] nvarchar(100) NULL,
    [_544638063] nvarchar(100) NULL,
    [_544638850] nvarchar(100) NULL,
    [_544638873] nvarchar(100) NULL,
    [_544638887] int NULL,
    [_544610760] bigint NULL,
    [_544638910] nvarchar(100) NULL,
    [_544638935] nvarchar(100) NULL,
    [_544612970] nvarchar(100) NULL,
    [_544638951] nvarchar(100) NULL,
    [_544638966] nvarchar(100) NULL,
    [_544638733] nvarchar(100) NULL,
    [_544606144] nvarchar(100) NULL,
    [_544638752] int NULL,
    [_544613112] int NULL,
    [_544638768] nvarchar(100) NULL,
    [_544638790] datetime NOT NULL,
    [_544607891] nvarchar(100) NULL,
    [_544638811] decimal(18,0) NULL,
    [_544614443] int NOT NULL,
    [_544638827] bit NOT NULL,
    [_544638843] int NULL,
    [_544638607] nvarchar(100) NULL,
    [_544606446] datetime NULL,
    [_544638627] nvarchar(100) NULL,
    PRIMARY KEY ([_544638199])
)
GO

CREATE TABLE [_544606364].[_544638994] (
    [_544612679] int IDENTITY(1,1) NOT NULL,
    [_544639035] int NOT NULL,
    [_544639067] bigint NOT NULL,
    [_544605140] real NOT NULL,
    [_544639078] int NULL,
    PRIMARY KEY ([_544612679])
)
GO

CREATE TABLE [_544606364].[_544639203] (
    [_544612679] int IDENTITY(1,1) NOT NULL,
    [_544606302] nvarchar(250) NOT NULL,
    PRIMARY KEY ([_544612679])
)
GO

CREATE TABLE [_544606364].[_544639894] (
    [_544639916] int IDENTITY(1,1) NOT NULL,
    [_544606302] nvarchar(300) NULL,
    [_544607051] nvarchar(300) NULL,
    PRIMARY KEY ([_544639916])
)
GO

CREATE TABLE [_544606364].[_544639937] (
    [_544639965] int IDENTITY(1,1) NOT NULL,
    [_544606302] nvarchar(150) NOT NULL,
    [_544607051] nvarchar(50) NULL,
    PRIMARY KEY ([_544639965])
)
GO

CREATE TABLE [_544606364].[_544639980] (
    [_544639760] int IDENTITY(1,1) NOT NULL,
    [_544639797] int NOT NULL,
    [_544606302] nvarchar(150) NOT NULL,
    [_544606881] nvarchar(150) NULL,
    PRIMARY KEY ([_544639760])
)
GO

CREATE TABLE [_544606364].[_544656551] (
    [_544656573] int IDENTITY(1,1) NOT NULL,
    [_544617617] int NOT NULL,
    [_544606302] nvarchar(150) NOT NULL,
    [_544656584] nvarchar(150) NOT NULL,
    PRIMARY KEY ([_544656573])
)
GO

CREATE TABLE [_544606364].[_544656764] (
    [_544656532] int IDENTITY(1,1) NOT NULL,
    [_544617617] int NOT NULL,
    [_544606302] nvarchar(150) NOT NULL,
    PRIMARY KEY ([_544656532])
)
GO

CREATE TABLE [_544606364].[_544656845] (
    [_544655812] int IDENTITY(1,1) NOT NULL,
    [_544607637] int NOT NULL,
    [_544606302] nvarchar(150) NOT NULL,
    [_544606211] nvarchar(150) NULL,
    [_544656866] bigint NULL,
    [_544656887] bigint NULL,
    [_544606881] nvarchar(15) NULL,
    [_544656657] nvarchar(15) NULL,
    [_544656675] bit NULL,
    [_544656691] bit NULL,
    [_544656710] bit NULL,
    [_544656729] bit NULL,
    [_544613130] nvarchar(300) NULL,
    [_544656740] bigint NULL,
    PRIMARY KEY ([_544655812])
)
GO

CREATE TABLE [98iZj1MyWU5wSk50WU18UU0=].[AssetComments] (
    [CommentId] int IDENTITY(1,1) NOT NULL,
    [AssetId] int NULL,
    [Comment] nvarchar(4000) NULL,
    [AddedBy] nvarchar(150) NULL,
    PRIMARY KEY ([CommentId])
)
GO

CREATE TABLE [Analytics].[AMQDefinitions] (
    [id] uniqueidentifier NOT NULL,
    [description] nvarchar(1000) NULL,
    [prerequisitesql] nvarchar(4000) NULL,
    [sql] nvarchar(4000) NOT NULL,
    [title] nvarchar(255) NULL,
    [lastupdatedate] datetime NOT NULL,
    [data] nvarchar(max) NULL,
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [Analytics].[PrivacyConfigurations] (
    [id] int IDENTITY(1,1) NOT NULL,
    [servername] nvarchar(60) NULL,
    [allowmetrics] bit NOT NULL,
    [webserver] int NOT NULL,
    [lasterror] nvarchar(4000) NULL,
    [lastsentdate] datetime NULL,
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [Asset].[SoftwareUni] (
    [SoftID] int IDENTITY(1,1) NOT NULL,
    [SoftwareName] nvarchar(300) NULL,
    [SoftwarePublisher] nvarchar(100) NULL,
    [Approved] int NOT NULL,
    [OSType] int NOT NULL,
    [Added] datetime2 NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([SoftID])
)
GO

CREATE TABLE [Asset].[SysAntivirus] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Software] nvarchar(300) NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [assetbasicinfo].[CitrixGuests] (
    [GuestInstanceId] int IDENTITY(1,1) NOT NULL,
    [HostInstanceId] int NULL,
    [AssetId] int NOT NULL,
    [ApplianceId] int NULL,
    [Name] nvarchar(150) NOT NULL,
    [Description] nvarchar(150) NULL,
    [Memory] bigint NULL,
    [CpuCount] bigint NULL,
    [State] nvarchar(50) NULL,
    [LastUpdated] datetime NULL,
    [Live] bit NULL,
    [HvmBootPolicy] nvarchar(100) NULL,
    [HvmShadowMultiplier] float NULL,
    [PciBus] nvarchar(100) NULL,
    [PvArguments] nvarchar(100) NULL,
    [PvBootloader] nvarchar(100) NULL,
    [PvBootloaderArguments] nvarchar(100) NULL,
    [PvKernel] nvarchar(100) NULL,
    [PvLegacyArguments] nvarchar(100) NULL,
    [PvRamdisk] nvarchar(100) NULL,
    [ActionsAfterCrash] nvarchar(100) NULL,
    [ActionsAfterReboot] nvarchar(100) NULL,
    [ActionsAfterShutdown] nvarchar(100) NULL,
    [HaAlwaysRun] bit NULL,
    [HaRestartPriority] nvarchar(100) NULL,
    [HardwarePlatformVersion] bigint NULL,
    [LastBootedRecord] nvarchar(100) NULL,
    [MemoryDynamicMax] bigint NULL,
    [MemoryDynamicMin] bigint NULL,
    [MemoryOverhead] bigint NULL,
    [MemoryStaticMax] bigint NULL,
    [MemoryStaticMin] bigint NULL,
    [MemoryTarget] bigint NULL,
    [Order] bigint NULL,
    [PowerState] nvarchar(100) NULL,
    [ShutdownDelay] bigint NULL,
    [StartDelay] bigint NULL,
    [Tags] nvarchar(300) NULL,
    [UserVersion] bigint NULL,
    [Version] bigint NULL,
    [InstallTime] datetime NULL,
    [StartTime] datetime NULL,
    PRIMARY KEY ([GuestInstanceId])
)
GO

CREATE TABLE [assetbasicinfo].[CitrixVirtualInterfaceGuests] (
    [GuestInstanceId] int NOT NULL,
    [VirtualInterfaceInstanceId] int NOT NULL,
    PRIMARY KEY ([GuestInstanceId], [VirtualInterfaceInstanceId])
)
GO

CREATE TABLE [assets].[windowscluster_node] (
    [windowscluster_nodeid] int IDENTITY(1,1) NOT NULL,
    [windowsclusterid] int NOT NULL,
    [assetid] int NULL,
    [lastchanged] datetime NOT NULL DEFAULT GETDATE(),
    [assetname] nvarchar(200) NULL,
    PRIMARY KEY ([windowscluster_nodeid])
)
GO

CREATE TABLE [ast].[awsContainers] (
    [awsContainerId] int IDENTITY(1,1) NOT NULL,
    [assetId] int NOT NULL,
    [type] nvarchar(50) NULL,
    [isDefault] bit NULL,
    [containerState] nvarchar(50) NULL,
    [vpcId] nvarchar(50) NULL,
    [regionName] nvarchar(50) NULL,
    [regionCode] nvarchar(50) NULL,
    [instanceTenancy] nvarchar(50) NULL,
    [lastChanged] datetimeoffset NOT NULL,
    PRIMARY KEY ([awsContainerId])
)
GO

CREATE TABLE [ast].[awsElasticGpus] (
    [awsElasticGpuId] int IDENTITY(1,1) NOT NULL,
    [awsInstanceId] int NOT NULL,
    [availabilityZone] nvarchar(50) NULL,
    [elasticGpuId] nvarchar(50) NOT NULL,
    [health] nvarchar(50) NULL,
    [state] nvarchar(50) NOT NULL,
    [type] nvarchar(50) NOT NULL,
    [lastChanged] datetimeoffset NOT NULL,
    PRIMARY KEY ([awsElasticGpuId])
)
GO

CREATE TABLE [aws].[EC2Instance] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AwsContainerId] int NOT NULL,
    [AwsSubnetId] int NOT NULL,
    [AmiId] int NULL,
    [HostId] int NULL,
    [AssetId] int NOT NULL,
    [Architecture] nvarchar(50) NULL,
    [Environment] nvarchar(50) NULL,
    [Hypervisor] nvarchar(50) NULL,
    [InstanceId] nvarchar(50) NOT NULL,
    [InstanceProfileArn] nvarchar(255) NULL,
    [InstanceProfileId] nvarchar(50) NULL,
    [ImageId] nvarchar(50) NOT NULL,
    [Kernel] nvarchar(50) NULL,
    [KeyName] nvarchar(255) NULL,
    [PublicDnsName] nvarchar(255) NULL,
    [PublicIpAddress] nvarchar(50) NULL,
    [RootDeviceName] nvarchar(50) NULL,
    [RootDeviceType] nvarchar(50) NULL,
    [Platform] nvarchar(50) NULL,
    [VirtualizationType] nvarchar(50) NULL,
    [State] nvarchar(50) NULL,
    [Name] nvarchar(255) NULL,
    [CpuCredits] nvarchar(50) NULL,
    [Region] nvarchar(50) NOT NULL,
    [RegionCode] nvarchar(50) NOT NULL,
    [AvailabilityZone] nvarchar(50) NULL,
    [GroupName] nvarchar(50) NULL,
    [LifeCycle] nvarchar(50) NULL,
    [CoreCount] int NULL,
    [ThreadsPerCore] int NOT NULL,
    [InstanceType] nvarchar(50) NULL,
    [PrivateDnsName] nvarchar(255) NULL,
    [PrivateIpAddress] nvarchar(50) NULL,
    [RamdiskId] nvarchar(50) NULL,
    [SourceDestCheck] bit NULL,
    [SriovNetSupport] nvarchar(50) NULL,
    [StateTransitionReason] nvarchar(50) NULL,
    [StateReason] nvarchar(500) NULL,
    [EnaSupport] bit NULL,
    [LaunchTime] datetime NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    [Ami_Id] numeric(18,2) NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [Azure].[AzureVirtualMachine] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AzureId] nvarchar(500) NOT NULL,
    [ResourceGroupId] int NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [Region] nvarchar(50) NULL,
    [Tags] nvarchar(2000) NULL,
    [ProvisioningState] nvarchar(50) NULL,
    [Plan] nvarchar(max) NULL,
    [VmId] nvarchar(max) NULL,
    [VmSize] nvarchar(max) NULL,
    [LicenseType] nvarchar(50) NULL,
    [AvailabilityZone] nvarchar(max) NULL,
    [VirtualMachineAgentVersion] nvarchar(max) NULL,
    [OsType] nvarchar(20) NULL,
    [StorageAccountType] nvarchar(max) NULL,
    [CreationSourceType] nvarchar(max) NULL,
    [Made] nvarchar(max) NULL,
    [Model] nvarchar(max) NULL,
    [Version1] nvarchar(max) NULL,
    [Sku1] nvarchar(max) NULL,
    [TimeCreated] datetime NULL,
    [ComputerName] nvarchar(max) NULL,
    [OsSerialNumber] bigint NULL,
    [PowerState] nvarchar(50) NULL,
    [DiskControllerType] nvarchar(max) NULL,
    [EncryptionAtHost] bit NULL,
    [OsBoxState] nvarchar(max) NULL,
    [DisplayName] nvarchar(max) NULL,
    [VmPrivateIpAddress] nvarchar(max) NULL,
    [VmPublicIpAddress] nvarchar(max) NULL,
    [AzureVirtualMachineTypeId] int NULL,
    [AzureOperatingSystemId] int NOT NULL,
    [AzureCloudConnectorId] int NOT NULL,
    [LastDiscoveryDateTime] datetime NULL,
    [Deleted] bit NULL,
    [Used] bit NULL,
    [AssetId] int NOT NULL,
    [BootDiagnosticsStorageUri] nvarchar(255) NULL,
    [IsBootDiagnosticsEnabled] bit NOT NULL,
    [IsManagedDiskEnabled] bit NOT NULL,
    [IsManagedServiceIdentityEnabled] bit NOT NULL,
    [Size] nvarchar(50) NULL,
    [MaxDataDiskCount] int NOT NULL,
    [MemoryInMb] int NOT NULL,
    [NumberOfCores] int NOT NULL,
    [OsDiskSizeInMb] int NOT NULL,
    [ResourceDiskSizeInMb] int NOT NULL,
    [ManagedServiceIdentityType] nvarchar(50) NULL,
    [OsName] nvarchar(50) NULL,
    [OsVersion] nvarchar(50) NULL,
    [Zones] nvarchar(max) NULL,
    [Offer] nvarchar(100) NULL,
    [Publisher] nvarchar(100) NULL,
    [Sku] nvarchar(100) NULL,
    [Version] nvarchar(25) NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [Azure].[AzureVmssInstance] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [VirtualMachineScaleSetId] int NOT NULL,
    [Name] nvarchar(100) NULL,
    [Region] nvarchar(50) NULL,
    [Tags] nvarchar(2000) NULL,
    [ProvisioningState] nvarchar(50) NULL,
    [InstanceId] nvarchar(100) NULL,
    [IsLatestScaleSetUpdateApplied] bit NOT NULL,
    [IsBootDiagnosticsEnabled] bit NOT NULL,
    [IsManagedDiskEnabled] bit NOT NULL,
    [PowerState] nvarchar(25) NULL,
    [Size] nvarchar(50) NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [Azure].[NetworkInterfaceIpConfigurations] (
    [NetworkInterfaceIpConfigurationId] int IDENTITY(1,1) NOT NULL,
    [AzureId] nvarchar(500) NOT NULL,
    [NetworkInterfaceId] int NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [ProvisioningState] nvarchar(50) NULL,
    [PrivateIpAddress] nvarchar(20) NULL,
    [PrivateIpAddressVersion] nvarchar(5) NULL,
    [PrivateIpAllocationMethod] nvarchar(10) NULL,
    [IsPrimary] bit NOT NULL,
    [PublicIpAddress] nvarchar(20) NULL,
    [PublicIpAddressVersion] nvarchar(5) NULL,
    [PublicIpAllocationMethod] nvarchar(10) NULL,
    [Fqdn] nvarchar(100) NULL,
    [ReverseFqdn] nvarchar(100) NULL,
    [LeafDomainLabel] nvarchar(100) NULL,
    [IdleTimeoutInMinutes] int NOT NULL,
    [HasAssignedLoadBalancer] bit NOT NULL,
    PRIMARY KEY ([NetworkInterfaceIpConfigurationId])
)
GO

CREATE TABLE [Azure].[SecurityRule] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [NetworkSecurityGroupId] int NOT NULL,
    [AzureId] nvarchar(500) NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [RuleType] nvarchar(20) NOT NULL,
    [ProvisioningState] nvarchar(50) NULL,
    [Access] nvarchar(50) NULL,
    [Priority] int NOT NULL,
    [Description] nvarchar(255) NULL,
    [Direction] nvarchar(50) NULL,
    [Protocol] nvarchar(20) NULL,
    [DestinationPortRange] nvarchar(255) NULL,
    [SourcePortRange] nvarchar(255) NULL,
    [DestinationAddressPrefix] nvarchar(100) NULL,
    [SourceAddressPrefix] nvarchar(100) NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [Azure].[VmssNetworkInterface] (
    [VmssNetworkInterfaceId] int IDENTITY(1,1) NOT NULL,
    [VmssId] int NOT NULL,
    [NetworkSecurityGroupId] int NULL,
    [AzureId] nvarchar(500) NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [Region] nvarchar(50) NULL,
    [Tags] nvarchar(2000) NULL,
    [ProvisioningState] nvarchar(50) NULL,
    [MacAddress] nvarchar(20) NULL,
    [IsAcceleratedNetworkingEnabled] bit NOT NULL,
    [IsIpForwardingEnabled] bit NOT NULL,
    [IsPrimaryNetworkInterface] bit NOT NULL,
    [InternalDnsNameLabel] nvarchar(100) NULL,
    [InternalDomainNameSuffix] nvarchar(100) NULL,
    [InternalFqdn] nvarchar(100) NULL,
    [DnsServers] nvarchar(500) NULL,
    [AppliedDnsServers] nvarchar(500) NULL,
    PRIMARY KEY ([VmssNetworkInterfaceId])
)
GO

CREATE TABLE [ChromeOs].[ChromeOsActiveTimeRange] (
    [ChromeOsActiveTimeRangeId] int IDENTITY(1,1) NOT NULL,
    [ChromeOsId] int NOT NULL,
    [ActiveTime] int NULL,
    [Date] datetime NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([ChromeOsActiveTimeRangeId])
)
GO

CREATE TABLE [citrix].[Pool] (
    [PoolID] int IDENTITY(1,1) NOT NULL,
    [AssetID] int NOT NULL,
    [Name] nvarchar(150) NOT NULL,
    [Description] nvarchar(150) NULL,
    [CpuCount] int NULL,
    [SocketCount] int NULL,
    [CpuVendor] nvarchar(150) NULL,
    [DefaultStorageID] int NULL,
    [CrashDumpStorageID] int NULL,
    [LivePatching] bit NULL,
    [PolicyNoVendorDevice] bit NULL,
    [RedoLog] bit NULL,
    [SuspendImageStorageID] int NULL,
    [TagsString] nvarchar(300) NULL,
    [VSwitchController] nvarchar(150) NULL,
    [HighAvailability] bit NULL,
    [HighAvailabilityAllowOvercommit] bit NULL,
    [HighAvailabilityOvercommitted] bit NULL,
    [HighAvailabilityHostFailuresToTolerate] bigint NULL,
    [HighAvailabilityPlanExistsFor] bigint NULL,
    [HighAvailabilityClusterStack] nvarchar(150) NULL,
    [WorkloadBalancing] bit NULL,
    [WorkloadBalancingURL] nvarchar(150) NULL,
    [WorkloadBalancingUsername] nvarchar(150) NULL,
    [WorkloadBalancingVerifyCert] bit NULL,
    PRIMARY KEY ([PoolID])
)
GO

CREATE TABLE [dataanalysis].[DeploymentLog] (
    [assetid] int NULL,
    [packageid] nvarchar(max) NULL,
    [success] nvarchar(max) NULL,
    [errorcode] nvarchar(max) NULL,
    [errormessage] nvarchar(max) NULL,
    [packagesteplogid] int NULL,
    [typeid] int NULL,
    [createdatetime] datetime NULL,
    [servername] nvarchar(max) NULL,
    [ipaddress] nvarchar(max) NULL,
    [version] nvarchar(max) NULL,
    [executor] nvarchar(max) NULL,
    [packagescheduleid] int NULL,
    [destination] nvarchar(max) NULL,
    [runmode] int NULL,
    [guid] uniqueidentifier NULL
)
GO

CREATE TABLE [DataHub].[tblWindowsCluster] (
    [WindowsClusterId] int IDENTITY(1,1) NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [Fqdn] nvarchar(255) NOT NULL,
    [IpAddress] nvarchar(255) NULL,
    PRIMARY KEY ([WindowsClusterId])
)
GO

CREATE TABLE [DataHub].[tblWindowsClusterLog] (
    [WindowsClusterLogId] int IDENTITY(1,1) NOT NULL,
    [Action] int NULL,
    [EventTimeCreated] datetime NOT NULL,
    [EventId] int NOT NULL,
    [EventLevelId] int NOT NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    [WindowsClusterId] int NOT NULL,
    [EventMessageId] int NOT NULL,
    [WindowsClusterNodeScannedId] int NULL,
    [WindowsClusterNodeSourceId] int NULL,
    [WindowsClusterNodeDestinationId] int NULL,
    [HyperVGuestId] int NULL,
    PRIMARY KEY ([WindowsClusterLogId])
)
GO

CREATE TABLE [dbo].[_961413.dLkphldPcDerru] (
    [_963374.dLkphlHX] int IDENTITY(1,1) NOT NULL,
    [_963483.dRRphpCldXB] int NOT NULL,
    [_963486.dTopNY] int NOT NULL,
    [_961849.dLkpFX] int NULL,
    [_963443.dDlUsrkph] int NOT NULL,
    [_961834.dLkphJMOMZ] nvarchar(50) NULL,
    [_962927.dLkphKWXWY] nvarchar(200) NULL,
    [_962920.dLkphCkE] nvarchar(200) NULL,
    [_962934.dMnVrpHO] nvarchar(200) NOT NULL,
    [_963180.dLnjpYlcpBDU] nvarchar(50) NULL,
    [_963806.dLkphYNOAViP] nvarchar(200) NULL,
    [_963140.dRspl] nvarchar(200) NOT NULL,
    [_962576.dMncqHI] nvarchar(200) NULL,
    [_962557.dOcVScloLZH] nvarchar(200) NULL,
    [_962536.dOcVScloLZHJLlcjXHKU] nvarchar(200) NULL,
    [_962377.dSocY] nvarchar(200) NULL,
    [_962389.dOesc] nvarchar(200) NULL,
    [_962482.dNrpqY] nvarchar(200) NULL,
    [_962455.dMsVtWLZDG] nvarchar(200) NULL,
    [_962501.dSydxH] nvarchar(200) NULL,
    [_962499.dJzMW] datetime NULL,
    [_961823.dNYmTkTE] nvarchar(200) NULL,
    [_962843.dKZJkUakY] nvarchar(200) NULL,
    [_962858.dBkV] bit NULL,
    [_962858.dBkVBBAJCZ] datetime NULL,
    [_963389.dQNhmTBIXBLAk] datetime NULL,
    [_963392.dQNhzVZFYWPIsJtdY] datetime NULL,
    [_962514.dXioCskEc] bit NULL,
    [_962497.dYolmB] int NULL,
    [_962573.dSnptlYU] int NULL,
    [_962529.dUafYbliQ] int NULL,
    [_962543.dWmdiERvSm] bit NULL,
    [_961861.dWmdqPZjLik] bit NULL,
    [_961937.dRdiSBrONncxYQqufLV] bit NULL,
    [_962182.dBqXhuBztkY] bit NULL,
    [_962383.dYBlX] bit NULL,
    [_961847.dOYIqJ] nvarchar(20) NULL,
    [_962611.dLlVYfRnZQR] nvarchar(50) NULL,
    [_963456.dUOLG] bit NULL,
    [_968962.dFJxltBCeUxONHQbKMM] bit NULL,
    [_968988.dZlJCtbXVfQqTIiggGyu] int NULL,
    [_968987.dEPLKUjYycTELHHSfiw] int NULL,
    [_960745.dTbBmrSPAwQpRMUnEwA] int NULL,
    [_961828.dLkltvVHFy] datetime NOT NULL,
    PRIMARY KEY ([_963374.dLkphlHX])
)
GO

CREATE TABLE [dbo].[_CN_TERM_EXFA] (
    [_CN_TERM_FCRU] int IDENTITY(1,1) NOT NULL,
    [_CN_TERM_ATIZ] int NOT NULL,
    [_CN_TERM_EXFX] nvarchar(4000) NOT NULL,
    [_CN_TERM_EXFS] datetime NOT NULL,
    [HasInternetAccess] bit NOT NULL DEFAULT 0,
    [LastInternetAccessCheck] datetime NULL,
    PRIMARY KEY ([_CN_TERM_FCRU])
)
GO

CREATE TABLE [dbo].[_CN_TERM_EXHDO] (
    [_CN_TERM_FCRU] int IDENTITY(1,1) NOT NULL,
    [_CN_TERM_ATIZ] int NOT NULL,
    [_CN_TERM_EXFW] int NOT NULL,
    [_CN_TERM_EXFX] nvarchar(4000) NOT NULL,
    [_CN_TERM_EXFS] datetime NOT NULL,
    PRIMARY KEY ([_CN_TERM_FCRU])
)
GO

CREATE TABLE [dbo].[_CN_TERM_EXPF] (
    [_CN_TERM_EXGT] int IDENTITY(1,1) NOT NULL,
    [_CN_TERM_EXGU] int NOT NULL,
    [_CN_TERM_EXGW] nvarchar(150) NOT NULL,
    [_CN_TERM_EXGV] nvarchar(50) NOT NULL,
    [_CN_TERM_EXGS] bigint NULL,
    [_CN_TERM_FAAZ] bit NULL,
    [_CN_TERM_EXGE] nvarchar(50) NULL,
    [_CN_TERM_EXHJ] bigint NULL,
    [_CN_TERM_EXHK] nvarchar(150) NULL,
    [_544655828] bit NULL,
    [_CN_TERM_EXHS] nvarchar(50) NULL,
    [_CN_TERM_EXHU] nvarchar(150) NULL,
    [_CN_TERM_EXHZ] nvarchar(50) NULL,
    PRIMARY KEY ([_CN_TERM_EXGT])
)
GO

CREATE TABLE [dbo].[_CitrixHosts] (
    [HostId] int IDENTITY(1,1) NOT NULL,
    [PoolId] int NOT NULL,
    [AssetId] int NOT NULL,
    [Hostname] nvarchar(150) NOT NULL,
    [Name] nvarchar(150) NOT NULL,
    [Description] nvarchar(150) NULL,
    [IsMaster] bit NOT NULL,
    [Address] nvarchar(150) NULL,
    [CrashDumpStorageId] int NULL,
    [Edition] nvarchar(150) NULL,
    [Enabled] bit NULL,
    [ExternalAuthenticationServiceName] nvarchar(50) NULL,
    [ExternalAuthenticationType] nvarchar(50) NULL,
    [LocalCacheStorageId] int NULL,
    [MemoryOverhead] bigint NULL,
    [PowerOnMode] nvarchar(50) NULL,
    [SchedulerPolicy] nvarchar(150) NULL,
    [SslLegacy] bit NULL,
    [SuspendImageStorageId] int NULL,
    [Tags] nvarchar(300) NULL,
    [Display] nvarchar(100) NULL,
    [LastUpdated] datetime2 NULL,
    [Live] bit NULL,
    [MemoryFree] bigint NULL,
    [MemoryTotal] bigint NULL,
    PRIMARY KEY ([HostId])
)
GO

CREATE TABLE [dbo].[AD_PROPERTIES] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [TypeID] int NOT NULL,
    [AdObjectID] int NOT NULL,
    [Value] nvarchar(1024) NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[AD_USERS] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AdObjectID] int NULL,
    [Username] nvarchar(150) NOT NULL,
    [Userdomain] nvarchar(150) NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[AdDomainOu] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AdDomainId] int NOT NULL,
    [Ou] nvarchar(380) NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[AdDomainSite] (
    [AdDomainSiteId] int IDENTITY(1,1) NOT NULL,
    [AdDomainId] int NOT NULL,
    [SiteName] nvarchar(max) NOT NULL,
    PRIMARY KEY ([AdDomainSiteId])
)
GO

CREATE TABLE [dbo].[adminEmail] (
    [user_id] int NULL,
    [Address] nvarchar(max) NULL,
    [emailreplytoid] int NULL,
    [aliasOfAgent] int NULL,
    [FooterType] int NULL
)
GO

CREATE TABLE [dbo].[adminEmailAccounts] (
    [id] int NULL,
    [lastIncomingTry] nvarchar(max) NULL,
    [lastIncomingError] nvarchar(max) NULL,
    [lastOutgoingTry] nvarchar(max) NULL,
    [lastOutgoingError] nvarchar(max) NULL,
    [lastChanged] datetime NULL DEFAULT GETDATE()
)
GO

CREATE TABLE [dbo].[AdObject] (
    [AdObjectId] int IDENTITY(1,1) NOT NULL,
    [SamAccountName] nvarchar(max) NOT NULL,
    PRIMARY KEY ([AdObjectId])
)
GO

CREATE TABLE [dbo].[agentconfiguration] (
    [agentid] int NULL,
    [emailoncreation] bit NOT NULL DEFAULT 1,
    [emailonassigned] bit NOT NULL DEFAULT 1,
    [emailonstatechange] bit NOT NULL DEFAULT 1,
    [emailonteamchange] bit NOT NULL DEFAULT 1,
    [emailonmyupdate] bit NOT NULL DEFAULT 1,
    [emailonagentupdate] bit NOT NULL DEFAULT 1,
    [emailonclientupdate] bit NOT NULL DEFAULT 1,
    [shortcuts] bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE [dbo].[AgentData] (
    [AssetID] int NULL,
    [FirstScanned] nvarchar(max) NULL,
    [Deleted] bit NULL DEFAULT 0,
    [Online] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[agents_teams] (
    [agent_id] int NULL,
    [team_id] int NULL
)
GO

CREATE TABLE [dbo].[AirWatchApplication] (
    [AirWatchApplicationID] int IDENTITY(1,1) NOT NULL,
    [AirWatchDeviceID] int NOT NULL,
    [Name] nvarchar(max) NOT NULL,
    [Version] nvarchar(max) NULL,
    [BuildVersion] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [Size] int NULL,
    [ApplicationIdentifier] nvarchar(max) NOT NULL,
    [Type] nvarchar(max) NULL,
    [IsManaged] bit NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([AirWatchApplicationID])
)
GO

CREATE TABLE [dbo].[alvcenters] (
    [BackupFromAssetID] int NULL,
    [vcenterid] int NULL,
    [siteid] int NULL
)
GO

CREATE TABLE [dbo].[alvdatacenters] (
    [datacentername] nvarchar(max) NULL,
    [datacenterid] int NULL,
    [vcenterid] int NULL,
    [siteid] int NULL
)
GO

CREATE TABLE [dbo].[alvdatastoreclusterdatastores] (
    [datastoreclusterid] int NULL,
    [logicalid] int NULL
)
GO

CREATE TABLE [dbo].[alvdatastoreclusters] (
    [datastoreclustername] nvarchar(max) NULL,
    [datastoreclusterid] int NULL,
    [vcenterid] int NULL,
    [datacenterid] int NULL,
    [siteid] int NULL
)
GO

CREATE TABLE [dbo].[alvdatastores] (
    [backupfromassetid] int NULL,
    [logicalid] int NULL,
    [datastorename] nvarchar(max) NULL,
    [datacenterid] int NULL,
    [siteid] int NULL
)
GO

CREATE TABLE [dbo].[alvdcclusters] (
    [datacenterid] int NULL,
    [siteid] int NULL,
    [dcclustername] nvarchar(max) NULL,
    [dcclusterid] int NULL
)
GO

CREATE TABLE [dbo].[alvdvs] (
    [backupfromassetid] int NULL,
    [dvname] nvarchar(max) NULL,
    [DvType] nvarchar(max) NULL,
    [siteid] int NULL
)
GO

CREATE TABLE [dbo].[alvesxiclusters] (
    [esxiclustername] nvarchar(max) NULL,
    [esxiclusterid] int NULL,
    [dcclusterid] int NULL,
    [siteid] int NULL
)
GO

CREATE TABLE [dbo].[alvesxihosts] (
    [backupfromassetid] int NULL
)
GO

CREATE TABLE [dbo].[alvesxihostvms] (
    [esxiid] int NULL,
    [backupfromassetid] int NULL
)
GO

CREATE TABLE [dbo].[alvesxistorages] (
    [backupfromassetid] int NULL,
    [esxiid] int NULL,
    [logicalid] int NULL
)
GO

CREATE TABLE [dbo].[alvvms] (
    [backupfromassetid] int NULL,
    [vmname] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[Ami] (
    [ID] numeric(18,2) IDENTITY(1,1) NOT NULL,
    [ImageID] nvarchar(50) NOT NULL,
    [Architecture] nvarchar(50) NULL,
    [CreationDate] datetime NULL,
    [Description] nvarchar(255) NULL,
    [EnaSupport] bit NULL,
    [ImageLocation] nvarchar(255) NULL,
    [ImageOwnerAlias] nvarchar(50) NULL,
    [ImageType] nvarchar(50) NULL,
    [Name] nvarchar(255) NULL,
    [OwnerId] nvarchar(50) NULL,
    [Public] bit NULL,
    [State] nvarchar(50) NULL,
    [StateReason] nvarchar(255) NULL,
    [Platform] nvarchar(50) NULL,
    [Hypervisor] nvarchar(50) NULL,
    [RootDeviceName] nvarchar(50) NULL,
    [RootDeviceType] nvarchar(50) NULL,
    [SriovNetSupport] nvarchar(50) NULL,
    [VirtualizationType] nvarchar(50) NULL,
    PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[ARC_PerformanceCounterTargets] (
    [ID] int NULL,
    [AssetID] int NULL
)
GO

CREATE TABLE [dbo].[ARReportQuery] (
    [QueryAssembledSQL] nvarchar(max) NULL,
    [QueryName] nvarchar(max) NULL
)
GO

-- One row a scanning server: its options (PrineMex.DL's AsServerMap, the web's server options) and its
-- registration and heartbeat (written by the service under the names of the view TsysasServer). The views
-- AsServers and TsysasServer (views.sql) show it under the names their callers use. The options page stores a
-- cleanup as its days, 9999 meaning off; the switches the service reads follow from them.
CREATE TABLE [dbo].[tsysASServers] (
    [Servername] nvarchar(60) NOT NULL,
    [ActiveScanning] bit NOT NULL DEFAULT 0,
    [Listenport] int NOT NULL DEFAULT 9524,
    [ConcurrentThreads] int NOT NULL DEFAULT 6,
    [IpScanThreads] int NOT NULL DEFAULT 5,
    [RmadComp] bit NOT NULL DEFAULT 0,
    [NaadComp] bit NOT NULL DEFAULT 0,
    [RmadUser] bit NOT NULL DEFAULT 0,
    [Makeactive] bit NOT NULL DEFAULT 0,
    [DelHist] AS CAST(CASE WHEN [DelHistDays] <> 9999 THEN 1 ELSE 0 END AS bit),
    [DelHistDays] int NOT NULL DEFAULT 9999,
    [DelComp] AS CAST(CASE WHEN [DelCompDays] <> 9999 THEN 1 ELSE 0 END AS bit),
    [DelCompDays] int NOT NULL DEFAULT 9999,
    [NaComp] AS CAST(CASE WHEN [NaCompDays] <> 9999 THEN 1 ELSE 0 END AS bit),
    [NaCompDays] int NOT NULL DEFAULT 9999,
    [DelEventDays] int NOT NULL DEFAULT 90,
    [DelSysLogDays] int NOT NULL DEFAULT 90,
    [RefRadComp] bit NOT NULL DEFAULT 0,
    [RefRadUsers] bit NOT NULL DEFAULT 0,
    [SendAlertreports] bit NOT NULL DEFAULT 0,
    [SendEventAlerts] bit NOT NULL DEFAULT 0,
    [Mailnow] bit NOT NULL DEFAULT 0,
    [IpScannow] bit NOT NULL DEFAULT 0,
    [Day1rep] bit NOT NULL DEFAULT 0,
    [Day2rep] bit NOT NULL DEFAULT 0,
    [Day3rep] bit NOT NULL DEFAULT 0,
    [Day4rep] bit NOT NULL DEFAULT 0,
    [Day5rep] bit NOT NULL DEFAULT 0,
    [Day6rep] bit NOT NULL DEFAULT 0,
    [Day7rep] bit NOT NULL DEFAULT 0,
    [Day1timerep] datetime NOT NULL DEFAULT GETDATE(),
    [Day2timerep] datetime NOT NULL DEFAULT GETDATE(),
    [Day3timerep] datetime NOT NULL DEFAULT GETDATE(),
    [Day4timerep] datetime NOT NULL DEFAULT GETDATE(),
    [Day5timerep] datetime NOT NULL DEFAULT GETDATE(),
    [Day6timerep] datetime NOT NULL DEFAULT GETDATE(),
    [Day7timerep] datetime NOT NULL DEFAULT GETDATE(),
    [RmdiUser] bit NOT NULL DEFAULT 0,
    [RmdiComp] bit NOT NULL DEFAULT 0,
    [NadiComp] bit NOT NULL DEFAULT 0,
    [EvInfo] bit NOT NULL DEFAULT 0,
    [EvSuccess] bit NOT NULL DEFAULT 0,
    [EvUptime] bit NOT NULL DEFAULT 0,
    [DelUptimeDays] smallint NOT NULL DEFAULT 30,
    [EvWarning] bit NOT NULL DEFAULT 0,
    [EvFailure] bit NOT NULL DEFAULT 0,
    [DelLogonInfo] smallint NOT NULL DEFAULT 90,
    [IsDomain] bit NOT NULL DEFAULT 0,
    [DNSName] nvarchar(300) NULL,
    [SmtpUseSsl] bit NOT NULL DEFAULT 0,
    [EnableProxy] bit NOT NULL DEFAULT 0,
    [ProxyName] nvarchar(100) NULL,
    [ProxyPort] smallint NULL,
    [EnableProxyAuth] bit NOT NULL DEFAULT 0,
    [EnableWarrantyScanning] bit NOT NULL DEFAULT 0,
    [ProxyLogin] nvarchar(255) NULL,
    [ProxyPassword] nvarchar(1000) NULL,
    [ProxyDomain] nvarchar(255) NULL,
    [ProxyPasswordKeyHash] smallint NULL,
    [CurrentUser] nvarchar(500) NOT NULL DEFAULT '',
    [RenamedComputerDetection] bit NOT NULL DEFAULT 0,
    [LastActiveScan] datetime NOT NULL DEFAULT GETDATE(),
    [DelDeploymentLogDays] int NOT NULL DEFAULT 30,
    [ScanHistoryDays] smallint NOT NULL DEFAULT 30,
    [DelWindowsClusterLogsDays] smallint NOT NULL DEFAULT 30,
    [DelHyperVLogsDays] smallint NOT NULL DEFAULT 30,
    [ActiveScanningMaxRescanTime] smallint NOT NULL DEFAULT 0,
    [ActiveScanningMinRescanTime] smallint NOT NULL DEFAULT 0,
    [ActiveScanningInterval] smallint NOT NULL DEFAULT 0,
    [ClearQueue] bit NOT NULL DEFAULT 0,
    [Mailserver] bit NOT NULL DEFAULT 0,
    [Delconfigurationlogdays] smallint NOT NULL DEFAULT 30,
    [Delloginlogdays] smallint NOT NULL DEFAULT 30,
    [ProxyTimeout] smallint NOT NULL DEFAULT 0,
    [DoFallbackScanning] bit NOT NULL DEFAULT 0,
    [IsPerformanceCounterTargetCreated] bit NOT NULL DEFAULT 0,
    [IsAssetRadarCompatible] bit NOT NULL DEFAULT 0,
    [IsAssetRadarEnabled] smallint NOT NULL DEFAULT 0,
    [AssetRadarCompatibleLastScanned] datetime NULL,
    [InstallAssetRadarDriverNow] bit NOT NULL DEFAULT 0,
    [CheckAssetRadarCompatibilityNow] bit NOT NULL DEFAULT 0,
    [DelAssetRadarComp] AS CAST(CASE WHEN [DelAssetRadarDays] <> 9999 THEN 1 ELSE 0 END AS bit),
    [DelAssetRadarCompUnknownOnly] AS CAST(CASE WHEN [DelAssetRadarCompUnknownOnlyDays] <> 9999 THEN 1 ELSE 0 END AS bit),
    [DelAssetRadarLogDays] smallint NOT NULL DEFAULT 30,
    [DelAssetRadarDays] smallint NOT NULL DEFAULT 9999,
    [EnableAssetRecognition] bit NULL,
    [SaddComp] bit NOT NULL DEFAULT 0,
    [SaddUser] bit NOT NULL DEFAULT 0,
    [ScanLastLogon] bit NOT NULL DEFAULT 0,
    [DelSccmComp] bit NOT NULL DEFAULT 0,
    [DelSccmDataDays] smallint NOT NULL DEFAULT 30,
    [DelPerformanceCounterDays] smallint NOT NULL DEFAULT 90,
    [MaxDeploymentThreads] smallint NULL DEFAULT 5,
    [CloudId] nvarchar(128) NULL,
    [Version] varchar(50) NULL,
    [AvailableUpdateInstallationTimeFrameStart] datetime NULL,
    [AvailableUpdateInstallationTimeFrameEnd] datetime NULL,
    [IsAutoUpdateFetcher] bit NOT NULL DEFAULT 0,
    [AutoUpdateType] smallint NOT NULL DEFAULT 0,
    [IsAutoUpdateTriggeredByUser] bit NOT NULL DEFAULT 0,
    [IsCheckForUpdatesTriggeredByUser] bit NOT NULL DEFAULT 0,
    [IsAutoUpdateInstalling] bit NOT NULL DEFAULT 0,
    [LastTimeCheckedForUpdates] datetime NULL,
    [TriggerAutoUpdateJobs] bit NOT NULL DEFAULT 0,
    [IsFetcherCheckingForUpdates] bit NOT NULL DEFAULT 0,
    [AutoUpdateFeedbackMessage] nvarchar(500) NULL,
    [Servicelastpolled] datetime NULL,
    [EncryptionKeyHash] nvarchar(max) NULL,
    [id] int IDENTITY(1,1) NOT NULL,
    [enabled] bit NOT NULL DEFAULT 1,
    [serviceRunning] bit NOT NULL DEFAULT 0,
    [lastStart] datetime NULL,
    [currentDomain] nvarchar(500) NULL,
    [currentDnsDomain] nvarchar(500) NULL,
    [IPstart] nvarchar(50) NULL,
    [IPend] nvarchar(50) NULL,
    [maxInstance] int NULL,
    [scheduledAdUsername] nvarchar(500) NULL,
    [is64BitOs] bit NOT NULL DEFAULT 0,
    [assetRadarMode] int NOT NULL DEFAULT 0,
    [totalScans] float NULL,
    [WorkgroupScanning] bit NOT NULL DEFAULT 0,
    [NonActiveAssetRadarComp] AS CAST(CASE WHEN [NonActiveAssetRadarCompDays] <> 9999 THEN 1 ELSE 0 END AS bit),
    [NonActiveAssetRadarCompDays] int NOT NULL DEFAULT 9999,
    [NonActiveAssetRadarCompUnknownOnly] AS CAST(CASE WHEN [NonActiveAssetRadarCompUnknownOnlyDays] <> 9999 THEN 1 ELSE 0 END AS bit),
    [NonActiveAssetRadarCompUnknownOnlyDays] int NOT NULL DEFAULT 9999,
    [DelAssetRadarCompUnknownOnlyDays] int NOT NULL DEFAULT 9999,
    [KeepScanLogs_AssetScanLog] bit NOT NULL DEFAULT 0,
    [KeepScanLogs_DeleteOldRecords] bit NOT NULL DEFAULT 0,
    [AutoUpdateCriticalUpdates] bit NOT NULL DEFAULT 0,
    [AutoUpdateNonCriticalUpdates] bit NOT NULL DEFAULT 0,
    [adWarningSent] bit NULL,
    [adWarningSentDate] datetime NULL,
    [appUpTimeWarningSent] bit NULL,
    [appUpTimeWarningSentDate] datetime NULL,
    PRIMARY KEY ([Servername])
)
GO

CREATE TABLE [dbo].[Asset] (
    [Assettypelock] nvarchar(max) NULL,
    [id] int NULL
)
GO

CREATE TABLE [dbo].[AssetExclusionReason] (
    [AssetExclusionReasonId] int IDENTITY(1,1) NOT NULL,
    [AssetExclusionReason] nvarchar(max) NOT NULL,
    PRIMARY KEY ([AssetExclusionReasonId])
)
GO

CREATE TABLE [dbo].[AssetGroupLink] (
    [AssetID] int NULL,
    [AssetGroupID] int NULL,
    [ID] int NULL
)
GO

CREATE TABLE [dbo].[AssetGroups] (
    [Name] nvarchar(max) NULL,
    [AssetGroupID] int NULL
)
GO

CREATE TABLE [dbo].[AssetRelation] (
    [ID] int IDENTITY(1,1) NOT NULL,
    [ParentAssetID] int NULL,
    [ChildAssetID] int NULL,
    [Type] int NULL,
    [Comments] varchar(150) NULL,
    [lastchanged] datetime2 NOT NULL DEFAULT GETDATE(),
    [posX] int NULL,
    [posY] int NULL,
    [StartDate] datetime2 NULL,
    [EndDate] datetime2 NULL,
    PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[AssetsComputer/WindowsComputer] (
    [AssetID] int IDENTITY(1,1) NOT NULL,
    [scantype] int NOT NULL,
    [scantarget] nvarchar(1024) NOT NULL,
    [netbiosdomain] nvarchar(150) NOT NULL,
    [snday1] bit NOT NULL,
    [snday2] bit NOT NULL,
    [snday3] bit NOT NULL,
    [snday4] bit NOT NULL,
    [snday5] bit NOT NULL,
    [snday6] bit NOT NULL,
    [snday7] bit NOT NULL,
    [sntime1] datetime NOT NULL,
    [sntime2] datetime NOT NULL,
    [sntime3] datetime NOT NULL,
    [sntime4] datetime NOT NULL,
    [sntime5] datetime NOT NULL,
    [sntime6] datetime NOT NULL,
    [sntime7] datetime NOT NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [enabled] bit NOT NULL,
    [scannow] bit NOT NULL,
    [lastscanned] datetime NULL,
    [Description] nvarchar(1000) NULL,
    [errorText] nvarchar(250) NULL,
    [CloudId] nvarchar(128) NULL,
    [LastUpdate] datetime NULL,
    PRIMARY KEY ([AssetID])
)
GO

CREATE TABLE [dbo].[AssetServices] (
    [ServiceId] int IDENTITY(1,1) NOT NULL,
    [AssetID] int NULL,
    [UniID] int NULL,
    [AcceptPause] tinyint NOT NULL,
    [AcceptStop] tinyint NOT NULL,
    [DesktopInteract] tinyint NOT NULL,
    [Started] tinyint NULL,
    [StartID] int NOT NULL,
    [StateID] int NOT NULL,
    [lastchanged] datetime2 NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([ServiceId])
)
GO

CREATE TABLE [dbo].[AssetTypesFieldsConnection] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AssetTypeId] int NOT NULL,
    [FieldId] int NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[assettypeselection] (
    [name] nvarchar(max) NULL,
    [query] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[autoreplytemplates] (
    [templetext] nvarchar(max) NULL,
    [subject] nvarchar(max) NULL,
    [frommailbox] nvarchar(max) NULL,
    [ttypeid] nvarchar(max) NULL,
    [ticketstateid] nvarchar(max) NULL,
    [helpticketpriorityid] nvarchar(max) NULL,
    [id] int NULL
)
GO

CREATE TABLE [dbo].[AwsRegion] (
    [ID] numeric(18,2) IDENTITY(1,1) NOT NULL,
    [Code] nvarchar(50) NOT NULL,
    [Name] nvarchar(100) NOT NULL,
    [Icon] nvarchar(50) NOT NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    [Active] bit NOT NULL DEFAULT 1,
    PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[AWSScanningRegions] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [ScheduleID] int NOT NULL,
    [RegionId] int NOT NULL,
    [ServerName] nvarchar(max) NOT NULL,
    [Enabled] bit NOT NULL,
    [ScanNow] bit NOT NULL,
    [LastScan] datetime NULL,
    [Description] nvarchar(max) NULL,
    [ErrorText] nvarchar(max) NULL,
    [CloudId] nvarchar(max) NULL,
    [Region_Id] numeric(18,2) NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[AzureDequeueLogEntries] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AssetName] nvarchar(255) NOT NULL,
    [Timestamp] datetime2 NOT NULL,
    [ResourceId] nvarchar(400) NOT NULL,
    [ResourceType] nvarchar(400) NOT NULL,
    [OperationName] nvarchar(1000) NOT NULL,
    [Status] nvarchar(255) NOT NULL,
    [SubStatus] nvarchar(255) NULL,
    [ObtainedDate] datetime2 NOT NULL,
    [StatusCheckTime] datetime2 NULL,
    [RetryCount] int NOT NULL,
    [ResourceGroupId] nvarchar(100) NOT NULL,
    [TenantId] nvarchar(100) NOT NULL,
    [Location] nvarchar(150) NOT NULL,
    [SubscriptionId] nvarchar(400) NOT NULL,
    [DiscoveryMethod] nvarchar(200) NOT NULL,
    [AzureIdentityKey] int NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[AzureIdentity] (
    [Id] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[AzureNetwork] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AzureId] nvarchar(500) NOT NULL,
    [ResourceGroupId] int NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [Region] nvarchar(50) NULL,
    [Tags] nvarchar(2000) NULL,
    [ProvisioningState] nvarchar(50) NULL,
    [IsDDoSProtectionEnabled] bit NOT NULL,
    [IsVmProtectionEnabled] bit NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[AzureNetworkSecurityGroup] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AzureId] nvarchar(500) NOT NULL,
    [ResourceGroupId] int NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [Region] nvarchar(50) NULL,
    [Tags] nvarchar(2000) NULL,
    [ProvisioningState] nvarchar(50) NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[AzureResourceGroups] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AzureId] varchar(500) NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [SubscriptionId] int NOT NULL,
    [Region] nvarchar(50) NULL,
    [TagsInternal] nvarchar(2000) NULL,
    [ProvisioningState] nvarchar(50) NULL,
    [Deleted] bit NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[AzureScanningTargets] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Name] nvarchar(max) NOT NULL,
    [ScheduleID] int NOT NULL,
    [ServerName] nvarchar(max) NOT NULL,
    [Enabled] bit NOT NULL,
    [ScanNow] bit NOT NULL,
    [LastScan] datetime NULL,
    [Description] nvarchar(max) NULL,
    [ErrorText] nvarchar(max) NULL,
    [CloudId] nvarchar(max) NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[AzureSubscriptions] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AzureId] varchar(500) NOT NULL,
    [Name] nvarchar(100) NOT NULL,
    [Region] nvarchar(50) NULL,
    [TagsInternal] nvarchar(2000) NULL,
    [State] nvarchar(50) NULL,
    [Deleted] bit NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[BaseEventLogScanningTarget] (
    [ID] int IDENTITY(1,1) NOT NULL,
    [Scantype] decimal(18,2) NOT NULL,
    [Scantarget] nvarchar(1024) NOT NULL,
    [Netbiosdomain] nvarchar(150) NOT NULL,
    [ScanSchedule_Day1] bit NOT NULL,
    [ScanSchedule_Day2] bit NOT NULL,
    [ScanSchedule_Day3] bit NOT NULL,
    [ScanSchedule_Day4] bit NOT NULL,
    [ScanSchedule_Day5] bit NOT NULL,
    [ScanSchedule_Day6] bit NOT NULL,
    [ScanSchedule_Day7] bit NOT NULL,
    [Every] char(1) NOT NULL,
    [Schedule] decimal(18,2) NOT NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [Enabled] bit NOT NULL,
    [ScanNow] bit NOT NULL,
    [Lastscanned] datetime NULL,
    [Description] nvarchar(1000) NULL,
    [Errortext] nvarchar(250) NULL,
    [cloudId] nvarchar(128) NULL,
    [LastUpdate] datetime NULL,
    PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[BitLockerRecoveryKey] (
    [BitLockerRecoveryKeyId] int IDENTITY(1,1) NOT NULL,
    [AdObjectId] int NOT NULL,
    [RecoveryKey] nvarchar(max) NOT NULL,
    PRIMARY KEY ([BitLockerRecoveryKeyId])
)
GO

CREATE TABLE [dbo].[ChromeOs] (
    [ChO_ID] int IDENTITY(1,1) NOT NULL,
    [ast_AssetRID] int NOT NULL,
    [ChO_AnnotatedAssetID] nvarchar(200) NULL,
    [ChO_AnnotatedLocation] nvarchar(200) NULL,
    [ChO_AnnotatedUser] nvarchar(100) NULL,
    [ChO_BootMode] nvarchar(50) NULL,
    [ChO_DeviceID] nvarchar(100) NOT NULL,
    [ChO_EthernetMacAddress] nvarchar(20) NULL,
    [ChO_FirmwareVersion] nvarchar(50) NULL,
    [ChO_LastEnrollmentTime] datetime NULL,
    [ChO_LastSync] datetime NULL,
    [ChO_MacAddress] nvarchar(20) NULL,
    [ChO_Meid] nvarchar(15) NULL,
    [ChO_Model] nvarchar(100) NULL,
    [ChO_Notes] nvarchar(500) NULL,
    [ChO_OrderNumber] nvarchar(200) NULL,
    [ChO_OrgUnitPath] nvarchar(500) NULL,
    [ChO_OsVersion] nvarchar(50) NULL,
    [ChO_PlatformVersion] nvarchar(100) NULL,
    [ChO_SerialNumber] nvarchar(50) NULL,
    [ChO_Status] nvarchar(50) NULL,
    [ChO_SupportEndDate] datetime NULL,
    [ChO_SystemRamTotal] bigint NULL,
    [ChO_WillAutoRenew] bit NOT NULL,
    [uid_DateChange] datetime NOT NULL,
    PRIMARY KEY ([ChO_ID])
)
GO

CREATE TABLE [dbo].[ChromeOsCredential] (
    [CredentialScanningTargetId] int IDENTITY(1,1) NOT NULL,
    [Credid] int NOT NULL,
    [ScanningTargetId] int NOT NULL,
    [Priority] int NOT NULL,
    PRIMARY KEY ([CredentialScanningTargetId])
)
GO

CREATE TABLE [dbo].[Citrix_ExtraInfo] (
    [Info_id] int IDENTITY(1,1) NOT NULL,
    [Host_id] int NOT NULL,
    [Info_type_id] int NOT NULL,
    [Key] nvarchar(150) NULL,
    [Value] nvarchar(300) NULL,
    PRIMARY KEY ([Info_id])
)
GO

CREATE TABLE [dbo].[Citrix_HostCrashDump] (
    [Dump_id] int IDENTITY(1,1) NOT NULL,
    [Host_id] int NOT NULL,
    [Size] bigint NOT NULL,
    [Timestamp] datetime2 NOT NULL,
    PRIMARY KEY ([Dump_id])
)
GO

CREATE TABLE [dbo].[citrix_networks] (
    [network_id] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(150) NOT NULL,
    [description] nvarchar(150) NULL,
    [bridge] nvarchar(100) NULL,
    [mtu] bigint NULL,
    [tags] nvarchar(300) NULL,
    [Pool_PoolId] int NOT NULL,
    PRIMARY KEY ([network_id])
)
GO

CREATE TABLE [dbo].[citrix_pcis] (
    [pci_id] int IDENTITY(1,1) NOT NULL,
    [host_id] int NOT NULL,
    [class_name] nvarchar(150) NOT NULL,
    [device_name] nvarchar(150) NULL,
    [subsystem_device_name] nvarchar(150) NULL,
    [subsystem_vendor_name] nvarchar(150) NULL,
    [vendor_name] nvarchar(150) NULL,
    PRIMARY KEY ([pci_id])
)
GO

CREATE TABLE [dbo].[citrix_physical_block_devices] (
    [device_id] int IDENTITY(1,1) NOT NULL,
    [storage_id] int NOT NULL,
    [currently_attached] bit NOT NULL,
    [location] nvarchar(150) NULL,
    [username] nvarchar(150) NULL,
    [type] nvarchar(50) NULL,
    [version] nvarchar(30) NULL,
    PRIMARY KEY ([device_id])
)
GO

CREATE TABLE [dbo].[citrix_physical_interfaces_networks] (
    [CitrixNetwork_NetworkId] int NOT NULL,
    [CitrixPhysicalInterface_InterfaceId] int NOT NULL,
    PRIMARY KEY ([CitrixNetwork_NetworkId], [CitrixPhysicalInterface_InterfaceId])
)
GO

CREATE TABLE [dbo].[citrix_pool_other_configuration] (
    [ConfigId] int IDENTITY(1,1) NOT NULL,
    [PoolId] int NOT NULL,
    [Key] nvarchar(150) NOT NULL,
    [Value] nvarchar(150) NULL,
    [IsCustomField] bit NOT NULL,
    PRIMARY KEY ([ConfigId])
)
GO

CREATE TABLE [dbo].[citrix_pool_patch] (
    [PatchId] int IDENTITY(1,1) NOT NULL,
    [PoolId] int NOT NULL,
    [Name] nvarchar(150) NOT NULL,
    [Description] nvarchar(150) NOT NULL,
    [Size] bigint NOT NULL,
    [Version] nvarchar(30) NULL,
    [AfterApplyGuidance] nvarchar(150) NULL,
    [Applied] bit NULL,
    PRIMARY KEY ([PatchId])
)
GO

CREATE TABLE [dbo].[citrix_pool_restriction] (
    [RestrictionId] int IDENTITY(1,1) NOT NULL,
    [PoolId] int NOT NULL,
    [Key] nvarchar(150) NOT NULL,
    [Value] nvarchar(150) NULL,
    PRIMARY KEY ([RestrictionId])
)
GO

CREATE TABLE [dbo].[citrix_virtual_interfaces_networks] (
    [CitrixNetwork_NetworkId] int NOT NULL,
    [CitrixVirtualInterface_InterfaceId] int NOT NULL,
    PRIMARY KEY ([CitrixNetwork_NetworkId], [CitrixVirtualInterface_InterfaceId])
)
GO

CREATE TABLE [dbo].[CitrixHostCitrixPhysicalInterface] (
    [CitrixHost_HostId] int NOT NULL,
    [CitrixPhysicalInterface_InterfaceId] int NOT NULL,
    PRIMARY KEY ([CitrixHost_HostId], [CitrixPhysicalInterface_InterfaceId])
)
GO

CREATE TABLE [dbo].[CitrixHostPatch] (
    [PatchId] int IDENTITY(1,1) NOT NULL,
    [HostId] int NOT NULL,
    [Name] varchar(150) NOT NULL,
    [Description] varchar(150) NOT NULL,
    [Size] bigint NOT NULL,
    [Version] varchar(30) NULL,
    [Applied] datetime NULL,
    PRIMARY KEY ([PatchId])
)
GO

CREATE TABLE [dbo].[CitrixHostPhysicalCpu] (
    [CpuId] int IDENTITY(1,1) NOT NULL,
    [HostId] int NOT NULL,
    [Family] bigint NOT NULL,
    [Features] varchar(300) NULL,
    [Flags] varchar(300) NULL,
    [Model] bigint NOT NULL,
    [ModelName] varchar(150) NULL,
    [NumberOfCpus] bigint NOT NULL,
    [Speed] bigint NOT NULL,
    [Stepping] varchar(150) NULL,
    [Vendor] varchar(150) NULL,
    PRIMARY KEY ([CpuId])
)
GO

CREATE TABLE [dbo].[CitrixPhysicalInterface] (
    [InterfaceId] int IDENTITY(1,1) NOT NULL,
    [PoolId] int NOT NULL,
    [DeviceName] nvarchar(150) NOT NULL,
    [Mac] nvarchar(50) NOT NULL,
    [Mtu] bigint NULL,
    [Speed] bigint NULL,
    [Ip] nvarchar(50) NULL,
    [Dns] nvarchar(50) NULL,
    [Gateway] nvarchar(50) NULL,
    [Netmask] nvarchar(50) NULL,
    [Vendor] nvarchar(50) NULL,
    [LastUpdated] datetime NULL,
    [CurrentlyAttached] bit NULL,
    [DisallowUnplug] bit NULL,
    [IpV6] nvarchar(50) NULL,
    [Device] nvarchar(50) NULL,
    [IpConfigurationMode] nvarchar(100) NULL,
    [IpV6ConfigurationMode] nvarchar(100) NULL,
    [IpV6Gateway] nvarchar(50) NULL,
    [Managed] bit NULL,
    [Management] bit NULL,
    [Physical] bit NULL,
    [PrimaryAddressType] nvarchar(50) NULL,
    [Carrier] bit NULL,
    [Duplex] bit NULL,
    [DeviceID] nvarchar(50) NULL,
    [PciBusPath] nvarchar(50) NULL,
    [VendorID] nvarchar(50) NULL,
    [VendorName] nvarchar(150) NULL,
    PRIMARY KEY ([InterfaceId])
)
GO

CREATE TABLE [dbo].[CitrixVirtualBlockDevice] (
    [DeviceId] int IDENTITY(1,1) NOT NULL,
    [GuestId] int NOT NULL,
    [Bootable] bit NULL,
    [CurrentlyAttached] bit NULL,
    [Device] nvarchar(50) NULL,
    [Empty] bit NULL,
    [Mode] nvarchar(50) NULL,
    [QosAlgorithmParameters] nvarchar(300) NULL,
    [QosAlgorithmType] nvarchar(100) NULL,
    [QosSupportedAlgorithms] nvarchar(300) NULL,
    [RuntimeProperties] nvarchar(300) NULL,
    [StatusCode] bigint NULL,
    [StatusDetails] nvarchar(300) NULL,
    [StorageLock] bit NULL,
    [Type] nvarchar(50) NULL,
    [Unpluggable] bit NULL,
    [UserDevice] nvarchar(150) NULL,
    [DiskImageId] int NULL,
    PRIMARY KEY ([DeviceId])
)
GO

CREATE TABLE [dbo].[config] (
    [max_invalid_logins] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[config_email] (
    [ticketLanguage] nvarchar(max) NULL,
    [config_email_userid] int NULL,
    [config_email_agentid] int NULL
)
GO

CREATE TABLE [dbo].[config_linked_fields] (
    [looselinkedfieldid] nvarchar(max) NULL,
    [ticket_linked_a_tabletype] nvarchar(max) NULL,
    [ticket_linked_b_tabletype] nvarchar(max) NULL,
    [ticket_linked_b_id] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[config_tasktype] (
    [config_tasktype_id] int NULL,
    [config_email_userid] int NULL,
    [title] nvarchar(max) NULL,
    [description] nvarchar(max) NULL,
    [startDateOffset] int NULL,
    [durationMinutes] int NULL,
    [allDay] bit NULL DEFAULT 0,
    [showToTeam] bit NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[config_tasktype_agents] (
    [config_tasktype_id] int NULL,
    [config_email_userid] int NULL,
    [config_email_agentid] int NULL,
    [sendEmailReminder] bit NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[config_tasktype_teams] (
    [config_tasktype_id] int NULL,
    [config_email_userid] int NULL,
    [config_email_teamid] int NULL,
    [sendEmailReminder] bit NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[config_ticketTypes] (
    [config_ticketType_teamid] int NULL,
    [config_ticketTypes_id] int NULL,
    [ticket_type_default_agentid] int NULL,
    [ticket_type_default_agent_active] int NULL
)
GO

CREATE TABLE [dbo].[config_user_exclude] (
    [exclude_type_id] int NULL,
    [target_id] int NULL
)
GO

CREATE TABLE [dbo].[configurations] (
    [configurationname] nvarchar(max) NULL,
    [configurationvalue] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[CredentialXAwsScanningSources] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [CredID] int NOT NULL,
    [ComputerRegionID] int NOT NULL,
    [Priority] int NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[CUST_AZURE_USERS] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [ObjectId] uniqueidentifier NOT NULL,
    [OrganizationId] int NOT NULL,
    [UserPrincipalName] nvarchar(256) NOT NULL,
    [DisplayName] nvarchar(256) NULL,
    [Mail] nvarchar(256) NULL,
    [AccountEnabled] bit NULL,
    [AgeGroup] nvarchar(50) NULL,
    [City] nvarchar(500) NULL,
    [Company] nvarchar(500) NULL,
    [ConsentProvidedForMinor] nvarchar(50) NULL,
    [CreationType] nvarchar(150) NULL,
    [Department] nvarchar(500) NULL,
    [DirSyncEnabled] bit NULL,
    [FacsimileTelephoneNumber] nvarchar(256) NULL,
    [GivenName] nvarchar(500) NULL,
    [IsCompromised] bit NULL,
    [ImmutableId] nvarchar(250) NULL,
    [IsGlobalAdministrator] bit NULL,
    [IsLicensed] bit NULL,
    [JobTitle] nvarchar(500) NULL,
    [LastDirSyncTime] datetime NULL,
    [LegalAgeGroupClassification] nvarchar(256) NULL,
    [MailNickName] nvarchar(256) NULL,
    [Mobile] nvarchar(50) NULL,
    [OnPremisesSecurityIdentifier] nvarchar(256) NULL,
    [OtherMails] nvarchar(500) NULL,
    [PasswordPolicies] nvarchar(256) NULL,
    [PasswordProfile] nvarchar(256) NULL,
    [PhysicalDeliveryOfficeName] nvarchar(500) NULL,
    [PostalCode] nvarchar(16) NULL,
    [PreferredLanguage] nvarchar(150) NULL,
    [RefreshTokensValidFromDateTime] datetime NULL,
    [State] nvarchar(300) NULL,
    [Street] nvarchar(500) NULL,
    [Surname] nvarchar(256) NULL,
    [TelephoneNumber] nvarchar(50) NULL,
    [UsageLocation] nvarchar(256) NULL,
    [UserType] nvarchar(150) NULL,
    [ManagerUpn] nvarchar(256) NULL,
    [DistinguishedName] nvarchar(500) NULL,
    [ResetPasswordOnNextLogon] bit NULL,
    [Name] nvarchar(500) NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[CustomCredentialXAirWatch] (
    [CredentialScanningTargetId] int IDENTITY(1,1) NOT NULL,
    [Credid] int NOT NULL,
    [ScanningTargetId] int NOT NULL,
    [Priority] int NOT NULL,
    PRIMARY KEY ([CredentialScanningTargetId])
)
GO

CREATE TABLE [dbo].[CustomCredentialXAzure] (
    [CredentialScanningTargetId] int IDENTITY(1,1) NOT NULL,
    [Credid] int NOT NULL,
    [ScanningTargetId] int NOT NULL,
    [Priority] int NOT NULL,
    PRIMARY KEY ([CredentialScanningTargetId])
)
GO

CREATE TABLE [dbo].[Databases] (
    [DatabaseId] int IDENTITY(1,1) NOT NULL,
    [SqlServerId] int NOT NULL,
    [AzureId] nvarchar(500) NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [Region] nvarchar(50) NULL,
    [Tags] nvarchar(2000) NULL,
    [State] nvarchar(20) NULL,
    [Collation] nvarchar(50) NULL,
    [ElasticPoolName] nvarchar(100) NULL,
    [Edition] nvarchar(50) NULL,
    [CreationDate] datetime NULL,
    [MaxSizeBytes] bigint NOT NULL,
    [DatabaseSizeBytes] bigint NOT NULL,
    [IsDataWarehouse] bit NOT NULL,
    [EarliestRestoreDate] datetime NULL,
    [LastRestoreDate] datetime NULL,
    [AzureSqlServer_Id] int NULL,
    PRIMARY KEY ([DatabaseId])
)
GO

CREATE TABLE [dbo].[DataDisks] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AzureVirtualMachineId] int NOT NULL,
    [DiskId] int NULL,
    [DiskType] varchar(50) NOT NULL,
    [Lun] int NULL,
    [VhdUri] varchar(100) NULL,
    [ImageUri] varchar(100) NULL,
    [IsWriteAcceleratorEnabled] bit NOT NULL,
    [IsDiskEncryptionEnabled] bit NOT NULL,
    [CachingType] varchar(20) NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[DatastoreCluster] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [DatacenterId] int NOT NULL,
    [InternalKey] nvarchar(256) NULL,
    [Name] nvarchar(255) NOT NULL,
    [FreeSpace] bigint NOT NULL,
    [Capacity] bigint NOT NULL,
    [Enabled] bit NULL,
    [IoLoadBalanceEnabled] bit NULL,
    [DefaultIntraVmAffinity] bit NULL,
    [Defaultvmbehavior] nvarchar(50) NULL,
    [LoadBalanceInterval] int NULL,
    [SpaceUtilizationThreshold] int NULL,
    [MinSpaceUtilizationDifference] int NULL,
    [IoLatencyThreshold] int NULL,
    [IoLoadImbalanceThreshold] int NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[tAssetCustom] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AssetID] int NOT NULL,
    [State] int NOT NULL,
    [PurchaseDate] datetime NULL,
    [Warrantydate] datetime NULL,
    [LastPatched] datetime NULL,
    [LastFullbackup] datetime NULL,
    [LastFullimage] datetime NULL,
    [OrderNumber] nvarchar(50) NULL,
    [Comments] nvarchar(max) NULL,
    [Location] nvarchar(300) NULL,
    [LocationLock] bit NULL,
    [Building] nvarchar(300) NULL,
    [Department] nvarchar(300) NULL,
    [Branchoffice] nvarchar(50) NULL,
    [BarCode] nvarchar(100) NULL,
    [Manufacturer] nvarchar(200) NULL,
    [ManufacturerLock] bit NULL,
    [Contact] nvarchar(300) NULL,
    [ContactLock] bit NULL,
    [Model] nvarchar(200) NULL,
    [ModelLock] bit NULL,
    [HttpTitle] nvarchar(1000) NULL,
    [HttpServer] nvarchar(500) NULL,
    [HttpsServer] nvarchar(500) NULL,
    [SnmpOid] nvarchar(150) NULL,
    [SMTPheader] nvarchar(500) NULL,
    [FTPheader] nvarchar(500) NULL,
    [Lastchanged] datetime NOT NULL DEFAULT GETDATE(),
    [SerialNumber] nvarchar(100) NULL,
    [SerialNumberLock] bit NULL,
    [Printedpages] decimal(18,0) NULL,
    [Printerstatus] nvarchar(100) NULL,
    [Custom1] nvarchar(255) NULL,
    [Custom2] nvarchar(255) NULL,
    [Custom3] nvarchar(255) NULL,
    [Custom4] nvarchar(255) NULL,
    [Custom5] nvarchar(255) NULL,
    [Custom6] nvarchar(255) NULL,
    [Custom7] nvarchar(255) NULL,
    [Custom8] nvarchar(255) NULL,
    [Custom9] nvarchar(255) NULL,
    [Custom10] nvarchar(255) NULL,
    [Custom11] nvarchar(255) NULL,
    [Custom12] nvarchar(255) NULL,
    [Custom13] nvarchar(255) NULL,
    [Custom14] nvarchar(255) NULL,
    [Custom15] nvarchar(255) NULL,
    [Custom16] nvarchar(255) NULL,
    [Custom17] nvarchar(255) NULL,
    [Custom18] nvarchar(255) NULL,
    [Custom19] nvarchar(255) NULL,
    [Custom20] nvarchar(255) NULL,
    [DnsName] nvarchar(500) NULL,
    [SSHServer] nvarchar(255) NULL,
    [PurchaseDateLock] bit NULL,
    [WarrantyDateLock] bit NULL,
    [SystemSku] nvarchar(200) NULL,
    [PreventCleanup] bit NULL,
    [LockSystemSku] bit NULL,
    [DmidecodeError] bit NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[dbobjects] (
    [a_DbObjName] nvarchar(75) NOT NULL,
    [a_query] ntext NULL,
    [a_comment] nvarchar(300) NULL,
    [a_DisplayName] nvarchar(300) NULL,
    [a_HDOverseerOnly] bit NULL,
    PRIMARY KEY ([a_DbObjName])
)
GO

CREATE TABLE [dbo].[DeviceRecognition] (
    [id] int IDENTITY(1,1) NOT NULL,
    [macAddress] nvarchar(20) NOT NULL,
    [recognitionDate] datetime NOT NULL,
    [rank] int NULL,
    [recogType] nvarchar(64) NULL,
    [macVendor] nvarchar(64) NULL,
    [model] nvarchar(64) NULL,
    [osName] nvarchar(64) NULL,
    [osBuild] nvarchar(64) NULL,
    [osVersion] nvarchar(64) NULL,
    [brand] nvarchar(64) NULL,
    [type] int NOT NULL,
    [typeName] nvarchar(64) NULL,
    [typeGroupName] nvarchar(64) NULL,
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [dbo].[Disks] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AzureId] varchar(500) NOT NULL,
    [ResourceGroupId] int NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [Region] nvarchar(50) NULL,
    [TagsInternal] nvarchar(2000) NULL,
    [ProvisioningState] nvarchar(50) NULL,
    [CreationMethod] nvarchar(25) NULL,
    [OsType] nvarchar(25) NULL,
    [DiskSizeGb] int NULL,
    [StorageAccountType] nvarchar(25) NULL,
    [CreationSourceType] nvarchar(25) NULL,
    [TimeCreated] datetime2 NULL,
    [ZonesInternal] nvarchar(100) NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[DomainCredentialsView] (
    [ScanTargetId] bigint IDENTITY(1,1) NOT NULL,
    [DomainName] varchar(150) NOT NULL,
    [CredentialId] int NOT NULL,
    [IsWorkgroup] bit NOT NULL,
    [Priority] int NULL,
    PRIMARY KEY ([ScanTargetId])
)
GO

CREATE TABLE [dbo].[EchoAssets] (
    [ID] uniqueidentifier NOT NULL,
    [Status] int NOT NULL,
    [ComputerUnique] nvarchar(500) NULL,
    [Created] datetime NOT NULL DEFAULT GETDATE(),
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    [Deleted] datetime NULL,
    [GroupID] uniqueidentifier NOT NULL,
    [AssetID] int NULL,
    PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[EchoGroups] (
    [GroupID] uniqueidentifier NOT NULL,
    [Default] bit NOT NULL,
    [Name] nvarchar(4000) NOT NULL,
    [Created] datetime NULL,
    [LastChanged] datetime NULL,
    [ScheduleId] int NULL,
    [Status] int NOT NULL,
    PRIMARY KEY ([GroupID])
)
GO

CREATE TABLE [dbo].[EchoGroupUrl] (
    [EchoGroupUrlId] uniqueidentifier NOT NULL,
    [EchoGroupId] uniqueidentifier NOT NULL,
    [EchoGroupUrlSortOrder] int NOT NULL,
    [URN_Server_ID] nvarchar(60) NOT NULL,
    PRIMARY KEY ([EchoGroupUrlId])
)
GO

CREATE TABLE [dbo].[EchoRelayConfig] (
    [EchoRelayConfigId] uniqueidentifier NOT NULL,
    [EchoRelayConfigEnabled] bit NOT NULL,
    [EchoRelayConfigRetrySendAttempts] int NOT NULL,
    [EchoRelayConfigRetrySendTime] int NOT NULL,
    [EchoRelayConfigCreated] datetime NOT NULL,
    [EchoRelayConfigLastChanged] datetime NOT NULL,
    [EchoRelayConfigLastDataSync] datetime NULL,
    [EchoRelayConfigLastConfigSync] datetime NULL,
    [EchoRelayConfigRequestValidation] bit NOT NULL,
    [EchoRelayConfigRequestOverride] bit NOT NULL,
    [EchoRelayConfigOverrideAvailable] bit NOT NULL,
    [EchoRelayConfigRequestDisable] bit NOT NULL,
    [EchoRelayConfigRelayErrorMessage] nvarchar(4000) NULL,
    [URN_Server_ID] nvarchar(60) NOT NULL,
    [RelayKey] uniqueidentifier NULL,
    [AgentKey] uniqueidentifier NULL,
    PRIMARY KEY ([EchoRelayConfigId])
)
GO

CREATE TABLE [dbo].[EchoUrl] (
    [EchoUrlId] uniqueidentifier NOT NULL,
    [EchoUrlUrl] nvarchar(256) NOT NULL,
    PRIMARY KEY ([EchoUrlId])
)
GO

CREATE TABLE [dbo].[email_template] (
    [email_from_sign] nvarchar(max) NULL,
    [user_or_client] nvarchar(max) NULL,
    [email_template_id] int NULL
)
GO

CREATE TABLE [dbo].[emailhandling] (
    [lgaid] nvarchar(max) NULL,
    [id] int NULL
)
GO

CREATE TABLE [dbo].[emailhandlingconditions] (
    [id] int NULL,
    [conditiontype] nvarchar(max) NULL,
    [condition] nvarchar(max) NULL,
    [conditiontext] nvarchar(max) NULL,
    [caseInsensitive] nvarchar(max) NULL,
    [emailhandlingid] int NULL
)
GO

CREATE TABLE [dbo].[emailninetynine] (
    [name] nvarchar(max) NULL,
    [id] int NULL
)
GO

CREATE TABLE [dbo].[Error] (
    [ErrorErrorID] int IDENTITY(1,1) NOT NULL,
    [ErrorErrorType] int NOT NULL,
    [ErrorErrorMsg] nvarchar(4000) NULL,
    [ErrorScanserver] nvarchar(300) NULL,
    PRIMARY KEY ([ErrorErrorID])
)
GO

CREATE TABLE [dbo].[Esxi] (
    [EsxiId] int IDENTITY(1,1) NOT NULL,
    [AssetId] int NULL,
    [DataceterId] int NULL,
    [EsxiClusterId] int NULL,
    [Hostname] nvarchar(255) NULL,
    [InternalKey] nvarchar(256) NULL,
    [AdminDisabled] bit NULL,
    [DnsAddresses] nvarchar(1024) NULL,
    [DefaultGateway] nvarchar(50) NULL,
    [DomainName] nvarchar(255) NULL,
    [Dhcp] bit NULL,
    [ConnectionState] nvarchar(50) NULL,
    [PowerState] nvarchar(50) NULL,
    [BootTime] datetime2 NULL,
    [UpTime] bigint NULL,
    [HostMaxVirtualDiskCapacity] bigint NULL,
    [IpAddress] nvarchar(50) NULL,
    [Port] int NULL,
    [SslThumbprint] nvarchar(255) NULL,
    [ManagementServerIp] nvarchar(50) NULL,
    [Vendor] nvarchar(255) NULL,
    [Model] nvarchar(255) NULL,
    [Uuid] nvarchar(36) NULL,
    [MemorySize] bigint NULL,
    [CpuModel] nvarchar(255) NULL,
    [CpuMhz] int NULL,
    [CpuPackagesDescriptions] nvarchar(1024) NULL,
    [NumNics] int NULL,
    [NumHbas] int NULL,
    [Serial] nvarchar(50) NULL,
    [BiosVersion] nvarchar(255) NULL,
    [BiosDate] datetime2 NULL,
    [NumCpuThreads] int NULL,
    [NumCpuPackages] int NULL,
    [NumCpuCores] int NULL,
    [Version] nvarchar(400) NULL,
    PRIMARY KEY ([EsxiId])
)
GO

CREATE TABLE [dbo].[exchangegroupmembers] (
    [id] int IDENTITY(1,1) NOT NULL,
    [groupid] int NOT NULL,
    [userid] int NOT NULL,
    [childgroupid] int NULL,
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [dbo].[ExchangeGroups] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [ServerId] int NOT NULL,
    [Name] nvarchar(256) NOT NULL,
    [DisplayName] nvarchar(256) NULL,
    [GroupType] nvarchar(256) NULL,
    [SamAccountName] nvarchar(256) NULL,
    [Sid] nvarchar(256) NULL,
    [SidHistory] nvarchar(256) NULL,
    [SimpleDisplayName] nvarchar(256) NULL,
    [RecipientType] nvarchar(256) NULL,
    [RecipientTypeDetails] nvarchar(256) NULL,
    [WindowsEmailAddress] nvarchar(256) NULL,
    [Notes] nvarchar(1024) NULL,
    [PhoneticDisplayName] nvarchar(256) NULL,
    [OrganizationalUnit] nvarchar(256) NULL,
    [SeniorityIndex] nvarchar(16) NULL,
    [IsHierarchicalGroup] bit NULL,
    [IsDirSynced] bit NULL,
    [Identity] nvarchar(256) NULL,
    [IsValid] bit NULL,
    [ExchangeVersion] nvarchar(256) NULL,
    [DistinguishedName] nvarchar(1024) NULL,
    [Guid] uniqueidentifier NULL,
    [WhenChangedUTC] datetime NULL,
    [WhenCreatedUTC] datetime NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[exchangelicense] (
    [id] int IDENTITY(1,1) NOT NULL,
    [serverid] int NOT NULL,
    [productname] varchar(256) NOT NULL,
    [unitlabel] varchar(50) NOT NULL,
    [licensename] varchar(256) NOT NULL,
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [dbo].[ExchangeLicenseExchangeUser] (
    [ExchangeLicense_Id] int NOT NULL,
    [ExchangeUser_Id] int NOT NULL,
    PRIMARY KEY ([ExchangeLicense_Id], [ExchangeUser_Id])
)
GO

CREATE TABLE [dbo].[ExchangeMailbox] (
    [IDExchangeMailbox] int IDENTITY(1,1) NOT NULL,
    [IDExchangeServer] int NOT NULL,
    [DisplayName] nvarchar(256) NOT NULL,
    [Identity] nvarchar(256) NULL,
    [Database] nvarchar(256) NULL,
    [MessageCopyForSentAsEnabled] bit NULL,
    [MessageCopyForSendOnBehalfEnabled] bit NULL,
    [MailboxProvisioningPreferences] nvarchar(1024) NULL,
    [UseDatabaseRetentionDefaults] bit NULL,
    [RetainDeletedItemsUntilBackup] bit NULL,
    [DeliverToMailboxAndForward] bit NULL,
    [IsExcludedFromServingHierarchy] bit NULL,
    [IsHierarchyReady] bit NULL,
    [IsHierarchySyncEnabled] bit NULL,
    [LitigationHoldEnabled] bit NULL,
    [SingleItemRecoveryEnabled] bit NULL,
    [RetentionHoldEnabled] bit NULL,
    [EndDateForRetentionHold] smalldatetime NULL,
    [StartDateForRetentionHold] smalldatetime NULL,
    [RetentionComment] nvarchar(256) NULL,
    [RetentionUrl] nvarchar(500) NULL,
    [LitigationHoldDate] smalldatetime NULL,
    [LitigationHoldOwner] nvarchar(256) NULL,
    [LitigationHoldDuration] nvarchar(50) NULL,
    [ManagedFolderMailboxPolicy] nvarchar(256) NULL,
    [RetentionPolicy] nvarchar(256) NULL,
    [AddressBookPolicy] nvarchar(256) NULL,
    [CalendarRepairDisabled] bit NULL,
    [ExchangeSecurityDescriptor] nvarchar(256) NULL,
    [ExchangeUserAccountControl] nvarchar(256) NULL,
    [MessageTrackingReadStatusEnabled] bit NULL,
    [ExternalOofOptions] nvarchar(256) NULL,
    [ForwardingAddress] nvarchar(256) NULL,
    [RetainDeletedItemsFor] nvarchar(256) NULL,
    [IsMailboxEnabled] bit NULL,
    [Languages] nvarchar(100) NULL,
    [OfflineAddressBook] nvarchar(256) NULL,
    [ProhibitSendQuota] nvarchar(50) NULL,
    [ProhibitSendReceiveQuota] nvarchar(50) NULL,
    [RecoverableItemsQuota] nvarchar(50) NULL,
    [RecoverableItemsWarningQuota] nvarchar(50) NULL,
    [DowngradeHighPriorityMessagesEnabled] bit NULL,
    [ProtocolSettings] nvarchar(256) NULL,
    [RecipientLimits] nvarchar(50) NULL,
    [IsResource] bit NULL,
    [IsLinked] bit NULL,
    [IsShared] bit NULL,
    [LinkedMasterAccount] nvarchar(256) NULL,
    [ResetPasswordOnNextLogon] bit NULL,
    [ResourceCapacity] int NULL,
    [ResourceCustom] nvarchar(256) NULL,
    [ResourceType] nvarchar(100) NULL,
    [SCLDeleteThreshold] int NULL,
    [SCLDeleteEnabled] bit NULL,
    [SCLRejectThreshold] int NULL,
    [SCLRejectEnabled] bit NULL,
    [SCLQuarantineThreshold] int NULL,
    [SCLQuarantineEnabled] bit NULL,
    [SCLJunkThreshold] int NULL,
    [SCLJunkEnabled] bit NULL,
    [AntispamBypassEnabled] bit NULL,
    [UseDatabaseQuotaDefaults] bit NULL,
    [IssueWarningQuota] nvarchar(50) NULL,
    [RulesQuota] nvarchar(50) NULL,
    [Office] nvarchar(256) NULL,
    [UMEnabled] bit NULL,
    [MaxSafeSenders] int NULL,
    [MaxBlockedSenders] int NULL,
    [ThrottlingPolicy] nvarchar(256) NULL,
    [RoleAssignmentPolicy] nvarchar(100) NULL,
    [SharingPolicy] nvarchar(256) NULL,
    [MailboxPlan] nvarchar(256) NULL,
    [ArchiveGuid] uniqueidentifier NULL,
    [ArchiveName] nvarchar(256) NULL,
    [ArchiveQuota] nvarchar(50) NULL,
    [ArchiveWarningQuota] nvarchar(50) NULL,
    [IsPersonToPersonTextMessagingEnabled] bit NULL,
    [IsMachineToPersonTextMessagingEnabled] bit NULL,
    [UserSMimeCertificate] nvarchar(1024) NULL,
    [CalendarVersionStoreDisabled] bit NULL,
    [ImmutableId] nvarchar(256) NULL,
    [WhenMailboxCreated] smalldatetime NULL,
    [IsSoftDeletedByRemove] bit NULL,
    [IsSoftDeletedByDisable] bit NULL,
    [IsInactiveMailbox] bit NULL,
    [WhenSoftDeleted] smalldatetime NULL,
    [Alias] nvarchar(256) NULL,
    [LegacyExchangeDN] nvarchar(256) NULL,
    [MaxSendSize] nvarchar(50) NULL,
    [MaxReceiveSize] nvarchar(50) NULL,
    [PoliciesIncluded] nvarchar(256) NULL,
    [PoliciesExcluded] nvarchar(256) NULL,
    [EmailAddressPolicyEnabled] bit NULL,
    [PrimarySmtpAddress] nvarchar(256) NULL,
    [RecipientType] nvarchar(50) NULL,
    [RecipientTypeDetails] nvarchar(256) NULL,
    [OWAEnabled] bit NULL,
    [JournalRecipient] nvarchar(256) NULL,
    [ActiveSyncEnabled] bit NULL,
    PRIMARY KEY ([IDExchangeMailbox])
)
GO

CREATE TABLE [dbo].[exchangemailboxaddress] (
    [id] int IDENTITY(1,1) NOT NULL,
    [mailboxid] int NOT NULL,
    [address] varchar(256) NULL,
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [dbo].[ExchangeServer] (
    [AssetID] int NULL
)
GO

CREATE TABLE [dbo].[ExchangeServers] (
    [ID] int IDENTITY(1,1) NOT NULL,
    [assetID] int NOT NULL,
    [Name] varchar(256) NOT NULL,
    [dataPath] varchar(1024) NULL,
    [Edition] varchar(256) NULL,
    [exchangeLegacyDN] varchar(1024) NULL,
    [exchangeLegacyServerRole] tinyint NULL,
    [customerFeedbackEnabled] bit NULL,
    [InternetWebProxy] varchar(1024) NULL,
    [IsHubTransportServer] bit NULL,
    [IsClientAccessServer] bit NULL,
    [IsExchange2007OrLater] bit NULL,
    [IsEdgeServer] bit NULL,
    [IsMailboxServer] bit NULL,
    [IsE14OrLater] bit NULL,
    [IsE15OrLater] bit NULL,
    [IsProvisionedServer] bit NULL,
    [IsUnifiedMessagingServer] bit NULL,
    [IsFrontendTransportServer] bit NULL,
    [NetworkAddress] varchar(1024) NULL,
    [OrganizationalUnit] varchar(300) NULL,
    [AdminDisplayVersion] varchar(256) NULL,
    [Site] varchar(300) NULL,
    [serverRole] varchar(100) NULL,
    [ErrorReportingEnabled] bit NULL,
    [StaticDomainControllers] varchar(1024) NULL,
    [StaticGlobalCatalogs] varchar(1024) NULL,
    [StaticConfigDomainController] varchar(256) NULL,
    [StaticExcludedDomainControllers] varchar(1024) NULL,
    [MonitoringGroup] varchar(256) NULL,
    [CurrentDomainControllers] varchar(1024) NULL,
    [CurrentGlobalCatalogs] varchar(1024) NULL,
    [CurrentConfigDomainController] varchar(256) NULL,
    [ProductId] varchar(50) NULL,
    [IsExchangeTrialEdition] bit NULL,
    [IsExpiredExchangeTrialEdition] bit NULL,
    [MailboxProvisioningAttributes] varchar(300) NULL,
    [RemainingTrialPeriod] varchar(50) NULL,
    [Identity] varchar(256) NULL,
    [IsValid] bit NULL,
    [ExchangeVersion] varchar(256) NULL,
    [ExchangeserverDistinguishedName] varchar(1024) NULL,
    [Guid] varbinary(8000) NULL,
    [WhenChangedUTC] datetimeoffset NULL,
    [WhenCreatedUTC] datetimeoffset NULL,
    [OrganizationId] varchar(256) NULL,
    [OriginatingServer] varchar(256) NULL,
    [LastScanned] datetimeoffset NULL DEFAULT SYSDATETIMEOFFSET(),
    PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[Field] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Name] nvarchar(100) NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[filescanshare] (
    [sharename] nvarchar(max) NULL,
    [credUsername] nvarchar(max) NULL,
    [credPassword] nvarchar(max) NULL,
    [EncryptionHashVersion] nvarchar(max) NULL,
    [enabled] bit NULL DEFAULT 0,
    [removed] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[handling] (
    [handling_id] int NULL
)
GO

CREATE TABLE [dbo].[HD_Queries] (
    [ReportName] nvarchar(max) NULL,
    [Id] int NULL,
    [hd] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[HelpdeskEmail] (
    [SMTPserver] nvarchar(max) NULL,
    [port] int NULL,
    [ssl] nvarchar(max) NULL,
    [SMTPauthentication] nvarchar(max) NULL,
    [emailfrom] nvarchar(max) NULL,
    [SMTPusername] nvarchar(max) NULL,
    [password] nvarchar(max) NULL,
    [displayname] nvarchar(max) NULL,
    [qmail] nvarchar(max) NULL,
    [replyto] nvarchar(max) NULL,
    [id] int NULL
)
GO

CREATE TABLE [dbo].[helpdeskemailaccounts] (
    [SMTPserver] nvarchar(max) NULL,
    [username] nvarchar(max) NULL,
    [port] int NULL,
    [ssl] nvarchar(max) NULL,
    [SMTPauthentication] nvarchar(max) NULL,
    [password] nvarchar(max) NULL,
    [emailfrom] nvarchar(max) NULL,
    [displayname] nvarchar(max) NULL,
    [replyto] nvarchar(max) NULL,
    [qmail] nvarchar(max) NULL,
    [id] int NULL,
    [hackaccountid] int NULL,
    [helpdeskemailid] int NULL
)
GO

CREATE TABLE [dbo].[HelpdeskMailAccounts] (
    [username] nvarchar(max) NULL,
    [id] int NULL,
    [hackaccountid] int NULL
)
GO

CREATE TABLE [dbo].[HelpdeskMarkReadRule] (
    [markreadrank] nvarchar(max) NULL,
    [markreadrule] nvarchar(max) NULL,
    [lgaid] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[HelpTicket_Status] (
    [ind] nvarchar(max) NULL,
    [id] int NULL,
    [name] nvarchar(max) NULL,
    [autoclosestates] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[helpticketpriorities] (
    [id] int NULL,
    [name] nvarchar(max) NULL,
    [colour] nvarchar(max) NULL,
    [rank] int NULL
)
GO

CREATE TABLE [dbo].[helpticketstates] (
    [name] nvarchar(max) NULL,
    [id] int NULL,
    [templates] int NULL
)
GO

-- The helpdesk tickets' history, which the console and the service's mail receiver write; Status is the row's
-- e-mail status (NULL or 0 to be mailed, 1 mailed, 2 failed, 3 mailed on retry runs only), which the service's mail
-- sender reads and sets as htblHistory.
CREATE TABLE [dbo].[Histories] (
    [HistoryID] int IDENTITY(1,1) NOT NULL,
    [TypeID] int NULL,
    [UserID] int NULL,
    [TicketID] int NULL,
    [Action] nvarchar(max) NULL,
    [Status] int NULL,
    [TicketStateID] int NULL,
    [TicketTypeID] int NULL,
    [Priority] int NULL,
    [TeamID] int NULL,
    [AgentID] int NULL,
    [AssetID] int NULL,
    [ScheduleID] int NULL,
    [NoteID] int NULL,
    [FieldID] int NULL,
    [RuleID] int NULL,
    [UserID2] int NULL,
    [UserID3] int NULL,
    [AgentID2] int NULL,
    [Type] int NULL,
    [NewValue] nvarchar(max) NULL,
    [OldValue] nvarchar(max) NULL,
    [Date] datetime NULL,
    [LuceneAdded] bit NULL DEFAULT 0,
    PRIMARY KEY ([HistoryID])
)
GO

CREATE TABLE [dbo].[htblactivitystatustypes] (
    [activitystatustypeid] int NOT NULL,
    [name] nvarchar(max) NULL,
    [defaultticketstateid] int NULL,
    PRIMARY KEY ([activitystatustypeid])
)
GO

CREATE TABLE [dbo].[htblagentconfig] (
    [emailonassigned] nvarchar(max) NULL,
    [emailonagentupdate] nvarchar(max) NULL,
    [emailonclientupdate] nvarchar(max) NULL,
    [emailonstatechange] nvarchar(max) NULL,
    [agentid] int NULL
)
GO

CREATE TABLE [dbo].[htblagents] (
    [active] bit NULL DEFAULT 0,
    [agentid] int IDENTITY(1,1) NOT NULL,
    [userid] int NULL,
    [footer] nvarchar(max) NULL,
    -- The names the service's mail sender reads them by.
    [PK_Agents] AS [agentid],
    [fs_Users] AS [userid],
    PRIMARY KEY ([agentid])
)
GO

CREATE TABLE [dbo].[htblagentteam] (
    [agentid] int NULL,
    [teamid] int NULL,
    [webroleid] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[htblassignexclusions] (
    [type] nvarchar(max) NULL,
    [typeid] int NULL
)
GO

CREATE TABLE [dbo].[htblautomaticclose] (
    [name] nvarchar(max) NULL,
    [autocloseid] int IDENTITY(1,1) NOT NULL,
    [days] int NULL,
    [enabled] bit NULL DEFAULT 0,
    -- The automatic closing dialog's three steps: follow-up, close pending, closed (a time, in days
    -- when its unit is 1 or else hours; the first two may mail a message).
    [time1] int NULL,
    [unit1] bit NOT NULL DEFAULT 1,
    [mail1] bit NOT NULL DEFAULT 0,
    [message1] nvarchar(max) NULL,
    [time2] int NULL,
    [unit2] bit NOT NULL DEFAULT 1,
    [mail2] bit NOT NULL DEFAULT 0,
    [message2] nvarchar(max) NULL,
    [time3] int NULL,
    [unit3] bit NOT NULL DEFAULT 1,
    PRIMARY KEY ([autocloseid])
)
GO

CREATE TABLE [dbo].[htblautomaticcloseticketstates] (
    [ticketstateid] int NULL,
    [autocloseid] int NULL
)
GO

CREATE TABLE [dbo].[htblautomaticclosetickettypes] (
    [tickettypeid] int NULL,
    [autocloseid] int NULL
)
GO

CREATE TABLE [dbo].[htblcustomfields] (
    [fieldid] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(max) NULL,
    [type] int NULL,
    [labeltext] nvarchar(max) NULL,
    [orderindex] tinyint NULL,
    PRIMARY KEY ([fieldid])
)
GO

CREATE TABLE [dbo].[htblcustomfieldvaluelinks] (
    [fieldid] int NULL,
    -- The field whose value shows this type field (the type custom fields dialog reads it).
    [parentfieldid] int NULL
)
GO

CREATE TABLE [dbo].[htblcustomfieldvalues] (
    [visible] bit NULL DEFAULT 0,
    [fieldvalueid] int IDENTITY(1,1) NOT NULL,
    [fieldid] int NULL,
    [value] nvarchar(max) NULL,
    -- A colour combobox value's colours (the custom field dialogs post color and color2; the fields table reads color2).
    [color] nvarchar(max) NULL,
    [color2] nvarchar(max) NULL
)
GO

-- An agent's saved ticket filters; options holds what the ticket list posts for the filter (JSON).
CREATE TABLE [dbo].[htblcustomticketfilters] (
    [title] nvarchar(max) NULL,
    [filterid] int IDENTITY(1,1) NOT NULL,
    [agentid] int NULL,
    [options] nvarchar(max) NULL,
    PRIMARY KEY ([filterid])
)
GO

CREATE TABLE [dbo].[htblemailaccountaliases] (
    [ID] int IDENTITY(1,1) NOT NULL,
    [displayname] nvarchar(max) NULL,
    [email] nvarchar(max) NULL,
    [accountid] int NULL,
    PRIMARY KEY ([ID])
)
GO

-- The service's HtblEmailAccountsCache reads an account's ID (the web console's accountid) and trims or splits its
-- server, user name and folder texts, so those are never NULL.
CREATE TABLE [dbo].[htblemailaccounts] (
    [accountid] int IDENTITY(1,1) NOT NULL,
    [Enabled] bit NULL DEFAULT 0,
    [sLastError] nvarchar(max) NULL,
    [sLastErrorDate] datetime NULL,
    [ID] AS [accountid],
    [aliases] nvarchar(max) NULL,
    [displayname] nvarchar(max) NULL,
    [passwordoutgoing] nvarchar(max) NULL,
    [PasswordKeyHash] int NULL,
    [passwordincoming] nvarchar(max) NULL,
    [address] nvarchar(max) NULL,
    [Default] bit NOT NULL DEFAULT 0,
    [NoIncoming] bit NOT NULL DEFAULT 0,
    [NoOutgoing] bit NOT NULL DEFAULT 0,
    [Protocol] tinyint NULL,
    [ServerIncoming] nvarchar(max) NOT NULL DEFAULT '',
    [ServerPortIncoming] int NULL,
    [SSLIncoming] int NULL,
    [AuthenticationIncoming] bit NOT NULL DEFAULT 0,
    [UsernameIncoming] nvarchar(max) NOT NULL DEFAULT '',
    [InboxFolder] nvarchar(max) NOT NULL DEFAULT '',
    [ArchiveFolder] nvarchar(max) NOT NULL DEFAULT '',
    [TrashFolder] nvarchar(max) NOT NULL DEFAULT '',
    [ProtocolOutgoing] tinyint NULL,
    [ServerOutgoing] nvarchar(max) NOT NULL DEFAULT '',
    [ServerPortOutgoing] int NULL,
    [SSLOutgoing] int NULL,
    [AuthenticationOutgoing] bit NOT NULL DEFAULT 0,
    [UsernameOutgoing] nvarchar(max) NOT NULL DEFAULT '',
    -- The names the console's e-mail account dialog reads the same settings by.
    [incomingmailserver] AS [ServerIncoming],
    [serverport] AS [ServerPortIncoming],
    [SMTPserver] AS [ServerOutgoing],
    [SMTPport] AS [ServerPortOutgoing],
    [inboxfolders] AS [InboxFolder],
    PRIMARY KEY ([accountid])
)
GO

-- The customised e-mail alert templates of the service's HtblEmailTemplateCache (its standard ones are the console's
-- htblemailtemplates): per ticket type, ticket state, alert (reply) type, priority and language.
CREATE TABLE [dbo].[htblEmailAlertTemplCustom] (
    [idHtblSupportTTypesCustom] int NULL,
    [idHtblSupportTStatesCustom] int NULL,
    [idHtblEmailAlertTypesCustom] int NOT NULL,
    [Priority] int NULL,
    [Language] int NULL,
    [Template] nvarchar(max) NULL,
    [TranslatedTemplate] nvarchar(max) NULL,
    [AddNoteHistory] bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[htblemailfilters] (
    [idHtblEmailFilters] int IDENTITY(1,1) NOT NULL,
    [type] int NULL,
    [expression] nvarchar(max) NULL,
    PRIMARY KEY ([idHtblEmailFilters])
)
GO

CREATE TABLE [dbo].[htblemailtemplates] (
    [templateid] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(max) NULL,
    [text] nvarchar(max) NULL,
    [replytype] int NULL,
    [addnotehistory] bit NULL DEFAULT 0,
    [enabled] bit NULL DEFAULT 0,
    [subject] nvarchar(max) NULL,
    PRIMARY KEY ([templateid])
)
GO

CREATE TABLE [dbo].[htblemailtemplatesattachements] (
    [fileid] nvarchar(max) NULL,
    [contentid] nvarchar(max) NULL,
    [templateid] int NULL
)
GO

CREATE TABLE [dbo].[htblemailtemplatespriorities] (
    [priority] int NULL,
    [templateid] int NULL
)
GO

CREATE TABLE [dbo].[htblemailtemplatesticketstates] (
    [ticketstateid] int NULL,
    [templateid] int NULL
)
GO

CREATE TABLE [dbo].[htblemailtemplatestickettypes] (
    [templateid] int NULL,
    [tickettypeid] int NULL
)
GO

CREATE TABLE [dbo].[htbleventinfochecks] (
    [EventCheckID] int IDENTITY(1,1) NOT NULL,
    [InfoID] int NULL,
    PRIMARY KEY ([EventCheckID])
)
GO

CREATE TABLE [dbo].[htbleventtypes] (
    [name] nvarchar(max) NULL,
    [color] nvarchar(max) NULL,
    [eventtypeid] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([eventtypeid])
)
GO

CREATE TABLE [dbo].[htblfooterattachements] (
    [fileid] nvarchar(max) NULL,
    [contentid] nvarchar(max) NULL,
    [userid] int NULL,
    [FilePath] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[htblHistory_Attachments] (
    [fk_ticketAttachments] nvarchar(max) NULL,
    [fs_Tickets] int NULL,
    [fk_History] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[htblkbcategories] (
    [position] int NULL,
    [name] nvarchar(max) NULL,
    [kbcategoryid] int IDENTITY(1,1) NOT NULL,
    [color] nvarchar(max) NULL,
    [useraccess] bit NULL DEFAULT 0,
    PRIMARY KEY ([kbcategoryid])
)
GO

CREATE TABLE [dbo].[htblkbcategoryteams] (
    [kbcategoryid] int NOT NULL,
    [teamid] int NOT NULL,
    [editaccess] bit NULL DEFAULT 0,
    PRIMARY KEY ([kbcategoryid], [teamid])
)
GO

CREATE TABLE [dbo].[htblknowledgebase] (
    [name] nvarchar(max) NULL,
    [message] nvarchar(max) NULL,
    [kbid] int IDENTITY(1,1) NOT NULL,
    [kbcategoryid] int NULL,
    [position] int NULL,
    [createdby] int NULL,
    [added] datetime NULL,
    [alteredby] int NULL,
    [altered] datetime NULL,
    PRIMARY KEY ([kbid])
)
GO

CREATE TABLE [dbo].[htblknowledgebaseattachments] (
    [filename] nvarchar(max) NULL,
    [contentid] nvarchar(max) NULL,
    [fileid] nvarchar(max) NULL,
    [kbid] int NULL
)
GO

CREATE TABLE [dbo].[htblknowledgebaseLang] (
    [language] int NULL,
    [name] nvarchar(max) NULL,
    [message] nvarchar(max) NULL,
    [kbid] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[htblnews] (
    [newsid] int IDENTITY(1,1) NOT NULL,
    [type] int NULL,
    [enabled] bit NULL DEFAULT 0,
    [text] nvarchar(max) NULL,
    PRIMARY KEY ([newsid])
)
GO

CREATE TABLE [dbo].[htblnotehistory] (
    [date] datetime NULL,
    [note] nvarchar(max) NULL,
    [noteid] nvarchar(max) NULL,
    [userid] int NULL
)
GO

-- A ticket's notes; the service's mail receiver reads and writes them as the view nt_notes.
CREATE TABLE [dbo].[htblnotes] (
    [date] datetime NULL,
    [noteid] int IDENTITY(1,1) NOT NULL,
    [note] nvarchar(max) NULL,
    [ticketid] int NULL,
    [notetype] int NULL,
    [userid] int NULL,
    [timeworked] int NULL,
    [Day] nvarchar(max) NULL,
    [messageid] nvarchar(max) NULL,
    [dtype] int NULL DEFAULT 0,
    [status] int NULL DEFAULT 0,
    PRIMARY KEY ([noteid])
)
GO

CREATE TABLE [dbo].[htblnotificationschecked] (
    [checkid] int IDENTITY(1,1) NOT NULL,
    [histid] int NULL,
    PRIMARY KEY ([checkid])
)
GO

CREATE TABLE [dbo].[htbloldticketdata] (
    [changed] datetime NULL,
    [subject] nvarchar(max) NULL,
    [description] nvarchar(max) NULL,
    [userid] int NULL,
    [ticketid] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[htbloldticketsubjects] (
    [changed] datetime NULL,
    [subject] nvarchar(max) NULL,
    [userid] int NULL,
    [ticketid] int NULL
)
GO

CREATE TABLE [dbo].[htblpriorities] (
    [name] nvarchar(max) NULL,
    [priority] int NOT NULL,
    [sortorder] int NULL,
    [color] nvarchar(max) NULL,
    [active] int NULL,
    [custombackground] nvarchar(max) NULL,
    [customtextcolor] nvarchar(max) NULL,
    [customhighcontrasttext] nvarchar(max) NULL,
    PRIMARY KEY ([priority])
)
GO

CREATE TABLE [dbo].[htblscheduleinfo] (
    [InfoID] int NULL,
    [datechanged] datetime NULL
)
GO

CREATE TABLE [dbo].[htblshortcuts] (
    [position] int NULL,
    [shortcutid] int IDENTITY(1,1) NOT NULL,
    [code] nvarchar(max) NULL,
    [key] nvarchar(max) NULL,
    [effect] nvarchar(max) NULL,
    PRIMARY KEY ([shortcutid])
)
GO

CREATE TABLE [dbo].[htblshownclientrelations] (
    [RelationTypeID] int NULL
)
GO

CREATE TABLE [dbo].[htblslacompanies] (
    [company] nvarchar(max) NULL,
    [slaid] int NULL
)
GO

CREATE TABLE [dbo].[htblsladepartments] (
    [department] nvarchar(max) NULL,
    [slaid] int NULL
)
GO

CREATE TABLE [dbo].[htblslapriorities] (
    [priority] int NULL,
    [slaid] int NULL
)
GO

CREATE TABLE [dbo].[htblslasource] (
    [sourceid] int NULL,
    [slaid] int NULL
)
GO

CREATE TABLE [dbo].[htblslatickettypes] (
    [tickettypeid] int NULL,
    [slaid] int NULL
)
GO

CREATE TABLE [dbo].[htblslausers] (
    [userid] int NULL,
    [slaid] int NULL
)
GO

CREATE TABLE [dbo].[htblsource] (
    [name] nvarchar(max) NULL,
    [sourceid] int IDENTITY(1,1) NOT NULL,
    [icon] nvarchar(max) NULL,
    [position] int NULL,
    [hide] int NULL,
    PRIMARY KEY ([sourceid])
)
GO

CREATE TABLE [dbo].[htblspecialrules] (
    [name] nvarchar(max) NULL,
    [description] nvarchar(max) NULL,
    [stopdispatching] bit NULL DEFAULT 0,
    [ruleid] int NULL
)
GO

CREATE TABLE [dbo].[htblspecialrulesactions] (
    [type] int NULL,
    [typeid] int NULL,
    [ruleid] int NULL
)
GO

CREATE TABLE [dbo].[htblspecialrulesconditions] (
    [type] int NULL,
    [condition] int NULL,
    [text] nvarchar(max) NULL,
    [ruleid] int NULL
)
GO

CREATE TABLE [dbo].[htblspecialrulestaskagents] (
    [agentid] int NULL,
    [editAllowed] bit NULL DEFAULT 0,
    [ruletaskid] int NULL
)
GO

CREATE TABLE [dbo].[htblspecialrulestasks] (
    [typeid] int NULL,
    [taskid] int NULL,
    [minutesdelay] nvarchar(max) NULL,
    [minutesrequired] nvarchar(max) NULL,
    [title] nvarchar(max) NULL,
    [description] nvarchar(max) NULL,
    [allday] bit NULL DEFAULT 0,
    [showtoteam] bit NULL DEFAULT 0,
    [ruleid] int NULL
)
GO

CREATE TABLE [dbo].[htblspecialrulestaskteams] (
    [TeamID] int NULL,
    [editAllowed] bit NULL DEFAULT 0,
    [ruletaskid] int NULL
)
GO

CREATE TABLE [dbo].[htblSystemSettings] (
    [Fk_Status] nvarchar(max) NULL,
    [ReplyTicketStatusID] int NULL,
    [disablehelpdesk] bit NOT NULL DEFAULT 0,
    [shortcuts] bit NOT NULL DEFAULT 1,
    [kbenabled] bit NOT NULL DEFAULT 1,
    [kbagentonly] bit NOT NULL DEFAULT 0,
    [maxkbarticles] int NOT NULL DEFAULT 10,
    [allowselectotheruser] bit NOT NULL DEFAULT 0,
    [selectunrelated] bit NOT NULL DEFAULT 0,
    [autoassign] bit NOT NULL DEFAULT 0,
    [assigntocreator] bit NOT NULL DEFAULT 0,
    [assigntoeditor] bit NOT NULL DEFAULT 0,
    [assigntype] int NOT NULL DEFAULT 1,
    [TimeZone] nvarchar(10) NOT NULL DEFAULT '00:00:00',
    [defaultpriority] int NOT NULL DEFAULT 0,
    [defaultsourceid] int NULL,
    [allowattachments] bit NOT NULL DEFAULT 1,
    [showagentnotes] bit NOT NULL DEFAULT 0,
    [showkbembeddedimages] bit NOT NULL DEFAULT 0,
    [kbattachmentstop] bit NOT NULL DEFAULT 0,
    [kbsort] int NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[htblteams] (
    [teamname] nvarchar(max) NULL,
    [color] nvarchar(max) NULL,
    [teamid] int IDENTITY(1,1) NOT NULL,
    [teamemail] int NULL,
    [isuserteam] int NULL,
    [isagentteam] int NULL,
    PRIMARY KEY ([teamid])
)
GO

CREATE TABLE [dbo].[htblTeams_Data] (
    [fk_team] nvarchar(max) NULL,
    [dataitemid] int NULL,
    [fk_agents] nvarchar(max) NULL,
    [fk_Teams] int NULL,
    [Footer] nvarchar(max) NULL,
    [fs_agents] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[htbltemplatecategories] (
    [name] nvarchar(max) NULL,
    [categoryid] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([categoryid])
)
GO

CREATE TABLE [dbo].[htbltemplates] (
    [name] nvarchar(max) NULL,
    [text] nvarchar(max) NULL,
    [categoryid] int NULL,
    [templateid] int IDENTITY(1,1) NOT NULL,
    [templatetypeid] int NULL,
    PRIMARY KEY ([templateid])
)
GO

-- The helpdesk tickets; the service's mail receiver reads and writes them as the view nt_tickets.
CREATE TABLE [dbo].[htblticket] (
    [date] datetime NULL,
    [fromuserid] int NULL,
    [ticketid] int IDENTITY(1,1) NOT NULL,
    [spam] bit NOT NULL DEFAULT 0,
    [subject] nvarchar(max) NULL,
    [tickettypeid] int NULL,
    [priority] int NULL,
    [resolvecalc] bit NULL,
    [slainitial] datetime NULL,
    [slaresolved] datetime NULL,
    [ticketstateid] int NULL,
    [agentid] int NULL,
    [sourceid] int NULL,
    [slaname] nvarchar(max) NULL,
    [slatime] datetime NULL,
    [agentinitiated] bit NULL DEFAULT 0,
    [teamid] int NULL,
    [IsPiggyBacker] bit NULL DEFAULT 0,
    [lastmodified] int NULL,
    [userid_modified] int NULL,
    [Body] nvarchar(max) NULL,
    [Flagged] bit NULL DEFAULT 0,
    [AccountId] int NULL,
    [ReplyAddress] nvarchar(max) NULL,
    [ServiceChange] nvarchar(max) NULL,
    [WebsiteChange] nvarchar(max) NULL,
    [FlaggedDate] datetime NULL,
    [IsPersonal] bit NULL DEFAULT 0,
    [IpAddress] nvarchar(max) NULL,
    [AliasEmail] nvarchar(max) NULL,
    [timeworked] bit NULL DEFAULT 0,
    PRIMARY KEY ([ticketid])
)
GO

CREATE TABLE [dbo].[htblticketasset] (
    [assetid] int NULL,
    [ticketid] int NULL
)
GO

CREATE TABLE [dbo].[htblTicketAttachments] (
    [type] nvarchar(max) NULL,
    [data] nvarchar(max) NULL,
    [extension] nvarchar(max) NULL,
    [PK_ticketAttachments] nvarchar(max) NULL,
    [fs_Tickets] int NULL
)
GO

CREATE TABLE [dbo].[htblticketcustomfield] (
    [fieldid] int NULL,
    [ticketid] int NULL,
    [value] nvarchar(150) NULL
)
GO

CREATE TABLE [dbo].[htblTicketNotes_Attachments] (
    [fk_noteAttachment] nvarchar(max) NULL,
    [fs_Tickets] int NULL,
    [fk_ticketnote] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[htblTickets] (
    [fs_EmailType] int NULL,
    [PK_Tickets] int NULL,
    [emailretries] nvarchar(max) NULL,
    [fk_ticketsstates] int NULL
)
GO

CREATE TABLE [dbo].[htblticketstates] (
    [statename] nvarchar(max) NULL,
    [ticketstateid] int IDENTITY(1,1) NOT NULL,
    [color] nvarchar(max) NULL,
    [description] nvarchar(max) NULL,
    [active] int NULL,
    [statuscode] int NULL,
    [allowcustomeraccess] int NULL,
    [duedatetype] int NULL,
    [itilclocktype] int NULL,
    [htmltype] int NULL,
    [locked] int NULL,
    [csstype] nvarchar(max) NULL,
    [defaultagentteamid] int NULL,
    [defaultuserteamid] int NULL,
    [order] int NULL,
    PRIMARY KEY ([ticketstateid])
)
GO

CREATE TABLE [dbo].[htblticketsubscribers] (
    [type] int NULL,
    [agentid] int NULL,
    [ticketid] int NULL,
    [subscriberid] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([subscriberid])
)
GO

CREATE TABLE [dbo].[htblticketteam] (
    [teamid] int NULL,
    [ticketid] int NULL
)
GO

CREATE TABLE [dbo].[htbltickettypeactivitystatustypes] (
    [tickettypeid] int NOT NULL,
    [activitystatustypeid] int NOT NULL,
    [ticketstateid] int NULL,
    PRIMARY KEY ([tickettypeid], [activitystatustypeid])
)
GO

CREATE TABLE [dbo].[htbltickettypecustomfield] (
    [fieldid] int NULL,
    [tickettypeid] int NULL,
    [tickettypecustomfieldid] int IDENTITY(1,1) NOT NULL,
    [fieldvalueid] int NULL,
    [mandatory] int NULL,
    [readonly] int NULL,
    [helptag] nvarchar(max) NULL,
    -- The type custom fields dialog's settings of a field on the type (it reads them back).
    [requiredOnCreation] bit NOT NULL DEFAULT 0,
    [requiredOnClosing] bit NOT NULL DEFAULT 0,
    [agentOnly] bit NOT NULL DEFAULT 0,
    [collapsed] bit NOT NULL DEFAULT 0,
    [linked] bit NOT NULL DEFAULT 0,
    PRIMARY KEY ([tickettypecustomfieldid])
)
GO

CREATE TABLE [dbo].[htbltickettypes] (
    [tickettypeid] int IDENTITY(1,1) NOT NULL,
    [typename] nvarchar(max) NULL,
    [icon] nvarchar(max) NULL,
    [agentid] int NULL,
    [initialdescription] nvarchar(max) NULL,
    [enabled] bit NULL DEFAULT 0,
    [position] int NULL,
    [defaultstate] int NULL,
    [defaultteam] int NULL,
    [modifyagentteam] int NULL,
    [modifyuserteam] int NULL,
    [color] nvarchar(max) NULL,
    -- The add type dialog's options that the new ticket page reads (TicketType).
    [extraticketoptions] int NULL,
    [initialpriority] bit NOT NULL DEFAULT 0,
    [addccusers] bit NOT NULL DEFAULT 0,
    PRIMARY KEY ([tickettypeid])
)
GO

CREATE TABLE [dbo].[htbltickettypeteams] (
    [tickettypeid] int NULL,
    [teamid] int NULL
)
GO

CREATE TABLE [dbo].[htblticketuserrelation] (
    [ticketid] int NULL,
    [userid] int NULL
)
GO

-- The helpdesk users; the service's mail receiver reads and writes them as the view nt_users.
CREATE TABLE [dbo].[htblusers] (
    [userid] int IDENTITY(1,1) NOT NULL,
    [username] nvarchar(max) NULL,
    [userdomain] nvarchar(max) NULL,
    [email] nvarchar(max) NULL,
    [name] nvarchar(max) NULL,
    [img] nvarchar(max) NULL,
    [metrocolor] nvarchar(max) NULL,
    [description] nvarchar(max) NULL,
    [address] nvarchar(max) NULL,
    [telephone] nvarchar(max) NULL,
    [mobile] nvarchar(max) NULL,
    [fax] nvarchar(max) NULL,
    [company] nvarchar(max) NULL,
    [Roleid] int NULL,
    [department] nvarchar(max) NULL,
    [upn] nvarchar(max) NULL,
    [info] nvarchar(max) NULL,
    [SystemLanguageID] int NULL,
    -- The names the service's mail sender reads them by; its flags are bits (524288: sent no ticket mails).
    [PK_Users] AS [userid],
    [DisplayName] AS [name],
    [userflag] int NOT NULL DEFAULT 0,
    [email2] nvarchar(max) NULL,
    [UserState] nvarchar(max) NULL,
    [ClientUserId] int NULL,
    [ContactName] nvarchar(max) NULL,
    [created] datetime NULL,
    [usergroupid] int NULL,
    PRIMARY KEY ([userid])
)
GO

CREATE TABLE [dbo].[InstanceSecurityGroup] (
    [Instance_Id] int NOT NULL,
    [SecurityGroup_Id] int NOT NULL,
    PRIMARY KEY ([Instance_Id], [SecurityGroup_Id])
)
GO

CREATE TABLE [dbo].[IntuneApplicationIntuneDevice] (
    [IntuneApplication_Id] int NOT NULL,
    [IntuneDevice_Id] int NOT NULL,
    PRIMARY KEY ([IntuneApplication_Id], [IntuneDevice_Id])
)
GO

CREATE TABLE [dbo].[IntuneCredential] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Credid] int NOT NULL,
    [ScanningTargetId] int NOT NULL,
    [Priority] int NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[IntuneDevice] (
    [IntuneDeviceId] int IDENTITY(1,1) NOT NULL,
    [IntuneContainerId] int NOT NULL,
    [AssetId] int NOT NULL,
    [IntuneId] nvarchar(100) NOT NULL,
    [RemoteAssistanceSessionErrorDetails] nvarchar(255) NOT NULL,
    [IsEncrypted] bit NULL,
    [UserPrincipalName] nvarchar(255) NULL,
    [Model] nvarchar(100) NULL,
    [Manufacturer] nvarchar(100) NULL,
    [Imei] nvarchar(20) NULL,
    [ComplianceGracePeriodExpirationDateTime] datetime NULL,
    [SerialNumber] nvarchar(20) NULL,
    [PhoneNumber] nvarchar(20) NULL,
    [AndroidSecurityPatchLevel] nvarchar(20) NULL,
    [UserDisplayName] nvarchar(100) NULL,
    [WiFiMacAddress] nvarchar(20) NULL,
    [SubscriberCarrier] nvarchar(50) NULL,
    [Meid] nvarchar(20) NULL,
    [TotalStorageSpaceInBytes] bigint NULL,
    [FreeStorageSpaceInBytes] bigint NULL,
    [ManagedDeviceName] nvarchar(100) NULL,
    [PartnerReportedThreatState] nvarchar(20) NULL,
    [RemoteAssistanceSessionUrl] nvarchar(50) NULL,
    [ExchangeAccessState] nvarchar(50) NULL,
    [ExchangeAccessStateReason] nvarchar(50) NULL,
    [ExchangeLastSuccessfulSyncDateTime] datetime NULL,
    [UserId] nvarchar(50) NULL,
    [DeviceName] nvarchar(255) NULL,
    [ManagedDeviceOwnerType] nvarchar(20) NULL,
    [EnrolledDateTime] datetime NULL,
    [LastSyncDateTime] datetime NULL,
    [OperatingSystem] nvarchar(50) NULL,
    [ComplianceState] nvarchar(20) NULL,
    [JailBroken] nvarchar(50) NULL,
    [ManagementAgent] nvarchar(50) NULL,
    [OsVersion] nvarchar(50) NULL,
    [EasDeviceId] nvarchar(50) NULL,
    [EasActivationDateTime] datetime NULL,
    [IsAzureADRegistered] bit NULL,
    [DeviceEnrollmentType] nvarchar(50) NULL,
    [ActivationLockBypassCode] nvarchar(50) NULL,
    [EmailAddress] nvarchar(100) NULL,
    [AzureADDeviceId] nvarchar(50) NULL,
    [DeviceRegistrationState] nvarchar(50) NULL,
    [IsSupervised] bit NULL,
    [IsEasActivated] bit NULL,
    [HasFeatureInventory] bit NULL,
    [HasFeatureModernApps] bit NULL,
    [HasFeatureResourceAccess] bit NULL,
    [HasFeatureDeviceConfiguration] bit NULL,
    [HasFeatureCompliancePolicy] bit NULL,
    [HasFeatureWindowsUpdateForBusiness] bit NULL,
    [HealthStatusMismatchInfo] nvarchar(50) NOT NULL,
    [OperatingSystemKernelDebugging] nvarchar(50) NOT NULL,
    [CodeIntegrity] nvarchar(50) NOT NULL,
    [TestSigning] nvarchar(50) NOT NULL,
    [SafeMode] nvarchar(50) NOT NULL,
    [WindowsPE] nvarchar(50) NOT NULL,
    [EarlyLaunchAntiMalwareDriverProtection] nvarchar(50) NOT NULL,
    [VirtualSecureMode] nvarchar(50) NOT NULL,
    [PcrHashAlgorithm] nvarchar(50) NOT NULL,
    [BootAppSecurityVersion] nvarchar(50) NOT NULL,
    [BootManagerSecurityVersion] nvarchar(50) NOT NULL,
    [TpmVersion] nvarchar(50) NOT NULL,
    [Pcr0] nvarchar(50) NOT NULL,
    [SecureBootConfigurationPolicyFingerPrint] nvarchar(50) NOT NULL,
    [CodeIntegrityPolicy] nvarchar(50) NOT NULL,
    [BootRevisionListInfo] nvarchar(50) NOT NULL,
    [OperatingSystemRevListInfo] nvarchar(50) NOT NULL,
    [LastUpdateDateTime] nvarchar(50) NOT NULL,
    [ContentNamespaceUrl] nvarchar(50) NOT NULL,
    [DeviceHealthAttestationStatus] nvarchar(50) NOT NULL,
    [ContentVersion] nvarchar(50) NOT NULL,
    [IssuedDateTime] datetime NULL,
    [AttestationIdentityKey] nvarchar(50) NOT NULL,
    [HealthAttestationSupportedStatus] nvarchar(50) NOT NULL,
    [ResetCount] bigint NULL,
    [RestartCount] bigint NULL,
    [DataExcutionPolicy] nvarchar(50) NOT NULL,
    [BitLockerStatus] nvarchar(50) NOT NULL,
    [BootManagerVersion] nvarchar(50) NOT NULL,
    [CodeIntegrityCheckVersion] nvarchar(50) NOT NULL,
    [SecureBoot] nvarchar(50) NOT NULL,
    [BootDebugging] nvarchar(50) NOT NULL,
    [DeviceCategoryId] nvarchar(50) NOT NULL,
    [DeviceCategoryDisplayName] nvarchar(50) NOT NULL,
    [DeviceCategoryDescription] nvarchar(50) NOT NULL,
    PRIMARY KEY ([IntuneDeviceId])
)
GO

CREATE TABLE [dbo].[IntuneScanningTarget] (
    [ID] int IDENTITY(1,1) NOT NULL,
    [scheduleId] int NOT NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [Enabled] bit NOT NULL,
    [ScanNow] bit NOT NULL,
    [Lastscanned] datetime NULL,
    [Description] nvarchar(1000) NULL,
    [Errortext] nvarchar(500) NULL,
    [cloudId] nvarchar(128) NULL,
    PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[IPLocations] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [StartIP] decimal(18,0) NOT NULL,
    [EndIP] decimal(18,0) NOT NULL,
    [IPLocation] varchar(200) NOT NULL,
    [realstart] char(20) NOT NULL,
    [realend] char(20) NOT NULL,
    [PackageShare] varchar(2000) NULL,
    [ShareUsername] varchar(100) NULL,
    [SharePassword] varchar(1000) NULL,
    [ShareKeyHash] int NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[IpRangeScanningTargetCredential] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [Priority] int NOT NULL,
    [ScanningTargetId] int NOT NULL,
    [CredId] int NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[Lastscan] (
    [AssetID] int NOT NULL,
    [CFGcode] int NOT NULL,
    [LASTtime] datetime NOT NULL,
    [scantime] decimal(18,2) NOT NULL,
    PRIMARY KEY ([AssetID], [CFGcode])
)
GO

CREATE TABLE [dbo].[LecOnPremOutboundMessageLog] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [CreatedOn] datetime NOT NULL DEFAULT GETDATE(),
    [MessageType] int NOT NULL,
    [RelatedEntityId] varchar(128) NULL,
    [RelatedEntityTable] varchar(128) NULL,
    [PartitionKey] varchar(50) NULL,
    [ChangedBy] varchar(128) NOT NULL,
    [Object] varchar(8000) NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[look] (
    [lookid] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(max) NULL,
    [font] nvarchar(max) NULL,
    [customheader] bit NOT NULL DEFAULT 0,
    [showname] bit NOT NULL DEFAULT 1,
    [nameshadow] bit NOT NULL DEFAULT 0,
    [singlebg] bit NOT NULL DEFAULT 0,
    [colorbg] nvarchar(50) NULL,
    [colorgradient1] nvarchar(50) NULL,
    [colorgradient2] nvarchar(50) NULL,
    [colortext] nvarchar(50) NULL,
    [tabcolor] nvarchar(50) NULL,
    [tabtext] nvarchar(50) NULL,
    [selectedtabcolor] nvarchar(50) NULL,
    [selectedtabtext] nvarchar(50) NULL,
    PRIMARY KEY ([lookid])
)
GO

CREATE TABLE [dbo].[MachineDetails] (
    [LocalMachineName] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[mailQeue] (
    [active] int NULL,
    [ticket_id] int NULL
)
GO

CREATE TABLE [dbo].[MyInfo] (
    [License] datetime NULL,
    [ID] int NULL
)
GO

CREATE TABLE [dbo].[NetworkInterfaceIpConfigurationV3] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [ResourceId] varchar(500) NOT NULL,
    [VmssNetworkInterfaceId] int NOT NULL,
    [Name] varchar(255) NOT NULL,
    [ProvisioningState] varchar(50) NULL,
    [PrivateIpAddress] varchar(20) NULL,
    [PrivateIpAddressVersion] varchar(5) NULL,
    [PrivateIpAllocationMethod] varchar(10) NULL,
    [Primary] bit NOT NULL,
    [PublicIpAddress] varchar(20) NULL,
    [PublicIpAddressVersion] varchar(5) NULL,
    [PublicIpAllocationMethod] varchar(10) NULL,
    [Fqdn] varchar(100) NULL,
    [ReverseFqdn] varchar(100) NULL,
    [LeafDomainLabel] varchar(100) NULL,
    [IdleTimeoutInMinutes] int NOT NULL,
    [HasAssignedLoadBalancer] bit NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[NetworkInterfaces] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [ResourceGroupId] int NOT NULL,
    [AzureVirtualMachineId] int NULL,
    [NetworkSecurityGroupId] int NULL,
    [AzureId] nvarchar(500) NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [Region] nvarchar(50) NULL,
    [Tags] nvarchar(2000) NULL,
    [ProvisioningState] nvarchar(50) NULL,
    [MacAddress] nvarchar(20) NULL,
    [IsAcceleratedNetworkingEnabled] bit NOT NULL,
    [IsIpForwardingEnabled] bit NOT NULL,
    [IsPrimaryNetworkInterface] bit NOT NULL,
    [InternalDnsNameLabel] nvarchar(100) NULL,
    [InternalDomainNameSuffix] nvarchar(100) NULL,
    [InternalFqdn] nvarchar(100) NULL,
    [DnsServersInternal] nvarchar(500) NULL,
    [AppliedDnsServersInternal] nvarchar(500) NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[NewFeature] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Name] varchar(250) NOT NULL,
    [Icon] varchar(50) NOT NULL,
    [Link] varchar(250) NOT NULL,
    [Version] varchar(50) NOT NULL,
    [IsGated] bit NOT NULL,
    [PermissionId] int NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[NotificationCategories] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [CategoryName] varchar(100) NOT NULL,
    [IsSelected] bit NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[Notifications] (
    [NotificationId] uniqueidentifier NOT NULL,
    [NotificationCategoryId] int NOT NULL,
    [Content] nvarchar(4000) NOT NULL,
    [ExpirationDate] datetime NOT NULL,
    PRIMARY KEY ([NotificationId])
)
GO

CREATE TABLE [dbo].[NotificationUsers] (
    [NotificationUserId] int IDENTITY(1,1) NOT NULL,
    [NotificationId] uniqueidentifier NOT NULL,
    [UserId] int NOT NULL,
    PRIMARY KEY ([NotificationUserId])
)
GO

CREATE TABLE [dbo].[nt_agents_events] (
    [eventid] int NULL,
    [agentid] int NULL,
    [status] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[nt_attachments] (
    [storedfile] nvarchar(max) NULL,
    [HASH] nvarchar(max) NULL,
    [DateModified] datetime NULL,
    [attachid] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([attachid])
)
GO

CREATE TABLE [dbo].[nt_clientdomains] (
    [clientid] int NULL,
    [domainname] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[nt_clients] (
    [clientuserid] int NULL,
    [email1] nvarchar(max) NULL,
    [email2] nvarchar(max) NULL,
    [clientid] int NULL,
    [ClientName] nvarchar(max) NULL,
    [ticket2contact] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[nt_teams_events] (
    [eventid] int NULL,
    [teamId] int NULL,
    [status] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[nt_ticket_users] (
    [ticketid] int NULL,
    [userid] int NULL
)
GO

-- A ticket's attached files, of its notes (noteid; the service's mail receiver leaves it empty: its date then names the
-- note, see htblattachements).
CREATE TABLE [dbo].[nt_tickets_attachment] (
    [TicketID] int NULL,
    [AttachID] int NULL,
    [MIME] nvarchar(max) NULL,
    [FileName] nvarchar(max) NULL,
    [noteid] int NULL,
    [date] datetime NULL DEFAULT GETDATE(),
    [attachmentid] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([attachmentid])
)
GO

CREATE TABLE [dbo].[nt_tickets_events] (
    [Date] datetime NULL,
    [EndDate] datetime2 NULL,
    [Title] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [TicketId] int NULL,
    [TypeId] int NULL,
    [AllDay] bit NULL DEFAULT 0,
    [ShowToTeam] bit NULL DEFAULT 0,
    [eventid] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([eventid])
)
GO

CREATE TABLE [dbo].[nt_users_agentgroups] (
    [usergroupid] int NULL
)
GO

CREATE TABLE [dbo].[ntlog_messages] (
    [id] int IDENTITY(1,1) NOT NULL,
    [hash] nvarchar(40) NOT NULL,
    [message] nvarchar(3900) NOT NULL,
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [dbo].[OFFICE365_SERVICEPLAN] (
    [ITEMID] int IDENTITY(1,1) NOT NULL,
    [LICENSEID] int NOT NULL,
    [SERVICEPLANID] uniqueidentifier NOT NULL,
    [SERVICEPLANNAME] varchar(50) NULL,
    [PROVISIONINGSTATUS] varchar(50) NULL,
    [APPLIESTO] varchar(32) NULL,
    PRIMARY KEY ([ITEMID])
)
GO

CREATE TABLE [dbo].[Office365AssignedPlans] (
    [OrganizationUserTableId] int IDENTITY(1,1) NOT NULL,
    [OrganizationId] int NOT NULL,
    [UserId] int NULL,
    [ServicePlanId] uniqueidentifier NOT NULL,
    [Service] nvarchar(256) NOT NULL,
    [CapabilityStatus] nvarchar(32) NOT NULL,
    [AssignedTimestamp] datetime NOT NULL,
    PRIMARY KEY ([OrganizationUserTableId])
)
GO

CREATE TABLE [dbo].[Office365Contacts] (
    [UserTableId] int IDENTITY(1,1) NOT NULL,
    [OrganizationId] int NOT NULL,
    [DisplayName] nvarchar(256) NOT NULL,
    [Mail] nvarchar(256) NULL,
    PRIMARY KEY ([UserTableId])
)
GO

CREATE TABLE [dbo].[Office365Credential] (
    [CredentialScanningTargetId] int IDENTITY(1,1) NOT NULL,
    [Credid] int NOT NULL,
    [ScanningTargetId] int NOT NULL,
    [Priority] int NOT NULL,
    PRIMARY KEY ([CredentialScanningTargetId])
)
GO

CREATE TABLE [dbo].[Office365Domains] (
    [CustomerVerifiedDomainSk] int IDENTITY(1,1) NOT NULL,
    [OrganizationId] int NOT NULL,
    [DomainName] nvarchar(256) NOT NULL,
    [AuthenticationageType] nvarchar(32) NULL,
    [IsAdminManaged] bit NULL,
    [IsDefault] bit NULL,
    [IsInitial] bit NULL,
    [IsRoot] bit NULL,
    [IsVerified] bit NULL,
    [SupportedServices] nvarchar(512) NULL,
    [State] nvarchar(256) NULL,
    [AvailabilityStatus] nvarchar(150) NULL,
    PRIMARY KEY ([CustomerVerifiedDomainSk])
)
GO

CREATE TABLE [dbo].[Office365Group] (
    [ID] int IDENTITY(1,1) NOT NULL,
    [Office365GroupObjectId] uniqueidentifier NOT NULL,
    [OrganizationID] int NOT NULL,
    [Name] nvarchar(256) NULL,
    [Description] nvarchar(4000) NULL,
    [MailEnabled] bit NOT NULL,
    [SecurityEnabled] bit NOT NULL,
    [Mail] nvarchar(256) NULL,
    [MailNickname] nvarchar(256) NULL,
    [ProxyAddresses] nvarchar(4000) NULL,
    PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[Office365GroupUser] (
    [Office365GroupObjectId] int NOT NULL,
    [Office365UserObjectId] int NOT NULL,
    PRIMARY KEY ([Office365GroupObjectId], [Office365UserObjectId])
)
GO

CREATE TABLE [dbo].[Office365License] (
    [ID] int IDENTITY(1,1) NOT NULL,
    [OrganizationID] int NOT NULL,
    [SkuID] uniqueidentifier NOT NULL,
    [ConsumedUnits] int NOT NULL,
    [PrepaidUnitsEnabled] int NOT NULL,
    [PrepaidUnitsSuspended] int NOT NULL,
    [PrepaidUnitsWarning] int NOT NULL,
    [SkuPartNumber] nvarchar(150) NOT NULL,
    [AppliesTo] nvarchar(32) NULL,
    [CapabilityStatus] nvarchar(128) NOT NULL,
    PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[Office365licenseUser] (
    [OfflineLicenseID] int NOT NULL,
    [OfflineUserID] int NOT NULL,
    PRIMARY KEY ([OfflineLicenseID], [OfflineUserID])
)
GO

CREATE TABLE [dbo].[Office365Organizations] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [TenantId] uniqueidentifier NOT NULL,
    [Displayname] nvarchar(256) NULL,
    [Country] nvarchar(16) NULL,
    [City] nvarchar(500) NULL,
    [CountryName] nvarchar(500) NULL,
    [PostalCode] nvarchar(16) NULL,
    [State] nvarchar(256) NULL,
    [Street] nvarchar(256) NULL,
    [TelephoneNumber] nvarchar(50) NULL,
    [CompanyLastDirSyncTime] datetime2 NULL,
    [DirSyncEnabled] bit NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[OidData] (
    [OidDataId] int IDENTITY(1,1) NOT NULL,
    [AssetId] int NOT NULL,
    [TargetId] int NOT NULL,
    [Label] nvarchar(150) NULL,
    [Key] nvarchar(300) NOT NULL,
    [Data] ntext NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([OidDataId])
)
GO

CREATE TABLE [dbo].[OidKey] (
    [OidKeyId] int IDENTITY(1,1) NOT NULL,
    [TargetId] int NOT NULL,
    [Label] nvarchar(150) NULL,
    [Key] nvarchar(300) NOT NULL,
    PRIMARY KEY ([OidKeyId])
)
GO

CREATE TABLE [dbo].[OidTarget] (
    [TargetId] int IDENTITY(1,1) NOT NULL,
    [TargetType] int NOT NULL,
    [Manufacturer] nvarchar(150) NULL,
    [Model] nvarchar(150) NULL,
    [Enabled] bit NOT NULL,
    [Description] nvarchar(250) NULL,
    [DeleteOnRescan] bit NOT NULL,
    [AssetId] int NULL,
    [AssetType] int NULL,
    [AssetGroupId] int NULL,
    [IprangeId] int NULL,
    [Reportquery] nvarchar(200) NULL,
    PRIMARY KEY ([TargetId])
)
GO

CREATE TABLE [dbo].[packagelog] (
    [assetid] int NULL,
    [packageid] int NULL,
    [success] bit NULL DEFAULT 0,
    [errorcode] int NULL,
    [errormessage] nvarchar(max) NULL,
    [packagesteplogid] int NULL,
    [typeid] int NULL,
    [servername] nvarchar(max) NULL,
    [ipaddress] nvarchar(max) NULL,
    [guid] nvarchar(max) NULL,
    [version] nvarchar(max) NULL,
    [executor] nvarchar(max) NULL,
    [packagescheduleid] int NULL,
    [destination] nvarchar(max) NULL,
    [runmode] int NULL
)
GO

CREATE TABLE [dbo].[packageschedule] (
    [packagescheduleid] int IDENTITY(1,1) NOT NULL,
    [currentserver] nvarchar(max) NULL,
    [activated] nvarchar(max) NULL,
    [countrunchecked] int NULL,
    [runnow] bit NULL DEFAULT 0,
    [nextrun] nvarchar(max) NULL,
    PRIMARY KEY ([packagescheduleid])
)
GO

CREATE TABLE [dbo].[PackageScheduleExecution] (
    [PackageScheduleID] int NULL,
    [LastRun] nvarchar(max) NULL,
    [Executed] int NULL,
    [ErrorCount] nvarchar(max) NULL,
    [NextRun] nvarchar(max) NULL,
    [server] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[PerformanceCountersScan] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AssetId] int NOT NULL,
    [ScanDateTime] datetime2 NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[PerformanceCounterTarget] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Name] varchar(200) NOT NULL,
    [IntervalInMinutes] int NOT NULL,
    [TargetGroupType] int NOT NULL,
    [ReportQuery] varchar(200) NULL,
    [AssetGroupId] int NULL,
    [Enabled] bit NOT NULL,
    [Metrics] bigint NULL,
    [AssetId] int NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[PerformanceCounterTargetAsset] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [PerformanceCounterTargetId] int NOT NULL,
    [AssetId] int NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[PerformanceCounterTargetScan] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [PerformanceCounterTargetId] int NOT NULL,
    [ScanServer] nvarchar(150) NOT NULL,
    [Lastscanned] datetime2 NULL,
    [ErrorText] nvarchar(500) NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[Permission] (
    [PermissionId] int IDENTITY(1,1) NOT NULL,
    [ReadMode] nvarchar(max) NULL,
    PRIMARY KEY ([PermissionId])
)
GO

CREATE TABLE [dbo].[PermissionGroup] (
    [PermissionGroupId] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([PermissionGroupId])
)
GO

CREATE TABLE [dbo].[PermissionGroupLevelPermission] (
    [PermissionGroupId] int NULL,
    [PermissionId] int NULL
)
GO

CREATE TABLE [dbo].[PowershellDefinition] (
    [PowershellDefintionID] int IDENTITY(1,1) NOT NULL,
    [AssetTypeID] int NOT NULL,
    [CategoryID] int NOT NULL,
    [Name] nvarchar(150) NULL,
    [Content] nvarchar(4000) NULL,
    [Enabled] bit NOT NULL,
    [SystemDefault] bit NOT NULL,
    [PowershellDefinitionType] int NOT NULL DEFAULT 0,
    PRIMARY KEY ([PowershellDefintionID])
)
GO

CREATE TABLE [dbo].[PowershellResult] (
    [PowershellResultID] int IDENTITY(1,1) NOT NULL,
    [PowershellColumnDefintionID] int NOT NULL,
    [AssetID] int NOT NULL,
    [RowIndex] int NOT NULL,
    [Value] nvarchar(4000) NULL,
    PRIMARY KEY ([PowershellResultID])
)
GO

CREATE TABLE [dbo].[PowershellResultLastscan] (
    [LastscanID] int IDENTITY(1,1) NOT NULL,
    [PowershellDefintionID] int NOT NULL,
    [AssetID] int NOT NULL,
    [Scantime] float NOT NULL,
    [Lasttime] smalldatetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([LastscanID])
)
GO

CREATE TABLE [dbo].[RalvorixGatewayAccounts] (
    [id] int NULL,
    [serveraddress] nvarchar(max) NULL,
    [username] nvarchar(max) NULL,
    [mailinprotocol] nvarchar(max) NULL,
    [spamThreshold] nvarchar(max) NULL,
    [port] int NULL,
    [ssl] nvarchar(max) NULL,
    [incomingmail] bit NULL DEFAULT 0,
    [outgoingmail] bit NULL DEFAULT 0,
    [useinsteadhelpdeskemail] bit NULL DEFAULT 0,
    [password] nvarchar(max) NULL,
    [runaction] bit NULL DEFAULT 0,
    [deleteaftersetting] int NULL,
    [ccagent] nvarchar(max) NULL,
    [ccsender] nvarchar(max) NULL,
    [defaultteamid] int NULL,
    [markreadrule] nvarchar(max) NULL,
    [incomingAllMail] bit NULL DEFAULT 0,
    [incomingCcMail] bit NULL DEFAULT 0,
    [incomingBccMail] bit NULL DEFAULT 0,
    [incomingUnknown] bit NULL DEFAULT 0,
    [helpdeskemailid] int NULL,
    [helpdeskid] int NULL,
    [emailfrom] nvarchar(max) NULL,
    [emailsubjectfrom] nvarchar(max) NULL,
    [emailtextfrom] nvarchar(max) NULL,
    [emailsubjectfromprepend] nvarchar(max) NULL,
    [emailsubjectfromappend] nvarchar(max) NULL,
    [emailsubjectto] nvarchar(max) NULL,
    [emailtextto] nvarchar(max) NULL,
    [emailsubjecttoprepend] nvarchar(max) NULL,
    [emailsubjecttoappend] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[RalvorixGatewayAccountsAliases] (
    [id] int NULL,
    [accountid] int NULL,
    [displayname] nvarchar(max) NULL,
    [emailaddress] int NULL
)
GO

CREATE TABLE [dbo].[RalvorixGatewayAccountsDeletion] (
    [username] nvarchar(max) NULL,
    [lgaid] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[RecognitionPrerequisites] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [ServiceResult] int NOT NULL,
    [InternetAccessResult] int NOT NULL,
    [LicenseResult] int NOT NULL,
    [CheckStarted] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[RemoteConfiguration] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Category] int NOT NULL,
    [Environment] int NOT NULL,
    [ConfigurationKey] nvarchar(50) NOT NULL,
    [ConfigurationValue] nvarchar(4000) NOT NULL,
    [LastChanged] datetime NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[reports] (
    [Reportname] nvarchar(max) NULL,
    [ViewExport] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[resources_users] (
    [email] nvarchar(max) NULL,
    [displayName] nvarchar(max) NULL,
    [user_id] int NULL
)
GO

CREATE TABLE [dbo].[Role] (
    [id] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(300) NOT NULL,
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [dbo].[Role_Permission] (
    [Role_Id] int NOT NULL,
    [Permission_Id] int NOT NULL,
    PRIMARY KEY ([Role_Id], [Permission_Id])
)
GO

CREATE TABLE [dbo].[ROLE_PERMISSION_REL] (
    [PERMISSION_ID] int NULL,
    [ROLE_ID] int NULL
)
GO

CREATE TABLE [dbo].[ROLE_USR_REL] (
    [USR_ID] int NULL,
    [ROLE_ID] int NULL
)
GO

CREATE TABLE [dbo].[scanconfiguration] (
    [enabled] bit NULL DEFAULT 0,
    [scantype] int NULL
)
GO

CREATE TABLE [dbo].[ScanexchangeDevice] (
    [iScanExchangeDeviceID] int IDENTITY(1,1) NOT NULL,
    [iExchangeServerID] int NOT NULL,
    [sClientType] nvarchar(150) NULL,
    [sDeviceAccessControlRule] nvarchar(150) NULL,
    [sDeviceAccessState] nvarchar(150) NULL,
    [sDeviceAccessStateReason] nvarchar(256) NULL,
    [sDeviceActiveSyncVersion] nvarchar(150) NULL,
    [sDeviceFriendlyName] nvarchar(256) NULL,
    [sName] nvarchar(256) NULL,
    [sDeviceId] nvarchar(100) NULL,
    [sDeviceModel] nvarchar(256) NULL,
    [sDeviceOS] nvarchar(256) NULL,
    [sDevicePolicyApplicationStatus] nvarchar(150) NULL,
    [sDeviceType] nvarchar(256) NULL,
    [sDeviceUserAgent] nvarchar(500) NULL,
    [sDeviceWipeRequestTime] datetime NULL,
    [sDeviceWipeSentTime] datetime NULL,
    [sDeviceWipeAckTime] datetime NULL,
    [sFirstSyncTime] datetime NULL,
    [sGuid] uniqueidentifier NULL,
    [sIdentity] nvarchar(256) NULL,
    [sLastPolicyUpdateTime] datetime NULL,
    [sLastSyncAttemptTime] datetime NULL,
    [sLastSuccessSync] datetime NULL,
    [sLastDeviceWipeRequestor] nvarchar(256) NULL,
    [sMailbox] nvarchar(256) NULL,
    [sDeviceIMEI] nvarchar(20) NULL,
    [sDeviceOSLanguage] nvarchar(50) NULL,
    [sDevicePhoneNumber] nvarchar(50) NULL,
    [sDeviceMobileOperator] nvarchar(100) NULL,
    [iNumberOfFoldersSynced] int NULL,
    PRIMARY KEY ([iScanExchangeDeviceID])
)
GO

CREATE TABLE [dbo].[ScannedItemIntervals] (
    [ScannedItemIntervalType] int NOT NULL,
    [IntervalLengthDays] decimal(18,2) NOT NULL,
    [TrackChanges] bit NULL,
    PRIMARY KEY ([ScannedItemIntervalType])
)
GO

CREATE TABLE [dbo].[ScanSchedules] (
    [ScanScheduleId] int IDENTITY(1,1) NOT NULL,
    [ScheduledDay1] bit NOT NULL,
    [ScheduledDay2] bit NOT NULL,
    [ScheduledDay3] bit NOT NULL,
    [ScheduledDay4] bit NOT NULL,
    [ScheduledDay5] bit NOT NULL,
    [ScheduledDay6] bit NOT NULL,
    [ScheduledDay7] bit NOT NULL,
    [ScheduledDay1Time] datetime NOT NULL,
    [ScheduledDay2Time] datetime NOT NULL,
    [ScheduledDay3Time] datetime NOT NULL,
    [ScheduledDay4Time] datetime NOT NULL,
    [ScheduledDay5Time] datetime NOT NULL,
    [ScheduledDay6Time] datetime NOT NULL,
    [ScheduledDay7Time] datetime NOT NULL,
    [Scheduled] bit NOT NULL,
    [ScheduledTimer] bit NOT NULL,
    [MinimalWaitTime] int NOT NULL,
    PRIMARY KEY ([ScanScheduleId])
)
GO

CREATE TABLE [dbo].[SccmCredential] (
    [CredentialScanningTargetId] int IDENTITY(1,1) NOT NULL,
    [Credid] int NOT NULL,
    [ScanningTargetId] int NOT NULL,
    [Priority] int NOT NULL,
    PRIMARY KEY ([CredentialScanningTargetId])
)
GO

CREATE TABLE [dbo].[SecurityGroupPermission] (
    [SecurityGroupPermissionId] int IDENTITY(1,1) NOT NULL,
    [SecurityGroupId] int NOT NULL,
    [FromPort] int NULL,
    [ToPort] int NULL,
    [IpProtocol] varchar(255) NULL,
    [IsInbound] bit NULL,
    [LastChanged] datetime NULL,
    PRIMARY KEY ([SecurityGroupPermissionId])
)
GO

CREATE TABLE [dbo].[SecurityPermissionGroup] (
    [LoginId] int NULL,
    [PermissionGroupId] int NULL
)
GO

CREATE TABLE [dbo].[ServicesUni] (
    [UniID] int IDENTITY(1,1) NOT NULL,
    [Caption] varchar(450) NOT NULL,
    [Name] varchar(450) NOT NULL,
    [PathName] varchar(1000) NOT NULL,
    [StartName] varchar(450) NOT NULL,
    [Hash] varchar(40) NOT NULL,
    PRIMARY KEY ([UniID])
)
GO

CREATE TABLE [dbo].[sql_server] (
    [SqlServerId] bigint IDENTITY(1,1) NOT NULL,
    [AssetId] int NOT NULL,
    [DataPath] nvarchar(1024) NULL,
    [FileVersion] nvarchar(100) NULL,
    [InstallPath] nvarchar(1024) NULL,
    [IsWow64] int NULL,
    [Language] int NULL,
    [SkuName] nvarchar(255) NULL,
    [SpLevel] int NULL,
    [Version] nvarchar(255) NULL,
    [DisplayVersion] nvarchar(255) NULL,
    [LastChanged] datetime2 NULL,
    [ServiceName] nvarchar(255) NOT NULL,
    [SqlAuthenticationMode] int NOT NULL,
    [IsClustered] bit NOT NULL,
    [ClusterId] int NULL,
    [InstanceId] nvarchar(255) NULL,
    [InstanceName] nvarchar(255) NULL,
    PRIMARY KEY ([SqlServerId])
)
GO

CREATE TABLE [dbo].[SQL_SERVER_CLUSTER_NODES] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [ClusterId] int NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[sql_server_service] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [SqlServerId] bigint NOT NULL,
    [State] int NULL,
    [StartupType] int NULL,
    [Name] nvarchar(255) NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[SQL_ServerDatabases] (
    [SQL_ServerDatabaseId] bigint IDENTITY(1,1) NOT NULL,
    [DataFilesSizeKb] int NULL,
    [LogFilesSizeKb] int NULL,
    [LogFilesUsedSizeKb] int NULL,
    [Name] nvarchar(255) NULL,
    [Lastchanged] datetime NULL,
    [SqlServerId] bigint NOT NULL,
    PRIMARY KEY ([SQL_ServerDatabaseId])
)
GO

CREATE TABLE [dbo].[SqlService] (
    [servicename] nvarchar(max) NULL,
    [sqlservicetype] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[SqlServiceAdvancedProperty] (
    [servicename] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[Staff] (
    [username] nvarchar(max) NULL,
    [name] nvarchar(max) NULL,
    [disabled] nvarchar(max) NULL,
    [isadmin] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[Subnet] (
    [SubnetId] int IDENTITY(1,1) NOT NULL,
    [AwsContainerId] int NOT NULL,
    [AwsId] varchar(50) NOT NULL,
    [AvailabilityZone] varchar(50) NOT NULL,
    [AvailableIpAddressCount] int NOT NULL,
    [CidrBlock] varchar(50) NOT NULL,
    [IsDefaultForAz] bit NOT NULL,
    [IsMapPublicIpOnLaunch] bit NOT NULL,
    [State] varchar(50) NOT NULL,
    [VpcId] varchar(50) NOT NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([SubnetId])
)
GO

CREATE TABLE [dbo].[SubnetIpv6Cidr] (
    [SubnetIpv6CidrId] int IDENTITY(1,1) NOT NULL,
    [SubnetId] int NOT NULL,
    [Ipv6CidrBlock] varchar(50) NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([SubnetIpv6CidrId])
)
GO

CREATE TABLE [dbo].[sys_translations] (
    [val1] nvarchar(max) NULL,
    [text] nvarchar(max) NULL,
    [language_id] int NULL
)
GO

CREATE TABLE [dbo].[sysFiles] (
    [iVersionId] int IDENTITY(1,1) NOT NULL,
    [cSearchfile] nvarchar(1000) NOT NULL,
    [bEnabled] bit NOT NULL,
    [Name] nvarchar(max) NULL,
    PRIMARY KEY ([iVersionId])
)
GO

CREATE TABLE [dbo].[sysinfo_mailbox] (
    [assetid] int NULL,
    [userid] int NULL
)
GO

CREATE TABLE [dbo].[system_initial_network_interface] (
    [initial_network_interface_id] int NULL,
    [scan_server] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[System_Report] (
    [ReportQuery] varchar(900) NOT NULL,
    [ReportTitle] text NOT NULL,
    [ChangedBy] text NULL,
    [LastChanged] date NULL,
    [Created] date NULL,
    [CreatedBy] text NULL,
    PRIMARY KEY ([ReportQuery])
)
GO

-- The deployment (and agent) schedules; StartTime holds the time of day the schedule starts at.
CREATE TABLE [dbo].[System_Schedule] (
    [ScheduleID] int IDENTITY(1,1) NOT NULL,
    [ScheduleName] text NOT NULL,
    [StartTime] datetime NOT NULL,
    [Interval] bigint NULL,
    [WeekDays] tinyint NULL,
    [MonthDays] int NULL,
    [ExecutionMode] text NOT NULL,
    PRIMARY KEY ([ScheduleID])
)
GO

CREATE TABLE [dbo].[System_Serial] (
    [Product] varchar(900) NOT NULL,
    [Regkey] text NOT NULL,
    [Enabled] bit NOT NULL,
    [SerialID] decimal(18,0) NOT NULL,
    [Value] text NOT NULL,
    [Variations] bit NOT NULL,
    PRIMARY KEY ([Product])
)
GO

CREATE TABLE [dbo].[SystemInitialNetworkInterface] (
    [SystemInitialNetworkInterfaceId] int IDENTITY(1,1) NOT NULL,
    [Name] nvarchar(300) NULL,
    [Description] nvarchar(450) NULL,
    [IpFrom] nvarchar(50) NULL,
    [IpTo] nvarchar(50) NULL,
    [Subnet] nvarchar(50) NULL,
    [Machine] nvarchar(50) NULL,
    [SystemInterfaceId] nvarchar(50) NULL,
    [Mac] nvarchar(20) NULL,
    [enabledForAssetRadar] bit NOT NULL,
    [dateLastChanged] datetime2 NOT NULL DEFAULT GETUTCDATE(),
    [ScanServer] nvarchar(150) NULL,
    [CloudId] nvarchar(128) NULL,
    PRIMARY KEY ([SystemInitialNetworkInterfaceId])
)
GO

CREATE TABLE [dbo].[SystemLastCloudSyncDates] (
    [SystemId] int IDENTITY(1,1) NOT NULL,
    [LastScanSyncDate] datetime2 NULL,
    PRIMARY KEY ([SystemId])
)
GO

CREATE TABLE [dbo].[SystemRecognitionQueue] (
    [id] bigint IDENTITY(1,1) NOT NULL,
    [macAddress] nvarchar(20) NOT NULL,
    [dateAdded] datetime NOT NULL,
    [priority] int NOT NULL,
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [dbo].[SystemRegistry] (
    [ID_SystemRegistry] int IDENTITY(1,1) NOT NULL,
    [ROOTKEY] nvarchar(max) NULL,
    [RegPath] nvarchar(max) NULL,
    [Regvalue] nvarchar(max) NULL,
    [Enabled] bit NOT NULL,
    PRIMARY KEY ([ID_SystemRegistry])
)
GO

CREATE TABLE [dbo].[SystemWarrantyQueue] (
    [assetid] int NOT NULL,
    [timestamp] datetime NOT NULL,
    [cloudid] nvarchar(128) NULL,
    PRIMARY KEY ([assetid])
)
GO

CREATE TABLE [dbo].[T_SCANNINGTARGET] (
    [T_SCANNINGTARGET_ID] int IDENTITY(1,1) NOT NULL,
    [T_SCANNINGTARGET_TYPE_ID] int NULL,
    [T_SCANNINGTARGET_TYPEOFASSET] int NULL,
    [T_SCANNINGTARGET_LASTRAN] datetime NULL,
    [T_SCANNINGTARGET_DNS] bit NULL,
    [Report] text NULL,
    [AssetGroupId] int NULL,
    [T_SCANNINGTARGET_ISDAY1] bit NOT NULL,
    [T_SCANNINGTARGET_ISDAY2] bit NOT NULL,
    [T_SCANNINGTARGET_ISDAY3] bit NOT NULL,
    [T_SCANNINGTARGET_ISDAY4] bit NOT NULL,
    [T_SCANNINGTARGET_ISDAY5] bit NOT NULL,
    [T_SCANNINGTARGET_ISDAY6] bit NOT NULL,
    [T_SCANNINGTARGET_ISDAY7] bit NOT NULL,
    [T_SCANNINGTARGET_TIME1] datetime NOT NULL,
    [T_SCANNINGTARGET_TIME2] datetime NOT NULL,
    [T_SCANNINGTARGET_TIME3] datetime NOT NULL,
    [T_SCANNINGTARGET_TIME4] datetime NOT NULL,
    [T_SCANNINGTARGET_TIME5] datetime NOT NULL,
    [T_SCANNINGTARGET_TIME6] datetime NOT NULL,
    [T_SCANNINGTARGET_TIME7] datetime NOT NULL,
    [T_SCANNINGTARGET_IS_RECURRING] bit NOT NULL,
    [T_SCANNINGTARGET_RECURRING_MINUTES] bit NOT NULL,
    [T_SCANNINGTARGET_RECURRING_WAITTIME] int NOT NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [T_SCANNINGTARGET_ISENABLED] bit NULL,
    [T_SCANNINGTARGET_SCANOVERRIDE] bit NOT NULL,
    [LastScanned] datetime NULL,
    [T_SCANNINGTARGET_DESCRIPTION] nvarchar(1000) NULL,
    [ErrorText] nvarchar(max) NULL,
    [T_SCANNINGTARGET_CLOUDID] nvarchar(128) NULL,
    [LastUpdate] datetime NULL,
    PRIMARY KEY ([T_SCANNINGTARGET_ID])
)
GO

CREATE TABLE [dbo].[Tag] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AwsInstanceId] int NOT NULL,
    [Key] nvarchar(127) NOT NULL,
    [Value] nvarchar(255) NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[Tagents] (
    [server] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[Tassets] (
    [ID] int NULL,
    [AssetUnique] nvarchar(max) NULL,
    [firstSeen] datetime NULL,
    [adObjectId] int NULL
)
GO

CREATE TABLE [dbo].[tassetsADComputer] (
    [assetId] int NULL,
    [adObjectId] int NULL
)
GO

CREATE TABLE [dbo].[tbl_Datastore] (
    [Datastore_Id] int IDENTITY(1,1) NOT NULL,
    [Datastore_HostId] int NULL,
    [Datastore_InternalKey] nvarchar(256) NULL,
    [Datastore_DatacenterId] int NULL,
    [Datastore_DatastoreClusterId] int NULL,
    [Datastore_Uncommitted] bigint NULL,
    [Datastore_Accessible] bit NULL,
    [Datastore_MultipleHostAccess] bit NULL,
    [Datastore_Type] nvarchar(50) NULL,
    [Datastore_MaintenanceMode] nvarchar(50) NULL,
    [Datastore_MaxPhysicalRdmFileSize] bigint NULL,
    [Datastore_MaxVirtualRdmFileSize] bigint NULL,
    [Datastore_MaxFileSize] bigint NULL,
    [Datastore_MaxVirtualDiskCapacity] bigint NULL,
    [Datastore_MaxMemoryFileSize] bigint NULL,
    [Datastore_Timestamp] datetime NULL,
    PRIMARY KEY ([Datastore_Id])
)
GO

CREATE TABLE [dbo].[tbl_EsxiCluster] (
    [Cluster_Id] int IDENTITY(1,1) NOT NULL,
    [Cluster_Name] nvarchar(255) NOT NULL,
    [Cluster_DatacenterId] int NOT NULL,
    [Cluster_TotalCpu] int NULL,
    [Cluster_TotalMemory] bigint NULL,
    [Cluster_NumCpuCores] int NULL,
    [Cluster_NumCpuThreads] int NULL,
    [Cluster_EffectiveCpu] int NULL,
    [Cluster_EffectiveMemoryGB] bigint NULL,
    [Cluster_NumHosts] int NULL,
    [Cluster_NumEffectiveHosts] int NULL,
    [Cluster_OverallStatus] nvarchar(50) NULL,
    PRIMARY KEY ([Cluster_Id])
)
GO

CREATE TABLE [dbo].[tblADComputers] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AdObjectId] int NOT NULL,
    [AssetId] int NOT NULL,
    [Ou] nvarchar(500) NULL,
    [Description] nvarchar(max) NULL,
    [ManagerADObjectId] int NULL,
    [IsEnabled] bit NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[tblADGroups] (
    [ManagerADObjectId] int NULL,
    [ADObjectId] int NULL,
    [Name] nvarchar(255) NULL,
    [Description] nvarchar(1000) NULL,
    [GroupType] nvarchar(256) NULL
)
GO

CREATE TABLE [dbo].[tblADObjects] (
    [ADObjectID] int NULL,
    [sAMAccountName] nvarchar(max) NULL,
    [Domain] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tblADusers] (
    [Username] nvarchar(max) NULL,
    [Userdomain] nvarchar(max) NULL,
    [Email] nvarchar(max) NULL,
    [Displayname] nvarchar(max) NULL,
    [OU] nvarchar(max) NULL,
    [ManagerADObjectId] int NULL,
    [ADObjectId] int NULL,
    [UPN] nvarchar(max) NULL,
    [Telephone] nvarchar(max) NULL,
    [HomePhone] nvarchar(256) NULL,
    [Mobile] nvarchar(50) NULL,
    [IpPhone] nvarchar(max) NULL,
    [Fax] nvarchar(256) NULL,
    [Pager] nvarchar(256) NULL,
    [Info] nvarchar(max) NULL,
    [Description] nvarchar(1000) NULL,
    [IsEnabled] bit NULL DEFAULT 0,
    [whenCreated] datetime NULL,
    [whenChanged] datetime NULL,
    [Title] nvarchar(500) NULL,
    [Department] nvarchar(500) NULL,
    [Company] nvarchar(500) NULL
)
GO

CREATE TABLE [dbo].[tblAirWatchDevice] (
    [AirWatchDeviceId] int IDENTITY(1,1) NOT NULL,
    [AssetID] int NULL,
    [AirWatchUserId] int NULL,
    [AirWatchOrganizationGroupId] int NULL,
    PRIMARY KEY ([AirWatchDeviceId])
)
GO

CREATE TABLE [dbo].[tblAirWatchOrganizationGroup] (
    [AirWatchOrganizationGroupId] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([AirWatchOrganizationGroupId])
)
GO

CREATE TABLE [dbo].[tblAirWatchUser] (
    [AirWatchUserId] int IDENTITY(1,1) NOT NULL,
    [AirWatchOrganizationGroupId] int NULL,
    PRIMARY KEY ([AirWatchUserId])
)
GO

CREATE TABLE [dbo].[tblantivirus] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [displayname] nvarchar(max) NULL,
    [productstate] int NULL,
    [productUpToDate] bit NULL DEFAULT 0,
    [onAccessScanningEnabled] bit NULL DEFAULT 0,
    [antivirusID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([antivirusID])
)
GO

CREATE TABLE [dbo].[tblAssetComments] (
    [commentid] int IDENTITY(1,1) NOT NULL,
    [assetid] int NULL,
    [Comment] nvarchar(max) NULL,
    [Added] datetime NULL DEFAULT GETDATE(),
    [UserID] int NULL,
    [AddedBy] nvarchar(max) NULL,
    PRIMARY KEY ([commentid])
)
GO

CREATE TABLE [dbo].[tblAssetCustom] (
    [AssetID] int NULL,
    [State] nvarchar(max) NULL,
    [dmidecodeerror] bit NULL DEFAULT 0,
    [sadUser] nvarchar(max) NULL,
    [Lastchanged] datetime NULL DEFAULT GETDATE(),
    [Manufacturer] nvarchar(max) NULL,
    [Serialnumber] nvarchar(max) NULL,
    [Model] nvarchar(max) NULL,
    [SystemSKU] nvarchar(max) NULL,
    [PreventCleanup] bit NULL DEFAULT 0,
    [ManufacturerLock] bit NULL DEFAULT 0,
    [Location] nvarchar(max) NULL,
    [custid] int NULL,
    [serialnumberlock] bit NULL DEFAULT 0,
    [modellock] bit NULL DEFAULT 0,
    [LockSystemSKU] bit NULL DEFAULT 0,
    [SnmpOid] nvarchar(150) NULL,
    [DnsName] nvarchar(500) NULL,
    [SSHServer] nvarchar(255) NULL,
    [BarCode] nvarchar(100) NULL,
    [Branchoffice] nvarchar(50) NULL,
    [Building] nvarchar(300) NULL,
    [Comments] nvarchar(max) NULL,
    [Contact] nvarchar(300) NULL,
    [ContactLock] bit NULL,
    [Department] nvarchar(300) NULL,
    [FTPheader] nvarchar(500) NULL,
    [HttpServer] nvarchar(500) NULL,
    [HttpsServer] nvarchar(500) NULL,
    [HttpTitle] nvarchar(1000) NULL,
    [LastFullbackup] datetime NULL,
    [LastFullimage] datetime NULL,
    [LastPatched] datetime NULL,
    [LocationLock] bit NULL,
    [OrderNumber] nvarchar(50) NULL,
    [PurchaseDate] datetime NULL,
    [PurchaseDateLock] bit NULL,
    [SMTPheader] nvarchar(500) NULL,
    [Warrantydate] datetime NULL,
    [WarrantyDateLock] bit NULL,
    [Custom1] nvarchar(255) NULL,
    [Custom2] nvarchar(255) NULL,
    [Custom3] nvarchar(255) NULL,
    [Custom4] nvarchar(255) NULL,
    [Custom5] nvarchar(255) NULL,
    [Custom6] nvarchar(255) NULL,
    [Custom7] nvarchar(255) NULL,
    [Custom8] nvarchar(255) NULL,
    [Custom9] nvarchar(255) NULL,
    [Custom10] nvarchar(255) NULL,
    [Custom11] nvarchar(255) NULL,
    [Custom12] nvarchar(255) NULL,
    [Custom13] nvarchar(255) NULL,
    [Custom14] nvarchar(255) NULL,
    [Custom15] nvarchar(255) NULL,
    [Custom16] nvarchar(255) NULL,
    [Custom17] nvarchar(255) NULL,
    [Custom18] nvarchar(255) NULL,
    [Custom19] nvarchar(255) NULL,
    [Custom20] nvarchar(255) NULL
)
GO

CREATE TABLE [dbo].[tblAssetCustomStrings] (
    [value] nvarchar(max) NULL,
    [customstringid] int NULL
)
GO

CREATE TABLE [dbo].[tblAssetDocs] (
    [AssetId] int NULL,
    [Name] nvarchar(max) NULL,
    [Path] nvarchar(max) NULL,
    [UserID] int NULL,
    [DateEntered] datetime NULL
)
GO

CREATE TABLE [dbo].[tblassetgrouplink] (
    [AssetID] int NULL,
    [AssetGroupID] int NULL
)
GO

CREATE TABLE [dbo].[tblAssetGroups] (
    [AssetGroup] nvarchar(max) NULL,
    [AssetGroupID] int NULL,
    [Dynamic] bit NULL DEFAULT 0,
    [Builtin] bit NULL DEFAULT 0,
    [Query] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tblAssetJournal] (
    [CreatedOn] datetime NULL,
    [Action] int NULL,
    [EntityId] int NULL,
    [EntityTable] nvarchar(max) NULL,
    [ChangedBy] nvarchar(max) NULL,
    [Object] varchar(max) NULL,
    [PartitionKey] varchar(max) NULL
)
GO

CREATE TABLE [dbo].[tblAssetMacAddress] (
    [Mac] nvarchar(max) NULL,
    [AssetID] int NULL
)
GO

CREATE TABLE [dbo].[tblAssetRadarDevice] (
    [MacAddress] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tblAssetRelations] (
    [Assetid] int NULL,
    [relationtype] nvarchar(max) NULL,
    [ParentAssetId] int NULL,
    [ChildAssetId] int NULL,
    [RelationID] int NULL,
    [Type] int NULL,
    [Comments] varchar(max) NULL,
    [StartDate] datetime NULL,
    [EndDate] datetime NULL,
    [ID] int IDENTITY(1,1) NOT NULL,
    [posX] int NULL,
    [posY] int NULL
)
GO

CREATE TABLE [dbo].[tblAssets] (
    [AssetName] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [Assettype] int NULL,
    [AssetID] int IDENTITY(1,1) NOT NULL,
    [Lastseen] datetime NULL,
    [LocationID] int NULL,
    [IPAddress] nvarchar(max) NULL,
    [Domain] nvarchar(max) NULL,
    [LastknownUser] nvarchar(max) NULL,
    [OScode] nvarchar(max) NULL,
    [SP] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL,
    [Scanserver] nvarchar(max) NULL,
    [Firstseen] datetime NULL,
    [IPNumeric] nvarchar(max) NULL,
    [AssetUnique] nvarchar(max) NULL,
    [fqdn] nvarchar(max) NULL,
    [mac] nvarchar(max) NULL,
    [HostTypeId] int NULL,
    [ScannedBy] int NOT NULL DEFAULT 0,
    [LastPerformanceScan] datetime NULL,
    [Username] nvarchar(max) NULL,
    [Userdomain] nvarchar(max) NULL,
    [Lasttried] datetime NULL,
    [Lasttriggered] datetime NULL,
    [LastScheduled] datetime NULL,
    [LastActiveScan] datetime NULL,
    [LastIPScan] datetime NULL,
    [LastLsPush] datetime NULL,
    [lastWorkgroupScan] datetime NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [buildnumber] int NULL,
    [uptime] float NULL,
    [Descriptionlock] bit NULL DEFAULT 0,
    [NrProcessors] int NULL,
    [Processor] nvarchar(max) NULL,
    [memory] float NULL,
    [esxiid] int NULL,
    [esxihostname] nvarchar(max) NULL,
    [esxiclusterid] int NULL,
    [siteid] int NULL,
    [AssetTypeLock] bit NULL,
    [AssetNameLock] bit NULL,
    [ManualMAC] bit NOT NULL DEFAULT 0,
    [ServiceVersion] nvarchar(50) NULL,
    [LsPushVersion] nvarchar(50) NULL,
    [LsAgentVersion] nvarchar(50) NULL,
    [LastLsAgent] datetime NULL,
    [LastLsFallBack] datetime NULL,
    [LastSccmScan] datetime NULL,
    [LastAssetRadarScan] datetime NULL,
    PRIMARY KEY ([AssetID])
)
GO

CREATE TABLE [dbo].[tblAssetUserRelations] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Username] nvarchar(150) NULL,
    [Userdomain] nvarchar(150) NULL,
    [AssetId] int NULL,
    [Type] int NULL,
    [Comments] nvarchar(150) NULL,
    [Lastchanged] datetime NOT NULL DEFAULT GETDATE(),
    [StartDate] datetime NULL,
    [EndDate] datetime NULL,
    [Ou] nvarchar(500) NULL,
    [AdObjectId] int NULL,
    [IsLocalUser] bit NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[tblAutorun] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [AutorunUNI] int NULL,
    [LocationID] int NULL,
    [AutorunID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([AutorunID])
)
GO

CREATE TABLE [dbo].[tblAutorunhist] (
    [AssetID] int NULL,
    [Lastchanged] datetime NULL DEFAULT GETDATE(),
    [Action] int NULL,
    [AutorunUNI] nvarchar(max) NULL,
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblautorunloc] (
    [LocationID] int IDENTITY(1,1) NOT NULL,
    [Location] nvarchar(max) NULL,
    PRIMARY KEY ([LocationID])
)
GO

CREATE TABLE [dbo].[tblAutorunUni] (
    [Caption] nvarchar(max) NULL,
    [Command] nvarchar(max) NULL,
    [AutorunUNI] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([AutorunUNI])
)
GO

CREATE TABLE [dbo].[tblAWSContainer] (
    [AWSContainerId] int IDENTITY(1,1) NOT NULL,
    [AssetID] int NULL,
    PRIMARY KEY ([AWSContainerId])
)
GO

CREATE TABLE [dbo].[tblAWSInstance] (
    [AWSInstanceId] int IDENTITY(1,1) NOT NULL,
    [AssetID] int NULL,
    [instanceId] nvarchar(max) NULL,
    PRIMARY KEY ([AWSInstanceId])
)
GO

CREATE TABLE [dbo].[tblAzureResourceGroup] (
    [AzureObjectID] int IDENTITY(1,1) NOT NULL,
    [AssetId] int NOT NULL,
    [AzureResourceGroupId] nvarchar(500) NOT NULL,
    [AzureResourceGroupName] nvarchar(255) NOT NULL,
    [Region] nvarchar(50) NULL,
    [Tags] nvarchar(2000) NULL,
    [ProvisioningState] nvarchar(50) NULL,
    [AzureSubscriptionId] nvarchar(36) NOT NULL,
    [Id] int NULL,
    PRIMARY KEY ([AzureObjectID])
)
GO

CREATE TABLE [dbo].[tblAzureSqlServer] (
    [id] int IDENTITY(1,1) NOT NULL,
    [resourceGroupId] int NOT NULL,
    [assetId] int NOT NULL,
    [azureId] nvarchar(500) NOT NULL,
    [name] nvarchar(255) NOT NULL,
    [region] nvarchar(50) NULL,
    [tags] nvarchar(2000) NULL,
    [status] nvarchar(20) NULL,
    [fqdn] nvarchar(100) NULL,
    [version] nvarchar(20) NULL,
    [administratorLogin] nvarchar(50) NULL,
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [dbo].[tblAzureVirtualMachine] (
    [Id] int NULL,
    [AssetID] int NULL,
    [AzureResourceGroupId] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tblBaseboard] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [HostingBoard] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [Product] nvarchar(max) NULL,
    [SerialNumber] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL,
    [BaseboardID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([BaseboardID])
)
GO

CREATE TABLE [dbo].[tblBaseBoardhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblBattery] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Availability] nvarchar(max) NULL,
    [BatteryStatus] nvarchar(max) NULL,
    [Chemistry] nvarchar(max) NULL,
    [DesignCapacity] nvarchar(max) NULL,
    [DeviceID] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [PowerManagementCapabilities] nvarchar(max) NULL,
    [PowerManagementSupported] nvarchar(max) NULL,
    [SmartBatteryVersion] nvarchar(max) NULL,
    [BatteryID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([BatteryID])
)
GO

CREATE TABLE [dbo].[tblBatteryhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblbios] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [BiosCharacteristics] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [CurrentLanguage] nvarchar(max) NULL,
    [InstallableLanguages] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [PrimaryBIOS] nvarchar(max) NULL,
    [ReleaseDate] datetime NULL,
    [SerialNumber] nvarchar(max) NULL,
    [SMBIOSBIOSVersion] nvarchar(max) NULL,
    [SMBIOSMajorVersion] nvarchar(max) NULL,
    [SMBIOSMinorVersion] nvarchar(max) NULL,
    [SMBIOSPresent] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL,
    [biosID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([biosID])
)
GO

CREATE TABLE [dbo].[tblBIOShist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblbootconfiguration] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [BootDirectory] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [ConfigurationPath] nvarchar(max) NULL,
    [ScratchDirectory] nvarchar(max) NULL,
    [TempDirectory] nvarchar(max) NULL,
    [bootconfigurationID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([bootconfigurationID])
)
GO

CREATE TABLE [dbo].[tblBootConfigurationhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblbootconfigurationuni] (
    [bootconfigurationuniID] int IDENTITY(1,1) NOT NULL,
    [hash] nvarchar(max) NULL,
    [BootDirectory] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [ConfigurationPath] nvarchar(max) NULL,
    [ScratchDirectory] nvarchar(max) NULL,
    [TempDirectory] nvarchar(max) NULL,
    PRIMARY KEY ([bootconfigurationuniID])
)
GO

CREATE TABLE [dbo].[tblbus] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [BusNum] nvarchar(max) NULL,
    [BusType] nvarchar(max) NULL,
    [DeviceID] nvarchar(max) NULL,
    [busID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([busID])
)
GO

CREATE TABLE [dbo].[tblBushist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblCDROMdrive] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Capabilities] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [Drive] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [SCSIBus] nvarchar(max) NULL,
    [SCSILogicalUnit] nvarchar(max) NULL,
    [SCSIPort] nvarchar(max) NULL,
    [SCSITargetId] int NULL,
    [CDROMdriveID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([CDROMdriveID])
)
GO

CREATE TABLE [dbo].[tblCDROMDrivehist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblChromeOs] (
    [AssetId] int NULL,
    [ChromeOsId] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([ChromeOsId])
)
GO

CREATE TABLE [dbo].[tblCodecFile] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Archive] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [Compressed] nvarchar(max) NULL,
    [CompressionMethod] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [Drive] nvarchar(max) NULL,
    [Encrypted] nvarchar(max) NULL,
    [EncryptionMethod] nvarchar(max) NULL,
    [Extension] nvarchar(max) NULL,
    [FileName] nvarchar(max) NULL,
    [FileSize] nvarchar(max) NULL,
    [FileType] nvarchar(max) NULL,
    [FSName] nvarchar(max) NULL,
    [Group] nvarchar(max) NULL,
    [Hidden] nvarchar(max) NULL,
    [InstallDate] datetime NULL,
    [Manufacturer] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [System] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL,
    [CodecFileID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([CodecFileID])
)
GO

CREATE TABLE [dbo].[tblCodecFilehist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblCOMApplication] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Caption] nvarchar(max) NULL,
    [COMApplicationID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([COMApplicationID])
)
GO

CREATE TABLE [dbo].[tblCOMApplicationhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblComponentCategory] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [caption] nvarchar(max) NULL,
    [categoryID] int NULL,
    [ComponentCategoryID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([ComponentCategoryID])
)
GO

CREATE TABLE [dbo].[tblComponentCategoryhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblComputersystem] (
    [Model] nvarchar(max) NULL,
    [assetid] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Domainrole] nvarchar(max) NULL,
    [SystemType] nvarchar(max) NULL,
    [AdminPasswordStatus] nvarchar(max) NULL,
    [AutomaticResetBootOption] nvarchar(max) NULL,
    [AutomaticResetCapability] nvarchar(max) NULL,
    [BootOptionOnLimit] nvarchar(max) NULL,
    [BootOptionOnWatchDog] nvarchar(max) NULL,
    [BootROMSupported] nvarchar(max) NULL,
    [ChassisBootupState] nvarchar(max) NULL,
    [CurrentTimeZone] nvarchar(max) NULL,
    [DaylightInEffect] nvarchar(max) NULL,
    [EnableDaylightSavingsTime] nvarchar(max) NULL,
    [FrontPanelResetStatus] nvarchar(max) NULL,
    [InfraredSupported] nvarchar(max) NULL,
    [KeyboardPasswordStatus] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [NetworkServerModeEnabled] nvarchar(max) NULL,
    [NumberOfProcessors] int NULL,
    [NumberOfLogicalProcessors] int NULL,
    [PartOfDomain] bit NULL,
    [PauseAfterReset] nvarchar(max) NULL,
    [PowerOnPasswordStatus] nvarchar(max) NULL,
    [PowerState] nvarchar(max) NULL,
    [PowerSupplyState] nvarchar(max) NULL,
    [ResetCapability] nvarchar(max) NULL,
    [ResetCount] nvarchar(max) NULL,
    [ResetLimit] nvarchar(max) NULL,
    [Roles] nvarchar(max) NULL,
    [SystemStartupDelay] nvarchar(max) NULL,
    [SystemStartupSetting] nvarchar(max) NULL,
    [ThermalState] nvarchar(max) NULL,
    [TotalPhysicalMemory] bigint NULL,
    [WakeUpType] nvarchar(max) NULL,
    [ComputersystemID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([ComputersystemID])
)
GO

CREATE TABLE [dbo].[tblComputersystemhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblComputerSystemProduct] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [IdentifyingNumber] nvarchar(max) NULL,
    [UUID] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL,
    [ComputerSystemProductID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([ComputerSystemProductID])
)
GO

CREATE TABLE [dbo].[tblComputerSystemProducthist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblconfig] (
    [ConfigValue] nvarchar(max) NULL,
    [ConfigKey] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tblConfigLog] (
    [LogID] int IDENTITY(1,1) NOT NULL,
    [Date] datetime NULL,
    [Username] nvarchar(150) NULL,
    [Userdomain] nvarchar(150) NULL,
    [Action] int NULL,
    [Description] nvarchar(1000) NULL,
    PRIMARY KEY ([LogID])
)
GO

CREATE TABLE [dbo].[tblCPlogoninfo] (
    [AssetID] int NULL,
    [Domain] nvarchar(max) NULL,
    [Username] nvarchar(max) NULL,
    [ID] int IDENTITY(1,1) NOT NULL,
    [logontime] datetime NULL,
    PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[tblcustdevHD] (
    [Assetid] int NULL
)
GO

CREATE TABLE [dbo].[tblcustdevPrinter] (
    [AssetID] int NULL
)
GO

CREATE TABLE [dbo].[tblDCOMapplication] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [AppID] varchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [DCOMapplicationID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([DCOMapplicationID])
)
GO

CREATE TABLE [dbo].[tblDCOMApplicationhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblDesktop] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [BorderWidth] nvarchar(max) NULL,
    [CoolSwitch] nvarchar(max) NULL,
    [CursorBlinkRate] nvarchar(max) NULL,
    [DragFullWindows] nvarchar(max) NULL,
    [GridGranularity] nvarchar(max) NULL,
    [IconSpacing] nvarchar(max) NULL,
    [IconTitleFaceName] nvarchar(max) NULL,
    [IconTitleSize] nvarchar(max) NULL,
    [IconTitleWrap] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [Pattern] nvarchar(max) NULL,
    [ScreenSaverActive] nvarchar(max) NULL,
    [ScreenSaverExecutable] nvarchar(max) NULL,
    [ScreenSaverSecure] nvarchar(max) NULL,
    [ScreenSaverTimeout] nvarchar(max) NULL,
    [Wallpaper] nvarchar(max) NULL,
    [WallpaperStretched] nvarchar(max) NULL,
    [WallpaperTiled] nvarchar(max) NULL,
    [DesktopID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([DesktopID])
)
GO

CREATE TABLE [dbo].[tblDesktopMonitor] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Availability] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [DeviceID] nvarchar(max) NULL,
    [MonitorManufacturer] nvarchar(max) NULL,
    [PixelsPerXLogicalInch] nvarchar(max) NULL,
    [PixelsPerYLogicalInch] nvarchar(max) NULL,
    [ScreenHeight] nvarchar(max) NULL,
    [ScreenWidth] nvarchar(max) NULL,
    [PNPDeviceID] int NULL,
    [DesktopMonitorID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([DesktopMonitorID])
)
GO

CREATE TABLE [dbo].[tblDesktopMonitorhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblDeviceFingerPrint] (
    [MacAddress] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tblDiskdrives] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Caption] nvarchar(max) NULL,
    [Compressed] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [DriveType] nvarchar(max) NULL,
    [FileSystem] nvarchar(max) NULL,
    [Freespace] bigint NULL,
    [Size] bigint NULL,
    [Volumename] nvarchar(max) NULL,
    [Volumeserialnumber] nvarchar(max) NULL,
    [DiskdrivesID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([DiskdrivesID])
)
GO

CREATE TABLE [dbo].[tblDiskPartition] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [BlockSize] nvarchar(max) NULL,
    [Bootable] nvarchar(max) NULL,
    [BootPartition] nvarchar(max) NULL,
    [DiskIndex] nvarchar(max) NULL,
    [Index] int NULL,
    [NumberOfBlocks] nvarchar(max) NULL,
    [PrimaryPartition] nvarchar(max) NULL,
    [Size] bigint NULL,
    [StartingOffset] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [DiskPartitionID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([DiskPartitionID])
)
GO

CREATE TABLE [dbo].[tblDiskPartitionhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblDisplayConfiguration] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [BitsPerPel] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [DisplayFlags] nvarchar(max) NULL,
    [DisplayFrequency] nvarchar(max) NULL,
    [DriverVersion] nvarchar(max) NULL,
    [LogPixels] nvarchar(max) NULL,
    [PelsHeight] nvarchar(max) NULL,
    [PelsWidth] nvarchar(max) NULL,
    [SpecificationVersion] nvarchar(max) NULL,
    [DisplayConfigurationID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([DisplayConfigurationID])
)
GO

CREATE TABLE [dbo].[tblDisplayConfigurationhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblDisplayControllerConfiguration] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [BitsPerPixel] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [ColorPlanes] nvarchar(max) NULL,
    [DeviceEntriesInAColorTable] nvarchar(max) NULL,
    [DeviceSpecificPens] nvarchar(max) NULL,
    [HorizontalResolution] nvarchar(max) NULL,
    [RefreshRate] nvarchar(max) NULL,
    [VerticalResolution] nvarchar(max) NULL,
    [VideoMode] nvarchar(max) NULL,
    [DisplayControllerConfigurationID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([DisplayControllerConfigurationID])
)
GO

CREATE TABLE [dbo].[tblDisplayControllerConfigurationhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblEncryptableVolume] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [DriveLetter] nvarchar(max) NULL,
    [ProtectionStatus] nvarchar(max) NULL,
    [EncryptableVolumeID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([EncryptableVolumeID])
)
GO

CREATE TABLE [dbo].[tblEnvironment] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Caption] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [SystemVariable] nvarchar(max) NULL,
    [UserName] nvarchar(max) NULL,
    [VariableValue] nvarchar(max) NULL,
    [EnvironmentID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([EnvironmentID])
)
GO

CREATE TABLE [dbo].[tblErrors] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AssetID] int NOT NULL,
    [CFGname] nvarchar(max) NULL,
    [Type] int NOT NULL,
    [Errortext] nvarchar(max) NULL,
    [Lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[TBLEXCHANGEMAILBOXSTATISTICS] (
    [SCANMAILBOXSTATISTICSID] int IDENTITY(1,1) NOT NULL,
    [SCANMAILBOXID] int NOT NULL,
    [ITEMCOUNT] int NULL,
    [ASSOCIATEDITEMCOUNT] int NULL,
    [DELETEDITEMCOUNT] int NULL,
    [TOTALDELETEDITEMSIZE] nvarchar(50) NULL,
    [TOTALITEMSIZE] nvarchar(50) NULL,
    [MESSAGETABLETOTALSIZE] nvarchar(50) NULL,
    [MESSAGETABLEAVAILABLESIZE] nvarchar(50) NULL,
    [ATTACHMENTTABLETOTALSIZE] nvarchar(50) NULL,
    [ATTACHMENTTABLEAVAILABLESIZE] nvarchar(50) NULL,
    [OTHERTABLESTOTALSIZE] nvarchar(50) NULL,
    [OTHERTABLESAVAILABLESIZE] nvarchar(50) NULL,
    [ISENCRYPTED] bit NULL,
    [DISCONNECTDATE] datetime NULL,
    [DISCONNECTREASON] nvarchar(256) NULL,
    [LASTLOGGEDONUSERACCOUNT] nvarchar(256) NULL,
    [LASTLOGOFFTIME] datetime NULL,
    [LASTLOGONTIME] datetime NULL,
    [ISDATABASECOPYACTIVE] bit NULL,
    [ISCLUTTERENABLED] bit NULL,
    [ISQUARANTINED] bit NULL,
    [TOTALBYTES] bigint NULL,
    PRIMARY KEY ([SCANMAILBOXSTATISTICSID])
)
GO

CREATE TABLE [dbo].[tblFeature] (
    [AssetID] int NULL,
    [featuniid] int NULL
)
GO

CREATE TABLE [dbo].[tblFileVersions] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [FilePathFull] nvarchar(max) NULL,
    [Found] nvarchar(max) NULL,
    [FileVersion] nvarchar(max) NULL,
    [CompanyName] nvarchar(max) NULL,
    [Filesize] nvarchar(max) NULL,
    [CreationDate] datetime NULL,
    [LastAccessed] datetime NULL,
    [LastModified] datetime NULL,
    [FileVersionsID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([FileVersionsID])
)
GO

CREATE TABLE [dbo].[tblfeatureUni] (
    [featuniid] int IDENTITY(1,1) NOT NULL,
    [featureName] nvarchar(max) NULL,
    [featureCaption] nvarchar(max) NULL,
    PRIMARY KEY ([featuniid])
)
GO

CREATE TABLE [dbo].[tblFloppy] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [bytespersector] nvarchar(max) NULL,
    [InterfaceType] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [Model] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [Partitions] nvarchar(max) NULL,
    [Sectorspertrack] nvarchar(max) NULL,
    [Size] bigint NULL,
    [Status] nvarchar(max) NULL,
    [Totalcylinders] nvarchar(max) NULL,
    [Totalheads] nvarchar(max) NULL,
    [Totalsectors] nvarchar(max) NULL,
    [Totaltracks] nvarchar(max) NULL,
    [TracksperCylinder] nvarchar(max) NULL,
    [FirmwareRevision] nvarchar(max) NULL,
    [SerialNumber] nvarchar(max) NULL,
    [FloppyID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([FloppyID])
)
GO

CREATE TABLE [dbo].[tblFloppyhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblGroupsHist] (
    [Lastchanged] datetime NULL DEFAULT GETDATE(),
    [Action] int NULL,
    [GroupID] uniqueidentifier NULL,
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [AssetID] int NULL,
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblGroups] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [GroupID] uniqueidentifier NULL,
    [GroupsID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([GroupsID])
)
GO

CREATE TABLE [dbo].[tblGroupUni] (
    [Name] nvarchar(max) NULL,
    [GroupID] uniqueidentifier NOT NULL DEFAULT NEWID(),
    [sid] nvarchar(max) NULL,
    PRIMARY KEY ([GroupID])
)
GO

CREATE TABLE [dbo].[tblhardware] (
    [assetid] int NULL
)
GO

CREATE TABLE [dbo].[tblHyperVGuest] (
    [AssetID] int NULL,
    [hypervguestid] int IDENTITY(1,1) NOT NULL,
    [InstanceID] int NULL,
    PRIMARY KEY ([hypervguestid])
)
GO

CREATE TABLE [dbo].[tblHyperVGuestNetwork] (
    [hypervguestid] int NULL
)
GO

CREATE TABLE [dbo].[tblHyperVLog] (
    [EventMessageId] int NULL
)
GO

CREATE TABLE [dbo].[tblIDEController] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Caption] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [ProtocolSupported] nvarchar(max) NULL,
    [IDEControllerID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([IDEControllerID])
)
GO

CREATE TABLE [dbo].[tblidecontrollerhist] (
    [trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [AssetID] int NULL,
    PRIMARY KEY ([trackercode])
)
GO

CREATE TABLE [dbo].[tblIEActiveX] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Control] nvarchar(max) NULL,
    [Codebase] nvarchar(max) NULL,
    [INF] nvarchar(max) NULL,
    [OSD] nvarchar(max) NULL,
    [IEActiveXID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([IEActiveXID])
)
GO

CREATE TABLE [dbo].[tblieactivexhist] (
    [trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [AssetID] int NULL,
    PRIMARY KEY ([trackercode])
)
GO

CREATE TABLE [dbo].[tblIEBars] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Control] nvarchar(max) NULL,
    [IEBarsID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([IEBarsID])
)
GO

CREATE TABLE [dbo].[tblIEbarshist] (
    [trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [AssetID] int NULL,
    PRIMARY KEY ([trackercode])
)
GO

CREATE TABLE [dbo].[tblIEBHO] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Control] nvarchar(max) NULL,
    [IEBHOID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([IEBHOID])
)
GO

CREATE TABLE [dbo].[tblIEbhohist] (
    [trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [AssetID] int NULL,
    PRIMARY KEY ([trackercode])
)
GO

CREATE TABLE [dbo].[tblIEExtensions] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Control] nvarchar(max) NULL,
    [Buttontext] nvarchar(max) NULL,
    [CLSID] nvarchar(max) NULL,
    [Exec] nvarchar(max) NULL,
    [Menutext] nvarchar(max) NULL,
    [IEExtensionsID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([IEExtensionsID])
)
GO

CREATE TABLE [dbo].[tblIEExtensionshist] (
    [trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [AssetID] int NULL,
    PRIMARY KEY ([trackercode])
)
GO

CREATE TABLE [dbo].[tblInfraredDevice] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Availability] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [ConfigManagerErrorCode] nvarchar(max) NULL,
    [ConfigManagerUserConfig] nvarchar(max) NULL,
    [DeviceID] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [ProtocolSupported] nvarchar(max) NULL,
    [InfraredDeviceID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([InfraredDeviceID])
)
GO

CREATE TABLE [dbo].[tblInfraredDevicehist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblIntuneContainer] (
    [Id] int NULL
)
GO

CREATE TABLE [dbo].[tblIntuneDevice] (
    [Id] int NULL,
    [AssetID] int NULL,
    [IntuneContainerId] int NULL
)
GO

CREATE TABLE [dbo].[tblKeyboard] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [ConfigManagerErrorCode] nvarchar(max) NULL,
    [ConfigManagerUserConfig] nvarchar(max) NULL,
    [Layout] nvarchar(max) NULL,
    [NumberOfFunctionKeys] nvarchar(max) NULL,
    [KeyboardID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([KeyboardID])
)
GO

CREATE TABLE [dbo].[tblKeyboardhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblLinuxBaseBoard] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Manufacturer] nvarchar(max) NULL,
    [Product Name] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL,
    [Serial Number] nvarchar(max) NULL,
    [Asset Tag] nvarchar(max) NULL,
    [Features] nvarchar(max) NULL,
    [Location In Chassis] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [LinuxBaseBoardID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([LinuxBaseBoardID])
)
GO

CREATE TABLE [dbo].[tblLinuxBios] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Vendor] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL,
    [Release Date] nvarchar(max) NULL,
    [Address] nvarchar(max) NULL,
    [Runtime Size] nvarchar(max) NULL,
    [ROM Size] nvarchar(max) NULL,
    [Characteristics] nvarchar(max) NULL,
    [BIOS Revision] nvarchar(max) NULL,
    [Firmware Revision] nvarchar(max) NULL,
    [LinuxBiosID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([LinuxBiosID])
)
GO

CREATE TABLE [dbo].[tblLinuxEnclosure] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Manufacturer] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [Lock] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL,
    [Serial Number] nvarchar(max) NULL,
    [Asset Tag] nvarchar(max) NULL,
    [Boot-up State] nvarchar(max) NULL,
    [Power Supply State] nvarchar(max) NULL,
    [Thermal State] nvarchar(max) NULL,
    [Security Status] nvarchar(max) NULL,
    [OEM Information] nvarchar(max) NULL,
    [Height] nvarchar(max) NULL,
    [Number Of Power Cords] nvarchar(max) NULL,
    [SKU Number] nvarchar(max) NULL,
    [LinuxEnclosureID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([LinuxEnclosureID])
)
GO

CREATE TABLE [dbo].[tblLinuxGraphicsCards] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [DeviceID] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [SubsystemManufacturer] nvarchar(max) NULL,
    [SubsystemName] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [LinuxGraphicsCardsID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([LinuxGraphicsCardsID])
)
GO

CREATE TABLE [dbo].[tblLinuxHardDisks] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Available] nvarchar(max) NULL,
    [Filesystem] nvarchar(max) NULL,
    [MountedOn] nvarchar(max) NULL,
    [Percentage] nvarchar(max) NULL,
    [Size] nvarchar(max) NULL,
    [Used] nvarchar(max) NULL,
    [LinuxHardDisksID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([LinuxHardDisksID])
)
GO

CREATE TABLE [dbo].[tblLinuxMemoryController] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Error Detecting Method] nvarchar(max) NULL,
    [Error Correcting Capabilities] nvarchar(max) NULL,
    [Supported Interleave] nvarchar(max) NULL,
    [Current Interleave] nvarchar(max) NULL,
    [Maximum Memory Module Size] nvarchar(max) NULL,
    [Maximum Total Memory Size] nvarchar(max) NULL,
    [Supported Speeds] nvarchar(max) NULL,
    [Supported Memory Types] nvarchar(max) NULL,
    [Memory Module Voltage] nvarchar(max) NULL,
    [Associated Memory Slots] nvarchar(max) NULL,
    [LinuxMemoryControllerID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([LinuxMemoryControllerID])
)
GO

CREATE TABLE [dbo].[tblLinuxMemoryDevices] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Locator] nvarchar(max) NULL,
    [Bank Locator] nvarchar(max) NULL,
    [Size] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [Type Detail] nvarchar(max) NULL,
    [Speed] nvarchar(max) NULL,
    [Configured Memory Speed] nvarchar(max) NULL,
    [Form Factor] nvarchar(max) NULL,
    [Total Width] nvarchar(max) NULL,
    [Data Width] nvarchar(max) NULL,
    [Rank] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [Serial Number] nvarchar(max) NULL,
    [Asset Tag] nvarchar(max) NULL,
    [Part Number] nvarchar(max) NULL,
    [LinuxMemoryDevicesID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([LinuxMemoryDevicesID])
)
GO

CREATE TABLE [dbo].[tblLinuxMemoryModules] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Socket Designation] nvarchar(max) NULL,
    [Bank Connections] nvarchar(max) NULL,
    [Current Speed] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [Installed Size] nvarchar(max) NULL,
    [Enabled Size] nvarchar(max) NULL,
    [Error Status] nvarchar(max) NULL,
    [LinuxMemoryModulesID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([LinuxMemoryModulesID])
)
GO

CREATE TABLE [dbo].[tblLinuxNetworkDetection] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Ipv4] nvarchar(max) NULL,
    [Subnetmask] nvarchar(max) NULL,
    [Mac] nvarchar(max) NULL,
    [Broadcast] nvarchar(max) NULL,
    [Gateway] nvarchar(max) NULL,
    [LinkEncap] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [Scope] nvarchar(max) NULL,
    [LinuxNetworkDetectionID] int IDENTITY(1,1) NOT NULL,
    [Ipv6] nvarchar(max) NULL,
    PRIMARY KEY ([LinuxNetworkDetectionID])
)
GO

CREATE TABLE [dbo].[tblLinuxOpticalDrives] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Bus] nvarchar(max) NULL,
    [Mount] nvarchar(max) NULL,
    [Path] nvarchar(max) NULL,
    [Product] nvarchar(max) NULL,
    [Vendor] nvarchar(max) NULL,
    [LinuxOpticalDrivesID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([LinuxOpticalDrivesID])
)
GO

CREATE TABLE [dbo].[tblLinuxPciCards] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [DeviceID] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [SubsystemManufacturer] nvarchar(max) NULL,
    [SubsystemName] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [LinuxPciCardsID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([LinuxPciCardsID])
)
GO

CREATE TABLE [dbo].[tblLinuxProcessors] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Socket Designation] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [Family] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [ID] nvarchar(max) NULL,
    [Signature] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL,
    [Voltage] nvarchar(max) NULL,
    [External Clock] nvarchar(max) NULL,
    [Max Speed] nvarchar(max) NULL,
    [Current Speed] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [Upgrade] nvarchar(max) NULL,
    [Core Count] nvarchar(max) NULL,
    [Core Enabled] nvarchar(max) NULL,
    [Thread Count] nvarchar(max) NULL,
    [Serial Number] nvarchar(max) NULL,
    [Asset Tag] nvarchar(max) NULL,
    [Part Number] nvarchar(max) NULL,
    [Characteristics] nvarchar(max) NULL,
    [LinuxProcessorsID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([LinuxProcessorsID])
)
GO

CREATE TABLE [dbo].[tblLinuxSoftware] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Version] nvarchar(max) NULL,
    [Release] nvarchar(max) NULL,
    [Architecture] nvarchar(max) NULL,
    [InstallDate] nvarchar(max) NULL,
    [SoftwareUniID] int NULL,
    [LinuxSoftwareID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([LinuxSoftwareID])
)
GO

CREATE TABLE [dbo].[tblLinuxSoundCards] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Card] nvarchar(max) NULL,
    [Parent] nvarchar(max) NULL,
    [Vendor] nvarchar(max) NULL,
    [LinuxSoundCardsID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([LinuxSoundCardsID])
)
GO

CREATE TABLE [dbo].[tblLinuxSystem] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [HardwarePlatform] nvarchar(max) NULL,
    [KernelName] nvarchar(max) NULL,
    [KernelRelease] nvarchar(max) NULL,
    [KernelVersion] nvarchar(max) NULL,
    [MachineHardwareName] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [NetworkNodeHostname] nvarchar(max) NULL,
    [OSRelease] nvarchar(max) NULL,
    [OperatingSystem] nvarchar(max) NULL,
    [ProcessorType] nvarchar(max) NULL,
    [Serial] nvarchar(max) NULL,
    [Product Name] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL,
    [Serial Number] nvarchar(max) NULL,
    [UUID] nvarchar(max) NULL,
    [Wake-up Type] nvarchar(max) NULL,
    [SKU Number] nvarchar(max) NULL,
    [Family] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [LinuxSystemID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([LinuxSystemID])
)
GO

CREATE TABLE [dbo].[tblLinuxVolumes] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Label] nvarchar(max) NULL,
    [MountPoint] nvarchar(max) NULL,
    [Mounted] nvarchar(max) NULL,
    [Path] nvarchar(max) NULL,
    [Size] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [LinuxVolumesID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([LinuxVolumesID])
)
GO

CREATE TABLE [dbo].[tblLoginLog] (
    [LogID] int IDENTITY(1,1) NOT NULL,
    [Date] datetime NULL,
    PRIMARY KEY ([LogID])
)
GO

CREATE TABLE [dbo].[tblMacApplications] (
    [ApplicationId] int IDENTITY(1,1) NOT NULL,
    [AssetId] int NOT NULL,
    [SoftId] int NOT NULL,
    [Version] varchar(200) NULL,
    [InstallDate] datetime NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([ApplicationId])
)
GO

CREATE TABLE [dbo].[tblMacDiscBurning] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [BurnSupport] nvarchar(max) NULL,
    [BurnUnderrunProtection] nvarchar(max) NULL,
    [CDWrite] nvarchar(max) NULL,
    [Cache] nvarchar(max) NULL,
    [DVDWrite] nvarchar(max) NULL,
    [Firmware] nvarchar(max) NULL,
    [Interconnect] nvarchar(max) NULL,
    [Media] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [ReadDVD] nvarchar(max) NULL,
    [WriteStrategies] nvarchar(max) NULL,
    [MacDiscBurningID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([MacDiscBurningID])
)
GO

CREATE TABLE [dbo].[tblMacDisplays] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [BuiltIn] nvarchar(max) NULL,
    [CoreImage] nvarchar(max) NULL,
    [Depth] nvarchar(max) NULL,
    [DeviceType] nvarchar(max) NULL,
    [DisplayType] nvarchar(max) NULL,
    [Main] nvarchar(max) NULL,
    [Mirror] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [Online] nvarchar(max) NULL,
    [QuartzExtreme] nvarchar(max) NULL,
    [Resolution] nvarchar(max) NULL,
    [MacDisplaysID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([MacDisplaysID])
)
GO

CREATE TABLE [dbo].[tblMacFireWires] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [MaxSpeed] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [MacFireWiresID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([MacFireWiresID])
)
GO

CREATE TABLE [dbo].[tblMacHwOverview] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [BootROMVersion] nvarchar(max) NULL,
    [BusSpeed] nvarchar(max) NULL,
    [CPUSpeed] nvarchar(max) NULL,
    [CPUType] nvarchar(max) NULL,
    [L2CachePerCPU] nvarchar(max) NULL,
    [MachineModel] nvarchar(max) NULL,
    [MachineName] nvarchar(max) NULL,
    [Memory] nvarchar(max) NULL,
    [NrOfCPUs] nvarchar(max) NULL,
    [Packages] nvarchar(max) NULL,
    [PlatformUUID] nvarchar(max) NULL,
    [SMCVersionSystem] nvarchar(max) NULL,
    [SerialNumber] nvarchar(max) NULL,
    [MacHwOverviewID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([MacHwOverviewID])
)
GO

CREATE TABLE [dbo].[tblMacMemory] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Name] nvarchar(max) NULL,
    [Size] nvarchar(max) NULL,
    [Speed] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [MacMemoryID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([MacMemoryID])
)
GO

CREATE TABLE [dbo].[tblMacModems] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [CountryInfo] nvarchar(max) NULL,
    [DriverInfo] nvarchar(max) NULL,
    [HwVersion] nvarchar(max) NULL,
    [InterfaceType] nvarchar(max) NULL,
    [Model] nvarchar(max) NULL,
    [Modulation] nvarchar(max) NULL,
    [MacModemsID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([MacModemsID])
)
GO

CREATE TABLE [dbo].[tblMacNetwork] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Ipv4] nvarchar(max) NULL,
    [Ipv4Mask] nvarchar(max) NULL,
    [Mac] nvarchar(max) NULL,
    [Ipv6] nvarchar(max) NULL,
    [Ipv6Prefix] nvarchar(max) NULL,
    [BSDDeviceName] nvarchar(max) NULL,
    [Gateway] nvarchar(max) NULL,
    [Hardware] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [ServiceOrder] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [MacNetworkID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([MacNetworkID])
)
GO

CREATE TABLE [dbo].[tblMacNetworkVolumes] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [AutoMounted] nvarchar(max) NULL,
    [MountPoint] nvarchar(max) NULL,
    [MountedFrom] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [MacNetworkVolumesID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([MacNetworkVolumesID])
)
GO

CREATE TABLE [dbo].[tblMacOSInfo] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AssetId] int NOT NULL,
    [SystemVersion] varchar(50) NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    [BootMode] nvarchar(max) NULL,
    [BootVolume] nvarchar(max) NULL,
    [ComputerName] nvarchar(max) NULL,
    [KernelVersion] nvarchar(max) NULL,
    [SecureVirtualMemory] nvarchar(max) NULL,
    [SixtyFourBitKernelAndExts] nvarchar(max) NULL,
    [UserName] nvarchar(max) NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[tblmacpartitions] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [available] nvarchar(max) NULL,
    [filesystem] nvarchar(max) NULL,
    [mountedon] nvarchar(max) NULL,
    [percentage] nvarchar(max) NULL,
    [size] nvarchar(max) NULL,
    [used] nvarchar(max) NULL,
    [macpartitionsID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([macpartitionsID])
)
GO

CREATE TABLE [dbo].[tblmappeddrives] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Driveletter] nvarchar(max) NULL,
    [RemotePath] nvarchar(max) NULL,
    [Username] nvarchar(max) NULL,
    [mappeddrivesID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([mappeddrivesID])
)
GO

CREATE TABLE [dbo].[tblmonitorhist] (
    [trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [AssetID] int NULL,
    PRIMARY KEY ([trackercode])
)
GO

CREATE TABLE [dbo].[tblNetwork] (
    [AssetId] int NOT NULL,
    [IPAddress] nvarchar(max) NULL,
    [IPSubnet] nvarchar(max) NULL,
    [MACaddress] nvarchar(max) NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Databasepath] nvarchar(max) NULL,
    [DefaultIPGateway] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [DHCPenabled] nvarchar(max) NULL,
    [DHCPserver] nvarchar(max) NULL,
    [DNSDomain] nvarchar(max) NULL,
    [DNSDomainSuffixSearchOrder] nvarchar(max) NULL,
    [DNSEnabledForWinsResolution] nvarchar(max) NULL,
    [DNSHostname] nvarchar(max) NULL,
    [DNSServerSearchOrder] nvarchar(max) NULL,
    [GatewayCostMetric] nvarchar(max) NULL,
    [IPEnabled] nvarchar(max) NULL,
    [IPFiltersecurityEnabled] nvarchar(max) NULL,
    [IPPortSecurityEnabled] nvarchar(max) NULL,
    [IPSecPermitIPProtocols] nvarchar(max) NULL,
    [IPSecPermitTCPPorts] nvarchar(max) NULL,
    [ServiceName] nvarchar(max) NULL,
    [WINSEnableLMHostsLookup] nvarchar(max) NULL,
    [WINSPrimaryserver] nvarchar(max) NULL,
    [WINSScopeID] int NULL,
    [WINSSecondaryserver] nvarchar(max) NULL,
    [DomainDNSRegistrationEnabled] nvarchar(max) NULL,
    [FullDNSRegistrationEnabled] nvarchar(max) NULL,
    [IPConnectionMetric] nvarchar(max) NULL,
    [TcpipNetbiosOptions] nvarchar(max) NULL,
    [NetworkID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([NetworkID])
)
GO

CREATE TABLE [dbo].[tblNetworkAdapter] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [MACAddress] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [NetConnectionID] int NULL,
    [NetEnabled] nvarchar(max) NULL,
    [Speed] bigint NULL,
    [NetworkAdapterID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([NetworkAdapterID])
)
GO

CREATE TABLE [dbo].[tblNetworkClient] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Caption] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [NetworkClientID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([NetworkClientID])
)
GO

CREATE TABLE [dbo].[tblNetworkClienthist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblNetworkhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblNotification] (
    [ExpirationDate] datetime NULL
)
GO

CREATE TABLE [dbo].[tblNtlog] (
    [Eventcode] int NULL,
    [Eventtype] nvarchar(max) NULL,
    [EventlogID] int IDENTITY(1,1) NOT NULL,
    [SourcenameID] int NULL,
    [MessageID] int NULL,
    [TimeGenerated] datetime NULL,
    [AssetID] int NULL,
    PRIMARY KEY ([EventlogID])
)
GO

CREATE TABLE [dbo].[tblntlogfile] (
    [logfileid] int NULL,
    [logfile] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tblNtlogMessage] (
    [MessageID] int NULL,
    [hash] nvarchar(max) NULL,
    [message] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tblntlogsource] (
    [SourcenameID] int NULL,
    [Sourcename] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tblntloguser] (
    [loguserid] int NULL,
    [loguser] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tblOnBoardDevice] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Description] nvarchar(max) NULL,
    [DeviceType] nvarchar(max) NULL,
    [Enabled] bit NULL DEFAULT 0,
    [Tag] nvarchar(max) NULL,
    [OnBoardDeviceID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([OnBoardDeviceID])
)
GO

CREATE TABLE [dbo].[tblOnBoardDevicehist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblOperatingsystem] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [BuildType] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [Codeset] nvarchar(max) NULL,
    [Countrycode] nvarchar(max) NULL,
    [Currenttimezone] decimal(18,2) NULL,
    [Debug] bit NULL DEFAULT 0,
    [ForegroundApplicationBoost] int NULL,
    [InstallDate] datetime NULL,
    [MaxProcessMemorySize] decimal(18,2) NULL,
    [NumberOfLicensedUsers] decimal(18,2) NULL,
    [Organization] nvarchar(max) NULL,
    [OSLanguage] nvarchar(max) NULL,
    [OSProductSuite] nvarchar(max) NULL,
    [OSType] nvarchar(max) NULL,
    [PlusProductID] int NULL,
    [PlusVersionNumber] nvarchar(max) NULL,
    [RegisteredUser] nvarchar(max) NULL,
    [SerialNumber] nvarchar(max) NULL,
    [ServicePackMajorVersion] decimal(18,2) NULL,
    [ServicePackMinorVersion] decimal(18,2) NULL,
    [SizeStoredInPagingFiles] decimal(18,2) NULL,
    [SystemDevice] nvarchar(max) NULL,
    [TotalVirtualMemorysize] decimal(18,2) NULL,
    [TotalVisibleMemorySize] decimal(18,2) NULL,
    [Version] nvarchar(max) NULL,
    [WindowsDirectory] nvarchar(max) NULL,
    [EncryptionLevel] decimal(18,2) NULL,
    [LargeSystemCache] bit NULL DEFAULT 0,
    [OtherTypeDescription] nvarchar(max) NULL,
    [ProductType] decimal(18,2) NULL,
    [Suitemask] decimal(18,2) NULL,
    [SystemDrive] nvarchar(max) NULL,
    [DataExecutionPrevention_32BitApplications] bit NULL DEFAULT 0,
    [DataExecutionPrevention_Available] nvarchar(max) NULL,
    [DataExecutionPrevention_Drivers] bit NULL DEFAULT 0,
    [DataExecutionPrevention_Supportpolicy] decimal(18,2) NULL,
    [OperatingsystemID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([OperatingsystemID])
)
GO

CREATE TABLE [dbo].[tblOperatingsystemhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblOSLicenses] (
    [OS] nvarchar(max) NULL,
    [OSLicenseidID] int NULL
)
GO

CREATE TABLE [dbo].[tblOSRecoveryConfiguration] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [AutoReboot] nvarchar(max) NULL,
    [DebugFilePath] nvarchar(max) NULL,
    [KernelDumpOnly] nvarchar(max) NULL,
    [OverwriteExistingDebugFile] nvarchar(max) NULL,
    [SendAdminAlert] nvarchar(max) NULL,
    [WriteDebugInfo] nvarchar(max) NULL,
    [WriteToSystemLog] nvarchar(max) NULL,
    [DebugInfoType] nvarchar(max) NULL,
    [MiniDumpDirectory] nvarchar(max) NULL,
    [OSRecoveryConfigurationID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([OSRecoveryConfigurationID])
)
GO

CREATE TABLE [dbo].[tblOSRecoveryConfigurationhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblPageFile] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Archive] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [CreationDate] datetime NULL,
    [FileSize] nvarchar(max) NULL,
    [Hidden] nvarchar(max) NULL,
    [InitialSize] nvarchar(max) NULL,
    [InstallDate] datetime NULL,
    [MaximumSize] nvarchar(max) NULL,
    [Path] nvarchar(max) NULL,
    [Readable] nvarchar(max) NULL,
    [System] nvarchar(max) NULL,
    [Writeable] nvarchar(max) NULL,
    [PageFileID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([PageFileID])
)
GO

CREATE TABLE [dbo].[tblPageFilehist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblParallelPort] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Availability] nvarchar(max) NULL,
    [ConfigManagerErrorCode] nvarchar(max) NULL,
    [ConfigManagerUserConfig] nvarchar(max) NULL,
    [OSAutoDiscovered] nvarchar(max) NULL,
    [PowerManagementSupported] nvarchar(max) NULL,
    [ProtocolSupported] nvarchar(max) NULL,
    [ParallelPortID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([ParallelPortID])
)
GO

CREATE TABLE [dbo].[tblParallelPorthist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblPCMCIAController] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Caption] nvarchar(max) NULL,
    [ConfigManagerErrorCode] nvarchar(max) NULL,
    [ConfigManagerUserConfig] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [ProtocolSupported] nvarchar(max) NULL,
    [PCMCIAControllerID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([PCMCIAControllerID])
)
GO

CREATE TABLE [dbo].[tblPCMCIAControllerhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblPerformanceCountersScan] (
    [AssetId] int NULL,
    [Id] int IDENTITY(1,1) NOT NULL,
    [ScanDateTime] datetime2 NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[tblPhysicalMemory] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Capacity] bigint NULL,
    [DataWidth] nvarchar(max) NULL,
    [DeviceLocator] nvarchar(max) NULL,
    [FormFactor] nvarchar(max) NULL,
    [InterleaveDataDepth] nvarchar(max) NULL,
    [InterleavePosition] nvarchar(max) NULL,
    [MemoryType] nvarchar(max) NULL,
    [PositionInRow] nvarchar(max) NULL,
    [Speed] nvarchar(max) NULL,
    [TotalWidth] nvarchar(max) NULL,
    [TypeDetail] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [PartNumber] nvarchar(max) NULL,
    [SerialNumber] nvarchar(max) NULL,
    [SKU] nvarchar(max) NULL,
    [ConfiguredClockSpeed] nvarchar(max) NULL,
    [ConfiguredVoltage] nvarchar(max) NULL,
    [PhysicalMemoryID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([PhysicalMemoryID])
)
GO

CREATE TABLE [dbo].[tblPhysicalMemoryArray] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Location] nvarchar(max) NULL,
    [MaxCapacity] decimal(18,2) NULL,
    [MemoryDevices] nvarchar(max) NULL,
    [MemoryErrorCorrection] nvarchar(max) NULL,
    [Tag] nvarchar(max) NULL,
    [Use] nvarchar(max) NULL,
    [PhysicalMemoryArrayID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([PhysicalMemoryArrayID])
)
GO

CREATE TABLE [dbo].[tblphysicalmemoryarrayhist] (
    [trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [AssetID] int NULL,
    PRIMARY KEY ([trackercode])
)
GO

CREATE TABLE [dbo].[tblphysicalmemoryhist] (
    [trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [AssetID] int NULL,
    PRIMARY KEY ([trackercode])
)
GO

CREATE TABLE [dbo].[tblPointingDevice] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Caption] nvarchar(max) NULL,
    [DeviceInterface] nvarchar(max) NULL,
    [DoubleSpeedThreshold] nvarchar(max) NULL,
    [Handedness] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [NumberOfButtons] nvarchar(max) NULL,
    [PointingType] nvarchar(max) NULL,
    [QuadSpeedThreshold] nvarchar(max) NULL,
    [PointingDeviceID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([PointingDeviceID])
)
GO

CREATE TABLE [dbo].[tblPointingDevicehist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblPortableBattery] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [CapacityMultiplier] nvarchar(max) NULL,
    [Chemistry] nvarchar(max) NULL,
    [DesignCapacity] nvarchar(max) NULL,
    [DesignVoltage] nvarchar(max) NULL,
    [DeviceID] nvarchar(max) NULL,
    [Location] nvarchar(max) NULL,
    [ManufactureDate] datetime NULL,
    [Manufacturer] nvarchar(max) NULL,
    [MaxBatteryError] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [SmartBatteryVersion] nvarchar(max) NULL,
    [PortableBatteryID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([PortableBatteryID])
)
GO

CREATE TABLE [dbo].[tblPortableBatteryhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblPortConnector] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [ConnectorType] nvarchar(max) NULL,
    [ExternalReferenceDesignator] nvarchar(max) NULL,
    [InternalReferenceDesignator] nvarchar(max) NULL,
    [PortType] nvarchar(max) NULL,
    [PortConnectorID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([PortConnectorID])
)
GO

CREATE TABLE [dbo].[tblPortConnectorhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblPOTSModem] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [AttachedTo] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [CountrySelected] nvarchar(max) NULL,
    [DeviceType] nvarchar(max) NULL,
    [MaxBaudRateToPhone] nvarchar(max) NULL,
    [MaxBaudRateToSerialPort] nvarchar(max) NULL,
    [ProviderName] nvarchar(max) NULL,
    [POTSModemID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([POTSModemID])
)
GO

CREATE TABLE [dbo].[tblPOTSModemhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblPowershellResultLastscan] (
    [Lasttime] datetime NULL,
    [Scantime] decimal(18,2) NULL,
    [PowershellDefinitionId] int NULL,
    [AssetId] int NULL
)
GO

CREATE TABLE [dbo].[tblPrinters] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Capabilitydescriptions] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [Horizontalresolution] nvarchar(max) NULL,
    [Location] nvarchar(max) NULL,
    [Portname] nvarchar(max) NULL,
    [Printjobdatatype] nvarchar(max) NULL,
    [Printprocessor] nvarchar(max) NULL,
    [Sharename] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [verticalresolution] nvarchar(max) NULL,
    [Comment] nvarchar(max) NULL,
    [EnableBIDI] nvarchar(max) NULL,
    [Local] nvarchar(max) NULL,
    [Network] nvarchar(max) NULL,
    [PrintersID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([PrintersID])
)
GO

CREATE TABLE [dbo].[tblPrintershist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblProcesses] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Caption] nvarchar(max) NULL,
    [ExecutablePath] nvarchar(max) NULL,
    [Threadcount] nvarchar(max) NULL,
    [Priority] int NULL,
    [ProcessesID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([ProcessesID])
)
GO

CREATE TABLE [dbo].[tblProcessor] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [AddressWidth] nvarchar(max) NULL,
    [Architecture] nvarchar(max) NULL,
    [Availability] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [CpuStatus] nvarchar(max) NULL,
    [DataWidth] nvarchar(max) NULL,
    [DeviceID] nvarchar(max) NULL,
    [ExtClock] nvarchar(max) NULL,
    [Family] nvarchar(max) NULL,
    [L2CacheSize] nvarchar(max) NULL,
    [L2CacheSpeed] nvarchar(max) NULL,
    [Level] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [MaxClockSpeed] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [NumberOfLogicalProcessors] nvarchar(max) NULL,
    [NumberOfCores] nvarchar(max) NULL,
    [ProcessorId] nvarchar(max) NULL,
    [ProcessorType] nvarchar(max) NULL,
    [Revision] nvarchar(max) NULL,
    [SocketDesignation] nvarchar(max) NULL,
    [Stepping] nvarchar(max) NULL,
    [UniqueId] nvarchar(max) NULL,
    [UpgradeMethod] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL,
    [VoltageCaps] nvarchar(max) NULL,
    [ProcessorKeyID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([ProcessorKeyID])
)
GO

CREATE TABLE [dbo].[tblPROCESSORhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [AssetID] int NULL,
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblProxy] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Proxyportnumber] nvarchar(max) NULL,
    [Proxyserver] nvarchar(max) NULL,
    [ProxyID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([ProxyID])
)
GO

CREATE TABLE [dbo].[tblQuickFixEngineering] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [QFEID] int NULL,
    [InstalledbyID] int NULL,
    [InstalledOn] datetime NULL,
    [QuickFixEngineeringID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([QuickFixEngineeringID])
)
GO

CREATE TABLE [dbo].[tblQuickFixEngineeringhist] (
    [AssetID] int NULL,
    [Action] int NULL,
    [QFEID] int NULL,
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblQuickFixEngineeringInstalledBy] (
    [installedbyID] int IDENTITY(1,1) NOT NULL,
    [installedby] nvarchar(max) NULL,
    PRIMARY KEY ([installedbyID])
)
GO

CREATE TABLE [dbo].[tblQuickFixEngineeringuni] (
    [Description] nvarchar(max) NULL,
    [HotFixID] nvarchar(max) NULL,
    [QFEID] int IDENTITY(1,1) NOT NULL,
    [hash] nvarchar(max) NULL,
    [FixComments] nvarchar(max) NULL,
    [ServicePackInEffect] nvarchar(max) NULL,
    PRIMARY KEY ([QFEID])
)
GO

CREATE TABLE [dbo].[tblregistry] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Regkey] nvarchar(max) NULL,
    [Valuename] nvarchar(max) NULL,
    [Value] nvarchar(max) NULL,
    [registryID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([registryID])
)
GO

CREATE TABLE [dbo].[tblSafeguids] (
    [guid] nvarchar(450) NOT NULL,
    [Remark] nvarchar(max) NULL,
    PRIMARY KEY ([guid])
)
GO

CREATE TABLE [dbo].[tblScanHistory] (
    [AssetId] int NULL,
    [LsServerNo] nvarchar(max) NULL,
    [ScanType] int NULL,
    [ScanTypeDescription] nvarchar(max) NULL,
    [ScanDate] datetime NULL,
    [ScanHistoryId] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([ScanHistoryId])
)
GO

CREATE TABLE [dbo].[tblScanningTargets] (
    [IPTargetId] int IDENTITY(1,1) NOT NULL,
    [IPStart] varchar(50) NOT NULL,
    [IPEnd] varchar(50) NOT NULL,
    [PingTimeout] int NOT NULL,
    [IPiWindows] bit NOT NULL,
    [DontPingTarget] bit NOT NULL,
    [LastIPScan] datetime NULL,
    [NoSsh] bit NOT NULL,
    [SSHPort] int NULL,
    [SavePingedIP] bit NOT NULL,
    [IPIgnoreKnownWindows] bit NOT NULL,
    [SipPort] int NOT NULL,
    [Day1] bit NOT NULL,
    [Day2] bit NOT NULL,
    [Day3] bit NOT NULL,
    [Day4] bit NOT NULL,
    [Day5] bit NOT NULL,
    [Day6] bit NOT NULL,
    [Day7] bit NOT NULL,
    [Time1] datetime NOT NULL,
    [Time2] datetime NOT NULL,
    [Time3] datetime NOT NULL,
    [Time4] datetime NOT NULL,
    [Time5] datetime NOT NULL,
    [Time6] datetime NOT NULL,
    [Time7] datetime NOT NULL,
    [Recurring] bit NOT NULL,
    [Minutes] bit NOT NULL,
    [WaitTime] int NOT NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [Enabled] bit NOT NULL,
    [ScanNow] bit NOT NULL,
    [Description] nvarchar(1000) NULL,
    [CloudAgentId] nvarchar(128) NULL,
    [LastUpdate] datetime NULL,
    PRIMARY KEY ([IPTargetId])
)
GO

CREATE TABLE [dbo].[tblSccmAsset] (
    [LastScanDate] datetime NULL,
    [AssetID] int NULL,
    [SccmAssetId] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([SccmAssetId])
)
GO

CREATE TABLE [dbo].[tblSCSIController] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Availability] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [ProtocolSupported] nvarchar(max) NULL,
    [SCSIControllerID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([SCSIControllerID])
)
GO

CREATE TABLE [dbo].[tblScsicontrollerhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblSerialPort] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Availability] nvarchar(max) NULL,
    [Binary] nvarchar(max) NULL,
    [DeviceID] nvarchar(max) NULL,
    [MaxBaudRate] nvarchar(max) NULL,
    [MaximumInputBufferSize] nvarchar(max) NULL,
    [MaximumOutputBufferSize] nvarchar(max) NULL,
    [OSAutoDiscovered] nvarchar(max) NULL,
    [ProviderType] nvarchar(max) NULL,
    [SerialPortID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([SerialPortID])
)
GO

CREATE TABLE [dbo].[tblSerialPorthist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblSerialnumber] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Product] nvarchar(max) NULL,
    [SerialID] int NULL,
    [ProductID] nvarchar(max) NULL,
    [Productkey] nvarchar(max) NULL,
    [SerialnumberID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([SerialnumberID])
)
GO

CREATE TABLE [dbo].[tblServices] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [ServiceuniqueID] int NULL,
    [AcceptPause] nvarchar(max) NULL,
    [AcceptStop] nvarchar(max) NULL,
    [DesktopInteract] nvarchar(max) NULL,
    [Started] bit NULL,
    [StartID] int NULL,
    [StateID] int NULL,
    [ServicesID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([ServicesID])
)
GO

CREATE TABLE [dbo].[tblSharePermissions] (
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [ShareID] int NULL,
    [Trustee] nvarchar(max) NULL,
    [ReadAccess] bit NULL,
    [WriteAccess] bit NULL,
    [FullAccess] bit NULL,
    [DenyAccess] int NULL,
    [SharePermissionID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([SharePermissionID])
)
GO

CREATE TABLE [dbo].[tblservicesuni] (
    [ServiceuniqueID] int IDENTITY(1,1) NOT NULL,
    [hash] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [Pathname] varchar(max) NULL,
    [startname] nvarchar(max) NULL,
    PRIMARY KEY ([ServiceuniqueID])
)
GO

CREATE TABLE [dbo].[tblShares] (
    [ShareUniqueID] int NULL,
    [AssetId] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [ShareID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([ShareID])
)
GO

CREATE TABLE [dbo].[tblSharesHist] (
    [AssetID] int NULL,
    [Lastchanged] datetime NULL DEFAULT GETDATE(),
    [Action] int NULL,
    [ShareUniqueID] int NULL,
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblSharesUni] (
    [Caption] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [Path] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [ShareUniqueID] int IDENTITY(1,1) NOT NULL,
    [hash] nvarchar(max) NULL,
    PRIMARY KEY ([ShareUniqueID])
)
GO

CREATE TABLE [dbo].[tblSnapshot] (
    [snapshotId] int IDENTITY(1,1) NOT NULL,
    [InternalKey] nvarchar(256) NULL,
    [name] nvarchar(255) NOT NULL,
    [createTime] datetime NOT NULL,
    [GuestId] int NOT NULL,
    PRIMARY KEY ([snapshotId])
)
GO

CREATE TABLE [dbo].[tblSNMPAssetMac] (
    [Assetid] int NULL,
    [LastSeen] datetime NULL,
    [IfIndex] int NULL,
    [AssetMacaddress] nvarchar(max) NULL,
    [Online] bit NULL
)
GO

CREATE TABLE [dbo].[tblSNMPInfo] (
    [Assetid] int NULL,
    [IfIPAddress] nvarchar(max) NULL,
    [IfMask] nvarchar(max) NULL,
    [IfMacaddress] nvarchar(max) NULL,
    [IfDescription] nvarchar(255) NULL,
    [IfName] nvarchar(255) NULL,
    [IfAlias] nvarchar(255) NULL,
    [IfIndex] int NULL,
    [PortName] nvarchar(50) NULL
)
GO

CREATE TABLE [dbo].[tblSoftwareHist] (
    [AssetID] int NULL,
    [softwareVersion] nvarchar(max) NULL,
    [Installdate] datetime NULL,
    [Action] int NULL,
    [softid] int NULL,
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblsoftwareuni] (
    [softwarename] nvarchar(max) NULL,
    [SoftwarePublisher] nvarchar(max) NULL,
    [SoftID] int IDENTITY(1,1) NOT NULL,
    [approved] int NULL,
    [ostype] nvarchar(max) NULL,
    PRIMARY KEY ([SoftID])
)
GO

CREATE TABLE [dbo].[tblSoundDevice] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Caption] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [SoundDeviceID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([SoundDeviceID])
)
GO

CREATE TABLE [dbo].[tblSoundDevicehist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblSQLClusters] (
    [id] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(255) NOT NULL,
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [dbo].[tblSQLLicenses] (
    [Name] nvarchar(300) NULL,
    [LicenseID] int IDENTITY(1,1) NOT NULL,
    [LicenseTypeID] int NULL,
    [PricePerServer] decimal(18,2) NOT NULL DEFAULT 0,
    [PricePerTerm] decimal(18,2) NOT NULL DEFAULT 0,
    [Term] int NOT NULL DEFAULT 0,
    [LicenseOwner] nvarchar(300) NULL,
    [LicenseContact] nvarchar(300) NULL,
    PRIMARY KEY ([LicenseID])
)
GO

CREATE TABLE [dbo].[tblSQLLicenseOrders] (
    [OrderID] int IDENTITY(1,1) NOT NULL,
    [LicenseID] int NOT NULL,
    [OrderDate] datetime NULL,
    [OrderNumber] nvarchar(100) NULL,
    [ServersPurchased] int NOT NULL DEFAULT 0,
    [UnitsPurchased] int NOT NULL DEFAULT 0,
    [Price] decimal(18,2) NULL,
    PRIMARY KEY ([OrderID])
)
GO

CREATE TABLE [dbo].[tblSQLLicenseServers] (
    [LicenseID] int NOT NULL,
    [AssetID] int NOT NULL,
    PRIMARY KEY ([LicenseID], [AssetID])
)
GO

CREATE TABLE [dbo].[tblstate] (
    [Statename] nvarchar(max) NULL,
    [State] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tblstorage] (
    [name] nvarchar(max) NULL,
    [storageid] int IDENTITY(1,1) NOT NULL,
    [siteid] int NULL,
    PRIMARY KEY ([storageid])
)
GO

CREATE TABLE [dbo].[tblSystemEnclosure] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [ChassisTypes] nvarchar(max) NULL,
    [LockPresent] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [SecurityStatus] nvarchar(max) NULL,
    [SerialNumber] nvarchar(max) NULL,
    [SMBIOSAssetTag] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL,
    [SystemEnclosureID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([SystemEnclosureID])
)
GO

CREATE TABLE [dbo].[tblSystemEnclosurehist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblTapeDrive] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Availability] nvarchar(max) NULL,
    [Capabilities] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [Compression] nvarchar(max) NULL,
    [DefaultBlockSize] nvarchar(max) NULL,
    [DeviceID] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [MaxBlockSize] nvarchar(max) NULL,
    [MaxMediaSize] nvarchar(max) NULL,
    [MaxPartitionCount] nvarchar(max) NULL,
    [MediaType] nvarchar(max) NULL,
    [MinBlockSize] nvarchar(max) NULL,
    [NeedsCleaning] nvarchar(max) NULL,
    [NumberOfMediaSupported] nvarchar(max) NULL,
    [Padding] nvarchar(max) NULL,
    [TapeDriveID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([TapeDriveID])
)
GO

CREATE TABLE [dbo].[tblTapeDrivehist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblTpm] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [TpmID] int IDENTITY(1,1) NOT NULL,
    [IsActivated_InitialValue] nvarchar(max) NULL,
    [IsEnabled_InitialValue] nvarchar(max) NULL,
    [IsOwned_InitialValue] nvarchar(max) NULL,
    [ManufacturerId] nvarchar(max) NULL,
    [ManufacturerVersion] nvarchar(max) NULL,
    [ManufacturerVersionInfo] nvarchar(max) NULL,
    [PhysicalPresenceVersionInfo] nvarchar(max) NULL,
    [SpecVersion] nvarchar(max) NULL,
    PRIMARY KEY ([TpmID])
)
GO

CREATE TABLE [dbo].[tblUps] (
    [AssetID] int NULL
)
GO

CREATE TABLE [dbo].[tblUptime] (
    [EventTime] datetime NULL,
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [EventType] nvarchar(max) NULL,
    [UptimeID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([UptimeID])
)
GO

CREATE TABLE [dbo].[tblUSBController] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Caption] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [ProtocolSupported] nvarchar(max) NULL,
    [USBControllerID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([USBControllerID])
)
GO

CREATE TABLE [dbo].[tblUSBControllerhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblUSBDevices] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Name] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [DeviceID] nvarchar(max) NULL,
    [USBDevicesID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([USBDevicesID])
)
GO

CREATE TABLE [dbo].[tblUsers] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Accounttype] nvarchar(max) NULL,
    [Disabled] nvarchar(max) NULL,
    [Fullname] nvarchar(max) NULL,
    [Lockout] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [PasswordChangeable] nvarchar(max) NULL,
    [PasswordExpires] nvarchar(max) NULL,
    [PasswordRequired] nvarchar(max) NULL,
    [SID] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [UsersID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([UsersID])
)
GO

CREATE TABLE [dbo].[tblUsersInGroup] (
    [AssetID] int NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Admingroup] bit NULL,
    [Groupname] nvarchar(max) NULL,
    [Domainname] nvarchar(max) NULL,
    [Username] nvarchar(max) NULL,
    [Accounttype] nvarchar(max) NULL,
    [UsersInGroupID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([UsersInGroupID])
)
GO

CREATE TABLE [dbo].[tblusersingrouphist] (
    [trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [AssetID] int NULL,
    PRIMARY KEY ([trackercode])
)
GO

CREATE TABLE [dbo].[tblVcenter] (
    [VCenterId] int IDENTITY(1,1) NOT NULL,
    [assetId] int NOT NULL,
    PRIMARY KEY ([VCenterId])
)
GO

CREATE TABLE [dbo].[tblVideoController] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [AdapterCompatibility] nvarchar(max) NULL,
    [AdapterRAM] nvarchar(max) NULL,
    [Availability] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [CurrentBitsPerPixel] nvarchar(max) NULL,
    [CurrentHorizontalResolution] nvarchar(max) NULL,
    [CurrentNumberOfColors] nvarchar(max) NULL,
    [CurrentRefreshRate] nvarchar(max) NULL,
    [CurrentScanMode] nvarchar(max) NULL,
    [CurrentVerticalResolution] nvarchar(max) NULL,
    [DeviceID] nvarchar(max) NULL,
    [DeviceSpecificPens] nvarchar(max) NULL,
    [DriverVersion] nvarchar(max) NULL,
    [MaxRefreshRate] nvarchar(max) NULL,
    [MinRefreshRate] nvarchar(max) NULL,
    [Monochrome] nvarchar(max) NULL,
    [NumberOfColorPlanes] nvarchar(max) NULL,
    [VideoArchitecture] nvarchar(max) NULL,
    [VideoMemoryType] nvarchar(max) NULL,
    [VideoModeDescription] nvarchar(max) NULL,
    [VideoControllerID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([VideoControllerID])
)
GO

CREATE TABLE [dbo].[tblVideoControllerhist] (
    [Trackercode] int IDENTITY(1,1) NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Trackercode])
)
GO

CREATE TABLE [dbo].[tblVmwareDatacenters] (
    [DatacenterID] int NULL,
    [VcenterID] int NULL
)
GO

CREATE TABLE [dbo].[tblVmwareDatastoreClusters] (
    [DatastoreClusterID] int NULL
)
GO

CREATE TABLE [dbo].[tblVmwareDatastores] (
    [DatastoreID] int NULL,
    [HostID] int NULL,
    [Accessible] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tblVmwareDisk] (
    [vmwareDiskId] bigint IDENTITY(1,1) NOT NULL,
    [assetId] int NULL,
    [DatastoreId] int NOT NULL,
    [name] nvarchar(255) NULL,
    [url] nvarchar(1024) NULL,
    [totalSpace] bigint NULL,
    [freeSpace] bigint NULL,
    [DiskID] int NULL,
    PRIMARY KEY ([vmwareDiskId])
)
GO

CREATE TABLE [dbo].[tblVmwareGuest] (
    [GuestID] int NULL,
    [AssetID] int NULL,
    [Name] nvarchar(max) NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Memory] int NULL,
    [HostID] int NULL,
    [MacAddress] nvarchar(max) NULL,
    [AssetType] int NULL
)
GO

CREATE TABLE [dbo].[tblVmwareGuestNetwork] (
    [GuestId] int NULL,
    [GuestNetworkID] int NULL,
    [MacAddress] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tblVmwareGuestSnapShots] (
    [GuestId] int NULL
)
GO

CREATE TABLE [dbo].[tblVmwareInfo] (
    [VmwareID] int NULL,
    [AssetID] int NULL,
    [Version] nvarchar(max) NULL,
    [AssetType] int NULL
)
GO

CREATE TABLE [dbo].[tblVmwareNetwork] (
    [AssetId] int NULL,
    [HostID] int NULL,
    [NetworkType] int NULL,
    [IPAddress] nvarchar(max) NULL,
    [Subnet] nvarchar(max) NULL,
    [MAC] nvarchar(max) NULL,
    [NetworkId] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([NetworkId])
)
GO

CREATE TABLE [dbo].[tblVmwareProductInfo] (
    [HostID] int NULL,
    [VcenterID] int NULL
)
GO

CREATE TABLE [dbo].[tblVmwareVcenters] (
    [VcenterID] int NULL,
    [AssetID] int NULL
)
GO

CREATE TABLE [dbo].[tblVolume] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [Automount] nvarchar(max) NULL,
    [BlockSize] nvarchar(max) NULL,
    [Capacity] float NULL,
    [Compressed] nvarchar(max) NULL,
    [DeviceID] nvarchar(max) NULL,
    [DirtyBitSet] nvarchar(max) NULL,
    [DriveLetter] nvarchar(max) NULL,
    [DriveType] nvarchar(max) NULL,
    [ErrorCleared] nvarchar(max) NULL,
    [ErrorDescription] nvarchar(max) NULL,
    [ErrorMethodology] nvarchar(max) NULL,
    [FileSystem] nvarchar(max) NULL,
    [FreeSpace] bigint NULL,
    [IndexingEnabled] nvarchar(max) NULL,
    [Label] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [PageFilePresent] nvarchar(max) NULL,
    [SupportsDiskQuotas] nvarchar(max) NULL,
    [SupportsFileBasedCompression] nvarchar(max) NULL,
    [VolumeID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([VolumeID])
)
GO

CREATE TABLE [dbo].[tblWarranty] (
    [AssetID] int NULL,
    [LastWarrantyTry] datetime NULL,
    [Error] nvarchar(max) NULL,
    [WarrantyId] int IDENTITY(1,1) NOT NULL,
    [LastWarrantySuccess] datetime NULL,
    [ForceUpdate] bit NULL DEFAULT 0,
    [ShipDate] datetime NULL,
    [PurchaseCountry] nvarchar(255) NULL,
    PRIMARY KEY ([WarrantyId])
)
GO

CREATE TABLE [dbo].[tblWarrantyDetails] (
    [WarrantyDetailsID] int IDENTITY(1,1) NOT NULL,
    [WarrantyId] int NULL,
    [warrantyStartDate] datetime NULL,
    [warrantyEndDate] datetime NULL,
    [serviceType] nvarchar(1024) NULL,
    [PurchaseCountry] nvarchar(255) NULL,
    [ShipDate] datetime NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    PRIMARY KEY ([WarrantyDetailsID])
)
GO

CREATE TABLE [dbo].[tblWindowsClusterLog] (
    [EventMessageId] int NULL
)
GO

CREATE TABLE [dbo].[tblWindowsClusterNode] (
    [AssetId] int NULL,
    [WindowsClusterId] int NULL
)
GO

CREATE TABLE [dbo].[tblWinSAT] (
    [AssetID] int NOT NULL,
    [lastchanged] datetime NULL DEFAULT GETDATE(),
    [WinSATID] int IDENTITY(1,1) NOT NULL,
    [CPUScore] nvarchar(max) NULL,
    [D3DScore] nvarchar(max) NULL,
    [DiskScore] nvarchar(max) NULL,
    [GraphicsScore] nvarchar(max) NULL,
    [MemoryScore] nvarchar(max) NULL,
    [TimeTaken] nvarchar(max) NULL,
    [WinSATAssessmentState] nvarchar(max) NULL,
    [WinSPRLevel] nvarchar(max) NULL,
    PRIMARY KEY ([WinSATID])
)
GO

CREATE TABLE [dbo].[Team] (
    [id] int NULL
)
GO

CREATE TABLE [dbo].[TeamMembers] (
    [teamid] int NULL,
    [username] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[Teams] (
    [id] int NULL,
    [name] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[TgrpMenuitems] (
    [ID] int NULL,
    [groupname] nvarchar(max) NULL,
    [menuitem] nvarchar(max) NULL,
    [orderno] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[ticket] (
    [ticket_id] int NULL,
    [subject] nvarchar(max) NULL,
    [ticket_type_id] int NULL,
    [ticket_state_id] int NULL,
    [ticket_date_modified] datetime NULL
)
GO

CREATE TABLE [dbo].[ticket_notes] (
    [ticket_note_ticket_id] int NULL,
    [ticket_note_agent_id] int NULL,
    [ticket_note_date] datetime NULL,
    [ticket_note] nvarchar(max) NULL,
    [ticket_note_source] nvarchar(max) NULL,
    [ticket_notes_type] int NULL,
    [ticket_note_date_utc] datetime NULL,
    [ticket_note_type_id] int NULL,
    [ticket_note_type] int NULL,
    [htmlnote] nvarchar(max) NULL,
    [ticket_note_message_id] int NULL
)
GO

CREATE TABLE [dbo].[ticket_resources] (
    [looselinkedfieldid] int NULL,
    [ticket_id] int NULL,
    [linkedfieldid] int NULL,
    [ticket_linked_a_ticketstate_id] int NULL
)
GO

CREATE TABLE [dbo].[Tickets] (
    [StateId] int NULL,
    [TypeId] int NULL,
    [Priority] int NULL,
    [TeamId] int NULL,
    [AgentId] int NULL,
    [AgentId2] nvarchar(max) NULL,
    [TicketId] int NULL,
    [Changed] datetime NULL,
    [DateUnread] datetime NULL
)
GO

CREATE TABLE [dbo].[TicketState] (
    [ind] nvarchar(max) NULL,
    [id] int NULL,
    [name] nvarchar(max) NULL,
    [autoclosestates] nvarchar(max) NULL,
    [builtin] bit NULL DEFAULT 0,
    [autoreplystates] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tickettype] (
    [type] nvarchar(max) NULL,
    [id] int NULL,
    [name] nvarchar(max) NULL,
    [autoclosetypes] nvarchar(max) NULL,
    [builtin] bit NULL DEFAULT 0,
    [autoreplytypes] nvarchar(max) NULL,
    [colour] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[TipLocation] (
    [IPstartNum] nvarchar(max) NULL,
    [IPendNum] nvarchar(max) NULL,
    [location] nvarchar(max) NULL,
    [rangeName] nvarchar(max) NULL,
    [rangeDescription] nvarchar(max) NULL,
    [allowDhcpAssetCreation] nvarchar(max) NULL,
    [enabled] bit NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[tLecCloudPrerequisitesCheck] (
    [LecCloudPrerequisitesCheckId] int IDENTITY(1,1) NOT NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [HasServiceTls1Dot2] int NOT NULL,
    [HasServiceInternetAccess] int NOT NULL,
    PRIMARY KEY ([LecCloudPrerequisitesCheckId])
)
GO

CREATE TABLE [dbo].[tLecScanningQueue] (
    [LecScanningQueueId] bigint IDENTITY(1,1) NOT NULL,
    [Target] nvarchar(150) NOT NULL,
    [ScanServer] nvarchar(60) NOT NULL,
    [Priority] bit NOT NULL,
    [ScanType] int NOT NULL,
    [IpAddress] nvarchar(50) NULL,
    PRIMARY KEY ([LecScanningQueueId])
)
GO

CREATE TABLE [dbo].[tLinux] (
    [LinuxId] int IDENTITY(1,1) NOT NULL,
    [AssetId] int NOT NULL,
    [OsRelease] nvarchar(150) NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([LinuxId])
)
GO

CREATE TABLE [dbo].[tLinuxSw] (
    [LinuxSwId] int IDENTITY(1,1) NOT NULL,
    [AssetId] int NOT NULL,
    [SoftwareUniId] int NOT NULL,
    [Version] nvarchar(50) NULL,
    [ReleaseV] nvarchar(50) NULL,
    [Architecture] nvarchar(255) NULL,
    [Desired] nvarchar(20) NULL,
    [Status] nvarchar(20) NULL,
    [Error] nvarchar(20) NULL,
    [InstallDate] nvarchar(100) NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([LinuxSwId])
)
GO

CREATE TABLE [dbo].[TpackageExecution] (
    [ID] int NULL,
    [status] bit NULL DEFAULT 0,
    [deployServer] nvarchar(max) NULL,
    [startDate] datetime2 NULL,
    [packageScheduleId] int NULL,
    [endDate] datetime2 NULL
)
GO

CREATE TABLE [dbo].[TpackageSchedule] (
    [ID] int NULL,
    [status] int NULL,
    [deployServer] nvarchar(max) NULL,
    [startDate] datetime2 NULL
)
GO

CREATE TABLE [dbo].[ts_global_asset] (
    [ASSETID] int NULL,
    [accountid] int NULL,
    [INTERNETMAILADDRESS] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[TscanConfig] (
    [installationMode] int NULL,
    [cloudConfigurationCount] nvarchar(max) NULL,
    [value] nvarchar(max) NULL,
    [key] nvarchar(max) NULL,
    [actionpath] nvarchar(max) NULL,
    [DefaultPackageShare] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[TscanCurrentList] (
    [scanServer] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[TscanningErrorsService] (
    [errorType] int NOT NULL,
    [message] nvarchar(max) NULL,
    [scanServer] nvarchar(300) NULL
)
GO

CREATE TABLE [dbo].[TscanQueue] (
    [scanServer] nvarchar(max) NULL,
    [ralvoRix] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[TscanQueueADComputer] (
    [scanServer] nvarchar(max) NULL,
    [ralvoRix] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tsys_AsServer] (
    [LastRun] nvarchar(max) NULL,
    [servername] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[Tsysactions] (
    [Sortorder] int NULL,
    [Action] nvarchar(max) NULL,
    [ActionID] int NULL,
    -- What the asset pages' action links and the asset pages configuration read.
    [Description] nvarchar(max) NULL,
    [Icon] nvarchar(max) NULL,
    [enabled] bit NULL,
    [confirmation] bit NULL,
    [advanced] bit NULL,
    [ishyperlink] bit NULL
)
GO

CREATE TABLE [dbo].[TsysADobject] (
    [ID] int NULL,
    [sAMAccountName] nvarchar(max) NULL,
    [domain] nvarchar(max) NULL,
    [type] nvarchar(max) NULL,
    [emailAddress] int NULL,
    [lastScanned] datetime NULL
)
GO

CREATE TABLE [dbo].[TsysADrelation] (
    [parentId] int NULL,
    [childId] int NULL
)
GO

CREATE TABLE [dbo].[tsysAlertSchedule] (
    [LastRun] datetime NULL,
    [AlertScheduleId] int IDENTITY(1,1) NOT NULL,
    [ScheduleId] int NULL,
    [AlertId] nvarchar(max) NULL,
    PRIMARY KEY ([AlertScheduleId])
)
GO

CREATE TABLE [dbo].[TsysAllowedAdmin] (
    [IdDom] decimal(18,2) NULL,
    [Domain] nvarchar(max) NULL,
    [SamAccountName] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [lastname] nvarchar(max) NULL,
    [Company] nvarchar(max) NULL,
    [Title] nvarchar(max) NULL,
    [Department] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[TsysASassets] (
    [adObjectId] int NULL,
    [assetid] int NULL
)
GO

CREATE TABLE [dbo].[tsysASServerAutoUpdate] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Status] int NOT NULL,
    [InstallationDate] datetime NOT NULL,
    [ScanServer] nvarchar(60) NOT NULL,
    [AutoUpdateId] int NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[TsysAsServersUpdate] (
    [lastUpdate] datetime NULL
)
GO

CREATE TABLE [dbo].[tsysAssetExclusionReasons] (
    [Reason] nvarchar(max) NULL,
    [AssetExclusionReasonId] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([AssetExclusionReasonId])
)
GO

CREATE TABLE [dbo].[tsysAssetGroupFilter] (
    [FilterID] int IDENTITY(1,1) NOT NULL,
    [AssetGroupID] int NULL,
    -- A dynamic group's filter as the asset groups page's filter dialog stores and reads it.
    [Compare] int NULL,
    [Operator] int NULL,
    [Comparevalue] nvarchar(2000) NULL,
    [VersionComparevalue] nvarchar(200) NULL,
    PRIMARY KEY ([FilterID])
)
GO

CREATE TABLE [dbo].[tsysAssetRelationTypes] (
    [ReverseName] nvarchar(max) NULL,
    [RelationTypeIcon10] nvarchar(max) NULL,
    [RelationTypeID] int IDENTITY(1,1) NOT NULL,
    [RelationTypeIcon16] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [Standard] bit NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[tsysAssetTypes] (
    [AssetType] int NOT NULL,
    [AssetTypename] nvarchar(100) NOT NULL,
    [AssetTypeIcon10] nvarchar(250) NULL,
    [AssetTypeIcon16] nvarchar(250) NULL,
    [AssetTypeIcon48] nvarchar(250) NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([AssetType])
)
GO

CREATE TABLE [dbo].[tsysAssetTypesExclude] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AssetTypeId] int NOT NULL,
    [ServerName] nvarchar(max) NOT NULL,
    [Comment] nvarchar(max) NULL,
    [AssetExclusionReasonId] int NULL,
    [CloudId] nvarchar(max) NULL,
    -- The names the service's asset type exclusion cache reads.
    [server] AS [ServerName],
    [AssetType] AS [AssetTypeId],
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[tsysAutoUpdate] (
    [Version] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tsysAutoUpdateHistory] (
    [Id] int NULL,
    [ScanServer] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tsysChassisTypes] (
    [ChassisName] nvarchar(max) NULL,
    [Chassistype] int NOT NULL,
    PRIMARY KEY ([Chassistype])
)
GO

CREATE TABLE [dbo].[tsysChromeOsVolume] (
    [id] int IDENTITY(1,1) NOT NULL,
    [chromeOsId] int NOT NULL,
    [volumeId] nvarchar(100) NOT NULL,
    [storageFree] bigint NULL,
    [storageTotal] bigint NULL,
    [lastChange] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [dbo].[tsysCitrixAppliance] (
    [applianceId] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(150) NOT NULL,
    [description] nvarchar(150) NULL,
    PRIMARY KEY ([applianceId])
)
GO

CREATE TABLE [dbo].[tsysCitrixGuestExtra] (
    [infoId] int IDENTITY(1,1) NOT NULL,
    [guestId] int NOT NULL,
    [infoTypeId] int NOT NULL,
    [infoKey] nvarchar(150) NOT NULL,
    [infoValue] nvarchar(150) NULL,
    PRIMARY KEY ([infoId])
)
GO

CREATE TABLE [dbo].[tsysconfig] (
    [config] nvarchar(50) NOT NULL,
    [licensekey] nvarchar(2000) NULL,
    [datefrom] nvarchar(8) NULL,
    [dateto] nvarchar(8) NULL,
    [wolcommand] nvarchar(500) NULL,
    [wolremovepoint] bit NULL,
    [actionpath] nvarchar(400) NULL,
    [trialdateto] nvarchar(8) NULL,
    [schemaversion] int NULL,
    [trialmode] bit NULL,
    [firstrun] bit NOT NULL,
    [reportrefresh] int NOT NULL,
    [assetdashboard] bit NOT NULL,
    [updatecheck] bit NOT NULL,
    [lastupdatecheck] datetime NOT NULL,
    [qrcodehostname] nvarchar(300) NULL,
    [mass_edit_info] bit NOT NULL,
    [rename_workgroup_credential] bit NOT NULL,
    [wolport] int NOT NULL,
    [default_package_share] nvarchar(4000) NULL,
    [latest_lspush_version] nvarchar(20) NULL,
    [default_share_username] nvarchar(100) NULL,
    [default_share_password] nvarchar(1000) NULL,
    [asset_state] nvarchar(200) NULL,
    [deployment_run_mode] int NULL,
    [do_not_shrink_log_files] bit NOT NULL,
    [force_https] bit NULL,
    [showbanner] bit NULL,
    [banner] nvarchar(100) NULL,
    [adminlogin] bit NULL,
    [agentstrialmode] int NULL,
    [agentstrialdateto] nvarchar(8) NULL,
    [website_access] nvarchar(4000) NULL,
    [showrolechanges] bit NOT NULL,
    [default_share_key_hash] int NULL,
    [default_language] int NOT NULL,
    [language_update] int NULL,
    [server_currently_updating] nvarchar(60) NULL,
    [rebuild_ticket_index] bit NULL,
    [rebuild_kb_index] bit NULL,
    [use_file_encryption] bit NOT NULL,
    [latest_lsagent_client_version] nvarchar(20) NULL,
    [negotiated_terms] int NULL,
    [LatestLspushVersion] nvarchar(max) NULL,
    [LatestLsAgentClientVersion] nvarchar(max) NULL,
    [WebsiteAccess] nvarchar(max) NULL,
    [ServerCurrentlyUpdating] nvarchar(max) NULL,
    [MultipleServersUseDefaultEncryptionKey] nvarchar(max) NULL,
    [UseFileEncryption] bit NULL,
    [DefaultSharePassword] nvarchar(max) NULL,
    [DefaultShareKeyHash] nvarchar(max) NULL,
    [assetstate] nvarchar(max) NULL,
    [serverName] nvarchar(max) NULL,
    [doNotShrinkLogFiles] bit NULL,
    [renameWorkgroupCredential] bit NULL,
    [installationMode] int NULL,
    PRIMARY KEY ([config])
)
GO

CREATE TABLE [dbo].[TsysConfigUpdate] (
    [lastUpdate] datetime NULL
)
GO

-- Credential(DataRow) of the service reads a credential's ID, Type, DisplayName and EncFormat (the key hash its
-- secrets are encrypted under); the service's and the web console's SQL name them CredID, Credtype, Credname, KeyHash.
CREATE TABLE [dbo].[tsysCredentials] (
    [KeyHash] int NULL,
    [Password] nvarchar(max) NULL,
    [Password2] nvarchar(max) NULL,
    [CredID] int IDENTITY(1,1) NOT NULL,
    [Credtype] int NOT NULL,
    [SSHKey] nvarchar(max) NULL,
    [Credname] nvarchar(max) NULL,
    [KeyHashValid] bit NOT NULL DEFAULT 1,
    [ApiKey] nvarchar(max) NULL,
    [JsonKey] nvarchar(max) NULL,
    [Username] nvarchar(150) NULL,
    [ID] AS [CredID],
    [Type] AS [Credtype],
    [DisplayName] AS [Credname],
    [EncFormat] AS [KeyHash],
    [AzureApplicationId] uniqueidentifier NULL,
    [IntuneApplicationId] uniqueidentifier NULL,
    [ApiURL] nvarchar(max) NULL,
    [Flags] tinyint NOT NULL DEFAULT 0,
    [IsGlobal] bit NOT NULL DEFAULT 0,
    [Context] nvarchar(max) NULL,
    [CloudID] nvarchar(max) NULL,
    [Active] bit NULL,
    [ServerName] nvarchar(max) NULL,
    [Priority] int NULL,
    [LastChanged] datetime NULL,
    [ServiceAccount] bit NULL DEFAULT 0,
    [NetAddress] nvarchar(max) NULL,
    -- The cloud sync's columns of a credential (its SystemCredentialMap writes this table as the view tSystemCredential).
    [Blank] bit NOT NULL DEFAULT 0,
    [SccmServer] nvarchar(max) NULL,
    PRIMARY KEY ([CredID])
)
GO

CREATE TABLE [dbo].[tsysCurrentScans] (
    [ScanID] bigint IDENTITY(1,1) NOT NULL,
    [Scanserver] nvarchar(60) NOT NULL,
    [target] nvarchar(150) NOT NULL,
    [priority] bit NOT NULL DEFAULT 0,
    [scantype] int NOT NULL,
    [IPAddress] nvarchar(max) NULL,
    PRIMARY KEY ([ScanID])
)
GO

CREATE TABLE [dbo].[Tsyscustomnames] (
    [Type] int NULL,
    [Customname] nvarchar(max) NULL,
    [Displayname] nvarchar(256) NULL,
    [Info] nvarchar(max) NULL,
    [Values] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tsysCustomStrings] (
    [CustomStringID] int NULL,
    [Category] int NULL
)
GO

CREATE TABLE [dbo].[Tsyscustomtypes] (
    [typeid] int NOT NULL,
    [typename] nvarchar(100) NULL
)
GO

-- The manufacturers' support links of the asset pages configuration (Vendor, Assetlink).
CREATE TABLE [dbo].[Tsysassetlinks] (
    [Vendor] nvarchar(max) NULL,
    [Assetlink] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tsysDBobjects] (
    [DBobjName] nvarchar(max) NULL,
    [Query] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[TsysDomain] (
    [IdDomain] nvarchar(max) NULL,
    [Domain] nvarchar(max) NULL,
    [ldapAdmin] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tsysDomainControllers] (
    [server] nvarchar(max) NULL,
    [domainNetbios] nvarchar(max) NULL,
    [domainControllerDNS] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tsysDomainExclude] (
    [ServerName] nvarchar(max) NULL,
    [AssetExclusionReasonId] int NULL,
    [Comment] nvarchar(max) NULL,
    [DomainName] nvarchar(max) NULL,
    -- The names the service's domain exclusion cache reads.
    [domain] AS [DomainName],
    [includeServer] AS [ServerName],
    [IgnoreID] int IDENTITY(1,1) NOT NULL
)
GO

CREATE TABLE [dbo].[tsysDomainRoles] (
    [Domainrolename] nvarchar(max) NULL,
    [Domainrole] int NOT NULL,
    PRIMARY KEY ([Domainrole])
)
GO

CREATE TABLE [dbo].[TsysDonotscan] (
    [ServerName] nvarchar(max) NULL,
    [AssetExclusionReasonId] int NULL,
    [Comment] nvarchar(max) NULL,
    [AssetName] nvarchar(max) NULL,
    -- The name the service's cache of computers not to scan reads.
    [server] AS [ServerName]
)
GO

CREATE TABLE [dbo].[TsysEmailConfig] (
    [server] nvarchar(max) NULL,
    [username] nvarchar(max) NULL,
    [port] int NULL,
    [fromAddress] nvarchar(max) NULL,
    [fromName] nvarchar(max) NULL,
    [authOutgoing] int NULL,
    [password] nvarchar(max) NULL,
    [scanServer] nvarchar(max) NULL,
    [alertCritical] int NULL,
    [alertHigh] int NULL,
    [alertMedium] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tsyserrors] (
    [Errorid] int IDENTITY(1,1) NOT NULL,
    [added] datetime NULL,
    PRIMARY KEY ([Errorid])
)
GO

CREATE TABLE [dbo].[tsysEventAlerts] (
    [id] int NULL,
    [alertName] nvarchar(max) NULL,
    [recipients] nvarchar(max) NULL,
    -- The mail group the e-mail alerts page chose; recipients holds its members, as the service reads them.
    [Mailgroup] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tsysEventFilter] (
    [id] int NULL,
    [alertId] nvarchar(max) NULL,
    [compare] nvarchar(max) NULL,
    [operator] nvarchar(max) NULL,
    [compareValue] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tsyseventignore] (
    [id] int NULL,
    [sourceName] nvarchar(max) NULL,
    [eventCode] int NULL
)
GO

CREATE TABLE [dbo].[tsysExchangeUsers] (
    [assetid] int IDENTITY(1,1) NOT NULL,
    [serverid] int NOT NULL,
    [Name] nvarchar(256) NOT NULL,
    [SamAccountName] nvarchar(256) NULL,
    [is_security_principal] bit NULL,
    [Sid] nvarchar(256) NULL,
    [Sid_history] nvarchar(256) NULL,
    [UserPrincipalName] nvarchar(1024) NULL,
    [ResetPasswordOnNextLogon] bit NULL,
    [CertificateSubject] nvarchar(1024) NULL,
    [RemotePowerShellEnabled] bit NULL,
    [MicrosoftOnlineServicesID] nvarchar(256) NULL,
    [userAccountControl] nvarchar(1024) NULL,
    [OrganizationalUnit] nvarchar(300) NULL,
    [IsLinked] bit NULL,
    [LinkedMasterAccount] nvarchar(256) NULL,
    [IsSoftDeletedByRemove] bit NULL,
    [IsSoftDeletedByDisable] bit NULL,
    [WhenSoftDeleted] datetimeoffset NULL,
    [LegacyExchangeDN] nvarchar(256) NULL,
    [AccountDisabled] bit NULL,
    [AuthenticationPolicy] nvarchar(256) NULL,
    [MailboxLocations] nvarchar(1024) NULL,
    [AdministrativeUnits] nvarchar(1024) NULL,
    [AssistantName] nvarchar(256) NULL,
    [City] nvarchar(256) NULL,
    [Company] nvarchar(256) NULL,
    [CountryOrRegion] nvarchar(256) NULL,
    [Department] nvarchar(256) NULL,
    [DirectReports] ntext NULL,
    [DisplayName] nvarchar(1024) NULL,
    [Fax] nvarchar(256) NULL,
    [FirstName] nvarchar(256) NULL,
    [LastName] nvarchar(256) NULL,
    [GeoCoordinates] nvarchar(50) NULL,
    [HomePhone] nvarchar(256) NULL,
    [Initials] nvarchar(50) NULL,
    [IsDirSynced] bit NULL,
    [Manager] nvarchar(256) NULL,
    [MobilePhone] nvarchar(256) NULL,
    [Notes] nvarchar(4000) NULL,
    [Office] nvarchar(256) NULL,
    [OtherFax] nvarchar(256) NULL,
    [OtherHomePhone] nvarchar(256) NULL,
    [OtherTelephone] nvarchar(256) NULL,
    [Pager] nvarchar(256) NULL,
    [Phone] nvarchar(256) NULL,
    [PhoneticDisplayName] nvarchar(256) NULL,
    [PostalCode] nvarchar(40) NULL,
    [PostOfficeBox] nvarchar(256) NULL,
    [RecipientType] nvarchar(50) NULL,
    [RecipientTypeDetails] nvarchar(256) NULL,
    [SimpleDisplayName] nvarchar(256) NULL,
    [StateOrProvince] nvarchar(256) NULL,
    [StreetAddress] nvarchar(1024) NULL,
    [Title] nvarchar(256) NULL,
    [UMDialPlan] nvarchar(256) NULL,
    [UMDtmfMap] nvarchar(1024) NULL,
    [AllowUMCallsFromNonUsers] nvarchar(256) NULL,
    [WebPage] nvarchar(500) NULL,
    [TelephoneAssistant] nvarchar(256) NULL,
    [WindowsEmailAddress] nvarchar(256) NULL,
    [UMCallingLineIds] nvarchar(256) NULL,
    [SeniorityIndex] nvarchar(16) NULL,
    [VoiceMailSettings] nvarchar(1024) NULL,
    [Identity] nvarchar(256) NULL,
    [IsValid] bit NULL,
    [ExchangeVersion] nvarchar(256) NULL,
    [DistinguishedName] nvarchar(1024) NULL,
    [Guid] uniqueidentifier NULL,
    [WhenChangedUTC] datetimeoffset NULL,
    [WhenCreatedUTC] datetimeoffset NULL,
    [Username] nvarchar(150) NULL,
    PRIMARY KEY ([assetid])
)
GO

CREATE TABLE [dbo].[tsysFiles] (
    [id] int NULL,
    [path] nvarchar(max) NULL,
    [Searchfile] nvarchar(max) NULL,
    [Enabled] bit NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[tsysIPExclude] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [IpAddress] nvarchar(50) NOT NULL,
    [Comment] nvarchar(max) NULL,
    [ServerName] nvarchar(max) NOT NULL,
    [AssetExclusionReasonId] int NULL,
    [CloudId] nvarchar(max) NULL,
    -- The names the service's IP exclusion cache and the console's exclusions list read.
    [iprange] AS [IpAddress],
    [includeServer] AS [ServerName],
    [IgnoreID] AS [Id],
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[tsysLicenseTypes] (
    [LicenseTypeID] int NOT NULL,
    [SoftwareType] int NOT NULL,
    [LicenseTypeName] nvarchar(100) NOT NULL,
    PRIMARY KEY ([SoftwareType], [LicenseTypeID])
)
GO

CREATE TABLE [dbo].[Tsysky] (
    [warranty] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tsysLabelDocs] (
    [type] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[TsysLastscan] (
    [Lasttime] datetime NULL,
    [Scantime] decimal(18,2) NULL,
    [AssetID] nvarchar(max) NULL,
    [CFGcode] int NULL
)
GO

CREATE TABLE [dbo].[tsysMacBlacklist] (
    [ID] int IDENTITY(1,1) NOT NULL,
    [Regex] nvarchar(max) NOT NULL,
    PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[tsysMailConfig] (
    [ServerName] nvarchar(max) NULL,
    [SMTPserver] nvarchar(max) NULL,
    [SMTPport] int NULL,
    [SMTPFrom] nvarchar(max) NULL,
    [SMTPFromDisplay] nvarchar(max) NULL,
    [SMTPAuthenticate] bit NULL DEFAULT 0,
    [SMTPUsername] nvarchar(max) NULL,
    [SMTPPassword] nvarchar(max) NULL,
    [SendAlertReports] bit NULL DEFAULT 0,
    [SendEventAlerts] bit NULL DEFAULT 0,
    [SMTPUseSSL] bit NULL DEFAULT 0,
    [Error] int NULL DEFAULT 0,
    [ErrorText] nvarchar(max) NULL,
    [LastTried] datetime NULL,
    [mailnow] bit NULL DEFAULT 0,
    [ConfigID] int IDENTITY(1,1) NOT NULL,
    [SMTPPasswordKeyHash] int NULL,
    [LastMailed] datetime NULL,
    [Protocol] int NOT NULL DEFAULT 1,
    PRIMARY KEY ([ConfigID])
)
GO

CREATE TABLE [dbo].[tsysMailgroups] (
    [Members] nvarchar(max) NULL,
    [Mailgroup] nvarchar(max) NULL,
    [MailgroupID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([MailgroupID])
)
GO

CREATE TABLE [dbo].[tsysManufacturerTranslation] (
    [ID] int IDENTITY(1,1) NOT NULL,
    [Regex] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[tsysModelTranslation] (
    [ID] int IDENTITY(1,1) NOT NULL,
    [Regex] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[tsysOidLookup] (
    [OID] nvarchar(250) NOT NULL,
    [ItemType] int NOT NULL,
    [Name] nvarchar(max) NULL,
    PRIMARY KEY ([OID])
)
GO

CREATE TABLE [dbo].[tsysOS] (
    [OScode] nvarchar(max) NULL,
    [Sortorder] int NULL,
    [OSname] nvarchar(max) NULL,
    [Image] nvarchar(max) NULL,
    [OSCodeNumeric] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tsysPackageLogs] (
    [PackageLogId] int IDENTITY(1,1) NOT NULL,
    [AssetId] int NULL,
    [PackageId] int NOT NULL,
    [Success] bit NOT NULL,
    [Errorcode] varchar(300) NULL,
    [Destination] varchar(300) NULL,
    [Errormessage] varchar(1000) NULL,
    [LastStepId] int NULL,
    [Added] datetime NOT NULL DEFAULT GETDATE(),
    [TypeId] int NOT NULL,
    [ServerName] varchar(60) NULL,
    [Ipaddress] varchar(50) NULL,
    [Guid] varchar(50) NULL,
    [Version] varchar(50) NULL,
    [Executor] varchar(100) NULL,
    [PackageScheduleId] int NULL,
    [RunMode] int NULL,
    PRIMARY KEY ([PackageLogId])
)
GO

CREATE TABLE [dbo].[tsysPackages] (
    [PackageId] int IDENTITY(1,1) NOT NULL,
    [PackageName] varchar(255) NOT NULL,
    [Description] varchar(1000) NULL,
    [Created] datetime NOT NULL DEFAULT GETDATE(),
    [Lastchanged] datetime NULL,
    [Createdby] varchar(255) NULL,
    [Changedby] varchar(255) NULL,
    [Enabled] bit NOT NULL,
    [ShutdownOption] int NULL,
    [ShutdownTime] int NULL,
    [Timeout] int NOT NULL,
    [Rescan] bit NOT NULL,
    [RunMode] int NOT NULL,
    PRIMARY KEY ([PackageId])
)
GO

-- The steps of a deployment package, run in StepNr order; OnSuccess and OnFailure are the StepNr
-- to go on with, or -1 next, -2 stop (success), -3 stop (failure).
CREATE TABLE [dbo].[tsysPackageSteps] (
    [PackageStepID] int IDENTITY(1,1) NOT NULL,
    [PackageID] int NOT NULL,
    [StepNr] int NOT NULL,
    [StepName] varchar(255) NULL,
    [StepType] int NOT NULL,
    [Commandline] varchar(1000) NULL,
    [Path] varchar(2000) NULL,
    [Parameters] varchar(1000) NULL,
    [MSIParameters] varchar(100) NULL,
    [MSIName] varchar(255) NULL,
    [MSIVersion] varchar(50) NULL,
    [Exitcodes] varchar(300) NULL,
    [OnSuccess] int NOT NULL DEFAULT -1,
    [OnFailure] int NOT NULL DEFAULT -1,
    [editmode] bit NOT NULL DEFAULT 0,
    PRIMARY KEY ([PackageStepID])
)
GO

-- The kinds of package step; the step dialog has a section for each, named as the type.
CREATE TABLE [dbo].[tsysPackageStepTypes] (
    [StepType] int NOT NULL,
    [StepTypeName] varchar(50) NOT NULL,
    PRIMARY KEY ([StepType])
)
GO

-- The deployment configurations: a package linked to a schedule and a target (LinkType 0 report,
-- 1 asset group, 2 the assets in tsysPackageScheduleAsset); RunNow ones are "deploy now" requests.
-- PrineMex.DL's SystemPackageScheduleMap names it SystemPackageSchedule (a view).
CREATE TABLE [dbo].[TsysPackageSchedule] (
    [PackageScheduleID] int IDENTITY(1,1) NOT NULL,
    [LinkType] int NULL,
    [ScheduleID] int NULL,
    [CreationDate] datetime NULL,
    [ModificationDate] datetime NULL,
    [Executor] nvarchar(max) NULL,
    [Creator] nvarchar(max) NULL,
    [Modifier] nvarchar(max) NULL,
    [RunNow] bit NULL,
    [FK_PackageID] int NULL,
    [Reportquery] nvarchar(max) NULL,
    [FK_AssetGroupID] int NULL,
    [Enabled] bit NOT NULL DEFAULT 1,
    [Visible] bit NOT NULL DEFAULT 1,
    [Wol] bit NULL DEFAULT 0,
    [WolTime] int NULL,
    [ReportParams] nvarchar(max) NULL,
    [RetryDate] datetime NULL,
    [RetryTime] int NULL,
    [DeployAfterScan] bit NULL DEFAULT 0,
    [RunMode] int NULL,
    [PackageScheduleReference] int NULL,
    [Filters] nvarchar(max) NULL,
    [HasChanged] bit NOT NULL DEFAULT 0,
    PRIMARY KEY ([PackageScheduleID])
)
GO

CREATE TABLE [dbo].[tsysPackageScheduleAsset] (
    [AssetID] int NULL,
    [ScheduleID] int NULL
)
GO

CREATE TABLE [dbo].[tsysPerformanceCounterTargetAsset] (
    [AssetId] int NULL
)
GO

CREATE TABLE [dbo].[tsyspermissions] (
    [PermissionID] int NOT NULL,
    [name] nvarchar(max) NULL,
    [icon] nvarchar(max) NULL,
    PRIMARY KEY ([PermissionID])
)
GO

CREATE TABLE [dbo].[tsysRegistry] (
    [ID] int IDENTITY(1,1) NOT NULL,
    [Rootkey] nvarchar(max) NULL,
    [Regpath] nvarchar(max) NULL,
    [Regvalue] nvarchar(max) NULL,
    [Enabled] bit NULL DEFAULT 0,
    PRIMARY KEY ([ID])
)
GO

-- A report and its alert (Sendmail): AlertType 1 mails it, 0 saves it to a directory; ExportType 1 Excel, 2 CSV,
-- 3 HTML; SendNow asks the service's report mailing for it at once.
CREATE TABLE [dbo].[tsysreports] (
    [Reporttitle] nvarchar(max) NULL,
    [Reportquery] nvarchar(max) NULL,
    [total] int NULL,
    [AlertType] bit NULL,
    [ExportType] int NULL,
    [Overwrite] bit NULL DEFAULT 0,
    [LastAlert] datetime NULL,
    [Mailgroup] nvarchar(max) NULL,
    [SendNow] bit NULL DEFAULT 0,
    [ExportError] nvarchar(max) NULL,
    [Sendmail] bit NULL DEFAULT 0,
    [ErrorDate] nvarchar(max) NULL,
    [ReportName] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tsysRoleMembers] (
    [RoleID] int NULL,
    [Member] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tsysRolePermissions] (
    [RoleID] int NULL,
    [PermissionID] int NULL
)
GO

CREATE TABLE [dbo].[tsysRoles] (
    [roleid] int IDENTITY(1,1) NOT NULL,
    [Name] nvarchar(max) NULL,
    PRIMARY KEY ([roleid])
)
GO

CREATE TABLE [dbo].[tsysscanqueue] (
    [ID] bigint IDENTITY(1,1) NOT NULL,
    [servername] nvarchar(max) NULL,
    [Type] int NULL,
    [Scantarget] nvarchar(max) NULL,
    PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[tsysSerialTranslation] (
    [ID] int IDENTITY(1,1) NOT NULL,
    [Regex] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[tsysupdate] (
    -- The row's key and the columns besides the service's marks that the cloud sync's SystemUpdateMap maps (it writes
    -- this row as the view tblSystemUpdate; the map requires the columns with a default).
    [SystemUpdateId] int IDENTITY(1,1) NOT NULL,
    [ProductKeys] datetime NULL,
    [EventScan] datetime NULL,
    [IpExclusions] datetime NOT NULL DEFAULT GETDATE(),
    [RenamedComputerDetection] datetime NOT NULL DEFAULT GETDATE(),
    [Deployment] datetime NOT NULL DEFAULT GETDATE(),
    [AssetTypeExclusions] datetime NOT NULL DEFAULT GETDATE(),
    [ScanHistory] datetime NOT NULL DEFAULT GETDATE(),
    [MacVendor] datetime NULL,
    [VendorOid] datetime NULL,
    [HelpDeskMailConfig] datetime NOT NULL DEFAULT GETDATE(),
    [HelpdeskConfig] datetime NULL,
    [HelpDeskMailFilterConfig] datetime NOT NULL DEFAULT GETDATE(),
    [HelpDeskFooterAttachmentsConfig] datetime NOT NULL DEFAULT GETDATE(),
    [LsAgentAsset] datetime NULL,
    [LsAgentGroup] datetime NULL,
    [LsAgentUrl] datetime NULL,
    [LsAgentScanOption] datetime NULL,
    [LsAgentServerConfig] datetime NULL,
    [LsAgentConfiguration] datetime NULL,
    [OidTargets] datetime NULL,
    [PowerShellDefinition] datetime NULL,
    [CloudConfig] datetime NULL,
    [AssetRadarInterfaces] datetime NULL,
    [installationMode] nvarchar(max) NULL,
    [ScheduledComputerScanning] datetime NOT NULL DEFAULT GETDATE(),
    [AsServers] datetime NULL,
    [IpScanRanges] datetime NULL,
    [AssetGroupScan] datetime NULL,
    [Waittime] datetime NULL,
    [proxy] datetime NOT NULL DEFAULT GETDATE(),
    [DomainUserScanning] datetime NOT NULL DEFAULT GETDATE(),
    [AsDomains] datetime NULL,
    [mail] datetime NULL,
    [LogSchedule] datetime NULL,
    [AdsiSchedule] datetime NULL,
    [AgentOptions] datetime NULL,
    [AirWatchScanningTarget] datetime NULL,
    [AsOU] datetime NULL,
    [AsWorkgroups] datetime NULL,
    [AssetGroups] datetime NULL,
    [AssetNamesExclude] datetime NULL,
    [AssetTypeExclude] datetime NULL,
    [AwsScanningRegion] datetime NULL,
    [AzureScanningTarget] datetime NULL,
    [ChromeOsScanningTarget] datetime NULL,
    [Config] datetime NULL,
    [Credentials] datetime NULL,
    [Deployments] datetime NULL,
    [DomainControllers] datetime NULL,
    [DomainExclude] datetime NULL,
    [EmailAccounts] datetime NULL,
    [EmailFilters] datetime NULL,
    [EmailTemplates] datetime NULL,
    [EventIgnore] datetime NULL,
    [EventScanTime] datetime NULL,
    [Files] datetime NULL,
    [FooterAttachements] datetime NULL,
    [IPAddrLocations] datetime NULL,
    [IPExclude] datetime NULL,
    [InitialNetworkInterface] datetime NULL,
    [IntuneScanningTarget] datetime NULL,
    [License] datetime NULL,
    [MacAddressBlacklist] datetime NULL,
    -- The mail settings' mark: AlertMailer sets it as "mail", ScanConfiguration reads it as "MailConfig".
    [MailConfig] AS [mail],
    [ManufacturerTranslation] datetime NULL,
    [ModelTranslation] datetime NULL,
    [O365ScanningTarget] datetime NULL,
    [OidLookup] datetime NULL,
    [PerformanceCounterTarget] datetime NULL,
    [Registry] datetime NULL,
    [RemoteConfig] datetime NULL,
    [SccmScanningTarget] datetime NULL,
    [SerialTranslation] datetime NULL,
    [Serials] datetime NULL,
    [SiteFilter] datetime NULL,
    [SystemSkuTranslation] datetime NULL,
    [UserSchedule] datetime NULL,
    [Wait] datetime NULL,
    [MacBlacklist] datetime NULL
)
GO

CREATE TABLE [dbo].[Tsysuseractions] (
    [sortorder] int NULL,
    [Action] nvarchar(max) NULL,
    [ActionID] int NULL
)
GO

CREATE TABLE [dbo].[TsysWaittime] (
    [Waitdays] int NULL,
    [CFGname] nvarchar(max) NULL,
    [CFGCode] int NULL,
    [Trackchanges] bit NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[TsysWarrantyQueue] (
    [AssetId] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tsysWebControls] (
    [ControlName] nvarchar(max) NULL,
    [Path] nvarchar(max) NULL,
    [Icon] nvarchar(max) NULL,
    [Category] int NULL,
    [CanEdit] bit NULL DEFAULT 0,
    [ControlID] int IDENTITY(1,1) NOT NULL,
    PRIMARY KEY ([ControlID])
)
GO

CREATE TABLE [dbo].[tsysWebRoles] (
    [AuthID] int NULL,
    [AuthMembers] nvarchar(max) NULL,
    [AuthDescription] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tsysWebTabControls] (
    [TabID] int NULL,
    [Settings] nvarchar(max) NULL,
    [TabControlID] int IDENTITY(1,1) NOT NULL,
    [ControlID] int NULL,
    [ColumnNr] int NULL,
    [RowNr] int NULL,
    PRIMARY KEY ([TabControlID])
)
GO

CREATE TABLE [dbo].[tsysWebTabs] (
    [TabID] int IDENTITY(1,1) NOT NULL,
    [TabName] nvarchar(max) NULL,
    [UserID] int NULL,
    [GlobalTabs] bit NULL DEFAULT 0,
    [Helpdesk] bit NULL DEFAULT 0,
    [Sortorder] int NULL,
    [TemplateID] int NULL,
    PRIMARY KEY ([TabID])
)
GO

CREATE TABLE [dbo].[tsysWebUsers] (
    [Username] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[TticketsHistory] (
    [histid] int NULL,
    [ticketId] int NULL
)
GO

CREATE TABLE [dbo].[TticketsNotes] (
    [ID] int NULL,
    [ticketId] int NULL
)
GO

CREATE TABLE [dbo].[TticketsRelation] (
    [ticketTo] int NULL
)
GO

CREATE TABLE [dbo].[Tusers] (
    [email] nvarchar(max) NULL,
    [userid] int NULL
)
GO

CREATE TABLE [dbo].[UniqueIPCredential] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Priority] int NOT NULL,
    [IpAddress] varchar(15) NOT NULL,
    [CredId] int NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[UniqueWindowsCredential] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AssetUnique] varchar(300) NOT NULL,
    [CredId] int NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[user_config] (
    [config_clientsetup] nvarchar(max) NULL,
    [config_typeid] int NULL
)
GO

CREATE TABLE [dbo].[UserSignInInfo] (
    [LoginId] int NULL,
    [IsRootAdmin] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[USR] (
    [ID] int NULL,
    [DeActivated] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[USR_ROLE_REL] (
    [PERMISSIONID] int NULL,
    [USRID] int NULL
)
GO

CREATE TABLE [dbo].[VirtualMachine] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AssetId] int NULL,
    [ConfigName] nvarchar(255) NOT NULL,
    [NumCpu] int NULL,
    [IsRunning] nvarchar(50) NULL,
    [ToolsRunningStatus] tinyint NULL,
    [ToolsVersion] nvarchar(50) NULL,
    [ToolsVersionStatus] tinyint NULL,
    [ToolsStatus] tinyint NULL,
    [HostId] int NULL,
    [MacAddress] nvarchar(50) NULL,
    [InternalKey] nvarchar(256) NULL,
    [EsxiKey] nvarchar(50) NULL,
    [BootTime] datetime NULL,
    [GuestId] nvarchar(255) NULL,
    [GuestFullName] nvarchar(255) NULL,
    [HostName] nvarchar(255) NULL,
    [Version] nvarchar(50) NULL,
    [Ipv4Address] nvarchar(50) NULL,
    [MemorySizeMb] decimal(18,0) NULL,
    [NumEthernetCards] int NULL,
    [NumVirtualDisks] int NULL,
    [Uuid] nvarchar(36) NULL,
    [InstanceUuid] nvarchar(36) NULL,
    [UnsharedStorage] bigint NULL,
    [DatastoreClusterDrsVmOverrideId] int NULL,
    [AssetType] int NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[VMGuestNetworks] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [MAC] nvarchar(50) NULL,
    [VMHostId] int NOT NULL,
    [Name] nvarchar(255) NULL,
    [DnsAddresses] nvarchar(1024) NULL,
    [DomainName] nvarchar(255) NULL,
    [IPAddress] nvarchar(50) NULL,
    [SubnetMask] nvarchar(50) NULL,
    [Ipv4DhcpEnabled] bit NULL,
    [Ipv6DhcpEnabled] bit NULL,
    [Ipv6Addresses] nvarchar(1024) NULL,
    [IsConnected] bit NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[VMNetworks] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AssetID] int NULL,
    [Name] nvarchar(255) NULL,
    [MAC] nvarchar(50) NULL,
    [IPAddress] nvarchar(50) NULL,
    [SubnetMask] nvarchar(50) NULL,
    [VMHostId] int NULL,
    [InternalKey] nvarchar(256) NULL,
    [NetworkType] int NULL,
    [Ipv6Addresses] nvarchar(1024) NULL,
    [Speed] int NULL,
    [Mtu] int NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[vmware_datacenter] (
    [id] int IDENTITY(1,1) NOT NULL,
    [internalkey] nvarchar(256) NULL,
    [vcenterid] int NOT NULL,
    [name] nvarchar(255) NOT NULL,
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [dbo].[vmware_drsconfiguration_override] (
    [id] int IDENTITY(1,1) NOT NULL,
    [datastoreclusterid] int NOT NULL,
    [enabled] bit NULL,
    [behaviour] nvarchar(100) NULL,
    [intravmaffinity] bit NULL,
    [intravmantiaffinity] nvarchar(100) NULL,
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [dbo].[vmware_drsconfiguration_rule] (
    [id] int IDENTITY(1,1) NOT NULL,
    [datastoreclusterid] int NOT NULL,
    [name] nvarchar(255) NOT NULL,
    [type] int NULL,
    [enabled] bit NULL,
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [dbo].[VmwareProductInfo] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [ApiType] nvarchar(255) NULL,
    [ApiVersion] nvarchar(50) NULL,
    [Build] nvarchar(50) NOT NULL,
    [FullName] nvarchar(255) NOT NULL,
    [InstanceUuid] nvarchar(36) NULL,
    [LicenseProductName] nvarchar(255) NULL,
    [LicenseProductVersion] nvarchar(50) NULL,
    [LocaleBuild] nvarchar(50) NULL,
    [LocaleVersion] nvarchar(50) NULL,
    [OsType] nvarchar(50) NOT NULL,
    [ProductLineId] nvarchar(50) NULL,
    [Vendor] nvarchar(255) NOT NULL,
    [Version] nvarchar(50) NULL,
    [EsxiId] int NULL,
    [VCenterId] int NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[Volume] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [CreationDate] datetime NOT NULL DEFAULT GETDATE(),
    [AwsInstanceId] int NOT NULL,
    [IsEncrypted] bit NULL,
    [Size] int NULL,
    [Status] nvarchar(50) NULL,
    [VolumeId] nvarchar(50) NOT NULL,
    [VolumeType] nvarchar(50) NULL,
    [IsDeleteOnTermination] bit NULL,
    [Iops] int NULL,
    [AttachTime] datetime NULL,
    [AttachmentState] nvarchar(50) NULL,
    [AvailabilityZone] nvarchar(50) NULL,
    [KmsKeyId] nvarchar(150) NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[Warrantys] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AssetId] int NOT NULL,
    [LastWarrantyTry] datetime NOT NULL,
    [LastWarrantySuccess] datetime NULL,
    [PurchaseCountry] nvarchar(255) NULL,
    [ShipDate] datetime NULL,
    [ForceUpdate] bit NOT NULL,
    [Error] nvarchar(1024) NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[weblogin] (
    [id] int NULL,
    [showbanner] nvarchar(max) NULL,
    [adminlogin] bit NULL DEFAULT 0,
    [banner] nvarchar(max) NULL,
    [ForceHttps] bit NULL DEFAULT 0,
    [logo] nvarchar(max) NULL,
    [loginheaderheight] int NULL,
    [loginheaderimg] nvarchar(max) NULL,
    [loginheadercolor] nvarchar(max) NULL,
    [loginfootertext] nvarchar(max) NULL,
    [loginfootertextcolor] nvarchar(max) NULL,
    [loginfooterheight] int NULL,
    [loginfooterimg] nvarchar(max) NULL,
    [loginfootercolor] nvarchar(max) NULL,
    [loginmessage] nvarchar(max) NULL,
    [loginmessagecolor] nvarchar(max) NULL,
    [loginCustomMessageVisible] nvarchar(max) NULL,
    [showloginheader] bit NULL DEFAULT 0,
    [showloginfooter] bit NULL DEFAULT 0,
    [showloginmessage] bit NULL DEFAULT 0,
    [loginmessageposition] nvarchar(max) NULL,
    [OverrideLoginPage] nvarchar(max) NULL,
    [HttpsPort] int NULL
)
GO

CREATE TABLE [ec2].[core_productcode] (
    [id] int IDENTITY(1,1) NOT NULL,
    [awsid] int NOT NULL,
    [productcodeid] nvarchar(50) NOT NULL,
    [type] nvarchar(50) NULL,
    [lastchanged] datetime2 NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [ec2].[core_securitygroup] (
    [id] int IDENTITY(1,1) NOT NULL,
    [awscontainerid] int NOT NULL,
    [groupid] nvarchar(50) NOT NULL,
    [name] nvarchar(255) NULL,
    [ownerid] nvarchar(50) NULL,
    [description] nvarchar(255) NULL,
    [lastchanged] datetime2 NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [ec2].[core_securitygrouppermissionipranges] (
    [id] int IDENTITY(1,1) NOT NULL,
    [awssecuritygrouppermissionid] int NOT NULL,
    [cidrip] nvarchar(50) NOT NULL,
    [description] nvarchar(255) NOT NULL,
    [lastchanged] datetime2 NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [ec2].[EntAwsIpAddresses] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [RelAwsNetworkInterfaceId] int NOT NULL,
    [IpAddress] nvarchar(50) NULL,
    [Type] nvarchar(50) NULL,
    [LastChanged] datetime2 NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [ec2].[EntAwsNetworkInterfaces] (
    [RelAwsNetworkInterfaceId] int IDENTITY(1,1) NOT NULL,
    [RelAwsInstanceId] int NOT NULL,
    [NetworkInterfaceId] nvarchar(50) NOT NULL,
    [MacAddress] nvarchar(50) NULL,
    [PrivateDnsName] nvarchar(255) NULL,
    [PrivateIpAddress] nvarchar(50) NULL,
    [OwnerId] nvarchar(50) NULL,
    [SubnetId] nvarchar(50) NULL,
    [IsSourceDestChecked] bit NULL,
    [Status] nvarchar(50) NULL,
    [AttachTime] datetime2 NULL,
    [IsDeleteOnTermination] bit NULL,
    [Description] nvarchar(255) NULL,
    [InterfaceType] nvarchar(50) NULL,
    [RequesterId] nvarchar(50) NULL,
    [IsRequesterManaged] bit NULL,
    [AvailabilityZone] nvarchar(50) NULL,
    [LastChanged] datetime2 NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([RelAwsNetworkInterfaceId])
)
GO

CREATE TABLE [ec2].[Host] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [HostID] nvarchar(50) NOT NULL,
    [AutoPlacement] bit NULL,
    [AvailabilityZone] nvarchar(50) NULL,
    [AvailableVCpus] int NULL,
    [Cores] int NULL,
    [InstanceType] nvarchar(50) NULL,
    [Sockets] int NULL,
    [TotalVCpus] int NULL,
    [ReleaseTime] datetime NULL,
    [AvailableCapacity] int NULL,
    [TotalCapacity] int NULL,
    [State] nvarchar(50) NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [extranet].[tsysCloudConfiguration] (
    [CloudConfigurationId] int IDENTITY(1,1) NOT NULL,
    [EnablePushToCloud] bit NULL,
    [IsPushToCloudEnabled] bit NOT NULL,
    [ClientKey] nvarchar(500) NULL,
    [ClientId] nvarchar(4000) NULL,
    [ClientSecret] nvarchar(4000) NULL,
    [InstallKey] nvarchar(500) NULL,
    [ClientName] nvarchar(2000) NULL,
    [UserName] nvarchar(255) NULL,
    [AccessToken] nvarchar(4000) NULL,
    [RefreshToken] nvarchar(500) NULL,
    [ScanningServerName] nvarchar(60) NULL,
    [UserDomain] nvarchar(255) NULL,
    [FeedbackMessage] nvarchar(255) NULL,
    [Status] int NOT NULL,
    [LastSyncedDateTime] datetime NULL,
    [NumberOfLastSyncedRecords] int NULL,
    [NumberOfFailedAttempts] int NOT NULL,
    [IsDeleted] bit NOT NULL,
    [CloudConfiguration] int NOT NULL,
    [InitialPushRetries] tinyint NOT NULL,
    [AccessTokenValidUntil] datetime NULL,
    [InitialPushRetryTime] datetime NULL,
    [LicenseToken] nvarchar(4000) NULL,
    [RefreshLicenseTokenStatus] int NOT NULL,
    [JournalSyncBatch] int NULL,
    [JournalSyncInterval] int NULL,
    [InstallationName] nvarchar(40) NOT NULL,
    [InstallationDescription] nvarchar(1000) NULL,
    [PushIdentifier] nvarchar(500) NULL,
    [IsInitialPushSuccessful] bit NOT NULL,
    [FirstGetInitialPushProgress] datetime NULL,
    [PushAssets] bit NOT NULL DEFAULT 0,
    [PushSoftware] bit NOT NULL DEFAULT 0,
    [ConnectionTest] nvarchar(max) NULL,
    [ServiceLastSuccessfulStep] datetime NULL,
    [ServiceProcessedItems] int NOT NULL DEFAULT 0,
    PRIMARY KEY ([CloudConfigurationId])
)
GO

CREATE TABLE [EZC3].[lscs_AirWatchOrganizationGroups] (
    [ID_19b1f59c] int IDENTITY(1,1) NOT NULL,
    [DES_23146337] nvarchar(500) NOT NULL,
    [DES_57d35d1d] int NOT NULL,
    [DES_57dbf3bc] nvarchar(200) NULL,
    [HRF_482ef5] nvarchar(200) NULL,
    [LAG_3251e3] nvarchar(200) NULL,
    [LAST_5e4eb8ae] nvarchar(50) NOT NULL,
    [QNT_1399437] int NOT NULL,
    [QNT_4280d73e] int NOT NULL,
    [QNT_2a157b7c] int NOT NULL,
    [QNT_631221d5] int NOT NULL,
    [SVL_29019505] nvarchar(200) NULL,
    [TME_380ccf3c] datetime NOT NULL,
    PRIMARY KEY ([ID_19b1f59c])
)
GO

CREATE TABLE [EZC3].[lscs_ScanningTargetAirWatch] (
    [ID_32164e6d] int IDENTITY(1,1) NOT NULL,
    [PTR_4340a317] int NOT NULL,
    [PTR_342afb8c] nvarchar(60) NOT NULL,
    [OPT_5a80d6e8] bit NOT NULL,
    [FLA_2e57e595] bit NULL,
    [DTE_3a44a0aa] datetime NULL,
    [CDT_240fa8ba] nvarchar(1000) NULL,
    [DES_29af021d] nvarchar(500) NULL,
    [CDT_380819a6] nvarchar(128) NULL,
    PRIMARY KEY ([ID_32164e6d])
)
GO

CREATE TABLE [jlo].[SnmpInfo] (
    [SnmpInfoID] int IDENTITY(1,1) NOT NULL,
    [AssetID] int NOT NULL,
    [IfIndex] int NULL,
    [IfDescription] nvarchar(255) NULL,
    [IfType] decimal(18,0) NULL,
    [IfMtu] decimal(18,0) NULL,
    [IfSpeed] decimal(18,0) NULL,
    [IfIpAddress] nvarchar(50) NULL,
    [IfMask] nvarchar(50) NULL,
    [IfMacaddress] nvarchar(50) NULL,
    [IfAdminstatus] int NULL,
    [IfOperstatus] int NULL,
    [Lastchanged] date NOT NULL DEFAULT GETDATE(),
    [Uplink] bit NOT NULL,
    [Portname] nvarchar(50) NULL,
    [Vlan] nvarchar(2048) NULL,
    [IfName] nvarchar(255) NULL,
    [IfAlias] nvarchar(255) NULL,
    [DefaultGateway] nvarchar(50) NULL,
    PRIMARY KEY ([SnmpInfoID])
)
GO

CREATE TABLE [jlo].[Software] (
    [SoftwareID] int IDENTITY(1,1) NOT NULL,
    [AssetID] int NOT NULL,
    [SoftID] int NOT NULL,
    [SoftwareVersion] nvarchar(100) NULL,
    [Installdate] date NULL,
    [Lastchanged] date NOT NULL,
    [CurrentUser] bit NULL,
    [MSI] bit NULL,
    PRIMARY KEY ([SoftwareID])
)
GO

CREATE TABLE [ls].[AntiVirus] (
    [assetid] int IDENTITY(1,1) NOT NULL,
    [displayname] nvarchar(300) NULL,
    [onaccessscanningenabled] bit NULL,
    [productuptodate] bit NULL,
    [lastchanged] datetime2 NOT NULL DEFAULT GETDATE(),
    [productstate] int NULL,
    [id] int NOT NULL,
    PRIMARY KEY ([assetid])
)
GO

CREATE TABLE [LsInv2].[AssetGroupAsset] (
    [AssetGroupAssetID] int NOT NULL,
    [AssetID] int NOT NULL,
    PRIMARY KEY ([AssetGroupAssetID], [AssetID])
)
GO

CREATE TABLE [LsInv2].[AssetMacAddress] (
    [MacID] bigint IDENTITY(1,1) NOT NULL,
    [AssetID] int NOT NULL,
    [Mac] nvarchar(50) NOT NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([MacID])
)
GO

CREATE TABLE [LsInv2].[View_AssetGroupHierarchy_CodeFirst] (
    [AssetGroup] int NOT NULL,
    [groupname] nvarchar(150) NOT NULL,
    [builtin] bit NOT NULL,
    [dynamic] bit NULL,
    PRIMARY KEY ([AssetGroup])
)
GO

CREATE TABLE [machine].[tblOperatingSystem] (
    [OSID] int IDENTITY(1,1) NOT NULL,
    [AssetID] int NOT NULL,
    [Build_Type] nvarchar(450) NULL,
    [Caption] nvarchar(450) NULL,
    [Codeset] nvarchar(50) NULL,
    [Countrycode] nvarchar(50) NULL,
    [Currenttimezone] decimal(18,0) NULL,
    [DataExecutionPrevention_32BitApplications] bit NULL,
    [DataExecutionPreventionAvailable] bit NULL,
    [DataExecutionPrevention_Drivers] bit NULL,
    [DataExecutionPrevention_SupportPolicy] decimal(18,0) NULL,
    [Debug] bit NULL,
    [EncryptionLevel] decimal(18,0) NULL,
    [ForegroundApplicationBoost] int NULL,
    [InstallDate] datetime NULL,
    [LargeSystemCache] bit NULL,
    [MaxProcessMemorySize] decimal(18,0) NULL,
    [NumberOfLicensedUsers] decimal(18,0) NULL,
    [Organization] nvarchar(450) NULL,
    [OS_Language] decimal(18,0) NULL,
    [OS_ProductSuite] decimal(18,0) NULL,
    [OS_Type] decimal(18,0) NULL,
    [OtherTypeDescription] nvarchar(50) NULL,
    [Plus_ProductID] nvarchar(50) NULL,
    [Plus_VersionNumber] nvarchar(50) NULL,
    [ProductType] decimal(18,0) NULL,
    [RegisteredUser] nvarchar(450) NULL,
    [SerialNumber] nvarchar(50) NULL,
    [ServicePackMajorVersion] decimal(18,0) NULL,
    [ServicePackMinorVersion] decimal(18,0) NULL,
    [SizeStoredInPagingFiles] decimal(18,0) NULL,
    [Suitemask] decimal(18,0) NULL,
    [SystemDevice] nvarchar(450) NULL,
    [SystemDrive] nvarchar(50) NULL,
    [TotalVirtualMemorysize] decimal(18,0) NULL,
    [TotalVisibleMemorySize] decimal(18,0) NULL,
    [Version] nvarchar(50) NULL,
    [WindowsDirectory] nvarchar(300) NULL,
    [lastchanged] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([OSID])
)
GO

CREATE TABLE [o365].[Office365ActiveSyncDeviceData] (
    [AASDevDataId] int IDENTITY(1,1) NOT NULL,
    [AASDevDataOrganizationId] int NOT NULL,
    [AASDevDataClientType] nvarchar(150) NULL,
    [AASDevDataDeviceAccessControlRule] nvarchar(150) NULL,
    [AASDevDataDeviceAccessState] nvarchar(150) NULL,
    [AASDevDataDeviceAccessStateReason] nvarchar(256) NULL,
    [AASDevDataDeviceActiveSyncVersion] nvarchar(150) NULL,
    [AASDevDataDeviceFriendlyName] nvarchar(256) NULL,
    [AASDevDataName] nvarchar(256) NULL,
    [AASDevDataDeviceId] nvarchar(100) NULL,
    [AASDevDataDeviceModel] nvarchar(256) NULL,
    [AASDevDataDeviceOs] nvarchar(256) NULL,
    [AASDevDataDevicePolicyApplicationStatus] nvarchar(150) NULL,
    [AASDevDataDeviceType] nvarchar(256) NULL,
    [AASDevDataDeviceUserAgent] nvarchar(500) NULL,
    [AASDevDataDeviceWipeRequestTime] datetime NULL,
    [AASDevDataDeviceWipeSentTime] datetime NULL,
    [AASDevDataDeviceWipeAckTime] datetime NULL,
    [AASDevDataFirstSyncTime] datetime NULL,
    [AASDevDataGuid] uniqueidentifier NULL,
    [AASDevDataIdentity] nvarchar(256) NULL,
    [AASDevDataLastPolicyUpdateTime] datetime NULL,
    [AASDevDataLastSyncAttemptTime] datetime NULL,
    [AASDevDataLastSuccessSync] datetime NULL,
    [AASDevDataLastDeviceWipeRequestor] nvarchar(256) NULL,
    [AASDevDataMailbox] nvarchar(256) NULL,
    [AASDevDataDeviceImei] nvarchar(20) NULL,
    [AASDevDataDeviceOSLanguage] nvarchar(50) NULL,
    [AASDevDataDevicePhoneNumber] nvarchar(50) NULL,
    [AASDevDataDeviceMobileOperator] nvarchar(100) NULL,
    [AASDevDataNumberOfFoldersSynced] int NULL,
    PRIMARY KEY ([AASDevDataId])
)
GO

CREATE TABLE [passive].[adDomains] (
    [adDomainId] int IDENTITY(1,1) NOT NULL,
    [domainname] nvarchar(380) NOT NULL,
    [netbiosName] nvarchar(50) NOT NULL,
    [serverName] nvarchar(60) NOT NULL,
    [enabled] bit NOT NULL,
    [scanNow] bit NOT NULL,
    [dateLastScanned] datetime NULL,
    [description] nvarchar(1000) NULL,
    [errorText] nvarchar(250) NULL,
    [cloudId] nvarchar(128) NULL,
    [LastUpdate] datetime NULL,
    PRIMARY KEY ([adDomainId])
)
GO

CREATE TABLE [passivenetworkscanning].[Office365Mailboxes] (
    [ID] int IDENTITY(1,1) NOT NULL,
    [OrganizationID] int NOT NULL,
    [DisplayName] nvarchar(256) NULL,
    [PrimaryEmail] nvarchar(256) NULL,
    [EmailAddresses] nvarchar(4000) NULL,
    [Alias] nvarchar(256) NULL,
    [RecipientType] nvarchar(100) NULL,
    [RecipientTypeDetails] nvarchar(100) NULL,
    [UserPrincipalName] nvarchar(256) NULL,
    [Identity] nvarchar(256) NULL,
    PRIMARY KEY ([ID])
)
GO

CREATE TABLE [Plugins].[tblAirWatchUser] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [OrganizationGroupId] int NOT NULL,
    [UserName] nvarchar(200) NULL,
    [FirstName] nvarchar(200) NULL,
    [LastName] nvarchar(200) NULL,
    [Status] bit NULL,
    [Email] nvarchar(200) NULL,
    [SecurityType] nvarchar(50) NULL,
    [ContactNumber] nvarchar(200) NULL,
    [MobileNumber] nvarchar(200) NULL,
    [EmailUserName] nvarchar(200) NULL,
    [Group] nvarchar(200) NULL,
    [CustomAttribute1] nvarchar(200) NULL,
    [CustomAttribute2] nvarchar(200) NULL,
    [CustomAttribute3] nvarchar(200) NULL,
    [CustomAttribute4] nvarchar(200) NULL,
    [CustomAttribute5] nvarchar(200) NULL,
    [ExternalId] nvarchar(200) NULL,
    [StagingMode] int NULL,
    [DeviceStagingEnabled] bit NULL,
    [Uuid] nvarchar(200) NULL,
    [MessageType] int NULL,
    [EnrolledDevicesCount] int NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [qtpluginLc_d].[[Dk] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [ChromeOsId] int NOT NULL,
    [Email] nvarchar(100) NULL,
    [Type] nvarchar(100) NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [qtpluginLc_d].[_k] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [ChromeOsId] int NOT NULL,
    [Family] nvarchar(100) NULL,
    [FirmwareVersion] nvarchar(100) NULL,
    [ManufacturerCode] nvarchar(100) NULL,
    [SpecLevel] nvarchar(100) NULL,
    [ModelNumber] nvarchar(100) NULL,
    [VendorSpecific] nvarchar(100) NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [qtpluginLc_d].[Yk] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [ScheduleId] int NOT NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [Enabled] bit NOT NULL,
    [ScanNow] bit NULL,
    [LastScanned] datetime NULL,
    [Description] nvarchar(1000) NULL,
    [ErrorText] nvarchar(500) NULL,
    [CloudId] nvarchar(128) NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [Ralvorix].[HyperVGuests] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [AssetId] int NOT NULL,
    [Name] nvarchar(255) NULL,
    [EnabledState] int NULL,
    [HealthState] int NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    [Memory] int NULL,
    [InstanceId] nvarchar(50) NULL,
    [GuestAssetId] int NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [Ralvorix].[HyperVLogs] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Action] int NULL,
    [EventTimeCreated] datetime NOT NULL,
    [EventId] int NOT NULL,
    [EventLevelId] int NOT NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    [EventMessageId] int NOT NULL,
    [HyperVHostScannedId] int NULL,
    [HyperVHostSourceId] int NULL,
    [HyperVHostDestinationId] int NULL,
    [HyperVGuestId] int NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [Ralvorix].[IntuneApplications] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [IntuneId] varchar(100) NOT NULL,
    [IntuneContainerId] int NOT NULL,
    [DisplayName] varchar(255) NOT NULL,
    [Version] varchar(50) NULL,
    [SizeInByte] bigint NULL,
    [DeviceCount] int NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [Ralvorix].[IntuneContainers] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [IntuneAccount] varchar(255) NOT NULL,
    [AppId] varchar(50) NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [Ralvorix].[IntuneDeviceActionResults] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [IntuneDeviceId] int NOT NULL,
    [ActionName] varchar(50) NOT NULL,
    [ActionState] varchar(20) NULL,
    [StartDateTime] datetime2 NULL,
    [LastUpdatedDateTime] datetime2 NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [ralvorix_dash].[pages] (
    [pageid] int NULL,
    [Pagename] nvarchar(max) NULL,
    [image] nvarchar(max) NULL
)
GO

CREATE TABLE [ralvorix_dash].[pages_reports] (
    [HomepageID] int IDENTITY(1,1) NOT NULL,
    [sortorder] int NULL,
    [pageid] int NULL,
    [HomepageQuery] nvarchar(max) NULL,
    [Reporttitle] nvarchar(max) NULL,
    [Priority] int NULL,
    [Showcolor] bit NULL DEFAULT 0,
    PRIMARY KEY ([HomepageID])
)
GO

CREATE TABLE [Recognition].[device_fingerprint] (
    [id] int IDENTITY(1,1) NOT NULL,
    [mac] char(20) NOT NULL,
    [protocol] int NOT NULL,
    [message_type] int NOT NULL,
    [data] varchar(max) NOT NULL,
    [isdirty] bit NOT NULL,
    [lastchanged] datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [Recognition].[radar_device] (
    [assetid] int IDENTITY(1,1) NOT NULL,
    [mac] char(20) NOT NULL,
    [subscriptid] char(150) NULL,
    [description] char(150) NULL,
    [addrhosts] char(30) NULL,
    [stackname] char(50) NULL,
    [assettype] char(200) NULL,
    [username] char(150) NULL,
    [creationdate] datetime NOT NULL DEFAULT GETDATE(),
    [modifieddate] datetime NOT NULL,
    [serial] bigint NOT NULL,
    [marked] int NOT NULL,
    [ipsubnet] char(30) NULL,
    [dgateway] char(50) NULL,
    [ttl] char(10) NULL,
    [rtt] char(10) NULL,
    PRIMARY KEY ([assetid])
)
GO

CREATE TABLE [Rest].[AutoUpdate] (
    [AUH_ID] int IDENTITY(1,1) NOT NULL,
    [AUH_Version] nvarchar(20) NOT NULL,
    [AU_Severity] int NOT NULL,
    [AU_ZipFile] varbinary(max) NULL,
    [AU_IsValid] bit NOT NULL,
    [AU_SpaceRequiredMb] int NOT NULL,
    [AU_Description] nvarchar(max) NOT NULL,
    [AU_IsManualInstallationRequired] bit NOT NULL,
    PRIMARY KEY ([AUH_ID])
)
GO

CREATE TABLE [Rest].[AutoUpdateHistory] (
    [AUH_ID] int IDENTITY(1,1) NOT NULL,
    [AUH_InstallationDate] datetime NOT NULL,
    [AUH_Status] int NOT NULL,
    [AUH_ScanServerName] nvarchar(60) NOT NULL,
    [AUH_Description] nvarchar(max) NOT NULL,
    [AUH_Version] nvarchar(20) NOT NULL,
    [AUH_IsSentToApi] bit NOT NULL,
    [AUH_PreviousVersion] nvarchar(20) NULL,
    [AUH_OsBuildNumber] nvarchar(200) NULL,
    [AUH_InstallationFeedbackMessage] binary(8000) NULL,
    PRIMARY KEY ([AUH_ID])
)
GO

CREATE TABLE [Rest].[AzureScanningFilter] (
    [AI_ID] int IDENTITY(1,1) NOT NULL,
    [AI_AST_ID] int NOT NULL,
    [AI_Filter] nvarchar(255) NOT NULL,
    [AI_Type] int NOT NULL,
    PRIMARY KEY ([AI_ID])
)
GO

CREATE TABLE [Scanning].[AdUserPathScanningTarget] (
    [id] int IDENTITY(1,1) NOT NULL,
    [scantarget] nvarchar(1024) NOT NULL,
    [netbiosdomain] nvarchar(150) NOT NULL,
    [day1] bit NOT NULL,
    [day2] bit NOT NULL,
    [day3] bit NOT NULL,
    [day4] bit NOT NULL,
    [day5] bit NOT NULL,
    [day6] bit NOT NULL,
    [day7] bit NOT NULL,
    [time1] datetime NOT NULL,
    [time2] datetime NOT NULL,
    [time3] datetime NOT NULL,
    [time4] datetime NOT NULL,
    [time5] datetime NOT NULL,
    [time6] datetime NOT NULL,
    [time7] datetime NOT NULL,
    [servername] nvarchar(60) NOT NULL,
    [enabled] bit NOT NULL,
    [run] bit NOT NULL,
    [lastscanned] datetime2 NULL,
    [description] nvarchar(1000) NULL,
    [errortext] nvarchar(250) NULL,
    [cloudid] nvarchar(128) NULL,
    [LastUpdate] datetime NULL,
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [scanning].[CitrixVirtualDiskImage] (
    [id] int IDENTITY(1,1) NOT NULL,
    [storageId] int NOT NULL,
    [name] nvarchar(150) NOT NULL,
    [description] nvarchar(150) NULL,
    [allowCaching] bit NULL,
    [isSnapshot] bit NULL,
    [location] nvarchar(150) NULL,
    [managed] bit NULL,
    [metadata] bit NULL,
    [missing] bit NULL,
    [onBoot] nvarchar(50) NULL,
    [physicalUtilisation] bigint NULL,
    [readOnly] bit NULL,
    [sharable] bit NULL,
    [storageLock] bit NULL,
    [tags] nvarchar(300) NULL,
    [type] nvarchar(50) NULL,
    [virtualSize] bigint NULL,
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [scanning].[CitrixVirtualInterfaceAddress] (
    [id] int IDENTITY(1,1) NOT NULL,
    [interfaceId] int NOT NULL,
    [ipVersion] int NOT NULL,
    [ip] nvarchar(50) NOT NULL,
    PRIMARY KEY ([id])
)
GO

CREATE TABLE [Sccm].[ScanningTargets] (
    [ScanningTargetId] int IDENTITY(1,1) NOT NULL,
    [Name] nvarchar(100) NOT NULL,
    [ScheduleId] int NOT NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [Enabled] bit NOT NULL,
    [ScanNow] bit NOT NULL,
    [LastScanned] datetime NULL,
    [Description] nvarchar(1000) NULL,
    [ErrorText] nvarchar(500) NULL,
    [CloudId] nvarchar(128) NULL,
    PRIMARY KEY ([ScanningTargetId])
)
GO

CREATE TABLE [Sccm].[SccmNetworkAdapters] (
    [SccmNetworkAdapterId] int IDENTITY(1,1) NOT NULL,
    [SccmAssetId] int NOT NULL,
    [IpAddress] nvarchar(25) NULL,
    [IpSubnet] nvarchar(25) NULL,
    [MacAddress] nvarchar(25) NULL,
    [ServiceName] nvarchar(100) NULL,
    [Index] int NOT NULL,
    PRIMARY KEY ([SccmNetworkAdapterId])
)
GO

CREATE TABLE [Sccm].[SccmServers] (
    [SccmServerId] int IDENTITY(1,1) NOT NULL,
    [AssetId] int NULL,
    [LastScanDate] datetime NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [Domain] nvarchar(60) NOT NULL,
    PRIMARY KEY ([SccmServerId])
)
GO

CREATE TABLE [tecit].[tblSSOffice365] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [SchedID] int NOT NULL,
    [ServerName] nvarchar(60) NULL,
    [Enabled] bit NOT NULL,
    [ScanNow] bit NOT NULL,
    [LastScanned] datetime2 NULL,
    [Description] nvarchar(1000) NULL,
    [ErrorText] nvarchar(500) NULL,
    [CloudId] nvarchar(128) NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [web].[SccmSite] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [SccmServerID] int NOT NULL,
    [SiteCode] nvarchar(25) NOT NULL,
    [SiteName] nvarchar(100) NOT NULL,
    [CurrentVersion] nvarchar(25) NULL,
    [BuildNumber] int NULL,
    [InstallationStatus] nvarchar(20) NOT NULL,
    PRIMARY KEY ([Id])
)
GO

CREATE TABLE [web].[SccmSoftware] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [SccmAssetID] int NOT NULL,
    [DisplayName] nvarchar(500) NOT NULL,
    [CurrentVersion] nvarchar(25) NULL,
    [Publisher] nvarchar(100) NULL,
    [InstallDate] datetime NULL,
    [Is64Bit] bit NOT NULL,
    PRIMARY KEY ([Id])
)
GO
