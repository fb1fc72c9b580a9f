/*
 * Configures how the VmssInstance entity is stored, with Entity Framework's fluent API: its table
 * and schema, identity key, column names and types, required or optional columns, and maximum
 * string lengths. The Tags property is left out of the mapping, and TagsInternal is written to the
 * tags column instead.
 */
using PrineMex.Domain.AzureScanning;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings.Azure
{
    public class VmssInstanceMap : LsEntityTypeConfiguration<VmssInstance>
    {
        /// <summary>
        /// The parameterless constructor passes EntityMapping.AzureSchema to the schema overload,
        /// so all of the mapping is defined in one place.
        /// </summary>
        public VmssInstanceMap()
            : this(EntityMapping.AzureSchema)
        {
        }

        /// <summary>
        /// The schema argument lets the same mapping place the table in a schema other than the
        /// default Azure one.
        /// </summary>
        public VmssInstanceMap(string schema)
        {

            base.ToTable(EntityMapping.T_AzureVmssInstance, schema);

            base.HasKey(s => s.Id);

            // The database generates Id on insert as an identity column, so new instances get
            // their key only after they are saved.
            base.Property(s => s.Id)
                .HasColumnName(EntityMapping.C_Id)
                .HasColumnType(GetDbType(EntityMapping.T_Int))
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Stored as a required int column; no navigation property or relationship to a scale
            // set is configured here.
            base.Property(s => s.VirtualMachineScaleSetId)
                   .HasColumnName(EntityMapping.C_VirtualMachineScaleSetId)
                   .HasColumnType(GetDbType(EntityMapping.T_Int))
                  .IsRequired();

            base.Property(s => s.Name)
                   .HasColumnName(EntityMapping.C_Name)
                   .HasColumnType(GetDbType(EntityMapping.T_Str))
                  .IsOptional()
                  .HasMaxLength(100);

            base.Property(s => s.Region)
                   .HasColumnName(EntityMapping.C_Region)
                   .HasColumnType(GetDbType(EntityMapping.T_Str))
                  .IsOptional()
                  .HasMaxLength(50);

            // The tags column holds the TagsInternal string, capped at 2000 characters.
            base.Property(s => s.TagsInternal)
                   .HasColumnName(EntityMapping.C_Tags)
                   .HasColumnType(GetDbType(EntityMapping.T_Str))
                  .IsOptional()
                  .HasMaxLength(2000);

            base.Property(s => s.ProvisioningState)
                   .HasColumnName(EntityMapping.C_ProvisioningState)
                   .HasColumnType(GetDbType(EntityMapping.T_Str))
                  .IsOptional()
                  .HasMaxLength(50);

            base.Property(s => s.InstanceId)
                   .HasColumnName(EntityMapping.C_InstanceId)
                   .HasColumnType(GetDbType(EntityMapping.T_Str))
                  .IsOptional()
                  .HasMaxLength(100);

            // The three boolean flags are required, so their columns are non-nullable.
            base.Property(s => s.IsLatestScaleSetUpdateApplied)
                   .HasColumnName(EntityMapping.C_IsLatestScaleSetUpdateApplied)
                   .HasColumnType(GetDbType(EntityMapping.T_Bool))
                  .IsRequired();

            base.Property(s => s.IsBootDiagnosticEnabled)
                   .HasColumnName(EntityMapping.C_IsBootDiagnosticsEnabled)
                   .HasColumnType(GetDbType(EntityMapping.T_Bool))
                  .IsRequired();

            base.Property(s => s.IsManagedDiskEnabled)
                   .HasColumnName(EntityMapping.C_IsManagedDiskEnabled)
                   .HasColumnType(GetDbType(EntityMapping.T_Bool))
                  .IsRequired();

            base.Property(s => s.PowerState)
                   .HasColumnName(EntityMapping.C_PowerState)
                   .HasColumnType(GetDbType(EntityMapping.T_Str))
                  .IsOptional()
                  .HasMaxLength(25);

            base.Property(s => s.Size)
                   .HasColumnName(EntityMapping.C_Size)
                   .HasColumnType(GetDbType(EntityMapping.T_Str))
                  .IsOptional()
                  .HasMaxLength(50);

            // Tags is excluded from the model, so only the value in TagsInternal reaches the
            // database.
            base.Ignore(s => s.Tags);
        }

    }
}
