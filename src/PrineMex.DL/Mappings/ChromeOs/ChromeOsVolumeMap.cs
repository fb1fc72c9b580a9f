/*
 * Maps the ChromeOsVolume entity to the tsysChromeOsVolume table through Entity Framework fluent
 * configuration, setting each column's name, database type, length and whether it is required.
 */
namespace PrineMex.DL.Mappings.ChromeOs
{
    using System.ComponentModel.DataAnnotations.Schema;

    using PrineMex.Domain.ChromeOs;

    public class ChromeOsVolumeMap : LsEntityTypeConfiguration<ChromeOsVolume>
    {
        /// <summary>
        /// Callers that pass no schema get dbo by delegating to the schema constructor.
        /// </summary>
        public ChromeOsVolumeMap() : this("dbo") { }

        public ChromeOsVolumeMap(string schema)
        {
            // Table
            this.ToTable("tsysChromeOsVolume", schema);
            
            // Id is an identity column, so the database assigns it on insert.
            this.HasKey(m => m.Id);
            // Primary Key
            this.Property(m => m.Id)
                .HasColumnName("id")
                .HasColumnType(GetDbType(DbTypeEnum.Int))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Foreign Key
            this.Property(m => m.ChromeOsId).HasColumnName("chromeOsId").HasColumnType(GetDbType(DbTypeEnum.Int)).IsRequired();

            // Properties

            this.Property(m => m.VolumeId).HasColumnName("volumeId").HasColumnType(GetDbType(DbTypeEnum.NVarChar)).HasMaxLength(100).IsRequired();

            // Free Space
            this.Property(m => m.StorageFree).HasColumnName("storageFree").HasColumnType(GetDbType(DbTypeEnum.BigInt));
            // Total Size
            this.Property(m => m.StorageTotal).HasColumnName("storageTotal").HasColumnType(GetDbType(DbTypeEnum.BigInt));
            // Last Change Date
            this.Property(m => m.LastChanged).HasColumnName("lastChange").HasColumnType(GetDbType(DbTypeEnum.DateTime)).IsRequired();
        }
    }
}
