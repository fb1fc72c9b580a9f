/*
 * Maps the DataCenter entity to the vmware_datacenter table, naming each column and its size, and
 * declares its four child collections. The parameterless constructor uses the dbo schema.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.vCenter;
namespace PrineMex.DL.Mappings.Vmware
{
    public class DatacenterMap : LsEntityTypeConfiguration<DataCenter>
    {
        public DatacenterMap():this("dbo")
        {
        }

        public DatacenterMap(string schema)
        {
            ToTable("vmware_datacenter", schema);
            HasKey(x => x.Id);
            // Identity lets the database assign the id on insert.
            Property(x => x.Id).HasColumnName("id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.InternalKey).HasColumnName("internalkey").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(256);
            Property(x => x.VcenterId).HasColumnName("vcenterid").HasColumnType(GetDbType("int"));
            Property(x => x.Name).HasColumnName("name").HasColumnType(GetDbType("nvarchar")).IsRequired().HasMaxLength(255);
            // Only the collection side is declared here, so the inverse side and foreign keys come
            // from conventions or other configuration.
            HasMany(t => t.Hosts);
            HasMany(t => t.Datastores);
            HasMany(t => t.DatastoreClusters);
            HasMany(t => t.HostClusters);
        }
    }
}
