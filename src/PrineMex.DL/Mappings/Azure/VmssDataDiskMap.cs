/*
 * Tells Entity Framework how VmssDataDisk objects map onto a table. The parameterless constructor
 * supplies a default schema argument and hands off to the schema constructor. That constructor
 * sets the table, the primary key and, for each property, its column name, column type,
 * nullability and length limit.
 */
using PrineMex.Domain.AzureScanning;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using EntityFramework.Toolkit;
namespace PrineMex.DL.Mappings.Azure {
    public class VmssDataDiskMap: LsEntityTypeConfiguration<VmssDataDisk> {
        /// <summary>
        /// Chains to the schema constructor, so both ways of creating the map give identical column
        /// settings; only the schema argument differs.
        /// </summary>
        public VmssDataDiskMap(): this(q.yx(544606364)) {
        }
        public VmssDataDiskMap(string schema) {
            ToTable(q.yx(544620021), schema);
            HasKey(it => it.Id);
            // Identity makes the database assign Id on insert, and Entity Framework reads the
            // generated value back, so callers leave Id unset when adding a disk.
            Property(x => x.Id).HasColumnName(q.yx(544612679)).HasColumnType(GetDbType(q.yx(544635132))).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(x => x.VirtualMachineScaleSetId).HasColumnName(q.yx(544619808)).HasColumnType(GetDbType(q.yx(544635132))).IsRequired();
            Property(x => x.DiskType).HasColumnName(q.yx(544613666)).HasColumnType(GetDbType(q.yx(544634934))).IsRequired().HasMaxLength(50);
            Property(x => x.Name).HasColumnName(q.yx(544606302)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(100);
            Property(x => x.CreateOption).HasColumnName(q.yx(544619844)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(50);
            Property(x => x.DiskSizeGB).HasColumnName(q.yx(544619865)).HasColumnType(GetDbType(q.yx(544635132))).IsOptional();
            Property(x => x.Lun).HasColumnName(q.yx(544613683)).HasColumnType(GetDbType(q.yx(544635132))).IsOptional();
            Property(x => x.ImageUri).HasColumnName(q.yx(544613704)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(100);
            Property(x => x.IsWriteAcceleratorEnabled).HasColumnName(q.yx(544613721)).HasColumnType(GetDbType(q.yx(544634903))).IsRequired();
            Property(x => x.CachingType).HasColumnName(q.yx(544613527)).HasColumnType(GetDbType(q.yx(544634934))).IsRequired().HasMaxLength(20);
        }
    }
}
