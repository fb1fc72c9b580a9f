/*
 * Maps EchoGroup entities to the "EchoGroups" table, in "dbo" unless a schema is passed. It sets
 * the GUID key, the required default flag, name and status, and optional timestamps and schedule
 * id. It also declares an optional schedule and two child collections.
 */
#region
using PrineMex.Domain.Echo;
#endregion

namespace PrineMex.DL.Mappings.Echo
{
    public class EchoGroupMap : LsEntityTypeConfiguration<EchoGroup>
    {
        public EchoGroupMap() : this("dbo") { }

        public EchoGroupMap(string schema)
        {
            ToTable("EchoGroups", schema);
            HasKey(w => w.Id);

            // The Id property is stored as "GroupID", the column name EchoAssetMap also uses for
            // an asset's group.
            Property(w => w.Id)
                .HasColumnName("GroupID")
                .HasColumnType(GetDbType(DbTypes.Uniqueidentifier))
                .IsRequired();

            Property(w => w.Default)
                .HasColumnName("Default")
                .HasColumnType(GetDbType(DbTypes.Bit))
                .IsRequired();

            // Name is required but has no length limit set here.
            Property(w => w.Name)
                .HasColumnName("Name")
                .HasColumnType(GetDbType(DbTypes.Text))
                .IsRequired();

            Property(w => w.Created)
                .HasColumnName("Created")
                .HasColumnType(GetDbType(DbTypes.Datetime))
                .IsOptional();

            Property(w => w.LastChanged)
                .HasColumnName("LastChanged")
                .HasColumnType(GetDbType(DbTypes.Datetime))
                .IsOptional();

            Property(w => w.ScheduleId)
                .HasColumnName("ScheduleId")
                .HasColumnType(GetDbType(DbTypes.Int))
                .IsOptional();

            Property(w => w.Status)
                .HasColumnName("Status")
                .HasColumnType(GetDbType(DbTypes.Int))
                .IsRequired();

            // Schedule is optional, matching the nullable ScheduleId column.
            HasOptional(w => w.Schedule);

            // No inverse or foreign key is named for either collection, so EF conventions pick the
            // linking columns.
            HasMany(w => w.EchoAssets);

            HasMany(w => w.EchoGroupUrls);
        }
    }
}
