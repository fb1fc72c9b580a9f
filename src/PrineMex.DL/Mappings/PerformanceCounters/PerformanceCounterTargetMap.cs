/*
 * Maps PerformanceCounterTarget to its table: scalar settings columns, optional links to an asset
 * group and a report, and two child collections, target assets and scans.
 */
using PrineMex.Domain.PerformanceCounters;

namespace PrineMex.DL.Mappings.PerformanceCounters
{	
	public class PerformanceCounterTargetMap : LsEntityTypeConfiguration<PerformanceCounterTarget>
	{
		
		/// <summary>
		/// The parameterless constructor passes SchemaNames.DBO to the schema-taking constructor,
		/// so callers can map the same table under another schema.
		/// </summary>
		public PerformanceCounterTargetMap() : this(SchemaNames.DBO)
		{
		}
		
		public PerformanceCounterTargetMap(string schema)
		{
			ToTable("PerformanceCounterTarget", schema);
            HasKey( t => t.Id );
            Property( t => t.Id ).HasColumnName( "Id" ).HasColumnType(GetDbType("int") ).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property( t => t.Name ).HasColumnName( "Name" ).HasColumnType(GetDbType("varchar") ).IsRequired().HasMaxLength(200);
            Property( t => t.IntervalInMinutes ).HasColumnName( "IntervalInMinutes" ).HasColumnType(GetDbType("int") ).IsRequired();
            Property( t => t.TargetGroupType ).HasColumnName( "TargetGroupType" ).HasColumnType(GetDbType("int") ).IsRequired();
            // ReportQuery and AssetGroupId are optional, so both columns accept null and a target
            // may have neither.
            Property( t => t.ReportQuery ).HasColumnName( "ReportQuery" ).HasColumnType(GetDbType("varchar") ).IsOptional().HasMaxLength(200);
            Property( t => t.AssetGroupId ).HasColumnName( "AssetGroupId" ).HasColumnType(GetDbType("int") ).IsOptional();
            Property( t => t.Enabled ).HasColumnName( "Enabled" ).HasColumnType(GetDbType("bit") ).IsRequired();
            // Metrics is stored as a nullable bigint.
            Property( t => t.Metrics ).HasColumnName( "Metrics" ).HasColumnType(GetDbType("bigint") ).IsOptional();
            HasMany(t => t.PerformanceCounterTargetAssets);
            HasOptional(t => t.AssetGroup);
            HasOptional(t => t.Report);
            HasMany(t => t.PerformanceCounterTargetScans);
            // LastUpdate is left out of the model, so it is never read from or written to the
            // table.
            Ignore(t => t.LastUpdate);

		}
	}
}
