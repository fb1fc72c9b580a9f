/*
 * Maps the Network entity onto the AzureNetwork table through fluent settings applied in the
 * constructor. The parameterless constructor passes "dbo" to the schema-taking one, so all key,
 * column and relation rules live in one place whatever schema is used. SQL column types come from
 * the base class's GetDbType.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.AzureScanning;

namespace PrineMex.DL.Mappings.Azure
{
    public class NetworkMap : LsEntityTypeConfiguration<Network>
    {
        public NetworkMap()
            : this("dbo")
        {
        }

        public NetworkMap(string schema)
        {
            ToTable("AzureNetwork", schema);
            // Id is the key and an identity column, so the database assigns it on insert.
            HasKey(t => t.Id);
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

            // TagsInternal is what gets stored, in a column named Tags of up to 2000 characters;
            // the Tags property itself is excluded from mapping below.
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

            // The explicit column name keeps the property matched to the column despite their
            // different DDoS casing.
            Property(t => t.IsDdosProtectionEnabled)
                .HasColumnName("IsDDoSProtectionEnabled")
                .HasColumnType(GetDbType("bit"))
                .IsRequired();

            Property(t => t.IsVmProtectionEnabled)
                .HasColumnName("IsVmProtectionEnabled")
                .HasColumnType(GetDbType("bit"))
                .IsRequired();


            HasMany(t => t.Subnets);
            Ignore(t => t.Tags);
        }
    }
}
