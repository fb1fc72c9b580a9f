/*
 * Maps AzureScanningFilter to the AzureScanningFilter table, in the Rest schema unless another is
 * passed. Every column is required.
 */
namespace PrineMex.DL.Mappings.Azure
{
    using System.ComponentModel.DataAnnotations.Schema;

    using PrineMex.Domain.AzureScanning;
    public class AzureScanningFilterMap : LsEntityTypeConfiguration<AzureScanningFilter>
    {

        public AzureScanningFilterMap() : this("Rest") { }
        public AzureScanningFilterMap(string schema)
        {

            this.ToTable("AzureScanningFilter", schema);
            this.HasKey(m => m.Id);

            this.Property(m => m.Id).HasColumnName("AI_ID").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // ScanningTargetId is stored as a plain int in AI_AST_ID, and this map sets up no
            // navigation or foreign-key relationship for it.
            this.Property(m => m.ScanningTargetId).HasColumnName("AI_AST_ID").HasColumnType(GetDbType("int")).IsRequired();
            this.Property(m => m.Filter).HasColumnName("AI_Filter").HasColumnType(GetDbType("string")).HasMaxLength(255).IsRequired();
            this.Property(m => m.Type).HasColumnName("AI_Type").HasColumnType(GetDbType("int")).IsRequired();
        }
    }
}
