/*
 * Maps the SystemReport entity onto the System_Report table for Entity Framework, keyed by its
 * query text. GetDbType from the base configuration turns each type name into a column type, and
 * the parameterless constructor fixes the schema to dbo.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class SystemReportMap : LsEntityTypeConfiguration<SystemReport>
    {
        public SystemReportMap()
            : this("dbo")
        {
        }

        public SystemReportMap(string schema)
        {
            ToTable(@"System_Report", schema);
            // The key is required text of at most 200 characters with generation set to None, so
            // each report must carry its own unique query string before insert.
            HasKey(x => x.Reportquery);

            // Properties
            Property(x => x.Reportquery).HasColumnName("ReportQuery").HasColumnType(GetDbType("Text")).IsRequired().HasMaxLength(200).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.Reporttitle).HasColumnName("ReportTitle").HasColumnType(GetDbType("Text")).IsRequired().HasMaxLength(1000);
            Property(x => x.ChangedBy).HasColumnName("ChangedBy").HasColumnType(GetDbType("Text")).IsOptional().HasMaxLength(150);
            // LastChanged and Created are optional, so rows may leave them null.
            Property(x => x.LastChanged).HasColumnName("LastChanged").HasColumnType(GetDbType("Date")).IsOptional();
            Property(x => x.Created).HasColumnName("Created").HasColumnType(GetDbType("Date")).IsOptional();
            Property(x => x.CreatedBy).HasColumnName("CreatedBy").HasColumnType(GetDbType("Text")).IsOptional().HasMaxLength(150);
        }
    }
}
