/*
 * Maps the VirtualMachineExtension domain type to a table in a chosen schema: an identity integer
 * key, a required virtual machine id, and three optional text columns of up to 255 characters. The
 * parameterless constructor fixes the schema, and no relationships or ignored properties are
 * configured.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using PrineMex.Domain.AzureScanning;


namespace PrineMex.DL.Mappings.Azure
{
    public class VirtualMachineExtensionMap : LsEntityTypeConfiguration<VirtualMachineExtension>
    {
        /// <summary>
        /// Uses the same fixed schema value as SubnetMap's parameterless constructor.
        /// </summary>
        public VirtualMachineExtensionMap()
            : this(PrineMex.Utilities.q.yx(544606364))
        {
        }

        public VirtualMachineExtensionMap(string schema)
        {
            // Table & Column Mappings
            this.ToTable(PrineMex.Utilities.q.yx(544619021), schema);

            this.HasKey(t => t.Id);
            this.Property<int>(t => t.Id).HasColumnName(PrineMex.Utilities.q.yx(544612679)).HasColumnType(this.GetDbType(PrineMex.Utilities.q.yx(544635132))).IsRequired().HasDatabaseGeneratedOption(new DatabaseGeneratedOption?(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity));
            // Only the id value is stored, because this mapping declares no navigation property
            // for the virtual machine.
            this.Property<int>(t => t.AzureVirtualMachineId).HasColumnName(PrineMex.Utilities.q.yx(544613876)).HasColumnType(this.GetDbType(PrineMex.Utilities.q.yx(544635132))).IsRequired();

            this.Property(t => t.Name).HasColumnName(PrineMex.Utilities.q.yx(544606302)).HasColumnType(this.GetDbType(PrineMex.Utilities.q.yx(544634934))).IsOptional().HasMaxLength(255);
            this.Property(t => t.Type).HasColumnName(PrineMex.Utilities.q.yx(544606881)).HasColumnType(this.GetDbType(PrineMex.Utilities.q.yx(544634934))).IsOptional().HasMaxLength(255);
            this.Property(t => t.TypeHandlerVersion).HasColumnName(PrineMex.Utilities.q.yx(544619059)).HasColumnType(this.GetDbType(PrineMex.Utilities.q.yx(544634934))).IsOptional().HasMaxLength(255);




        }
    }
}
