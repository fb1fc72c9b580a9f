/*
 * Maps SystemSerial onto the System_Serial table for Entity Framework, keyed by product name.
 * GetDbType from the base class turns each listed type name into the column type, and the default
 * schema is dbo.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class SystemSerialMap : LsEntityTypeConfiguration<SystemSerial>
    {
        public SystemSerialMap()
            : this("dbo")
        {
        }

        public SystemSerialMap(string schema)
        {
            ToTable(@"System_Serial", schema);
            // Product is not database-generated, so callers supply a distinct name of at most 255
            // characters.
            HasKey(x => x.Product);

            // Properties
            Property(x => x.Product).HasColumnName("Product").HasColumnType(GetDbType("Text")).IsRequired().HasMaxLength(255).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.Regkey).HasColumnName("Regkey").HasColumnType(GetDbType("Text")).IsRequired().HasMaxLength(400);
            Property(x => x.Enabled).HasColumnName("Enabled").HasColumnType(GetDbType("Yes/No")).IsRequired();
            // SerialId is not the key, and precision 18 with scale 0 allows whole numbers only.
            Property(x => x.SerialId).HasColumnName("SerialID").HasColumnType(GetDbType("Number")).IsRequired().HasPrecision(18, 0);
            // Value is stored as non-Unicode text.
            Property(x => x.Value).HasColumnName("Value").HasColumnType(GetDbType("Text")).IsRequired().IsUnicode(false).HasMaxLength(300);
            Property(x => x.Variations).HasColumnName("Variations").HasColumnType(GetDbType("Yes/No")).IsRequired();
        }
    }
}
