/*
 * Maps the IpLocation entity onto the IPLocations table with Entity Framework's fluent
 * configuration, using the dbo schema unless the caller gives another one. The parameterless
 * constructor chains to the schema constructor, so all column settings live in one place. The
 * settings fix each column's name, SQL type, length and whether it may be null. CloudId is left
 * out of the table.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.IpLocation;

namespace PrineMex.DL.Mappings
{
    public class IpLocationMap : EntityTypeConfiguration<IpLocation>
    {
        /// <summary>
        /// Chaining here means both constructors build the same mapping and differ only in the
        /// schema name.
        /// </summary>
        public IpLocationMap() : this("dbo")
        {
        }

        public IpLocationMap(string schema)
        {
            ToTable("IPLocations", schema);
            HasKey(l => l.Id);

            // Identity means the database assigns Id on insert, and Entity Framework reads the new
            // value back after saving instead of sending one.
            Property(l => l.Id)
                .HasColumnName("Id")
                .HasColumnType("int")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            //Properties
            Property(t => t.StartIp)
                .HasColumnName("StartIP")
                .HasColumnType("decimal")
                .HasPrecision(18, 0)
                .IsRequired();

            // Like StartIP, precision 18 with scale 0 holds whole numbers of up to 18 digits with
            // no fractional part.
            Property(t => t.EndIp)
                .HasColumnName("EndIP")
                .HasColumnType("decimal")
                .HasPrecision(18, 0)
                .IsRequired();

            Property(t => t.IPLocation)
                .HasColumnName("IPLocation")
                .HasColumnType("varchar")
                .IsRequired()
                .HasMaxLength(200);

            // A char column is fixed-length, so a value shorter than 20 characters comes back
            // padded with trailing spaces. IsUnicode(false) keeps it a single-byte type.
            Property(t => t.RealStart)
                .HasColumnName("realstart")
                .HasColumnType("char")
                .IsRequired()
                .IsUnicode(false)
                .HasMaxLength(20);

            Property(t => t.RealEnd)
                .HasColumnName("realend")
                .HasColumnType("char")
                .IsRequired()
                .IsUnicode(false)
                .HasMaxLength(20);

            // The share columns are optional and therefore nullable, unlike every column above
            // them.
            Property(t => t.PackageShare)
                .HasColumnName("PackageShare")
                .HasColumnType("varchar")
                .IsOptional()
                .HasMaxLength(2000);

            Property(t => t.ShareUsername)
                .HasColumnName("ShareUsername")
                .HasColumnType("varchar")
                .IsOptional()
                .HasMaxLength(100);

            Property(t => t.SharePassword)
                .HasColumnName("SharePassword")
                .HasColumnType("varchar")
                .IsOptional()
                .HasMaxLength(1000);

            Property(t => t.ShareKeyHash)
                .HasColumnName("ShareKeyHash")
                .HasColumnType("int")
                .IsOptional();

            // CloudId gets no column, so its value is neither saved nor loaded.
            Ignore(l => l.CloudId);
        }
    }
}
