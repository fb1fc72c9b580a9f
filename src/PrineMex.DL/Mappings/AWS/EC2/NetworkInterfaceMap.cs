/*
 * Maps the AwsNetworkInterface entity onto the EntAwsNetworkInterfaces table with the Entity
 * Framework fluent API and defines its one-to-many link to IP addresses. The constructor does all
 * the configuration in one pass. It sets the table and key first, then each column's name, SQL
 * Server type, length and nullability. Last comes the relationship that ties IpAddress rows to
 * their interface through AwsNetworkInterfaceId. IpAddressMap describes the other end of that
 * link, so the foreign-key property and column type here must match that map.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.AWS.EC2;

namespace PrineMex.DL.Mappings.AWS.EC2
{
    public class NetworkInterfaceMap : LsEntityTypeConfiguration<AwsNetworkInterface>
    {
        /// <summary>
        /// Falls back to the shared LsConstants.Schema when no schema is passed.
        /// </summary>
        public NetworkInterfaceMap() : this(LsConstants.Schema) { }

        /// <summary>
        /// The key Id is an identity int stored in a column named RelAwsNetworkInterfaceId, the
        /// same name the IP address table gives its foreign-key column. The interface's text
        /// identifier is kept separately in NetworkInterfaceId.
        /// </summary>
        public NetworkInterfaceMap(string schema) : base()
        {
            ToTable("EntAwsNetworkInterfaces", schema);

            // Primary Key
            HasKey(t => t.Id);

            // Properties
            Property(t => t.Id)
                .HasColumnName("RelAwsNetworkInterfaceId")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.Int))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Required int link to an instance row; this map declares no relationship for it, so
            // only the column itself is configured.
            Property(t => t.AwsInstanceId)
                .HasColumnName("RelAwsInstanceId")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.Int))
                .IsRequired();

            // Text identifier of the interface. It is the only required text column here and is
            // capped at 50 characters.
            Property(t => t.NetworkInterfaceId)
                .HasColumnName("NetworkInterfaceId")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.NvarChar))
                .HasMaxLength(50)
                .IsRequired();

            Property(t => t.MacAddress)
                .HasColumnName("MacAddress")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.NvarChar))
                .HasMaxLength(50)
                .IsOptional();

            // DNS names and descriptions may be up to 255 characters, while the other text columns
            // are limited to 50.
            Property(t => t.PrivateDnsName)
                .HasColumnName("PrivateDnsName")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.NvarChar))
                .HasMaxLength(255)
                .IsOptional();

            Property(t => t.PrivateIpAddress)
                .HasColumnName("PrivateIpAddress")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.NvarChar))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.OwnerId)
                .HasColumnName("OwnerId")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.NvarChar))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.SubnetId)
                .HasColumnName("SubnetId")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.NvarChar))
                .HasMaxLength(50)
                .IsOptional();

            // Flag columns are stored as bit and left nullable, so a missing value stays distinct
            // from false.
            Property(t => t.IsSourceDestChecked)
                .HasColumnName("IsSourceDestChecked")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.Bit))
                .IsOptional();

            Property(t => t.Status)
                .HasColumnName("Status")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.NvarChar))
                .HasMaxLength(50)
                .IsOptional();

            // The attach time may be absent, while LastChanged below is required.
            Property(t => t.AttachTime)
                .HasColumnName("AttachTime")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.DateTime2))
                .IsOptional();

            Property(t => t.IsDeleteOnTermination)
                .HasColumnName("IsDeleteOnTermination")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.Bit))
                .IsOptional();

            Property(t => t.Description)
                .HasColumnName("Description")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.NvarChar))
                .HasMaxLength(255)
                .IsOptional();

            Property(t => t.InterfaceType)
                .HasColumnName("InterfaceType")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.NvarChar))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.RequesterId)
                .HasColumnName("RequesterId")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.NvarChar))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.IsRequesterManaged)
                .HasColumnName("IsRequesterManaged")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.Bit))
                .IsOptional();

            Property(t => t.AvailabilityZone)
                .HasColumnName("AvailabilityZone")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.NvarChar))
                .HasMaxLength(50)
                .IsOptional();

            // LastChanged is mandatory here, as it is in IpAddressMap. After it, HasMany with a
            // parameterless WithRequired makes every IpAddress belong to exactly one interface
            // through AwsNetworkInterfaceId, and IpAddress gets no navigation property back to its
            // interface.
            Property(t => t.LastChanged)
                .HasColumnName("LastChanged")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.DateTime2))
                .IsRequired();

            // Relationships
            HasMany(t => t.IpAddresses)
                .WithRequired()
                .HasForeignKey(x => x.AwsNetworkInterfaceId);
        }
    }
}
