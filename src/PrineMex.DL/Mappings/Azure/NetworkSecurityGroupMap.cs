/*
 * Maps the NetworkSecurityGroup entity onto the AzureNetworkSecurityGroup table. The column setup
 * mirrors the network mapping, without the protection flags and with a collection of security
 * rules. The parameterless constructor defaults the schema to "dbo".
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.AzureScanning;

namespace PrineMex.DL.Mappings.Azure
{
    public class NetworkSecurityGroupMap : LsEntityTypeConfiguration<NetworkSecurityGroup>
    {
        public NetworkSecurityGroupMap()
            : this("dbo")
        {
        }

        public NetworkSecurityGroupMap(string schema)
        {
            ToTable("AzureNetworkSecurityGroup", schema);
            HasKey(t => t.Id);
            // Identity key: the database generates the value when a row is inserted.
            Property(t => t.Id)
                .HasColumnName("Id")
                .HasColumnType(GetDbType("int"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(t => t.AzureId)
                .HasColumnName("AzureId")
                .HasColumnType(GetDbType("nvarchar"))
                .IsRequired()
                .HasMaxLength(500);

            Property(t => t.ResourceGroupId)
                .HasColumnName("ResourceGroupId")
                .HasColumnType(GetDbType("int"))
                .IsRequired();

            Property(t => t.Name)
                .HasColumnName("Name")
                .HasColumnType(GetDbType("nvarchar"))
                .IsRequired()
                .HasMaxLength(255);

            Property(t => t.Region)
                .HasColumnName("Region")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(50);

            // Tags are persisted through TagsInternal in a column of at most 2000 characters, and
            // the Tags property is ignored further down so it gets no column of its own.
            Property(t => t.TagsInternal)
                .HasColumnName("Tags")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(2000);

            Property(t => t.ProvisioningState)
                .HasColumnName("ProvisioningState")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(50);

            // Declares a one-to-many link from a group to its security rules.
            HasMany(t => t.SecurityRules);

            Ignore(t => t.Tags);
        }
    }
}
