/*
 * Maps installed Linux software to table tLinuxSw and links each row to a SoftwareUni record.
 * Column types are derived from .NET types through GetLsDbTypeFromDotNetType and then GetDbType.
 * Only the key, AssetId, SoftwareUniId and LastChanged are required, while the descriptive strings
 * are optional and have length limits. The relationship at the end uses the SoftwareUniId column
 * mapped earlier as its foreign key.
 */
using System;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration.Configuration;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class LinuxSoftwareMap : LsEntityTypeConfiguration<LinuxSoftware>
    {
        public LinuxSoftwareMap() : this("dbo") { }

        public LinuxSoftwareMap(string schema)
        {
            ToTable("tLinuxSw", schema);
            HasKey(e => e.Id);
            Property(e => e.Id).HasColumnName("LinuxSwId").IsRequired().HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(int)))).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(e => e.AssetId).HasColumnName("AssetId").IsRequired().HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(int))));
            Property(e => e.SoftwareUniId).HasColumnName("SoftwareUniId").IsRequired().HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(int))));
            Property(e => e.Version).HasColumnName("Version").IsOptional().HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(string)))).HasMaxLength(50);
            // The Release property is stored in column ReleaseV, so raw SQL must use that name
            // while LINQ queries use Release.
            Property(e => e.Release).HasColumnName("ReleaseV").IsOptional().HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(string)))).HasMaxLength(50);
            Property(e => e.Architecture).HasColumnName("Architecture").IsOptional().HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(string)))).HasMaxLength(255);
            // Desired, Status and Error are each limited to 20 characters, far shorter than the
            // 255 allowed for Architecture.
            Property(e => e.Desired).HasColumnName("Desired").IsOptional().HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(string)))).HasMaxLength(20);
            Property(e => e.Status).HasColumnName("Status").IsOptional().HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(string)))).HasMaxLength(20);
            Property(e => e.Error).HasColumnName("Error").IsOptional().HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(string)))).HasMaxLength(20);
            //Entity Validation that the LinuxSoftware.InstallDate fit inside the database field... To avoid it always limit the size at 100 chars
            Property(e => e.InstallDate).HasColumnName("InstallDate").IsOptional().HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(string)))).HasMaxLength(100); 
            Property(e => e.LastChanged).HasColumnName("LastChanged").IsRequired().HasColumnType(GetDbType(GetLsDbTypeFromDotNetType(typeof(DateTime))));
            // Each software row must reference exactly one SoftwareUni through SoftwareUniId, and
            // SoftwareUni exposes the rows pointing to it as its LinuxSoftwares collection.
            HasRequired(e => e.SoftwareUni).WithMany(e => e.LinuxSoftwares).HasForeignKey(e => e.SoftwareUniId );
        }
    }
}
