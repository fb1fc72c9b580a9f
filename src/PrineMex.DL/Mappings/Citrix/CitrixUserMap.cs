/*
 * Maps the user entity to its table, following the same constructor pattern as the other Citrix
 * maps: a default schema, a database-generated key and a required pool reference.
 */
namespace PrineMex.DL.Mappings.Citrix
{
    using System.Data.Entity.ModelConfiguration;

    using PrineMex.Domain.Citrix;

    public class CitrixUserMap : LsEntityTypeConfiguration<CitrixUser>
    {
        public CitrixUserMap() : this(q.yx(544606364))
        {
        }

        public CitrixUserMap(string schema)
        {
            this.ToTable(q.yx(544656551), schema);
            this.HasKey(x => x.UserId);

            this.Property(x => x.UserId).HasColumnName(q.yx(544656573)).HasColumnType(GetDbType(q.yx(544635132))).IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            this.Property(x => x.PoolId).HasColumnName(q.yx(544617617)).HasColumnType(GetDbType(q.yx(544635132))).IsRequired();
            this.Property(x => x.Name).HasColumnName(q.yx(544606302)).HasColumnType(GetDbType(q.yx(544634934))).IsRequired().HasMaxLength(150);
            // ShortName is required like Name, so both must be set before saving, and each is
            // limited to 150 characters.
            this.Property(x => x.ShortName).HasColumnName(q.yx(544656584)).HasColumnType(GetDbType(q.yx(544634934))).IsRequired().HasMaxLength(150);
        }
    }
}
