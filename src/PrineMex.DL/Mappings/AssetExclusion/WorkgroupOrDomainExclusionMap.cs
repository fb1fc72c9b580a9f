/*
 * Maps WorkgroupOrDomainExclusion to its table. The default constructor passes the shared default
 * schema key to the schema constructor. That constructor declares Id as a database-generated key
 * and gives every column its name, type key, nullability and length limit.
 */
using System.ComponentModel.DataAnnotations.Schema;
using static q;
using PrineMex.Domain.AssetExclusion;

namespace PrineMex.DL.Mappings.AssetExclusion
{
    public class WorkgroupOrDomainExclusionMap : LsEntityTypeConfiguration<WorkgroupOrDomainExclusion>
    {
        public WorkgroupOrDomainExclusionMap()
            :this(yx(544606364))
        {

        }
        public WorkgroupOrDomainExclusionMap(string schema)
        {
            base.ToTable(yx(544615171), schema);
            base.HasKey(wde => wde.Id);
            base.Property(wde => wde.Id).HasColumnName(yx(544615195)).HasColumnType(base.GetDbType(yx(544635132))).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            base.Property(wde => wde.DomainName).HasColumnName(yx(544615217)).HasColumnType(base.GetDbType(yx(544634934))).IsRequired().HasMaxLength(200);
            // ServerName is required here, while the computer exclusion map leaves it optional.
            // Both cap it at 60.
            base.Property(wde => wde.ServerName).HasColumnName(yx(544614459)).HasColumnType(base.GetDbType(yx(544634934))).IsRequired().HasMaxLength(60);
            base.Property(wde => wde.Comment).HasColumnName(yx(544609644)).HasColumnType(base.GetDbType(yx(544634934))).IsOptional().HasMaxLength(150);
            // AssetExclusionReasonId uses Id's type key but may be null. No relationship to
            // another table is configured in this map.
            base.Property(wde => wde.AssetExclusionReasonId).HasColumnName(yx(544614585)).HasColumnType(base.GetDbType(yx(544635132))).IsOptional();
            base.Property(wde => wde.CloudId).HasColumnName(yx(544610391)).HasColumnType(base.GetDbType(yx(544634934))).IsOptional().HasMaxLength(128);

        }
    }
}
