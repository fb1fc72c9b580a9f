/*
 * Maps Notification entities to the Notifications table: the key, column names, SQL types and
 * required flags, and then the links to their user rows and category. The schema is dbo unless
 * another is passed.
 */
using System.ComponentModel.DataAnnotations.Schema;

using PrineMex.Domain.Notifications;

namespace PrineMex.DL.Mappings.Notifications
{
    public class NotificationMap : LsEntityTypeConfiguration<Notification>
    {
        public NotificationMap()
          : this( "dbo" )
        {
        }

        public NotificationMap( string schema )
        {
            this.ToTable( "Notifications", schema );

            #region Primary key

            this.HasKey( p => p.Id );

            #endregion

            #region Property mapping

            this.Property( p => p.Id ).HasColumnName( "NotificationId" ).HasColumnType( this.GetDbType( Db.UNIQUE_IDENTIFIER ) ).IsRequired();
            this.Property( p => p.NotificationCategoryId ).HasColumnName( "NotificationCategoryId" ).IsRequired().HasColumnType( this.GetDbType( Db.INT ) );
            // Content cannot be null and is capped at 4000 characters, the longest fixed nvarchar
            // length.
            this.Property( p => p.Content ).HasColumnName( "Content" ).HasColumnType( this.GetDbType( Db.NVARCHAR ) ).IsRequired().HasMaxLength( 4000 );

            #endregion

            #region Relationships

            // Each NotificationUser row must belong to a notification through NotificationId, the
            // column mapped in NotificationUserMap.
            this.HasMany( p => p.Users ).WithRequired( pl => pl.Notification ).HasForeignKey( pl => pl.NotificationId );
            this.HasRequired( p => p.Category );

            #endregion
        }
    }
}
