/*
 * Maps PowershellColumnDefinition to a table under the shared default schema, keyed by a
 * database-generated PowershellColumnDefinitionId. Each row carries a required
 * PowershellDefinitionId, a required Name and an optional Type, and both text columns are capped
 * at 150 characters.
 */
namespace PrineMex.DL.Mappings.Powershell
{
    public class PowershellColumnDefinitionMap : LsEntityTypeConfiguration<PrineMex.Domain.Powershell.PowershellColumnDefinition>
    {
        public PowershellColumnDefinitionMap()
        : this(global::q.yx(544606364))
        {
        }
        public PowershellColumnDefinitionMap(string schema)
        {
            this.ToTable(global::q.yx(544639980), schema);
            this.HasKey((global::PrineMex.Domain.Powershell.PowershellColumnDefinition x) => x.PowershellColumnDefinitionId);
            this.Property((global::PrineMex.Domain.Powershell.PowershellColumnDefinition x) => x.PowershellColumnDefinitionId).HasColumnName(global::q.yx(544639760)).HasColumnType(GetDbType(global::q.yx(544635132))).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // PowershellDefinitionId is mapped only as a required scalar column: this map declares
            // no navigation or foreign-key relationship for it.
            this.Property((global::PrineMex.Domain.Powershell.PowershellColumnDefinition x) => x.PowershellDefinitionId).HasColumnName(global::q.yx(544639797)).HasColumnType(GetDbType(global::q.yx(544635132))).IsRequired();
            this.Property((global::PrineMex.Domain.Powershell.PowershellColumnDefinition x) => x.Name).HasColumnName(global::q.yx(544606302)).HasColumnType(GetDbType(global::q.yx(544634934))).IsRequired().HasMaxLength(new System.Nullable<int>(150));
            // A null Type is accepted, but a 151-character Type exceeds the cap.
            this.Property((global::PrineMex.Domain.Powershell.PowershellColumnDefinition x) => x.Type).HasColumnName(global::q.yx(544606881)).HasColumnType(GetDbType(global::q.yx(544634934))).IsOptional().HasMaxLength(new System.Nullable<int>(150));
        }
    }
}
