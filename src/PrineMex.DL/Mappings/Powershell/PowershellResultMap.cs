/*
 * Maps PowershellResult to its table, where each row holds a Value keyed by asset, column
 * definition and RowIndex, with required links to the asset and the column definition.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Powershell;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;

namespace PrineMex.DL.Mappings.Powershell
{
    public class PowershellResultMap : LsEntityTypeConfiguration<PowershellResult>
    {
        public PowershellResultMap()
            : this("dbo")
        {
        }

        public PowershellResultMap(string schema)
        {
            ToTable("PowershellResult", schema);
            HasKey(x => x.PowershellResultId);
            Property(x => x.PowershellResultId).HasColumnName("PowershellResultID").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.PowershellColumnDefinitionId).HasColumnName("PowershellColumnDefintionID").HasColumnType(GetDbType("int")).IsRequired();
            Property(x => x.AssetId).HasColumnName("AssetID").HasColumnType(GetDbType("int")).IsRequired();
            Property(x => x.RowIndex).HasColumnName("RowIndex").HasColumnType(GetDbType("int")).IsRequired();
            // Value is nullable and capped at 4000 characters, the largest fixed nvarchar length
            // before nvarchar(max).
            Property(x => x.Value).HasColumnName("Value").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(4000);
            // Both relationships are required, so a result cannot be saved without an asset and a
            // column definition.
            HasRequired(x => x.Asset);
            HasRequired(x => x.PowershellColumnDefinition);
        }
    }
}
