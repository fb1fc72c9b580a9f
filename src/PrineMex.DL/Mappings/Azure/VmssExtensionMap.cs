/*
 * Maps VmssExtension objects to their table for Entity Framework in the same way as the data disk
 * map: the default constructor forwards a schema argument, and the schema constructor fixes the
 * key, column names, column types and which columns allow nulls.
 */
using PrineMex.Domain.AzureScanning;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using EntityFramework.Toolkit;
namespace PrineMex.DL.Mappings.Azure {
    public class VmssExtensionMap: LsEntityTypeConfiguration<VmssExtension> {
        public VmssExtensionMap(): this(q.yx(544606364)) {
        }
        public VmssExtensionMap(string schema) {
            ToTable(q.yx(544619880), schema);
            HasKey(it => it.Id);
            Property(x => x.Id).HasColumnName(q.yx(544612679)).HasColumnType(GetDbType(q.yx(544635132))).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            // Uses the same column-name and type arguments as the data disk map's
            // VirtualMachineScaleSetId, so both tables store this reference in matching columns.
            Property(x => x.VirtualMachineScaleSetId).HasColumnName(q.yx(544619808)).HasColumnType(GetDbType(q.yx(544635132))).IsRequired();
            // Name, Type and TypeHandlerVersion are all required and limited to 255 characters, so
            // null or longer values fail Entity Framework validation when changes are saved.
            Property(x => x.Name).HasColumnName(q.yx(544606302)).HasColumnType(GetDbType(q.yx(544634934))).IsRequired().HasMaxLength(255);
            Property(x => x.Type).HasColumnName(q.yx(544606881)).HasColumnType(GetDbType(q.yx(544634934))).IsRequired().HasMaxLength(255);
            Property(x => x.TypeHandlerVersion).HasColumnName(q.yx(544619059)).HasColumnType(GetDbType(q.yx(544634934))).IsRequired().HasMaxLength(255);
            Property(x => x.IsAutoUpgradeMinorVersionEnabled).HasColumnName(q.yx(544619670)).HasColumnType(GetDbType(q.yx(544634903))).IsRequired();
            Property(x => x.PublisherName).HasColumnName(q.yx(544619711)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(100);
            Property(x => x.ProvisioningState).HasColumnName(q.yx(544613143)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(50);
        }
    }
}
