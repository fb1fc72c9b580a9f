/*
 * Maps the IpAddress entity onto the EntAwsIpAddresses table with the Entity Framework fluent API,
 * setting each column's name, SQL Server type, length and nullability; the link to its network
 * interface is declared from the other side, in NetworkInterfaceMap.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.AWS.EC2;
using PrineMex.Domain.Enums;

namespace PrineMex.DL.Mappings.AWS.EC2
{
    public class IpAddressMap : LsEntityTypeConfiguration<IpAddress>
    {
        /// <summary>
        /// Falls back to the shared LsConstants.Schema when no schema is passed.
        /// </summary>
        public IpAddressMap() : this(LsConstants.Schema) { }

        public IpAddressMap(string schema) : base()
        {
            ToTable("EntAwsIpAddresses", schema);

            // Primary Key
            HasKey(t => t.Id);

            // Properties
            Property(t => t.Id)
                .HasColumnName("Id")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.Int))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Foreign key to the owning interface; it is required because NetworkInterfaceMap uses
            // WithRequired, so every address row needs a parent.
            Property(t => t.AwsNetworkInterfaceId)
                .HasColumnName("RelAwsNetworkInterfaceId")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.Int))
                .IsRequired();

            Property(t => t.Ip)
                .HasColumnName("IpAddress")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.NvarChar))
                .HasMaxLength(50)
                .IsOptional();

            // The type is stored only in its string form, in a column named Type.
            Property(t => t.TypeString)
                .HasColumnName("Type")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.NvarChar))
                .HasMaxLength(50)
                .IsOptional();

            Property(t => t.LastChanged)
                .HasColumnName("LastChanged")
                .HasColumnType(GetDbType(LsConstants.SqlServerColumnTypes.DateTime2))
                .IsRequired();

            // Keeps Entity Framework from mapping Type as a column of its own, since TypeString
            // already holds the stored value.
            Ignore(t => t.Type);
        }
    }
}
