/*
 * Configures how CitrixAppliance is stored in tsysCitrixAppliance, with an identity key, a
 * required name, an optional description and a guests collection; the schema defaults to dbo.
 */
namespace PrineMex.DL.Mappings.Citrix
{
    using System.ComponentModel.DataAnnotations.Schema;

    using PrineMex.Domain.Citrix;

    public class CitrixApplianceMap : LsEntityTypeConfiguration<CitrixAppliance>
    {
        public CitrixApplianceMap( ) : this( "dbo" ) { }

        public CitrixApplianceMap( string schema )
        {
            // Table
            ToTable( "tsysCitrixAppliance", schema );
            // The database generates applianceId on insert.
            HasKey( m => m.ApplianceId );
            Property( m => m.ApplianceId )
                .HasColumnName( "applianceId" )
                .HasColumnType( GetDbType( DbTypeEnum.Int ) )
                .IsRequired( )
                .HasDatabaseGeneratedOption( DatabaseGeneratedOption.Identity );

            // Properties
            Property( m => m.Name ).HasColumnName( "name" ).HasColumnType( GetDbType( DbTypeEnum.NVarChar ) ).IsRequired( ).HasMaxLength( 150 );
            // Description may be null but, like Name, is capped at 150 characters.
            Property( m => m.Description ).HasColumnName( "description" ).HasColumnType( GetDbType( DbTypeEnum.NVarChar ) ).IsOptional( ).HasMaxLength( 150 );
            // Only the Guests collection side is declared; no inverse navigation or foreign key is
            // named in this map.
            HasMany( m => m.Guests );
        }
    }
}
