/*
 * Maps the AssetCustom entity onto the tAssetCustom table through the fluent configuration base
 * class LsEntityTypeConfiguration. The parameterless constructor passes the DBO schema to the
 * schema constructor, which does all the mapping. That constructor sets the table, the key and
 * every column's name, database type, nullability and size. Each column type comes from GetDbType
 * with a DatabaseType value, so the concrete type names come from that base class.
 */
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Only holds configuration; it has no state of its own and does its work in the constructor,
    /// so a model builder must construct it before the model is built.
    /// </summary>
    public class AssetCustomMap : LsEntityTypeConfiguration<AssetCustom>
    {
        /// <summary>
        /// Chains to the schema constructor with Schema.DBO, so a caller that gives no schema gets
        /// the same mapping placed in the default schema.
        /// </summary>
        public AssetCustomMap()
            : this(Schema.DBO)
        {
        }

        /// <summary>
        /// Runs the full mapping in the given schema; no line here checks the schema argument, so
        /// whatever string is passed goes straight to ToTable.
        /// </summary>
        public AssetCustomMap(string schema)
        {
            // The table name carries no schema prefix; the schema argument alone decides where the
            // table is looked up.
            ToTable("tAssetCustom", schema);
            // Id alone is the primary key, so change tracking and lookups identify a row only by
            // this value.
            HasKey(c => c.Id);
            // Identity means the database assigns Id on insert and Entity Framework reads it back
            // afterwards, so an Id set in code before the first save is not used for the new row.
            Property(e => e.Id).HasColumnName("Id").HasColumnType(GetDbType(DatabaseType.Int)).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // AssetID is a required plain int column here; no navigation or foreign key is
            // configured in this map, so any link to another table is not declared by this class.
            Property(e => e.AssetID).HasColumnName("AssetID").HasColumnType(GetDbType(DatabaseType.Int)).IsRequired();
            Property(e => e.State).HasColumnName("State").HasColumnType(GetDbType(DatabaseType.Int)).IsRequired();
            // The DateTime columns marked IsOptional accept NULL, so the matching properties must
            // be nullable for a missing date to round-trip.
            Property(e => e.PurchaseDate).HasColumnName("PurchaseDate").HasColumnType(GetDbType(DatabaseType.DateTime)).IsOptional();
            Property(e => e.Warrantydate).HasColumnName("Warrantydate").HasColumnType(GetDbType(DatabaseType.DateTime)).IsOptional();
            Property(e => e.LastPatched).HasColumnName("LastPatched").HasColumnType(GetDbType(DatabaseType.DateTime)).IsOptional();
            Property(e => e.LastFullbackup).HasColumnName("LastFullbackup").HasColumnType(GetDbType(DatabaseType.DateTime)).IsOptional();
            Property(e => e.LastFullimage).HasColumnName("LastFullimage").HasColumnType(GetDbType(DatabaseType.DateTime)).IsOptional();
            // HasMaxLength bounds the column, and Entity Framework validation on save rejects a
            // longer value; OrderNumber, for example, allows at most 50 characters.
            Property(e => e.OrderNumber).HasColumnName("OrderNumber").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(50);
            // Comments is the one column mapped as unbounded text, using StringMax together with
            // IsMaxLength instead of a fixed length.
            Property(e => e.Comments).HasColumnName("Comments").HasColumnType(GetDbType(DatabaseType.StringMax)).IsOptional().IsMaxLength();
            Property(e => e.Location).HasColumnName("Location").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(300);
            // LocationLock is an optional Bit column next to Location; the other *Lock columns
            // follow the same optional Bit pattern beside their value columns.
            Property(e => e.LocationLock).HasColumnName("LocationLock").HasColumnType(GetDbType(DatabaseType.Bit)).IsOptional();
            Property(e => e.Building).HasColumnName("Building").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(300);
            Property(e => e.Department).HasColumnName("Department").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(300);
            Property(e => e.Branchoffice).HasColumnName("Branchoffice").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(50);
            Property(e => e.BarCode).HasColumnName("BarCode").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(100);
            Property(e => e.Manufacturer).HasColumnName("Manufacturer").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(200);
            Property(e => e.ManufacturerLock).HasColumnName("ManufacturerLock").HasColumnType(GetDbType(DatabaseType.Bit)).IsOptional();
            Property(e => e.Contact).HasColumnName("Contact").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(300);
            Property(e => e.ContactLock).HasColumnName("ContactLock").HasColumnType(GetDbType(DatabaseType.Bit)).IsOptional();
            Property(e => e.Model).HasColumnName("Model").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(200);
            Property(e => e.ModelLock).HasColumnName("ModelLock").HasColumnType(GetDbType(DatabaseType.Bit)).IsOptional();
            Property(e => e.HttpTitle).HasColumnName("HttpTitle").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(1000);
            Property(e => e.HttpServer).HasColumnName("HttpServer").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(500);
            Property(e => e.HttpsServer).HasColumnName("HttpsServer").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(500);
            Property(e => e.SnmpOid).HasColumnName("SnmpOid").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(150);
            // The property name SmtPheader differs in casing from the column SMTPheader;
            // HasColumnName fixes the database name, so renaming the property does not change the
            // column.
            Property(e => e.SmtPheader).HasColumnName("SMTPheader").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(500);
            Property(e => e.FtPheader).HasColumnName("FTPheader").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(500);
            // Lastchanged is the only required DateTime column, so every saved row must carry a
            // value for it.
            Property(e => e.Lastchanged).HasColumnName("Lastchanged").HasColumnType(GetDbType(DatabaseType.DateTime)).IsRequired();
            // The property Serialnumber maps to the differently cased column SerialNumber, and its
            // lock column follows the same casing.
            Property(e => e.Serialnumber).HasColumnName("SerialNumber").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(100);
            Property(e => e.SerialnumberLock).HasColumnName("SerialNumberLock").HasColumnType(GetDbType(DatabaseType.Bit)).IsOptional();
            // Decimal with precision 18 and scale 0 keeps up to 18 digits and no fractional part.
            Property(e => e.Printedpages).HasColumnName("Printedpages").HasColumnType(GetDbType(DatabaseType.Decimal)).IsOptional().HasPrecision(18, 0);
            Property(e => e.Printerstatus).HasColumnName("Printerstatus").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(100);
            // Custom1 to Custom20 share one shape: each is an optional string column of at most
            // 255 characters.
            Property(e => e.Custom1).HasColumnName("Custom1").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom2).HasColumnName("Custom2").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom3).HasColumnName("Custom3").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom4).HasColumnName("Custom4").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom5).HasColumnName("Custom5").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom6).HasColumnName("Custom6").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom7).HasColumnName("Custom7").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom8).HasColumnName("Custom8").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom9).HasColumnName("Custom9").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom10).HasColumnName("Custom10").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom11).HasColumnName("Custom11").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom12).HasColumnName("Custom12").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom13).HasColumnName("Custom13").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom14).HasColumnName("Custom14").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom15).HasColumnName("Custom15").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom16).HasColumnName("Custom16").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom17).HasColumnName("Custom17").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom18).HasColumnName("Custom18").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom19).HasColumnName("Custom19").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.Custom20).HasColumnName("Custom20").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.DnsName).HasColumnName("DnsName").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(500);
            // The property SshServer maps to the column SSHServer; the database name comes from
            // HasColumnName and not from the property.
            Property(e => e.SshServer).HasColumnName("SSHServer").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(255);
            Property(e => e.PurchaseDateLock).HasColumnName("PurchaseDateLock").HasColumnType(GetDbType(DatabaseType.Bit)).IsOptional();
            Property(e => e.WarrantyDateLock).HasColumnName("WarrantyDateLock").HasColumnType(GetDbType(DatabaseType.Bit)).IsOptional();
            Property(e => e.SystemSku).HasColumnName("SystemSku").HasColumnType(GetDbType(DatabaseType.String)).IsOptional().HasMaxLength(200);
            Property(e => e.PreventCleanup).HasColumnName("PreventCleanup").HasColumnType(GetDbType(DatabaseType.Bit)).IsOptional();
            Property(e => e.LockSystemSku).HasColumnName("LockSystemSku").HasColumnType(GetDbType(DatabaseType.Bit)).IsOptional();
            // DmidecodeError is the only required Bit column here; every other Bit column in this
            // map is optional, so this property cannot be NULL when the row is saved.
            Property(e => e.DmidecodeError).HasColumnName("DmidecodeError").HasColumnType(GetDbType(DatabaseType.Bit)).IsRequired();
        }
    }
}
