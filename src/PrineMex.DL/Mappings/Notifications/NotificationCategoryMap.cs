/*
 * Maps the NotificationCategory entity to its table under the given schema, or the default schema
 * when none is passed, setting each column's name, requiredness and SQL Server type.
 */
using PrineMex.Domain.Notifications;

namespace PrineMex.DL.Mappings.Notifications
{
    public class NotificationCategoryMap : LsEntityTypeConfiguration<NotificationCategory>
    {

        public NotificationCategoryMap() : this(Resources.Mapper.Schema.Default) { }

        public NotificationCategoryMap(string schema)
        {
            this.ToTable(Resources.Mapper.Table.Notifications.NotificationCategoriesTable, schema);
            this.HasKey(x => x.Id);
            // Id is the key and identity-generated, so the database assigns it on insert.
            this.Property(x => x.Id)
                .HasColumnName(Resources.Mapper.Table.Notifications.Id)
                .IsRequired()
                .HasColumnType(GetDbType(Resources.Mapper.Types.Int))
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            this.Property(x => x.CategoryName)
                .HasColumnName(Resources.Mapper.Table.Notifications.CategoryName)
                .IsRequired()
                .HasColumnType(GetDbType(Resources.Mapper.Types.Varchar))
                .HasMaxLength(100);
            // IsSelected is a required bit column, so every stored category holds true or false.
            this.Property(x => x.IsSelected)
                .HasColumnName(Resources.Mapper.Table.Notifications.IsSelected)
                .IsRequired()
                .HasColumnType(GetDbType(Resources.Mapper.Types.Bit));
        }
    }
}
