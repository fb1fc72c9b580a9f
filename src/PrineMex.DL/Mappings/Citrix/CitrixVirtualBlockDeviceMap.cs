/*
 * Maps the CitrixVirtualBlockDevice entity to a database table with the Entity Framework fluent
 * API. Both constructors end in the schema-taking one, which names the table and each column
 * through Naming and gives every column its SQL type, nullability and, for text, a maximum length.
 * DeviceId is the database-generated key, GuestId is the only other required column, and
 * VirtualBlockDeviceUuid is left out of the table.
 */
using PrineMex.Domain.Citrix;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace PrineMex.DL.Mappings.Citrix
{
    public class CitrixVirtualBlockDeviceMap
        : LsEntityTypeConfiguration<CitrixVirtualBlockDevice>
    {
        #region Constructor
        /// <summary>
        /// Uses cValues.dbo as the schema when none is given, so both constructors build the same
        /// mapping apart from the schema.
        /// </summary>
        public CitrixVirtualBlockDeviceMap()
            : this(cValues.dbo)
        {

        }

        public CitrixVirtualBlockDeviceMap(string schema)
        {
            // Table and column names come from Naming rather than literals, so changing those
            // helpers renames the table and columns this mapping expects.
            this.ToTable(Naming.GetTableName<CitrixVirtualBlockDevice>(), schema);

            this.HasKey(t => t.DeviceId);

            // As an identity column, the database assigns DeviceId on insert and Entity Framework
            // reads it back after SaveChanges, so a value set on a new entity is not what gets
            // stored.
            this.Property(t => t.DeviceId)
                .HasColumnName(Naming.GetColumnName<CitrixVirtualBlockDevice>(o => o.DeviceId))
                .HasColumnType(GetDbType(cValues.INT))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // GuestId is required, so a save fails if no value reaches the column, while every
            // later column may be null.
            this.Property(t => t.GuestId)
                .HasColumnName(Naming.GetColumnName<CitrixVirtualBlockDevice>(o => o.GuestId))
                .HasColumnType(GetDbType(cValues.INT))
                .IsRequired();

            this.Property(t => t.Bootable)
                .HasColumnName(Naming.GetColumnName<CitrixVirtualBlockDevice>(o => o.Bootable))
                .HasColumnType(GetDbType(cValues.BIT))
                .IsOptional();

            this.Property(t => t.CurrentlyAttached)
                .HasColumnName(Naming.GetColumnName<CitrixVirtualBlockDevice>(o => o.CurrentlyAttached))
                .HasColumnType(GetDbType(cValues.BIT))
                .IsOptional();

            // Each text column is nvarchar with its own HasMaxLength, here 50, and longer strings
            // do not fit the column.
            this.Property(t => t.Device)
                .HasColumnName(Naming.GetColumnName<CitrixVirtualBlockDevice>(o => o.Device))
                .HasColumnType(GetDbType(cValues.NVARCHAR))
                .IsOptional()
                .HasMaxLength(50);

            this.Property(t => t.Empty)
                .HasColumnName(Naming.GetColumnName<CitrixVirtualBlockDevice>(o => o.Empty))
                .HasColumnType(GetDbType(cValues.BIT))
                .IsOptional();

            this.Property(t => t.Mode)
                .HasColumnName(Naming.GetColumnName<CitrixVirtualBlockDevice>(o => o.Mode))
                .HasColumnType(GetDbType(cValues.NVARCHAR))
                .IsOptional()
                .HasMaxLength(50);

            // The free-form QoS, runtime and status text columns get 300 characters and
            // QosAlgorithmType gets 100, more room than the short identifying strings such as
            // Device, Mode and Type.
            this.Property(t => t.QosAlgorithmParameters)
                .HasColumnName(Naming.GetColumnName<CitrixVirtualBlockDevice>(o => o.QosAlgorithmParameters))
                .HasColumnType(GetDbType(cValues.NVARCHAR))
                .IsOptional()
                .HasMaxLength(300);

            this.Property(t => t.QosAlgorithmType)
                .HasColumnName(Naming.GetColumnName<CitrixVirtualBlockDevice>(o => o.QosAlgorithmType))
                .HasColumnType(GetDbType(cValues.NVARCHAR))
                .IsOptional()
                .HasMaxLength(100);

            this.Property(t => t.QosSupportedAlgorithms)
                .HasColumnName(Naming.GetColumnName<CitrixVirtualBlockDevice>(o => o.QosSupportedAlgorithms))
                .HasColumnType(GetDbType(cValues.NVARCHAR))
                .IsOptional()
                .HasMaxLength(300);

            this.Property(t => t.RuntimeProperties)
                .HasColumnName(Naming.GetColumnName<CitrixVirtualBlockDevice>(o => o.RuntimeProperties))
                .HasColumnType(GetDbType(cValues.NVARCHAR))
                .IsOptional()
                .HasMaxLength(300);

            // StatusCode is the only column mapped as BIGINT, while the key and GuestId use INT.
            this.Property(t => t.StatusCode)
                .HasColumnName(Naming.GetColumnName<CitrixVirtualBlockDevice>(o => o.StatusCode))
                .HasColumnType(GetDbType(cValues.BIGINT))
                .IsOptional();

            this.Property(t => t.StatusDetails)
                .HasColumnName(Naming.GetColumnName<CitrixVirtualBlockDevice>(o => o.StatusDetails))
                .HasColumnType(GetDbType(cValues.NVARCHAR))
                .IsOptional()
                .HasMaxLength(300);

            this.Property(t => t.StorageLock)
                .HasColumnName(Naming.GetColumnName<CitrixVirtualBlockDevice>(o => o.StorageLock))
                .HasColumnType(GetDbType(cValues.BIT))
                .IsOptional();

            this.Property(t => t.Type)
                .HasColumnName(Naming.GetColumnName<CitrixVirtualBlockDevice>(o => o.Type))
                .HasColumnType(GetDbType(cValues.NVARCHAR))
                .IsOptional()
                .HasMaxLength(50);

            this.Property(t => t.Unpluggable)
                .HasColumnName(Naming.GetColumnName<CitrixVirtualBlockDevice>(o => o.Unpluggable))
                .HasColumnType(GetDbType(cValues.BIT))
                .IsOptional();

            // UserDevice gets 150 characters, three times the 50 given to Device, Mode and Type.
            this.Property(t => t.UserDevice)
                .HasColumnName(Naming.GetColumnName<CitrixVirtualBlockDevice>(o => o.UserDevice))
                .HasColumnType(GetDbType(cValues.NVARCHAR))
                .IsOptional()
                .HasMaxLength(150);

            // VirtualBlockDeviceUuid has no column, so Entity Framework never saves it and never
            // fills it when loading rows.
            this.Ignore(o => o.VirtualBlockDeviceUuid);
        }
        #endregion
    }
}
