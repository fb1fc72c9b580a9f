/*
 * Maps the cluster entity to a table in a configurable schema, DataHub by default. The key is a
 * database-generated integer, and the three text columns are nvarchar capped at 255 characters.
 */
using PrineMex.Domain.WindowsCluster;

namespace PrineMex.DL.Mappings.WindowsCluster
{
    /// <summary>
    /// The type name is fully qualified because, inside this namespace, the bare name
    /// WindowsCluster resolves to the namespace, not the entity.
    /// </summary>
    public class WindowsClusterMap : LsEntityTypeConfiguration<Domain.WindowsCluster.WindowsCluster>
    {
        public WindowsClusterMap() : this(SchemaNames.DataHub) { }

        public WindowsClusterMap(string schema)
        {
            ToTable(TableNames.WindowsCluster, schema);
            
            // Primary Key
            HasKey(t => t.Id);
            Property(t => t.Id).HasColumnName(TableFieldNames.WindowsClusterId).HasColumnType(GetDbType(DbTypes.Integer)).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Properties
            Property(t => t.Name).HasColumnName(TableFieldNames.Name).HasColumnType(GetDbType(DbTypes.NVarChar)).IsRequired().HasMaxLength(255);
            Property(t => t.Fqdn).HasColumnName(TableFieldNames.Fqdn).HasColumnType(GetDbType(DbTypes.NVarChar)).IsRequired().HasMaxLength(255);
            // IpAddress has no IsRequired, so unlike Name and Fqdn its column may be null.
            Property(t => t.IpAddress).HasColumnName(TableFieldNames.IpAddress).HasColumnType(GetDbType(DbTypes.NVarChar)).HasMaxLength(255);
        }
    }
}
