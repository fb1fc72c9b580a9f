/*
 * Maps recognition prerequisite check results to the RecognitionPrerequisites table for Entity
 * Framework. Each row has an identity key, a required server name, three required int result
 * columns and a start time that the database computes.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;

namespace PrineMex.DL.Mappings.Configuration
{
    public class RecognitionPrerequisitesMap : LsEntityTypeConfiguration<RecognitionPrerequisites>
    {
        /// <summary>
        /// Passes a null schema, so ToTable falls back to the model's default schema.
        /// </summary>
        public RecognitionPrerequisitesMap() : this(null)
        {

        }

        public RecognitionPrerequisitesMap(string schema)
        {
            ToTable("RecognitionPrerequisites", schema);

            // Primary Key
            HasKey(x => x.Id);

            // Properties
            Property(x => x.Id).HasColumnName("Id").HasColumnType(DbTypes.Int)
                .IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Required and capped at 60 characters, matching the nvarchar column definition.
            Property(x => x.ServerName).HasColumnName("ServerName").HasColumnType(DbTypes.Nvarchar)
                .HasMaxLength(60).IsRequired();

            // The IsServiceUp, HasInternetAccess and HasValidRalvorixLicense results are stored as
            // int columns, whose names differ from the property names.
            Property(x => x.IsServiceUp).HasColumnName("ServiceResult")
                .HasColumnType(DbTypes.Int).IsRequired();

            Property(x => x.HasInternetAccess).HasColumnName("InternetAccessResult")
                .HasColumnType(DbTypes.Int).IsRequired();

            Property(x => x.HasValidRalvorixLicense).HasColumnName("LicenseResult")
                .HasColumnType(DbTypes.Int).IsRequired();

            // Computed means the database supplies CheckStarted. Entity Framework leaves it out of
            // inserts and updates and reads the stored value back after saving.
            Property(x => x.CheckStarted).HasColumnName("CheckStarted")
                .HasColumnType(DbTypes.DateTime).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Computed);
        }
    }
}
