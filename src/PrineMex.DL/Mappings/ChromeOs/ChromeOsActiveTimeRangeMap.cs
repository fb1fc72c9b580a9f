/*
 * Maps ChromeOsActiveTimeRange entities to the ChromeOsActiveTimeRange table, in the ChromeOs
 * schema by default. Each row gets a database-generated key, a required ChromeOsId and
 * LastChanged, and optional ActiveTime and Date values.
 */
using PrineMex.Domain.ChromeOs;
using System.Data.Entity.ModelConfiguration;

namespace PrineMex.DL.Mappings.ChromeOs
{
    public class ChromeOsActiveTimeRangeMap : LsEntityTypeConfiguration<ChromeOsActiveTimeRange>
    {
        public ChromeOsActiveTimeRangeMap()
            : this("ChromeOs")
        {
        }

        public ChromeOsActiveTimeRangeMap(string schema)
        {
            this.ToTable("ChromeOsActiveTimeRange", schema);
            this.HasKey(f => f.Id);

            // The key is an identity column, so new rows get their Id from the database on insert.
            this.Property(f => f.Id)
                .HasColumnName("ChromeOsActiveTimeRangeId")
                .HasColumnType(GetDbType<int>())
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            this.Property(f => f.ChromeOsId)
                .HasColumnName("ChromeOsId")
                .HasColumnType(GetDbType<int>())
                .IsRequired();

            // There is no IsOptional call here, but the property is int?, so the column is
            // nullable by convention; Date works the same way.
            this.Property(f => f.ActiveTime)
                .HasColumnName("ActiveTime")
                .HasColumnType(GetDbType<int?>());

            this.Property(f => f.Date)
                .HasColumnName("Date")
                .HasColumnType(GetDbType<System.DateTime?>());

            // Unlike Date, LastChanged is a non-nullable DateTime marked required, so every row
            // must carry a value.
            this.Property(f => f.LastChanged)
                .HasColumnName("LastChanged")
                .HasColumnType(GetDbType<System.DateTime>())
                .IsRequired();
        }
    }
}
