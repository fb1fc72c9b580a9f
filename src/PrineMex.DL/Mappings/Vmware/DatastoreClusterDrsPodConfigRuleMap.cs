/*
 * Maps the DatastoreClusterDrsPodConfigRule entity to the vmware_drsconfiguration_rule table,
 * where each row is a rule tied to one datastore cluster by a required cluster id. The schema
 * defaults to dbo.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.vCenter;
namespace PrineMex.DL.Mappings.Vmware
{
    public class DatastoreClusterDrsPodConfigRuleMap : LsEntityTypeConfiguration<DatastoreClusterDrsPodConfigRule>
    {
        public DatastoreClusterDrsPodConfigRuleMap():this("dbo")
        {
        }
        public DatastoreClusterDrsPodConfigRuleMap(string schema)
        {
            ToTable("vmware_drsconfiguration_rule", schema);
            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName("id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Required, so a rule can't be saved without its datastore cluster id.
            Property(x => x.DatastoreClusterId).HasColumnName("datastoreclusterid").HasColumnType(GetDbType("int")).IsRequired();
            Property(x => x.Name).HasColumnName("name").HasColumnType(GetDbType("nvarchar")).IsRequired().HasMaxLength(255);
            // Type and Enabled are optional, so both may be null in the table.
            Property(x => x.Type).HasColumnName("type").HasColumnType(GetDbType("int")).IsOptional();
            Property(x => x.Enabled).HasColumnName("enabled").HasColumnType(GetDbType("bit")).IsOptional();
        }
    }
}
