/*
 * Maps the ScanMetricIdentifier entity to a table through fluent configuration. The parameterless
 * constructor forwards a fixed schema argument to the schema constructor, which names the table,
 * makes Id a database-generated identity key, and makes Name a required column capped at 250
 * characters.
 */
namespace PrineMex.DL.Mappings.PerformanceCounters
{
    public class PerformanceCountersScanMetricIdentifierMap : LsEntityTypeConfiguration<PrineMex.Domain.PerformanceCounters.ScanMetricIdentifier>
    {
        public PerformanceCountersScanMetricIdentifierMap()
        : this(global::q.yx(544606364))
        {
        }
        public PerformanceCountersScanMetricIdentifierMap(string schema)
        {
            this.ToTable(global::q.yx(544639203), schema);
            this.HasKey((global::PrineMex.Domain.PerformanceCounters.ScanMetricIdentifier x) => x.Id);
            this.Property((global::PrineMex.Domain.PerformanceCounters.ScanMetricIdentifier x) => x.Id).HasColumnName(global::q.yx(544612679)).HasColumnType(GetDbType(global::q.yx(544635132))).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            this.Property((global::PrineMex.Domain.PerformanceCounters.ScanMetricIdentifier x) => x.Name).HasColumnName(global::q.yx(544606302)).HasColumnType(GetDbType(global::q.yx(544634934))).IsRequired().HasMaxLength(new System.Nullable<int>(250));
        }
    }
}
