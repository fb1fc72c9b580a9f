/*
 * Maps the SnmpInfo entity onto a table named "SnmpInfo" in a configurable schema, with one fluent
 * call chain per property. Each chain sets the column name and a column type that the inherited
 * GetDbType resolves from a logical type name. It also marks the column required or optional and,
 * where given, sets a length or precision. The parameterless constructor only forwards the default
 * schema "jlo" to the schema constructor, so all the mapping lives in one place.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class SnmpInfoMap : LsEntityTypeConfiguration<SnmpInfo>
    {
        /// <summary>
        /// Used when no schema is supplied; it delegates to the schema overload so both paths build
        /// the same mapping.
        /// </summary>
        public SnmpInfoMap()
            : this("jlo") 
        {
        }

        /// <summary>
        /// The schema argument only picks where the table lives; every property setting below is
        /// the same whatever schema is passed.
        /// </summary>
        public SnmpInfoMap(string schema)
        {
            // Primary Key
            this.ToTable("SnmpInfo", schema);
            // SnmpInfoID is the only key. Because it is marked Identity below, the database
            // assigns it on insert, and a value set in code before saving is not written.
            this.HasKey(t => t.SnmpInfoID);

            // Properties
            this.Property(t => t.SnmpInfoID)
                .HasColumnName("SnmpInfoID")
                .HasColumnType(GetDbType("int"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // AssetID is required and uses the same "header" logical type as the asset columns in
            // SoftwareMap. No relationship is declared in this map, so no foreign key is
            // configured for it here.
            this.Property(t => t.AssetID)
                .HasColumnName("AssetID")
                .HasColumnType(GetDbType("header"))
                .IsRequired();

            this.Property(t => t.IfIndex)
                .HasColumnName("IfIndex")
                .HasColumnType(GetDbType("header"))
                .IsOptional();

            this.Property(t => t.IfDescription)
                .HasColumnName("IfDescription")
                .HasColumnType(GetDbType("headerShort"))
                .HasMaxLength(255)
                .IsOptional();

            // IfType, IfMtu and IfSpeed share the "commission" type with precision 18 and scale 0,
            // so they hold whole numbers of up to 18 digits with nothing after the decimal point.
            this.Property(t => t.IfType)
                .HasColumnName("IfType")
                .HasColumnType(GetDbType("commission"))
                .HasPrecision(18, 0)
                .IsOptional();

            this.Property(t => t.IfMtu)
                .HasColumnName("IfMtu")
                .HasColumnType(GetDbType("commission"))
                .HasPrecision(18, 0)
                .IsOptional();

            this.Property(t => t.IfSpeed)
                .HasColumnName("IfSpeed")
                .HasColumnType(GetDbType("commission"))
                .HasPrecision(18, 0)
                .IsOptional();

            // IP address, mask, MAC address, port name and gateway are all capped at 50 characters
            // in the model.
            this.Property(t => t.IfIpAddress)
                .HasColumnName("IfIpAddress")
                .HasColumnType(GetDbType("headerShort"))
                .HasMaxLength(50)
                .IsOptional();

            this.Property(t => t.IfMask)
                .HasColumnName("IfMask")
                .HasColumnType(GetDbType("headerShort"))
                .HasMaxLength(50)
                .IsOptional();

            this.Property(t => t.IfMacaddress)
                .HasColumnName("IfMacaddress")
                .HasColumnType(GetDbType("headerShort"))
                .HasMaxLength(50)
                .IsOptional();

            this.Property(t => t.IfAdminstatus)
                .HasColumnName("IfAdminstatus")
                .HasColumnType(GetDbType("header"))
                .IsOptional();

            this.Property(t => t.IfOperstatus)
                .HasColumnName("IfOperstatus")
                .HasColumnType(GetDbType("header"))
                .IsOptional();

            // Lastchanged is marked Computed, so the database supplies it. The model never writes
            // it on insert or update and reads it back after a save, so setting it in code has no
            // effect.
            this.Property(t => t.Lastchanged)
                .HasColumnName("Lastchanged")
                .HasColumnType(GetDbType("date"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Computed);

            // Uplink is required, unlike most interface fields, so every row must carry a value
            // for it.
            this.Property(t => t.Uplink)
                .HasColumnName("Uplink")
                .HasColumnType(GetDbType("boolean"))
                .IsRequired();

            this.Property(t => t.Portname)
                .HasColumnName("Portname")
                .HasColumnType(GetDbType("headerShort"))
                .HasMaxLength(50)
                .IsOptional();

            // Vlan allows up to 2048 characters, the widest limit in this map. The other string
            // columns here stop at 255 or 50.
            this.Property(t => t.Vlan)
                .HasColumnName("Vlan")
                .HasColumnType(GetDbType("headerShort"))
                .HasMaxLength(2048)
                .IsOptional();

            this.Property(t => t.IfName)
                .HasColumnName("IfName")
                .HasColumnType(GetDbType("headerShort"))
                .HasMaxLength(255)
                .IsOptional();

            this.Property(t => t.IfAlias)
                .HasColumnName("IfAlias")
                .HasColumnType(GetDbType("headerShort"))
                .HasMaxLength(255)
                .IsOptional();

            this.Property(t => t.DefaultGateway)
                .HasColumnName("DefaultGateway")
                .HasColumnType(GetDbType("headerShort"))
                .HasMaxLength(50)
                .IsOptional();

        }
    }
}
