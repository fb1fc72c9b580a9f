/*
 * Maps the DatastoreClusterDrsVmOverride entity to the vmware_drsconfiguration_override table,
 * with one row per override belonging to a datastore cluster, and links it to the virtual machines
 * it covers. The schema defaults to dbo.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.vCenter;
namespace PrineMex.DL.Mappings.Vmware
{
    public class DatastoreClusterDrsVmOverrideMap : LsEntityTypeConfiguration<DatastoreClusterDrsVmOverride>
    {
        public DatastoreClusterDrsVmOverrideMap():this("dbo")
        {
        }
        public DatastoreClusterDrsVmOverrideMap(string schema)
        {
            ToTable("vmware_drsconfiguration_override", schema);
            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName("id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.DatastoreClusterId).HasColumnName("datastoreclusterid").HasColumnType(GetDbType("int")).IsRequired();
            Property(x => x.Enabled).HasColumnName("enabled").HasColumnType(GetDbType("bit")).IsOptional();
            // Behaviour and IntraVmAntiAffinity are text of up to 100 characters, while the other
            // flags are nullable bits.
            Property(x => x.Behaviour).HasColumnName("behaviour").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(100);
            Property(x => x.IntraVmAffinity).HasColumnName("intravmaffinity").HasColumnType(GetDbType("bit")).IsOptional();
            Property(x => x.IntraVmAntiAffinity).HasColumnName("intravmantiaffinity").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(100);
            // This is an optional link: each virtual machine's DatastoreClusterDrsVmOverrideId may
            // be null, there is no navigation back, and deleting an override does not cascade to
            // its virtual machines.
            HasMany(x => x.VirtualMachines).WithOptional().HasForeignKey(x => x.DatastoreClusterDrsVmOverrideId).WillCascadeOnDelete(false);
        }
    }
}
