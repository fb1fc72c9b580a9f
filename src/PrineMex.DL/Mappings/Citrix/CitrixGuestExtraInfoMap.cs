/*
 * Maps CitrixGuestExtraInfo to tsysCitrixGuestExtra, storing key and value pairs linked to a guest
 * id and an info type id, with a database-generated infoId key; the schema defaults to dbo.
 */
namespace PrineMex.DL.Mappings.Citrix
{
    using System.ComponentModel.DataAnnotations.Schema;

    using PrineMex.Domain.Citrix;

    public class CitrixGuestExtraInfoMap : LsEntityTypeConfiguration<CitrixGuestExtraInfo>
    {
        public CitrixGuestExtraInfoMap( ) : this( "dbo" ) { }

        public CitrixGuestExtraInfoMap( string schema )
        {
            // Table
            ToTable( "tsysCitrixGuestExtra", schema );
            HasKey( m => m.InfoId );
            Property( m => m.InfoId )
                .HasColumnName( "infoId" )
                .HasColumnType( GetDbType( DbTypeEnum.Int ) )
                .IsRequired( )
                .HasDatabaseGeneratedOption( DatabaseGeneratedOption.Identity );

            // GuestId and InfoTypeId are plain required int columns; no relationship to a guest or
            // info type is configured here.
            Property( m => m.GuestId ).HasColumnName( "guestId" ).HasColumnType( GetDbType( DbTypeEnum.Int ) ).IsRequired( );
            Property( m => m.InfoTypeId ).HasColumnName( "infoTypeId" ).HasColumnType( GetDbType( DbTypeEnum.Int ) ).IsRequired( );
            // Key and Value are stored under the column names infoKey and infoValue; Key is
            // required, Value may be null, and both hold at most 150 characters.
            Property( m => m.Key ).HasColumnName( "infoKey" ).HasColumnType( GetDbType( DbTypeEnum.NVarChar ) ).IsRequired( ).HasMaxLength( 150 );
            Property( m => m.Value ).HasColumnName( "infoValue" ).HasColumnType( GetDbType( DbTypeEnum.NVarChar ) ).IsOptional( ).HasMaxLength( 150 );
        }
    }
}
