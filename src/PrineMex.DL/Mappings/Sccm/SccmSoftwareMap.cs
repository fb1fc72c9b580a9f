/*
 * Maps the SccmSoftware entity to the SccmSoftware table with the Entity Framework fluent API. It
 * sets column names, types, nullability and lengths, and ties each software row to one required
 * SccmAsset.
 */
using PrineMex.Domain.Sccm;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings.Sccm
{
    public class SccmSoftwareMap : LsEntityTypeConfiguration<SccmSoftware>
    {
        /// <summary>
        /// The parameterless constructor uses the AppConstants.SCHEMA_WEB schema.
        /// </summary>
        public SccmSoftwareMap() : this(AppConstants.SCHEMA_WEB)
        {
        }

        public SccmSoftwareMap(string schema)
        {
            // Table & Column Mappings
            this.ToTable("SccmSoftware", schema);
            this.HasKey(t => t.Id);

            //Properties
            this.Property(t => t.Id).HasColumnName("Id").IsRequired().HasColumnType(GetDbType(AppConstants.DBTYPE_INT)).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Because the relationship below is required, each software row must reference an
            // asset. Deleting that asset also deletes all of its software rows.
            this.Property(t => t.SccmAssetId).HasColumnName("SccmAssetID").IsRequired().HasColumnType(GetDbType(AppConstants.DBTYPE_INT));
            // DisplayName is required and limited to 500 characters. Saving a longer or missing
            // value fails validation.
            this.Property(t => t.DisplayName).HasColumnName("DisplayName").IsRequired().HasColumnType(GetDbType(AppConstants.DBTYPE_NVARCHAR)).HasMaxLength(500);
            this.Property(t => t.Version).HasColumnName("CurrentVersion").IsOptional().HasColumnType(GetDbType(AppConstants.DBTYPE_NVARCHAR)).HasMaxLength(25);
            this.Property(t => t.Publisher).HasColumnName("Publisher").IsOptional().HasColumnType(GetDbType(AppConstants.DBTYPE_NVARCHAR)).HasMaxLength(100);
            // InstallDate is optional, so the column accepts NULL when no install date is known.
            this.Property(t => t.InstallDate).HasColumnName("InstallDate").IsOptional().HasColumnType(GetDbType(AppConstants.DBTYPE_DATETIME));
            // Is64Bit is required and stored as a bit column.
            this.Property(t => t.Is64Bit).HasColumnName("Is64Bit").IsRequired().HasColumnType(GetDbType(AppConstants.DBTYPE_BIT));

            // Relationships
            this.HasRequired(t => t.SccmAsset)
                .WithMany(t => t.SccmSoftwares)
                .HasForeignKey(d => d.SccmAssetId).WillCascadeOnDelete(true);

        }
    }
}
