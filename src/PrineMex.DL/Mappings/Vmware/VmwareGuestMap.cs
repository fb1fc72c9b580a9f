/*
 * Configures how Entity Framework stores VirtualMachine entities: one table named after the type,
 * in a schema the caller passes or in the core schema by default. The constructor first declares
 * the key, then each column's name, type, nullability and length. It then sets up the links to
 * snapshots, host, network devices and asset, and lists the properties that get no column. Column
 * names come from nameof, so renaming a property also renames its column and needs a matching
 * database change.
 */
using System;
using PrineMex.Domain;
using PrineMex.Domain.vCenter;

namespace PrineMex.DL.Mappings.Vmware
{
    public class VmwareGuestMap : LsEntityTypeConfiguration<VirtualMachine>
    {
        /// <summary>
        /// Passes the core schema on to the other constructor, so a mapping built without an
        /// argument puts the table in that schema.
        /// </summary>
        public VmwareGuestMap() : this(Constants.CoreSchemaName) { }

        public VmwareGuestMap(string schema)
        {
            // nameof makes the table name the type name, "VirtualMachine", which follows any
            // rename of the class.
            ToTable(nameof(VirtualMachine), schema);
            
            HasKey(e => e.Id);
            
            // With Identity the database assigns Id on insert, so a key set in code before saving
            // is not what gets stored.
            Property(e => e.Id).HasColumnName(nameof(VirtualMachine.Id)).HasColumnType(GetDbType("int")).IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            Property(e => e.AssetId).HasColumnName(nameof(VirtualMachine.AssetId)).HasColumnType(GetDbType("int")).IsOptional();

            Property(e => e.ConfigName).HasColumnName(nameof(VirtualMachine.ConfigName)).HasColumnType(GetDbType("nvarchar")).IsRequired().HasMaxLength(255);

            Property(e => e.NumCpu).HasColumnName(nameof(VirtualMachine.NumCpu)).HasColumnType(GetDbType("int")).IsOptional();

            Property(e => e.IsRunning).HasColumnName(nameof(VirtualMachine.IsRunning)).HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            Property(e => e.ToolsRunningStatus).HasColumnName(nameof(VirtualMachine.ToolsRunningStatus)).HasColumnType(GetDbType("tinyint")).IsOptional();
            Property(e => e.ToolsVersion).HasColumnName(nameof(VirtualMachine.ToolsVersion)).HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            Property(e => e.ToolsVersionStatus).HasColumnName(nameof(VirtualMachine.ToolsVersionStatus)).HasColumnType(GetDbType("tinyint")).IsOptional();
            Property(e => e.ToolsStatus).HasColumnName(nameof(VirtualMachine.ToolsStatus)).HasColumnType(GetDbType("tinyint")).IsOptional();
            Property(e => e.HostId).HasColumnName(nameof(VirtualMachine.HostId)).HasColumnType(GetDbType("int")).IsOptional();

            Property(e => e.MacAddress).HasColumnName(nameof(VirtualMachine.MacAddress)).HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            Property(e => e.InternalKey).HasColumnName(nameof(VirtualMachine.InternalKey)).HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(256);
            Property(e => e.EsxiKey).HasColumnName(nameof(VirtualMachine.EsxiKey)).HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            Property(e => e.BootTime).HasColumnName(nameof(VirtualMachine.BootTime)).HasColumnType(GetDbType("datetime")).IsOptional();
            Property(e => e.GuestId).HasColumnName(nameof(VirtualMachine.GuestId)).HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(255);
            Property(e => e.GuestFullName).HasColumnName(nameof(VirtualMachine.GuestFullName)).HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(255);
            Property(e => e.HostName).HasColumnName(nameof(VirtualMachine.HostName)).HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(255);
            Property(e => e.Version).HasColumnName(nameof(VirtualMachine.Version)).HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            Property(e => e.Ipv4Address).HasColumnName(nameof(VirtualMachine.Ipv4Address)).HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            // Precision 18 with scale 0 keeps no fractional part, so the column holds only whole
            // megabytes.
            Property(e => e.MemorySizeMb).HasColumnName(nameof(VirtualMachine.MemorySizeMb)).HasColumnType(GetDbType("decimal")).IsOptional().HasPrecision(18, 0);
            Property(e => e.NumEthernetCards).HasColumnName(nameof(VirtualMachine.NumEthernetCards)).HasColumnType(GetDbType("int")).IsOptional();
            Property(e => e.NumVirtualDisks).HasColumnName(nameof(VirtualMachine.NumVirtualDisks)).HasColumnType(GetDbType("int")).IsOptional();
            // 36 characters is exactly a GUID in hyphenated text form: 32 hex digits plus 4
            // hyphens. InstanceUuid below uses the same limit.
            Property(e => e.Uuid).HasColumnName(nameof(VirtualMachine.Uuid)).HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(36);
            Property(e => e.InstanceUuid).HasColumnName(nameof(VirtualMachine.InstanceUuid)).HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(36);
            Property(e => e.UnsharedStorage).HasColumnName(nameof(VirtualMachine.UnsharedStorage)).HasColumnType(GetDbType("bigint")).IsOptional();
            Property(e => e.DatastoreClusterDrsVmOverrideId).HasColumnName(nameof(VirtualMachine.DatastoreClusterDrsVmOverrideId)).HasColumnType(GetDbType("int")).IsOptional();
            Property(e => e.AssetType).HasColumnName(nameof(VirtualMachine.AssetType)).HasColumnType(GetDbType("int")).IsOptional();

            
            // Relationships
            
            HasMany(e => e.Snapshots).WithRequired().HasForeignKey(x => x.GuestId);
            // Host is optional: a null HostId means no host. Naming the host's VirtualMachines
            // collection makes both sides one relationship rather than two.
            HasOptional(e => e.Host).WithMany(y => y.VirtualMachines).HasForeignKey(b => b.HostId);
            // Each network device requires a virtual machine. Because cascade delete is off, the
            // database rejects deleting a virtual machine while devices still reference it, so
            // remove those devices first.
            HasMany(e => e.NetworkDevices).WithRequired().HasForeignKey(vgn => vgn.VirtualMachineId).WillCascadeOnDelete(false);
            // No inverse navigation and no foreign key are named here, so Entity Framework's
            // conventions decide which column links the asset.
            HasOptional(e => e.Asset);
            
            // Ignored properties get no column: they are never loaded or saved, and
            // LINQ-to-Entities queries cannot filter or sort on them.
            Ignore(e => e.AssetMacAddresses);
            Ignore(e => e.DomainName);
            Ignore(e => e.Fqdn);
            Ignore(e => e.IsExcluded);
        }
    }
}
