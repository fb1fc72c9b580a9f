/*
 * Configures the WindowsEventExclusion table the same way as the other exclusion maps. A
 * default-schema constructor forwards to the schema constructor, which names the table, makes Id
 * the key and describes each column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using static q;
using PrineMex.Domain.AssetExclusion;

namespace PrineMex.DL.Mappings.AssetExclusion
{
    public class WindowsEventExclusionMap : LsEntityTypeConfiguration<WindowsEventExclusion>
    {
        public WindowsEventExclusionMap()
            : this(yx(544606364))
        {

        }
        public WindowsEventExclusionMap(string schema)
        {
            base.ToTable(yx(544615357), schema);
            base.HasKey(wee => wee.Id);
            
            base.Property(wee => wee.Id).HasColumnName(yx(544615379)).HasColumnType(base.GetDbType(yx(544635132))).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            base.Property(wee => wee.EventName).HasColumnName(yx(544615392)).HasColumnType(base.GetDbType(yx(544634934))).IsRequired().HasMaxLength(100);
            // EventCode uses the same type key as Id but may be null, unlike the required
            // EventName.
            base.Property(wee => wee.EventCode).HasColumnName(yx(544615411)).HasColumnType(base.GetDbType(yx(544635132))).IsOptional();
            // The Comment and CloudId column keys match those in the other exclusion maps, so
            // these columns share names across the tables.
            base.Property(wee => wee.Comment).HasColumnName(yx(544609644)).HasColumnType(base.GetDbType(yx(544634934))).IsOptional().HasMaxLength(150);
            base.Property(wee => wee.CloudId).HasColumnName(yx(544610391)).HasColumnType(base.GetDbType(yx(544634934))).IsOptional().HasMaxLength(128);
        }
    }
}
