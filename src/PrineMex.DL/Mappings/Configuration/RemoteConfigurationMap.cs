/*
 * Maps remote configuration entries, keyed by an identity Id, to the RemoteConfiguration table.
 * Category and Environment are stored as required ints, the key holds up to 50 characters and the
 * value up to 4000.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;

namespace PrineMex.DL.Mappings.Configuration
{
    public class RemoteConfigurationMap : LsEntityTypeConfiguration<RemoteConfiguration>
    {
        public RemoteConfigurationMap() : this(null)
        {
        }

        public RemoteConfigurationMap(string schema)
        {
            ToTable("RemoteConfiguration", schema);

            // Primary Key
            HasKey(x => x.Id);

            // Properties
            Property(x => x.Id).HasColumnName("Id").HasColumnType(DbTypes.Int)
                .IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(x => x.Category).HasColumnName("Category")
                .HasColumnType(DbTypes.Int).IsRequired();

            Property(x => x.Environment).HasColumnName("Environment")
                .HasColumnType(DbTypes.Int).IsRequired();

            Property(x => x.ConfigurationKey).HasColumnName("ConfigurationKey")
                .HasColumnType(DbTypes.Nvarchar).IsRequired().HasMaxLength(50);

            // The ConfigurationValue column is bound to ConfigurationValueInternal, so every read
            // and write of the stored value goes through that property.
            Property(x => x.ConfigurationValueInternal).HasColumnName("ConfigurationValue")
                .HasColumnType(DbTypes.Nvarchar).IsRequired().HasMaxLength(4000);

            // ConfigurationValue is excluded from the model, so it gets no column of its own.
            Ignore(x => x.ConfigurationValue);

            // Optional, so the column allows null for entries with no recorded change.
            Property(x => x.LastChanged).HasColumnName("LastChanged")
                .HasColumnType(DbTypes.DateTime).IsOptional();
        }
    }
}
