/*
 * Maps PerformanceCounterTargetScan to its table: a database-generated Id, a required
 * PerformanceCounterTargetId and scan server name, and a nullable last-scanned time and error
 * text.
 */
using PrineMex.Domain.PerformanceCounters;

namespace PrineMex.DL.Mappings.PerformanceCounters
{	
	public class PerformanceCounterTargetScanMap : LsEntityTypeConfiguration<PerformanceCounterTargetScan>
	{
		
		public PerformanceCounterTargetScanMap() : this(SchemaNames.DBO)
		{
		}
		
		public PerformanceCounterTargetScanMap(string schema)
		{
			ToTable("PerformanceCounterTargetScan", schema);
            HasKey( t => t.Id );
            Property( t => t.Id ).HasColumnName( "Id" ).HasColumnType(GetDbType("int") ).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property( t => t.PerformanceCounterTargetId ).HasColumnName( "PerformanceCounterTargetId" ).HasColumnType(GetDbType("int") ).IsRequired();
            // ScanServer and ErrorText are nvarchar, unlike the varchar text columns of
            // PerformanceCounterTarget, so they can hold Unicode text, up to 150 and 500
            // characters.
            Property( t => t.ScanServer ).HasColumnName( "ScanServer" ).HasColumnType(GetDbType("nvarchar") ).IsRequired().HasMaxLength(150);
            // Lastscanned and ErrorText are optional, so a row may hold neither a scan time nor an
            // error.
            Property( t => t.Lastscanned ).HasColumnName( "Lastscanned" ).HasColumnType(GetDbType("datetime2") ).IsOptional();
            Property( t => t.ErrorText ).HasColumnName( "ErrorText" ).HasColumnType(GetDbType("nvarchar") ).IsOptional().HasMaxLength(500);

		}
	}
}
