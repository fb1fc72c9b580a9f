/*
 * Maps ScanMetric rows: the default constructor supplies the shared schema, and the schema
 * constructor sets the table, an identity Id key, required scan id, metric and value columns, and
 * an optional link to a ScanMetricIdentifier row. The table IdentifierId refers to is defined by
 * PerformanceCountersScanMetricIdentifierMap.
 */
namespace PrineMex.DL.Mappings.PerformanceCounters
{
    public class PerformanceCountersScanMetricMap : LsEntityTypeConfiguration<PrineMex.Domain.PerformanceCounters.ScanMetric>
    {
        public PerformanceCountersScanMetricMap()
        : this(global::q.yx(544606364))
        {
        }
        public PerformanceCountersScanMetricMap(string schema)
        {
            this.ToTable(global::q.yx(544638994), schema);
            this.HasKey((global::PrineMex.Domain.PerformanceCounters.ScanMetric x) => x.Id);
            this.Property((global::PrineMex.Domain.PerformanceCounters.ScanMetric x) => x.Id).HasColumnName(global::q.yx(544612679)).HasColumnType(GetDbType(global::q.yx(544635132))).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // PerformanceCountersScanId uses the same column-type argument as the Id columns, but
            // this map declares no relationship for it.
            this.Property((global::PrineMex.Domain.PerformanceCounters.ScanMetric x) => x.PerformanceCountersScanId).HasColumnName(global::q.yx(544639035)).HasColumnType(GetDbType(global::q.yx(544635132))).IsRequired();
            this.Property((global::PrineMex.Domain.PerformanceCounters.ScanMetric x) => x.Metric).HasColumnName(global::q.yx(544639067)).HasColumnType(GetDbType(global::q.yx(544635798))).IsRequired();
            this.Property((global::PrineMex.Domain.PerformanceCounters.ScanMetric x) => x.Value).HasColumnName(global::q.yx(544605140)).HasColumnType(GetDbType(global::q.yx(544634913))).IsRequired();
            this.Property((global::PrineMex.Domain.PerformanceCounters.ScanMetric x) => x.IdentifierId).HasColumnName(global::q.yx(544639078)).HasColumnType(GetDbType(global::q.yx(544635132))).IsOptional();
            // InternalIdentifierName gets no column, so its value is not saved and is not restored
            // when a row is loaded.
            this.Ignore((global::PrineMex.Domain.PerformanceCounters.ScanMetric x) => x.InternalIdentifierName);
            // Many ScanMetric rows can share one identifier, and no collection points back from
            // the identifier side; because IdentifierId is optional, a metric with a null
            // IdentifierId has no identifier.
            this.HasOptional((global::PrineMex.Domain.PerformanceCounters.ScanMetric x) => x.Identifier).WithMany().HasForeignKey((global::PrineMex.Domain.PerformanceCounters.ScanMetric x) => x.IdentifierId);
        }
    }
}
