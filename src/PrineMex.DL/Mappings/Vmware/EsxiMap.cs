/*
 * Configures, through Entity Framework 6's fluent API, how the Esxi entity is stored as one table
 * row per host. Each scalar property gets a column name, a type resolved through the base class's
 * GetDbType, a nullability and, for strings, a maximum length. Everything runs in the constructor
 * when the model is built, so changes here alter the expected database shape. Network devices
 * refer back through an optional HostId key without cascade delete: removing a host with unloaded
 * device rows is refused by the database, while loaded ones get HostId set to null.
 */
using System;
using System.Data.Entity.ModelConfiguration;
using log4net;
using PrineMex.Domain;
using PrineMex.Domain.vCenter;
using System.Data.Entity.ModelConfiguration.Configuration;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings.Vmware
{
    /// <summary>
    /// The base type supplies GetDbType, which every column mapping below uses to resolve its type
    /// name.
    /// </summary>
    public class EsxiMap : LsEntityTypeConfiguration<Esxi>
    {
        /// <summary>
        /// Used when no schema is given, mapping the entity to dbo.Esxi.
        /// </summary>
        public EsxiMap() : this("dbo")
        {
        }

        /// <summary>
        /// The schema goes straight to ToTable, so the same mapping can target a table of this
        /// shape in another schema.
        /// </summary>
        public EsxiMap(string schema)
        {
            this.ToTable("Esxi", schema);
            // Id is the sole primary key; column EsxiId is an identity, so the database assigns it
            // on insert and a value set beforehand is not written.
            this.HasKey(x => x.Id);

            this.Property(x => x.Id).HasColumnName("EsxiId").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(x => x.AssetId).HasColumnName("AssetId").HasColumnType(GetDbType("int")).IsOptional();
            this.Property(x => x.DatacenterId).HasColumnName("DataceterId").HasColumnType(GetDbType("int")).IsOptional();
            this.Property(x => x.EsxiClusterId).HasColumnName("EsxiClusterId").HasColumnType(GetDbType("int")).IsOptional();
            // EF validates max lengths on SaveChanges by default, so a hostname over 255
            // characters fails there before any SQL is sent.
            this.Property(x => x.Hostname).HasColumnName("Hostname").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(255);
            this.Property(x => x.InternalKey).HasColumnName("InternalKey").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(256);
            this.Property(x => x.AdminDisabled).HasColumnName("AdminDisabled").HasColumnType(GetDbType("bit")).IsOptional();
            this.Property(x => x.DnsAddresses).HasColumnName("DnsAddresses").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(1024);
            this.Property(x => x.DefaultGateway).HasColumnName("DefaultGateway").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            this.Property(x => x.DomainName).HasColumnName("DomainName").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(255);
            this.Property(x => x.Dhcp).HasColumnName("Dhcp").HasColumnType(GetDbType("bit")).IsOptional();
            this.Property(x => x.ConnectionState).HasColumnName("ConnectionState").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            this.Property(x => x.PowerState).HasColumnName("PowerState").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            this.Property(x => x.BootTime).HasColumnName("BootTime").HasColumnType(GetDbType("datetime2")).IsOptional();
            this.Property(x => x.UpTime).HasColumnName("UpTime").HasColumnType(GetDbType("bigint")).IsOptional();
            this.Property(x => x.HostMaxVirtualDiskCapacity).HasColumnName("HostMaxVirtualDiskCapacity").HasColumnType(GetDbType("bigint")).IsOptional();
            this.Property(x => x.IpAddress).HasColumnName("IpAddress").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            this.Property(x => x.Port).HasColumnName("Port").HasColumnType(GetDbType("int")).IsOptional();
            this.Property(x => x.SslThumbprint).HasColumnName("SslThumbprint").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(255);
            this.Property(x => x.ManagementServerIp).HasColumnName("ManagementServerIp").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            this.Property(x => x.Vendor).HasColumnName("Vendor").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(255);
            this.Property(x => x.Model).HasColumnName("Model").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(255);
            // 36 characters fits a UUID in hyphenated 8-4-4-4-12 form (32 hex digits plus 4
            // hyphens); braces would push it to 38 and fail the length check.
            this.Property(x => x.Uuid).HasColumnName("Uuid").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(36);
            this.Property(x => x.MemorySize).HasColumnName("MemorySize").HasColumnType(GetDbType("bigint")).IsOptional();
            this.Property(x => x.CpuModel).HasColumnName("CpuModel").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(255);
            this.Property(x => x.CpuMhz).HasColumnName("CpuMhz").HasColumnType(GetDbType("int")).IsOptional();
            this.Property(x => x.CpuPackagesDescriptions).HasColumnName("CpuPackagesDescriptions").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(1024);
            this.Property(x => x.NumNics).HasColumnName("NumNics").HasColumnType(GetDbType("int")).IsOptional();
            this.Property(x => x.NumHbas).HasColumnName("NumHbas").HasColumnType(GetDbType("int")).IsOptional();
            this.Property(x => x.Serial).HasColumnName("Serial").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            this.Property(x => x.BiosVersion).HasColumnName("BiosVersion").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(255);
            this.Property(x => x.BiosDate).HasColumnName("BiosDate").HasColumnType(GetDbType("datetime2")).IsOptional();
            this.Property(x => x.NumCpuThreads).HasColumnName("NumCpuThreads").HasColumnType(GetDbType("int")).IsOptional();
            this.Property(x => x.NumCpuPackages).HasColumnName("NumCpuPackages").HasColumnType(GetDbType("int")).IsOptional();
            this.Property(x => x.NumCpuCores).HasColumnName("NumCpuCores").HasColumnType(GetDbType("int")).IsOptional();
            this.Property(x => x.Version).HasColumnName("Version").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(400);

            //Relationships
            this.HasMany(t => t.NetworkDevices).WithOptional().HasForeignKey(c => c.HostId).WillCascadeOnDelete(false);
            // Only the navigation is declared here, so any link between AssetId and Asset comes
            // from EF conventions rather than from this line.
            this.HasOptional(t => t.Asset);
            // With no inverse call, the kind of relationship and its key column come from
            // conventions and the Datastore side's own mapping.
            this.HasMany(t => t.Datastores);
            // ParentFolder is left out of the model, so EF neither stores nor loads it and it
            // keeps whatever value the entity itself sets.
            this.Ignore(t => t.ParentFolder);
        }
    }
}
