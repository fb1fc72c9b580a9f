/*
 * Maps the AutoUpdateHistory entity to the AutoUpdateHistory table through the fluent
 * configuration inherited from LsEntityTypeConfiguration. Each property gets an AUH_ column name,
 * a column type from GetDbType, and its nullability and length. The parameterless constructor puts
 * the table in the Rest schema, and the other constructor takes the schema from the caller.
 */
namespace PrineMex.DL.Mappings.AutoUpdater
{
    using System.ComponentModel.DataAnnotations.Schema;

    using PrineMex.Domain.AutoUpdater;


    public class AutoUpdateHistoryMap : LsEntityTypeConfiguration<AutoUpdateHistory>
    {
        #region Constructor
        public AutoUpdateHistoryMap() : this("Rest") { }
        public AutoUpdateHistoryMap(string schema)
        {
            this.ToTable("AutoUpdateHistory", schema);
            this.HasKey(m => m.Id);

            // Id is an identity column, so the database assigns it on insert and any value set
            // beforehand is not written.
            this.Property(m => m.Id).HasColumnName("AUH_ID").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(m => m.InstallationDate).HasColumnName("AUH_InstallationDate").HasColumnType(GetDbType("DateTime")).IsRequired();
            this.Property(m => m.Status).HasColumnName("AUH_Status").HasColumnType(GetDbType("int")).IsRequired();
            this.Property(m => m.ScanServerName).HasColumnName("AUH_ScanServerName").HasColumnType(GetDbType("string")).IsRequired().HasMaxLength(60);
            // Description has no length cap, set by IsMaxLength, yet it must be present, while the
            // version columns hold at most 20 characters.
            this.Property(m => m.Description).HasColumnName("AUH_Description").HasColumnType(GetDbType("string")).IsRequired().IsMaxLength();
            this.Property(m => m.Version).HasColumnName("AUH_Version").HasColumnType(GetDbType("string")).IsRequired().HasMaxLength(20);
            this.Property(m => m.IsSentToApi).HasColumnName("AUH_IsSentToApi").HasColumnType(GetDbType("bool")).IsRequired();
            // These last three columns are the only optional ones in this table, so a row may
            // leave them null.
            this.Property(m => m.PreviousVersion).HasColumnName("AUH_PreviousVersion").HasColumnType(GetDbType("string")).HasMaxLength(20).IsOptional();
            this.Property(m => m.OsBuildNumber).HasColumnName("AUH_OsBuildNumber").HasColumnType(GetDbType("string")).HasMaxLength(200).IsOptional();
            this.Property(m => m.InstallationFeedbackMessage).HasColumnName("AUH_InstallationFeedbackMessage").HasColumnType(GetDbType("binary")).IsOptional();

        }
        #endregion
    }
}
