/*
 * Maps AirWatchApplication to an AirWatchApplication table in the chosen schema, defaulting to
 * dbo. Each column gets an explicit name and a column type passed through GetDbType. Name,
 * ApplicationIdentifier, the device id and LastChanged are required, and every other non-key
 * column is optional.
 */
using System;
using PrineMex.Domain.AirWatch;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings.AirWatch
{
    public class AirWatchApplicationMap : LsEntityTypeConfiguration<AirWatchApplication>
    {
        public AirWatchApplicationMap()
            : this("dbo")
        {
        }

        public AirWatchApplicationMap(string schema)
        {
            ToTable("AirWatchApplication", schema);

            // The anonymous type holds only Id, so this is a single-column key, the same as
            // HasKey(e => e.Id).
            HasKey(e => new { Id = e.Id });

            // The column name uses uppercase ID, unlike the property, and the database generates
            // the value on insert.
            Property(e => e.Id).HasColumnName("AirWatchApplicationID").IsRequired().HasColumnType(GetDbType("int")).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(e => e.AirWatchDeviceId).HasColumnName("AirWatchDeviceID").IsRequired().HasColumnType(GetDbType("int"));
            Property(e => e.Name).HasColumnName("Name").IsRequired().HasColumnType(GetDbType("nvarchar(max)")).HasMaxLength(200);
            Property(e => e.Version).HasColumnName("Version").IsOptional().HasColumnType(GetDbType("nvarchar(max)")).HasMaxLength(200);
            Property(e => e.BuildVersion).HasColumnName("BuildVersion").IsOptional().HasColumnType(GetDbType("nvarchar(max)")).HasMaxLength(200);
            Property(e => e.Status).HasColumnName("Status").IsOptional().HasColumnType(GetDbType("nvarchar(max)")).HasMaxLength(200);
            Property(e => e.Size).HasColumnName("Size").IsOptional().HasColumnType(GetDbType("int"));
            Property(e => e.ApplicationIdentifier).HasColumnName("ApplicationIdentifier").IsRequired().HasColumnType(GetDbType("nvarchar(max)")).HasMaxLength(200);
            Property(e => e.Type).HasColumnName("Type").IsOptional().HasColumnType(GetDbType("nvarchar(max)")).HasMaxLength(200);
            // This is an optional bit column, so a row can hold no value as distinct from true or
            // false.
            Property(e => e.IsManaged).HasColumnName("IsManaged").IsOptional().HasColumnType(GetDbType("bit"));
            Property(e => e.LastChanged).HasColumnName("LastChanged").IsRequired().HasColumnType(GetDbType("datetime"));
        }
    }
}
