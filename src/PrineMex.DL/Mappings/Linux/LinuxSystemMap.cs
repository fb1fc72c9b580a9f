/*
 * Maps the Linux system entity to table tLinux: an identity key LinuxId, a required AssetId, an
 * optional OsRelease of up to 150 characters and a required LastChanged column.
 */
using System;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration.Configuration;
using PrineMex.Domain.Linux;

namespace PrineMex.DL.Mappings.Linux
{
    public class LinuxSystemMap : LsEntityTypeConfiguration<LinuxSystem>
    {
        /// <summary>
        /// Defaults the schema to dbo by chaining to the schema overload.
        /// </summary>
        public LinuxSystemMap() : this("dbo") { }

        public LinuxSystemMap(string schema)
        {
            ToTable("tLinux", schema);
            HasKey(e => e.Id);
            Property(e => e.Id).HasColumnName("LinuxId").IsRequired().HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(int)))).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(e => e.AssetId).HasColumnName("AssetId").IsRequired().HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(int))));
            Property(e => e.OsRelease).HasColumnName("OsRelease").IsOptional().HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(string)))).HasMaxLength(150);
            // The store type is derived from DateTime through the same helper pair as the other
            // columns.
            Property(e => e.LastChanged).HasColumnName("LastChanged").HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(DateTime)))).IsRequired();
        }
    }
}
