/*
 * Entity Framework code-first mapping that binds WindowsComputerBaseScanningTarget to the table
 * "AssetsComputer/WindowsComputer" in a chosen schema, defaulting to dbo. The constructor records
 * the key, each column's name, SQL type, length and nullability, stores the fourteen ScanSchedule
 * members as columns of the same row, and ties the target to its ScanningServer through
 * ServerName.
 */
using PrineMex.Domain.ScanningTargets;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace PrineMex.DL.Mappings.ScanningTargets
{
    public class WindowsComputerBaseScanningTargetMap : EntityTypeConfiguration<WindowsComputerBaseScanningTarget>
    {
        #region Constructor
        /// <summary>
        /// Delegates to the schema overload, so both constructors build the same mapping and differ
        /// only in schema.
        /// </summary>
        public WindowsComputerBaseScanningTargetMap() : this("dbo")
        {

        }

        public WindowsComputerBaseScanningTargetMap(string schema)
        {
            // Primary key
            this.ToTable("AssetsComputer/WindowsComputer", schema);
            this.HasKey(t => t.Id);

            // Id is read from AssetID as an identity column, so the database assigns the value on
            // insert.
            this.Property(t => t.Id).HasColumnName("AssetID").IsRequired().HasColumnType("int")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // ServerName is also the foreign key configured below, so it must hold the key value
            // of an existing scanning server.
            this.Property(t => t.ServerName).HasColumnName("ServerName").IsRequired().HasColumnType("nvarchar").HasMaxLength(60);
            this.Property(t => t.Scantype).HasColumnName("scantype").IsRequired().HasColumnType("int");
            this.Property(t => t.Scantarget).HasColumnName("scantarget").IsRequired().HasColumnType("nvarchar").HasMaxLength(1024);
            this.Property(t => t.Netbiosdomain).HasColumnName("netbiosdomain").IsRequired().HasColumnType("nvarchar").HasMaxLength(150);
            this.Property(t => t.Enabled).HasColumnName("enabled").IsRequired().HasColumnType("bit");
            this.Property(t => t.ScanNow).HasColumnName("scannow").IsRequired().HasColumnType("bit");
            // ScanSchedule is reached through a nested path, so its members are columns of this
            // table. Day1 to Day7 map to snday1 to snday7, each paired with sntime1 to sntime7 at
            // the same index.
            this.Property(t => t.ScanSchedule.Day1).HasColumnName("snday1").IsRequired().HasColumnType("bit");
            this.Property(t => t.ScanSchedule.Day2).HasColumnName("snday2").IsRequired().HasColumnType("bit");
            this.Property(t => t.ScanSchedule.Day3).HasColumnName("snday3").IsRequired().HasColumnType("bit");
            this.Property(t => t.ScanSchedule.Day4).HasColumnName("snday4").IsRequired().HasColumnType("bit");
            this.Property(t => t.ScanSchedule.Day5).HasColumnName("snday5").IsRequired().HasColumnType("bit");
            this.Property(t => t.ScanSchedule.Day6).HasColumnName("snday6").IsRequired().HasColumnType("bit");
            this.Property(t => t.ScanSchedule.Day7).HasColumnName("snday7").IsRequired().HasColumnType("bit");
            // All seven time columns are required, so each must hold a value even when its day
            // flag is false.
            this.Property(t => t.ScanSchedule.Day1Time).HasColumnName("sntime1").IsRequired().HasColumnType("datetime");
            this.Property(t => t.ScanSchedule.Day2Time).HasColumnName("sntime2").IsRequired().HasColumnType("datetime");
            this.Property(t => t.ScanSchedule.Day3Time).HasColumnName("sntime3").IsRequired().HasColumnType("datetime");
            this.Property(t => t.ScanSchedule.Day4Time).HasColumnName("sntime4").IsRequired().HasColumnType("datetime");
            this.Property(t => t.ScanSchedule.Day5Time).HasColumnName("sntime5").IsRequired().HasColumnType("datetime");
            this.Property(t => t.ScanSchedule.Day6Time).HasColumnName("sntime6").IsRequired().HasColumnType("datetime");
            this.Property(t => t.ScanSchedule.Day7Time).HasColumnName("sntime7").IsRequired().HasColumnType("datetime");
            this.Property(t => t.LastScanned).HasColumnName("lastscanned").IsOptional().HasColumnType("datetime");
            this.Property(t => t.Description).HasColumnName("Description").IsOptional().HasColumnType("nvarchar").HasMaxLength(1000);
            this.Property(t => t.ErrorText).HasColumnName("errorText").IsOptional().HasColumnType("nvarchar").HasMaxLength(250);
            this.Property(t => t.CloudId).HasColumnName("CloudId").IsOptional().HasColumnType("nvarchar").HasMaxLength(128);


            // Relationships
            this.HasRequired(t => t.ScanningServer)
                .WithMany()
                .HasForeignKey(t => t.ServerName);
        }
        #endregion Constructor
    }
}
