/*
 * Maps WorkgroupScanningTarget to a table in the given database schema for Entity Framework 6. The
 * mapping covers the identity key, the column names and types, length limits, which columns may be
 * null, and a required link to a scanner through ServerName.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.DL.Mappings.ScanningTargets;

public class WorkgroupScanningTargetMap : LsEntityTypeConfiguration<WorkgroupScanningTarget>
{
    /// <summary>
    /// The parameterless constructor passes a fixed schema name to the overload below, so both
    /// constructors apply the same mapping.
    /// </summary>
    public WorkgroupScanningTargetMap()
        : this(q.yx(544606364))
    {
    }

    public WorkgroupScanningTargetMap(string schema)
    {
        ToTable(q.yx(544638118), schema);

        HasKey((WorkgroupScanningTarget x) => x.Id);
        // Identity tells Entity Framework that the database assigns Id when a row is inserted.
        Property((WorkgroupScanningTarget x) => x.Id).HasColumnName(q.yx(544638143))
            .HasColumnType(GetDbType(q.yx(544635132)))
            .IsRequired()
            .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
        // ServerName also serves as the foreign key at the end of the constructor.
        Property((WorkgroupScanningTarget x) => x.ServerName).HasColumnName(q.yx(544610357)).IsRequired()
            .HasColumnType(GetDbType(q.yx(544634934)))
            .HasMaxLength(60);
        Property((WorkgroupScanningTarget x) => x.Workgroup).HasColumnName(q.yx(544638162)).IsRequired()
            .HasColumnType(GetDbType(q.yx(544634934)))
            .HasMaxLength(50);
        // IsOptional makes the column nullable.
        Property((WorkgroupScanningTarget x) => x.Description).HasColumnName(q.yx(544606211)).IsOptional()
            .HasColumnType(GetDbType(q.yx(544634934)))
            .HasMaxLength(1000);
        Property((WorkgroupScanningTarget x) => x.ScanNow).HasColumnName(q.yx(544610327)).IsRequired()
            .HasColumnType(GetDbType(q.yx(544634903)));
        Property((WorkgroupScanningTarget x) => x.LastScanned).HasColumnName(q.yx(544616933)).IsOptional()
            .HasColumnType(GetDbType(q.yx(544635709)));
        Property((WorkgroupScanningTarget x) => x.Enabled).HasColumnName(q.yx(544610551)).IsRequired()
            .HasColumnType(GetDbType(q.yx(544634903)));
        Property((WorkgroupScanningTarget x) => x.ErrorText).HasColumnName(q.yx(544610341)).IsOptional()
            .HasColumnType(GetDbType(q.yx(544634934)))
            .HasMaxLength(250);
        Property((WorkgroupScanningTarget x) => x.CloudId).HasColumnName(q.yx(544610391)).IsOptional()
            .HasColumnType(GetDbType(q.yx(544634934)))
            .HasMaxLength(128);
        // Every target needs one ScanningScanner, joined on ServerName. WithMany() with no
        // argument adds no collection on the scanner side.
        HasRequired((WorkgroupScanningTarget x) => x.ScanningScanner)
            .WithMany()
            .HasForeignKey((WorkgroupScanningTarget m) => m.ServerName);
    }
}
