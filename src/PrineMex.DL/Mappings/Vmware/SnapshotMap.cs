/*
 * Maps the Snapshot entity onto the tblSnapshot table through Entity Framework's fluent
 * configuration, in the schema passed to the constructor or dbo by default.
 */
using PrineMex.Domain.vCenter;
using System.Data.Entity.ModelConfiguration;

namespace PrineMex.DL.Mappings.Vmware;

public class SnapshotMap : LsEntityTypeConfiguration<Snapshot>
{
    public SnapshotMap() : this("dbo") { }

    public SnapshotMap(string schema)
    {
        ToTable("tblSnapshot", schema);
        HasKey(x => x.Id);
        // The database assigns snapshotId on insert, so a new Snapshot's Id is filled in only
        // after it is saved.
        Property(x => x.Id).HasColumnName("snapshotId")
            .HasColumnType(GetDbType("int")).IsRequired()
            .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
        Property(x => x.InternalKey).HasColumnName("InternalKey")
            .HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(256);
        Property(x => x.Name).HasColumnName("name")
            .HasColumnType(GetDbType("nvarchar")).IsRequired().HasMaxLength(255);
        Property(x => x.CreateTime).HasColumnName("createTime")
            .HasColumnType(GetDbType("datetime")).IsRequired();
    }
}
