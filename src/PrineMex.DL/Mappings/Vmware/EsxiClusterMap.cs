/*
 * Maps the EsxiCluster entity onto tbl_EsxiCluster with Cluster_-prefixed columns, using the same
 * two-constructor pattern as the datastore map, where the parameterless form forwards
 * DefaultSchema. Unlike a datastore, a cluster needs a name and a datacenter, and two of its
 * properties are kept out of the database entirely.
 */
using PrineMex.Domain.vCenter;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace PrineMex.DL.Mappings.Vmware
{
    /// <summary>
    /// Represents an EF mapping configuration for cluster
    /// </summary>
    public class EsxiClusterMap : LsEntityTypeConfiguration<EsxiCluster>
    {
        public EsxiClusterMap() : this(DefaultSchema)
        {
        }

        public EsxiClusterMap(string schema)
        {
            //Table 
            ToTable("tbl_EsxiCluster", schema);
            HasKey(m => m.Id);

            //Properties
            Property(m => m.Id).HasColumnName("Cluster_Id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(m => m.Name).HasColumnName("Cluster_Name").HasColumnType(GetDbType("nvarchar")).IsRequired().HasMaxLength(255);
            // IsRequired makes this a NOT NULL column, so every cluster row must belong to a
            // datacenter.
            Property(m => m.DatacenterId).HasColumnName("Cluster_DatacenterId").HasColumnType(GetDbType("int")).IsRequired();
            Property(m => m.TotalCpu).HasColumnName("Cluster_TotalCpu").HasColumnType(GetDbType("int")).IsOptional();
            Property(m => m.TotalMemory).HasColumnName("Cluster_TotalMemory").HasColumnType(GetDbType("bigint")).IsOptional();
            Property(m => m.NumCpuCores).HasColumnName("Cluster_NumCpuCores").HasColumnType(GetDbType("int")).IsOptional();
            Property(m => m.NumCpuThreads).HasColumnName("Cluster_NumCpuThreads").HasColumnType(GetDbType("int")).IsOptional();
            Property(m => m.EffectiveCpu).HasColumnName("Cluster_EffectiveCpu").HasColumnType(GetDbType("int")).IsOptional();
            // The column name carries a GB suffix the property lacks; code and LINQ use
            // EffectiveMemory while SQL sees Cluster_EffectiveMemoryGB, so a rename on either side
            // must keep this mapping in step.
            Property(m => m.EffectiveMemory).HasColumnName("Cluster_EffectiveMemoryGB").HasColumnType(GetDbType("bigint")).IsOptional();
            Property(m => m.NumHosts).HasColumnName("Cluster_NumHosts").HasColumnType(GetDbType("int")).IsOptional();
            Property(m => m.NumEffectiveHosts).HasColumnName("Cluster_NumEffectiveHosts").HasColumnType(GetDbType("int")).IsOptional();
            Property(m => m.OverallStatus).HasColumnName("Cluster_OverallStatus").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            // As with Disks on datastores, this one-to-many navigation leaves the foreign key to
            // EF conventions.
            HasMany(c => c.Hosts);

            // Ignored properties get no column and are never loaded or saved, so ParentFolder and
            // InternalKey live only in memory, whereas the datastore map persists its InternalKey.
            Ignore(c => c.ParentFolder);
            Ignore(c => c.InternalKey);
        }
    }
}
