/*
 * Maps the Permission entity to a table under the shared default schema, with an identity Id key
 * and two optional text columns, Name and Icon, each limited to 300 characters.
 */
namespace PrineMex.DL.Mappings
{
    public class PermissionMap : LsEntityTypeConfiguration<PrineMex.Domain.Permission>
    {
        public PermissionMap()
        : this(global::q.yx(544606364))
        {
        }
        public PermissionMap(string schema)
        {
            this.ToTable(global::q.yx(544639894), schema);
            this.HasKey((global::PrineMex.Domain.Permission x) => x.Id);
            this.Property((global::PrineMex.Domain.Permission x) => x.Id).HasColumnName(global::q.yx(544639916)).HasColumnType(GetDbType(global::q.yx(544635132))).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // Unlike Name in the ScanMetricIdentifier map, Name here is optional, so a permission
            // row may store null; a 301-character name exceeds the cap.
            this.Property((global::PrineMex.Domain.Permission x) => x.Name).HasColumnName(global::q.yx(544606302)).HasColumnType(GetDbType(global::q.yx(544634934))).IsOptional().HasMaxLength(new System.Nullable<int>(300));
            this.Property((global::PrineMex.Domain.Permission x) => x.Icon).HasColumnName(global::q.yx(544607051)).HasColumnType(GetDbType(global::q.yx(544634934))).IsOptional().HasMaxLength(new System.Nullable<int>(300));
        }
    }
}
