/*
 * Maps AssetGroupFilter to its table, with FilterId as the key and columns for the comparison, its
 * operator and the values compared against.
 */
using static q;
using PrineMex.Domain.Oid;

namespace PrineMex.DL.Mappings
{
    public class AssetGroupFilterMap : LsEntityTypeConfiguration<AssetGroupFilter>
    {
        public AssetGroupFilterMap()
            :this(yx(544606364))
        {

        }
        public AssetGroupFilterMap(string schema)
        {
            base.ToTable(yx(544615232), schema);
            base.HasKey(agf => agf.FilterId);

            base.Property(agf => agf.Compare).HasColumnName(yx(544615261)).HasColumnType(base.GetDbType(yx(544635132))).IsRequired();
            base.Property(agf => agf.Operator).HasColumnName(yx(544615275)).HasColumnType(base.GetDbType(yx(544635132))).IsRequired();
            // Comparevalue allows up to 2000 characters and calls neither IsRequired nor
            // IsOptional, so its nullability follows the default convention. VersionCompareValue
            // below is required.
            base.Property(agf => agf.Comparevalue).HasColumnName(yx(544615288)).HasColumnType(base.GetDbType(yx(544634934))).HasMaxLength(2000);
            base.Property(agf => agf.VersionCompareValue).HasColumnName(yx(544615053)).HasColumnType(base.GetDbType(yx(544634934))).IsRequired().HasMaxLength(200);
        }
    }
}
