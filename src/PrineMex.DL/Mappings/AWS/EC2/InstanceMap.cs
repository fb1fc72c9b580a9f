/*
 * Maps the Instance domain type onto the EC2Instance table with the Entity Framework fluent API,
 * inheriting the configuration helpers from LsEntityTypeConfiguration. The parameterless
 * constructor passes the schema name "aws" to the other constructor, which does all the work. That
 * constructor runs in a fixed sequence: it sets the table and key, then maps each scalar property
 * to a named column with a type, length and nullability. Then it declares the relationships to the
 * child collections, the security groups, the AMI and the asset, and last it excludes two
 * properties from the table.
 */
namespace PrineMex.DL.Mappings.AWS.EC2
{
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;
    using Domain.AWS.EC2;

    /// <summary>
    /// Object-relational mapping for EC2Instance
    /// </summary>
    public class InstanceMap : LsEntityTypeConfiguration<Instance>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstanceMap" /> class.
        /// </summary>
        public InstanceMap() : this("aws")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstanceMap" /> class.
        /// </summary>
        /// <param name="schema">Schema for the member</param>
        public InstanceMap(string schema)
        {
            // The schema comes from the constructor argument, so one map can place the same table
            // in a schema other than "aws".
            ToTable("EC2Instance", schema);

            // Id is the only key property, so entity identity and change tracking rest on this
            // single column.
            HasKey(t => t.Id);

            // Identity means the database assigns the value on insert and EF reads it back, so any
            // Id set on a new entity is not sent.
            Property(t => t.Id)
                .HasColumnName("Id")
                .HasColumnType(GetDbType("int"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Required int columns reject nulls, so a row cannot be saved without a container id.
            Property(t => t.AwsContainerId)
                .HasColumnName("AwsContainerId")
                .HasColumnType(GetDbType("int"))
                .IsRequired();

            // IsOptional on an int column gives a nullable column, so the matching property must
            // be a nullable int.
            Property(t => t.AwsSubnetId)
                .HasColumnName("AwsSubnetId")
                .HasColumnType(GetDbType("int"))
                .IsOptional();

            Property(t => t.AmiId)
                .HasColumnName("AmiId")
                .HasColumnType(GetDbType("int"))
                .IsOptional();

            Property(t => t.HostId)
                .HasColumnName("HostId")
                .HasColumnType(GetDbType("int"))
                .IsOptional();

            // AssetId is required, in line with the required Asset relationship declared further
            // down.
            Property(t => t.AssetId)
                .HasColumnName("AssetId")
                .HasColumnType(GetDbType("int"))
                .IsRequired();

            // Each nvarchar column below gets its width from HasMaxLength, mostly 50, with 255 for
            // ARNs, DNS names, key names and the instance name and 500 for StateReason.
            Property(t => t.Architecture)
                .HasColumnName("Architecture")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.Environment)
                .HasColumnName("Environment")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.Hypervisor)
                .HasColumnName("Hypervisor")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            // InstanceId and ImageId are the only text columns in this group that are required, so
            // both must be non-null on every saved instance.
            Property(t => t.InstanceId)
                .HasColumnName("InstanceId")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsRequired();

            Property(t => t.InstanceProfileArn)
                .HasColumnName("InstanceProfileArn")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(255)
                .IsOptional();

            Property(t => t.InstanceProfileId)
                .HasColumnName("InstanceProfileId")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.ImageId)
                .HasColumnName("ImageId")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsRequired();

            Property(t => t.Kernel)
                .HasColumnName("Kernel")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            // The property and column names differ here: KeyPairName is stored in a column named
            // KeyName, which matters when writing raw SQL or migrations.
            Property(t => t.KeyPairName)
                .HasColumnName("KeyName")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(255)
                .IsOptional();

            Property(t => t.PublicDnsName)
                .HasColumnName("PublicDnsName")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(255)
                .IsOptional();

            Property(t => t.PublicIpAddress)
                .HasColumnName("PublicIpAddress")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.RootDeviceName)
                .HasColumnName("RootDeviceName")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.RootDeviceType)
                .HasColumnName("RootDeviceType")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.Platform)
                .HasColumnName("Platform")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.VirtualizationType)
                .HasColumnName("VirtualizationType")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.State)
                .HasColumnName("State")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.Name)
                .HasColumnName("Name")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(255)
                .IsOptional();

            Property(t => t.CpuCredits)
                .HasColumnName("CpuCredits")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            // Region and RegionCode are both required, so every saved instance must carry both
            // forms of its region.
            Property(t => t.Region)
                .HasColumnName("Region")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsRequired();

            Property(t => t.RegionCode)
                .HasColumnName("RegionCode")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsRequired();

            Property(t => t.AvailabilityZone)
                .HasColumnName("AvailabilityZone")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.GroupName)
                .HasColumnName("GroupName")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.LifeCycle)
                .HasColumnName("LifeCycle")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            // CoreCount may be null but ThreadsPerCore is required, so the ThreadsPerCore property
            // must always hold a value.
            Property(t => t.CoreCount)
                .HasColumnName("CoreCount")
                .HasColumnType(GetDbType("int"))
                .IsOptional();

            Property(t => t.ThreadsPerCore)
                .HasColumnName("ThreadsPerCore")
                .HasColumnType(GetDbType("int"))
                .IsRequired();

            Property(t => t.InstanceType)
                .HasColumnName("InstanceType")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.InstanceType)
                .HasColumnName("InstanceType")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.PrivateDnsName)
                .HasColumnName("PrivateDnsName")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(255)
                .IsOptional();

            Property(t => t.PrivateIpAddress)
                .HasColumnName("PrivateIpAddress")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.RamdiskId)
                .HasColumnName("RamdiskId")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            // bit columns marked optional hold three states (true, false or null), so
            // SourceDestCheck and EnaSupport map to nullable bool properties.
            Property(t => t.SourceDestCheck)
                .HasColumnName("SourceDestCheck")
                .HasColumnType(GetDbType("bit"))
                .IsOptional();

            Property(t => t.SriovNetSupport)
                .HasColumnName("SriovNetSupport")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.StateTransitionReason)
                .HasColumnName("StateTransitionReason")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.StateReason)
                .HasColumnName("StateReason")
                .HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(500)
                .IsOptional();

            Property(t => t.EnaSupport)
                .HasColumnName("EnaSupport")
                .HasColumnType(GetDbType("bit"))
                .IsOptional();

            // LaunchTime may be null, while LastChanged below is required and must be set on every
            // save.
            Property(t => t.LaunchTime)
                .HasColumnName("LaunchTime")
                .HasColumnType(GetDbType("datetime"))
                .IsOptional();

            Property(t => t.LastChanged)
                .HasColumnName("LastChanged")
                .HasColumnType(GetDbType("datetime"))
                .IsRequired();

            // Relationships
            HasMany(t => t.NetworkInterfaces)
                .WithRequired()
                .HasForeignKey(t => t.AwsInstanceId);

            // Each child collection uses WithRequired with no back navigation, so the child rows
            // need a non-null AwsInstanceId and reach their instance only through that foreign
            // key.
            HasMany(t => t.Volumes)
                .WithRequired()
                .HasForeignKey(t => t.AwsInstanceId);

            // This is the only many-to-many link here, with navigations on both sides; the empty
            // Map block leaves the join table and its key column names to EF's conventions.
            HasMany(t => t.SecurityGroups)
                .WithMany(t => t.Instances)
                .Map(m => { });

            // ElasticGpus and ProductCodes follow the same pattern as NetworkInterfaces and
            // Volumes, with a required AwsInstanceId on the child row.
            HasMany(t => t.ElasticGpus)
                .WithRequired()
                .HasForeignKey(t => t.AwsInstanceId);

            HasMany(t => t.ProductCodes)
                .WithRequired()
                .HasForeignKey(t => t.AwsInstanceId);

            // No foreign key is named for Ami or Asset, so EF conventions decide which columns
            // link them.
            HasOptional(t => t.Ami);

            // A required Asset makes the link non-nullable, so an instance row cannot exist
            // without its asset.
            HasRequired(t => t.Asset);

            // Tags also hang off the instance through a required AwsInstanceId foreign key.
            HasMany(t => t.Tags)
                .WithRequired()
                .HasForeignKey(t => t.AwsInstanceId);

            // Ignored properties get no column, so VpcId and SubnetId are neither saved nor filled
            // in when an instance is loaded.
            Ignore(t => t.VpcId);

            Ignore(t => t.SubnetId);
        }
    }
}
