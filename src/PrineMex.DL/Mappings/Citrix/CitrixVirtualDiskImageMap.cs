/*
 * Configures how CitrixVirtualDiskImage entities are stored through Entity Framework's fluent
 * mapping: one table, its key, and a column name, type, nullability and length for each persisted
 * property. The parameterless constructor puts the table in the "scanning" schema, while the other
 * constructor lets a caller choose the schema, and all of the configuration runs there.
 */
using PrineMex.Domain.Citrix;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure;

namespace PrineMex.DL.Mappings.Citrix
{
    public class CitrixVirtualDiskImageMap : LsEntityTypeConfiguration<CitrixVirtualDiskImage>
    {
        /// <summary>
        /// Chains to the schema constructor, so the default and custom-schema paths share one
        /// configuration.
        /// </summary>
        public CitrixVirtualDiskImageMap() : this("scanning")
        {
        }

        public CitrixVirtualDiskImageMap(string schema)
        {
            ToTable("CitrixVirtualDiskImage", schema);
            HasKey(i => i.DiskImageId);
            // As an identity column, the id is left out of inserts, and the database-generated
            // value is read back after saving.
            Property(i => i.DiskImageId).HasColumnName("id").HasColumnType(GetDbType("int")).IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(i => i.StorageId).HasColumnName("storageId").HasColumnType(GetDbType("int")).IsRequired();
            // Only the id, StorageId and Name are required; every other mapped column accepts
            // null.
            Property(i => i.Name).HasColumnName("name").HasColumnType(GetDbType("nvarchar")).IsRequired()
                .HasMaxLength(150);
            Property(i => i.Description).HasColumnName("description").HasColumnType(GetDbType("nvarchar")).IsOptional()
                .HasMaxLength(150);

            Property(i => i.AllowCaching).HasColumnName("allowCaching").HasColumnType(GetDbType("bit")).IsOptional();
            // Property and column names differ here and on the next line (IsASnapshot to
            // isSnapshot, MetadataLatest to metadata), so raw SQL must use the column names.
            Property(i => i.IsASnapshot).HasColumnName("isSnapshot").HasColumnType(GetDbType("bit")).IsOptional();
            Property(i => i.Location).HasColumnName("location").HasColumnType(GetDbType("nvarchar")).IsOptional()
                .HasMaxLength(150);
            Property(i => i.Managed).HasColumnName("managed").HasColumnType(GetDbType("bit")).IsOptional();
            Property(i => i.MetadataLatest).HasColumnName("metadata").HasColumnType(GetDbType("bit")).IsOptional();
            Property(i => i.Missing).HasColumnName("missing").HasColumnType(GetDbType("bit")).IsOptional();
            Property(i => i.OnBoot).HasColumnName("onBoot").HasColumnType(GetDbType("nvarchar")).IsOptional()
                .HasMaxLength(50);
            Property(i => i.PhysicalUtilisation).HasColumnName("physicalUtilisation").HasColumnType(GetDbType("bigint"))
                .IsOptional();
            Property(i => i.ReadOnly).HasColumnName("readOnly").HasColumnType(GetDbType("bit")).IsOptional();
            Property(i => i.Sharable).HasColumnName("sharable").HasColumnType(GetDbType("bit")).IsOptional();
            Property(i => i.StorageLock).HasColumnName("storageLock").HasColumnType(GetDbType("bit")).IsOptional();
            Property(i => i.Tags).HasColumnName("tags").HasColumnType(GetDbType("nvarchar")).IsOptional()
                .HasMaxLength(300);
            Property(i => i.Type).HasColumnName("type").HasColumnType(GetDbType("nvarchar")).IsOptional()
                .HasMaxLength(50);
            Property(i => i.VirtualSize).HasColumnName("virtualSize").HasColumnType(GetDbType("bigint")).IsOptional();

            // Ignored properties get no column, so they are never saved and are not filled from
            // the table when entities are loaded.
            Ignore(i => i.HostUuid);
            Ignore(i => i.VirtualBlockDeviceUuids);

        }
    }
}
