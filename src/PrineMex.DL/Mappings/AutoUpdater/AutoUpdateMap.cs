/*
 * Maps the AutoUpdate entity to the AutoUpdate table in the Rest schema, or in a schema the caller
 * passes in. It follows the same fluent pattern: each property gets a column name, a type from
 * GetDbType, and its required or length rules.
 */
namespace PrineMex.DL.Mappings.AutoUpdater
{
    using System.ComponentModel.DataAnnotations.Schema;

    using PrineMex.Domain.AutoUpdater;

    public class AutoUpdateMap : LsEntityTypeConfiguration<AutoUpdate>
    {
        #region Constructor
        public AutoUpdateMap() : this("Rest") { }
        public AutoUpdateMap(string schema)
        {
            this.ToTable("AutoUpdate", schema);
            this.HasKey(m => m.Id);

            this.Property(m => m.Id).HasColumnName("AUH_ID").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // The VersionInternal property is what gets stored in the AUH_Version column, which
            // holds at most 20 characters.
            this.Property(m => m.VersionInternal).HasColumnName("AUH_Version").HasColumnType(GetDbType("string")).IsRequired().HasMaxLength(20);
            this.Property(m => m.Severity).HasColumnName("AU_Severity").HasColumnType(GetDbType("int")).IsRequired();
            // ZipFile is marked neither required nor optional, so its nullability follows EF's
            // convention for its CLR type, and IsMaxLength removes any size cap.
            this.Property(m => m.ZipFile).HasColumnName("AU_ZipFile").HasColumnType(GetDbType("binary")).IsMaxLength();
            this.Property(m => m.IsValid).HasColumnName("AU_IsValid").HasColumnType(GetDbType("bool")).IsRequired();
            this.Property(m => m.SpaceRequiredMb).HasColumnName("AU_SpaceRequiredMb").HasColumnType(GetDbType("int")).IsRequired();
            this.Property(m => m.Description).HasColumnName("AU_Description").HasColumnType(GetDbType("string")).IsRequired().IsMaxLength();
            this.Property(m => m.IsManualInstallationRequired).HasColumnName("AU_IsManualInstallationRequired").HasColumnType(GetDbType("bool")).IsRequired();
        }
        #endregion

    }
}
