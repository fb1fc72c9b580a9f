/*
 * Maps the template entity to its table in the given schema, or a fixed default schema. The
 * mapping has a database-generated TemplateId, an optional PoolId and a required Name of at most
 * 150 characters.
 */
namespace PrineMex.DL.Mappings.Citrix
{
    using System.Data.Entity.ModelConfiguration;

    using PrineMex.Domain.Citrix;

    public class CitrixTemplateMap : LsEntityTypeConfiguration<CitrixTemplate>
    {
        public CitrixTemplateMap() : this(q.yx(544606364))
        {
        }

        public CitrixTemplateMap(string schema)
        {
            this.ToTable(q.yx(544656764), schema);
            this.HasKey(x => x.TemplateId);

            this.Property(x => x.TemplateId).HasColumnName(q.yx(544656532)).HasColumnType(GetDbType(q.yx(544635132))).IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // PoolId is optional here, so a template can be saved without a pool, unlike a user.
            this.Property(x => x.PoolId).HasColumnName(q.yx(544617617)).HasColumnType(GetDbType(q.yx(544635132))).IsOptional();
            this.Property(x => x.Name).HasColumnName(q.yx(544606302)).HasColumnType(GetDbType(q.yx(544634934))).IsRequired().HasMaxLength(150);
        }
    }
}
