/*
 * Maps WindowsClusterNode onto the windowscluster_node table, setting column names, database
 * types, required or optional columns and identity key generation; AssetId is the foreign key of
 * an optional link to Asset.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;
using PrineMex.Domain.WindowsCluster;

namespace PrineMex.DL.Mappings.WindowsCluster
{
    public class WindowsClusterNodeMap : LsEntityTypeConfiguration<WindowsClusterNode>
    {
        /// <summary>
        /// Uses the "assets" schema by default by chaining to the schema overload.
        /// </summary>
        public WindowsClusterNodeMap()
            : this("assets")
        {
        }

        public WindowsClusterNodeMap(string schema)
        {
            this.ToTable("windowscluster_node", schema);

            // Primary Key
            this.HasKey(t => t.Id);

            // Properties
            this.Property(t => t.Id).HasColumnName("windowscluster_nodeid").HasColumnType(GetDbType("int")).IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.WindowsClusterId).HasColumnName("windowsclusterid").HasColumnType(GetDbType("int"))
                .IsRequired();
            // Optional so that a node may have no linked asset.
            this.Property(t => t.AssetId).HasColumnName("assetid").HasColumnType(GetDbType("int")).IsOptional();
            // With no database generation, the application must set LastChanged itself on each
            // insert or update.
            this.Property(t => t.LastChanged).HasColumnName("lastchanged").HasColumnType(GetDbType("datetime"))
                .IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            this.Property(t => t.AssetName).HasColumnName("assetname").HasColumnType(GetDbType("nvarchar"))
                .HasMaxLength(200).IsOptional();

            //Relationships
            this.HasOptional(t => t.Asset).WithMany(t => t.WindowsClusterNodes).HasForeignKey(t => t.AssetId);
        }
    }
}
