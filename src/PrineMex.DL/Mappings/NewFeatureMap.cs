/*
 * Maps the NewFeature entity to its table under the given schema, or the default schema when built
 * without one. Each property gets its column name, whether it is required or optional, a SQL
 * Server type from GetDbType, and for strings a maximum length.
 */
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class NewFeatureMap : LsEntityTypeConfiguration<NewFeature>
    {
        public NewFeatureMap() : this(Resources.Mapper.Schema.Default) { }

        public NewFeatureMap(string schema)
        {
            this.ToTable(Resources.Mapper.Table.NewFeatureTable, schema);
            // No HasKey call is made here, so the key is picked by EF's convention of treating a
            // property named Id as the key.
            this.Property(x => x.Id)
                .HasColumnName(Resources.Mapper.Table.NewFeature.Id)
                .IsRequired()
                .HasColumnType(GetDbType(Resources.Mapper.Types.Int));
            // Name and Link allow up to 250 characters, while Icon and Version below allow only
            // 50.
            this.Property(x => x.Name)
                .HasColumnName(Resources.Mapper.Table.NewFeature.Name)
                .IsRequired()
                .HasColumnType(GetDbType(Resources.Mapper.Types.Varchar))
                .HasMaxLength(250);
            this.Property(x => x.Icon)
                .HasColumnName(Resources.Mapper.Table.NewFeature.Icon)
                .IsRequired()
                .HasColumnType(GetDbType(Resources.Mapper.Types.Varchar))
                .HasMaxLength(50);
            this.Property(x => x.Link)
                .HasColumnName(Resources.Mapper.Table.NewFeature.Link)
                .IsRequired()
                .HasColumnType(GetDbType(Resources.Mapper.Types.Varchar))
                .HasMaxLength(250);
            this.Property(x => x.Version)
                .HasColumnName(Resources.Mapper.Table.NewFeature.Version)
                .IsRequired()
                .HasColumnType(GetDbType(Resources.Mapper.Types.Varchar))
                .HasMaxLength(50);
            this.Property(x => x.IsGated)
                .HasColumnName(Resources.Mapper.Table.NewFeature.IsGated)
                .IsRequired()
                .HasColumnType(GetDbType(Resources.Mapper.Types.Bit));
            // PermissionId is the only optional property in this map, so its column allows null
            // and a feature can be stored with no permission.
            this.Property(x => x.PermissionId)
                .HasColumnName(Resources.Mapper.Table.NewFeature.PermissionId)
                .IsOptional()
                .HasColumnType(GetDbType(Resources.Mapper.Types.Int));
        }
    }
}
