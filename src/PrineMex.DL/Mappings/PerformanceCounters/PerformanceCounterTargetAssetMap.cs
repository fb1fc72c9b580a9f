/*
 * Maps the PerformanceCounterTargetAsset entity to its table of the same name: one row links a
 * performance counter target to an asset, both stored as required int columns, under a
 * database-generated Id.
 */
using PrineMex.Domain.PerformanceCounters;

namespace PrineMex.DL.Mappings.PerformanceCounters
{	
	public class PerformanceCounterTargetAssetMap : LsEntityTypeConfiguration<PerformanceCounterTargetAsset>
	{
		
		public PerformanceCounterTargetAssetMap() : this(SchemaNames.DBO)
		{
		}
		
		public PerformanceCounterTargetAssetMap(string schema)
		{
			ToTable("PerformanceCounterTargetAsset", schema);
            HasKey( t => t.Id );
            // Identity means the database assigns Id on insert, so an Id set in code before saving
            // is not written.
            Property( t => t.Id ).HasColumnName( "Id" ).HasColumnType(GetDbType("int") ).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property( t => t.PerformanceCounterTargetId ).HasColumnName( "PerformanceCounterTargetId" ).HasColumnType(GetDbType("int") ).IsRequired();
            Property( t => t.AssetId ).HasColumnName( "AssetId" ).HasColumnType(GetDbType("int") ).IsRequired();
            HasRequired(t => t.Asset);

		}
	}
}
