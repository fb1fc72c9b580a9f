/*
 * Maps NtlogMessage entities to the ntlog_messages table, with lower-case column names, in the
 * given schema or dbo.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
	public class NtlogMessageMap : LsEntityTypeConfiguration<NtlogMessage>
	{
		public NtlogMessageMap()
			: this( "dbo" )
		{
		}

		public NtlogMessageMap( string schema )
		{
			this.ToTable( "ntlog_messages", schema );

			#region Primary key

			this.HasKey( p => p.Id );

			#endregion

			#region Property mapping

			// The database assigns the int id as an identity on insert.
			this.Property( p => p.Id ).HasColumnName( "id" ).HasColumnType( this.GetDbType( Db.INT ) ).IsRequired().HasDatabaseGeneratedOption( DatabaseGeneratedOption.Identity );
			// hash cannot be null and holds at most 40 characters.
			this.Property( p => p.Hash ).HasColumnName( "hash" ).HasColumnType( this.GetDbType( Db.NVARCHAR ) ).IsRequired().HasMaxLength( 40 );
			// message cannot be null and holds at most 3900 characters.
			this.Property( p => p.Message ).HasColumnName( "message" ).HasColumnType( this.GetDbType( Db.NVARCHAR ) ).IsRequired().HasMaxLength( 3900 );

			#endregion
		}
	}
}
