/*
 * Maps the AzureSqlServer entity to the tblAzureSqlServer table with Entity Framework's fluent
 * configuration. The constructor sets the table, key, column names, types, lengths and
 * nullability, then the relationships and the properties left unmapped. Column types are resolved
 * through GetDbType from the base configuration class.
 */
#region

using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.AzureScanning;

#endregion

namespace PrineMex.DL.Mappings.Azure
{
    public class SqlServerMap : LsEntityTypeConfiguration<AzureSqlServer>
    {
        /// <summary>
        /// Chains to the schema constructor so the table defaults to the dbo schema.
        /// </summary>
        public SqlServerMap()
            : this("dbo")
        {
        }

        public SqlServerMap(string schema)
        {
            ToTable("tblAzureSqlServer", schema);

            HasKey(t => t.Id);
            // Identity means the database assigns id on insert.
            Property(t => t.Id).HasColumnName("id").HasColumnType(GetDbType("int")).IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(t => t.ResourceGroupId).HasColumnName("resourceGroupId").HasColumnType(GetDbType("int"))
                .IsRequired();

            Property(t => t.AssetId).HasColumnName("assetId").HasColumnType(GetDbType("int")).IsRequired();

            Property(t => t.AzureId).HasColumnName("azureId").HasColumnType(GetDbType("string")).IsRequired()
                .HasMaxLength(500);

            Property(t => t.Name).HasColumnName("name").HasColumnType(GetDbType("string")).IsRequired()
                .HasMaxLength(255);

            Property(t => t.Region).HasColumnName("region").HasColumnType(GetDbType("string")).IsOptional()
                .HasMaxLength(50);

            // TagsInternal, not Tags, is the persisted form of the tags; Tags is ignored below.
            Property(t => t.TagsInternal).HasColumnName("tags").HasColumnType(GetDbType("string")).IsOptional()
                .HasMaxLength(2000);

            // The State property is stored in a column named status, not state.
            Property(t => t.State).HasColumnName("status").HasColumnType(GetDbType("string")).IsOptional()
                .HasMaxLength(20);

            Property(t => t.Fqdn).HasColumnName("fqdn").HasColumnType(GetDbType("string")).IsOptional()
                .HasMaxLength(100);

            Property(t => t.Version).HasColumnName("version").HasColumnType(GetDbType("string")).IsOptional()
                .HasMaxLength(20);

            Property(t => t.AdministratorLogin).HasColumnName("administratorLogin").HasColumnType(GetDbType("string"))
                .IsOptional().HasMaxLength(50);

            HasMany(t => t.SqlDatabases);
            HasRequired(t => t.Asset);
            // Ignored properties have no column, so their values are neither saved nor loaded.
            Ignore(t => t.Tags);
            Ignore(t => t.ProvisioningState);
        }
    }
}
