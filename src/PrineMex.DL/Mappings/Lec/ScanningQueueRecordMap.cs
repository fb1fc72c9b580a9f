/*
 * Tells Entity Framework how scanning queue records are stored in table tLecScanningQueue. Each
 * property gets a column, a store type derived from a .NET type, and a rule on whether it may be
 * null or how long it may be.
 */
using PrineMex.Domain;
using PrineMex.Domain.Lec;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace PrineMex.DL.Mappings.Lec
{
    public class ScanningQueueRecordMap : LsEntityTypeConfiguration<ScanningQueueRecord>
    {
        public ScanningQueueRecordMap()
            : this("dbo")
        { }

        public ScanningQueueRecordMap(string schema)
        {
            ToTable("tLecScanningQueue", schema);
            HasKey(e => e.Id);
            // The key is a database-assigned identity whose store type is derived from long,
            // unlike the int keys of the other maps shown here.
            Property(e => e.Id).HasColumnName("LecScanningQueueId").HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(long)))).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(e => e.Target).HasColumnName("Target").HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(string)))).IsRequired().HasMaxLength(150);
            Property(e => e.ScanServer).HasColumnName("ScanServer").HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(string)))).IsRequired().HasMaxLength(60);
            Property(e => e.Priority).HasColumnName("Priority").HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(bool)))).IsRequired();
            Property(e => e.ScanType).HasColumnName("ScanType").HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(int)))).IsRequired();
            // IpAddress is the only optional column in this map, so a row can be queued without
            // it; all other values must be set before saving.
            Property(e => e.IpAddress).HasColumnName("IpAddress").HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(string)))).IsOptional().HasMaxLength(50);
        }
    }
}
