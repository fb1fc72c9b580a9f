/*
 * Maps PowershellCategory to a table under the shared default schema. It is keyed by a
 * database-generated CategoryId and has a required Name of up to 150 characters and an optional
 * Icon of up to 50.
 */
namespace PrineMex.DL.Mappings.Powershell
{
    public class PowershellCategoryMap : LsEntityTypeConfiguration<PrineMex.Domain.Powershell.PowershellCategory>
    {
        public PowershellCategoryMap()
        : this(global::q.yx(544606364))
        {
        }
        public PowershellCategoryMap(string schema)
        {
            this.ToTable(global::q.yx(544639937), schema);
            // The key is named CategoryId rather than Id or PowershellCategoryId, so Entity
            // Framework's key convention would not find it without this explicit HasKey.
            this.HasKey((global::PrineMex.Domain.Powershell.PowershellCategory x) => x.CategoryId);
            this.Property((global::PrineMex.Domain.Powershell.PowershellCategory x) => x.CategoryId).HasColumnName(global::q.yx(544639965)).HasColumnType(GetDbType(global::q.yx(544635132))).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            this.Property((global::PrineMex.Domain.Powershell.PowershellCategory x) => x.Name).HasColumnName(global::q.yx(544606302)).HasColumnType(GetDbType(global::q.yx(544634934))).HasMaxLength(new System.Nullable<int>(150)).IsRequired();
            this.Property((global::PrineMex.Domain.Powershell.PowershellCategory x) => x.Icon).HasColumnName(global::q.yx(544607051)).HasColumnType(GetDbType(global::q.yx(544634934))).IsOptional().HasMaxLength(new System.Nullable<int>(50));
        }
    }
}
