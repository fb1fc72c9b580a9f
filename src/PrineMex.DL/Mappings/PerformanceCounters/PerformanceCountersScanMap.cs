/*
 * Maps PerformanceCountersScan to its table: a database-generated Id, the required AssetId and
 * ScanDateTime, and a Metrics collection of child entries.
 */
using PrineMex.Domain.PerformanceCounters;

namespace PrineMex.DL.Mappings.PerformanceCounters
{	
	public class PerformanceCountersScanMap : LsEntityTypeConfiguration<PerformanceCountersScan>
	{
		
		public PerformanceCountersScanMap() : this(SchemaNames.DBO)
		{
		}
		
		public PerformanceCountersScanMap(string schema)
		{
			ToTable("PerformanceCountersScan", schema);
            HasKey( t => t.Id );
            Property( t => t.Id ).HasColumnName( "Id" ).HasColumnType(GetDbType("int") ).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property( t => t.AssetId ).HasColumnName( "AssetId" ).HasColumnType(GetDbType("int") ).IsRequired();
            // ScanDateTime uses datetime2, which has a wider date range and finer precision than
            // datetime.
            Property( t => t.ScanDateTime ).HasColumnName( "ScanDateTime" ).HasColumnType(GetDbType("datetime2") ).IsRequired();
            HasMany(t => t.Metrics);

		}
	}
}
