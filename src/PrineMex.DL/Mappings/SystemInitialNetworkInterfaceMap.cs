/*
 * Maps the SystemInitialNetworkInterface entity onto the table of the same name in a given schema,
 * with dbo as the default. Several properties are stored under different column names: IpStart
 * goes to IpFrom, IpEnd to IpTo, IpSubnet to Subnet, IpMachine to Machine, MacAddress to Mac and
 * LastChanged to dateLastChanged. Column types come from GetDbType with an enum value instead of
 * literal type strings.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class SystemInitialNetworkInterfaceMap : LsEntityTypeConfiguration<SystemInitialNetworkInterface>
    {
        /// <summary>
        /// Both constructors end in the schema overload, so the whole mapping is configured in one
        /// place.
        /// </summary>
        public SystemInitialNetworkInterfaceMap() : this("dbo")
        {
            
        }

        public SystemInitialNetworkInterfaceMap(string schema)
        {
            this.ToTable("SystemInitialNetworkInterface", schema);
            this.HasKey(x => x.Id);
            // In the table the key column is SystemInitialNetworkInterfaceId, and the database
            // fills it on insert.
            this.Property(t => t.Id).HasColumnName("SystemInitialNetworkInterfaceId").HasColumnType(GetDbType(Enum.SqlDbType.Int)).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.Name).HasColumnName("Name").HasColumnType(GetDbType(Enum.SqlDbType.NVarChar)).IsOptional().HasMaxLength(300);
            this.Property(t => t.Description).HasColumnName("Description").HasColumnType(GetDbType(Enum.SqlDbType.NVarChar)).IsOptional().HasMaxLength(450);
            // The range bounds are nvarchar(50), so any ordering done on them in SQL compares
            // text, not addresses.
            this.Property(t => t.IpStart).HasColumnName("IpFrom").HasColumnType(GetDbType(Enum.SqlDbType.NVarChar)).IsOptional().HasMaxLength(50);
            this.Property(t => t.IpEnd).HasColumnName("IpTo").HasColumnType(GetDbType(Enum.SqlDbType.NVarChar)).IsOptional().HasMaxLength(50);
            this.Property(t => t.IpSubnet).HasColumnName("Subnet").HasColumnType(GetDbType(Enum.SqlDbType.NVarChar)).IsOptional().HasMaxLength(50);
            this.Property(t => t.IpMachine).HasColumnName("Machine").HasColumnType(GetDbType(Enum.SqlDbType.NVarChar)).IsOptional().HasMaxLength(50);
            // Despite its name, this is a plain optional text column, and no relationship is
            // configured for it in this map.
            this.Property(t => t.SystemInterfaceId).HasColumnName("SystemInterfaceId").HasColumnType(GetDbType(Enum.SqlDbType.NVarChar)).IsOptional().HasMaxLength(50);
            // A 17-character colon-separated MAC such as 00:1A:2B:3C:4D:5E fits within the
            // 20-character limit.
            this.Property(t => t.MacAddress).HasColumnName("Mac").HasColumnType(GetDbType(Enum.SqlDbType.NVarChar)).IsOptional().HasMaxLength(20);
            // Only this column and dateLastChanged are required besides the key, and they are also
            // the only non-text columns apart from the key.
            this.Property(t => t.EnabledForAssetRadar).HasColumnName("enabledForAssetRadar").HasColumnType(GetDbType(Enum.SqlDbType.Bit)).IsRequired();
            this.Property(t => t.LastChanged).HasColumnName("dateLastChanged").HasColumnType(GetDbType(Enum.SqlDbType.DateTime2)).IsRequired();
            this.Property(t => t.ScanServer).HasColumnName("ScanServer").HasColumnType(GetDbType(Enum.SqlDbType.NVarChar)).IsOptional().HasMaxLength(150);
            this.Property(t => t.CloudId).HasColumnName("CloudId").HasColumnType(GetDbType(Enum.SqlDbType.NVarChar)).IsOptional().HasMaxLength(128);
        }
    }
}
