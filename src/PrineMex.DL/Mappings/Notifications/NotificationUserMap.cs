/*
 * Maps NotificationUser entities, which pair a notification with a user id, to the
 * NotificationUsers table in the given schema, or dbo by default.
 */
using System.ComponentModel.DataAnnotations.Schema;

using PrineMex.Domain.Notifications;

namespace PrineMex.DL.Mappings.Notifications
{
    public class NotificationUserMap : LsEntityTypeConfiguration<NotificationUser>
    {
        public NotificationUserMap()
          : this( "dbo" )
        {
        }

        public NotificationUserMap( string schema )
        {
            this.ToTable( "NotificationUsers", schema );

            #region Primary key

            this.HasKey( p => p.Id );

            #endregion

            #region Property mapping

            // The database fills this int key as an identity, so new rows are saved without
            // setting Id.
            this.Property( p => p.Id ).HasColumnName( "NotificationUserId" ).HasColumnType( this.GetDbType( Db.INT ) ).IsRequired().HasDatabaseGeneratedOption( DatabaseGeneratedOption.Identity );
            // Its uniqueidentifier type matches the Notification key, which this foreign key
            // references.
            this.Property( p => p.NotificationId ).HasColumnName( "NotificationId" ).HasColumnType( this.GetDbType( Db.UNIQUE_IDENTIFIER ) ).IsRequired();
            this.Property( p => p.UserId ).HasColumnName( "UserId" ).HasColumnType( this.GetDbType( Db.INT ) ).IsRequired();

            #endregion
        }
    }
}
