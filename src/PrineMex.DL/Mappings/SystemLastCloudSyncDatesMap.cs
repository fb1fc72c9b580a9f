/*
 * Maps SystemLastCloudSyncDates onto a table of the same name that is keyed by the SystemId column
 * and holds a single nullable LastScanSyncDate, with dbo as the default schema.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class SystemLastCloudSyncDatesMap : LsEntityTypeConfiguration<SystemLastCloudSyncDates>
    {
        public SystemLastCloudSyncDatesMap() : this("dbo")
        {
        }

        public SystemLastCloudSyncDatesMap(string schema)
        {
            this.ToTable("SystemLastCloudSyncDates", schema);
            // The single-member anonymous type gives the same key as x => x.Id.
            this.HasKey(x => new {x.Id});
            this.Property(t => t.Id).HasColumnName("SystemId").HasColumnType(GetDbType(Enum.SqlDbType.Int)).IsRequired();
            // Optional, so a row can exist with no scan sync date yet, stored as NULL.
            this.Property(t => t.LastScanSyncDate).HasColumnName("LastScanSyncDate").HasColumnType(GetDbType(Enum.SqlDbType.DateTime2)).IsOptional();
        }
    }
}
