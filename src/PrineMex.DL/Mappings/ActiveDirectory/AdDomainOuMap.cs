/*
 * Maps AdDomainOu for Entity Framework. It derives directly from EntityTypeConfiguration, so
 * column types go straight to HasColumnType instead of through GetDbType as in the other maps.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings.ActiveDirectory
{
    using Domain.ActiveDirectory;

    public partial class AdDomainOuMap : EntityTypeConfiguration<AdDomainOu>
    {
        public AdDomainOuMap() : this(DB_SCHEMA) { }

        public AdDomainOuMap(string schema)
        {
            this.ToTable(TABLE_ADDOMAINOU, schema);
            this.HasKey(t => t.Id);

            this.Property(t => t.Id).HasColumnName(COLUMN_ID).HasColumnType(DbType.INT).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.AdDomainId).HasColumnName(COLUMN_AD_DOMAIN_ID).HasColumnType(DbType.INT).IsRequired();
            // Unlike the computer map, Ou is required here and capped at 380 characters, so a null
            // or longer value fails validation on save.
            this.Property(t => t.Ou).HasColumnName(COLUMN_OU).HasColumnType(DbType.STRING_50).HasMaxLength(380).IsRequired();
        }
    }
}
