/*
 * Maps the WindowsComputerExclusion entity to its table through fluent calls on the base
 * configuration. The parameterless constructor supplies a default schema key and forwards to the
 * schema constructor. That constructor sets the table, the key and each column's name, database
 * type, nullability and maximum length, all looked up through yx and GetDbType keys.
 */
using System.ComponentModel.DataAnnotations.Schema;
using static q;
using PrineMex.Domain.AssetExclusion;

namespace PrineMex.DL.Mappings.AssetExclusion
{
    public class WindowsComputerExclusionMap : LsEntityTypeConfiguration<WindowsComputerExclusion>
    {
        public WindowsComputerExclusionMap()
            :this(yx(544606364))
        {

        }
        public WindowsComputerExclusionMap(string schema)
        {
            base.ToTable(yx(544615296), schema);
            base.HasKey(wce => wce.Id);
            // Id is generated by the database on insert, so a new entity needs no Id before
            // saving.
            base.Property(wce => wce.Id).HasColumnName(yx(544615316)).HasColumnType(base.GetDbType(yx(544635132))).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // AssetName is the only required text column here and is capped at 150. ServerName and
            // CloudId below are optional.
            base.Property(wce => wce.AssetName).HasColumnName(yx(544615341)).HasColumnType(base.GetDbType(yx(544634934))).IsRequired().HasMaxLength(150);
            base.Property(wce => wce.Comment).HasColumnName(yx(544609644)).HasColumnType(base.GetDbType(yx(544634934))).IsOptional().HasMaxLength(150);
            base.Property(wce => wce.ServerName).HasColumnName(yx(544614459)).HasColumnType(base.GetDbType(yx(544634934))).IsOptional().HasMaxLength(60);
            base.Property(wce => wce.AssetExclusionReasonId).HasColumnName(yx(544614585)).HasColumnType(base.GetDbType(yx(544635132))).IsOptional();
            base.Property(wce => wce.CloudId).HasColumnName(yx(544610391)).HasColumnType(base.GetDbType(yx(544634934))).IsOptional().HasMaxLength(128);
        }
    }
}
