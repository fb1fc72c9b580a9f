/*
 * Maps the MacOsInfo entity to its table, with the parameterless constructor passing the default
 * schema to the schema constructor. Every property gets its column name, whether it is required,
 * and a SQL Server type looked up by GetDbType from a type name.
 */
using PrineMex.Domain.Mac;

namespace PrineMex.DL.Mappings.Mac
{
    public class MacOsInfoMap : LsEntityTypeConfiguration<MacOsInfo>
    {

        public MacOsInfoMap() : this(Resources.Mapper.Schema.Default) { }

        public MacOsInfoMap(string schema)
        {
            this.ToTable(Resources.Mapper.Table.Mac.MacOsTable, schema);
            this.HasKey(x => x.Id);
            // Id is identity-generated, so the database assigns it on insert and a value set on a
            // new entity is not written.
            this.Property(x => x.Id)
                .HasColumnName(Resources.Mapper.Table.Mac.Id)
                .IsRequired()
                .HasColumnType(GetDbType(Resources.Mapper.Types.Int))
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            this.Property(x => x.AssetId)
                .HasColumnName(Resources.Mapper.Table.Mac.AssetId)
                .IsRequired()
                .HasColumnType(GetDbType(Resources.Mapper.Types.Int));
            this.Property(x => x.SystemVersion)
                .HasColumnName(Resources.Mapper.Table.Mac.SystemVersion)
                .IsOptional()
                .HasColumnType(GetDbType(Resources.Mapper.Types.Varchar))
                .HasMaxLength(50);
            this.Property(x => x.LastChanged)
                .HasColumnName(Resources.Mapper.Table.Software.LastChanged)
                .HasColumnType(GetDbType(Resources.Mapper.Types.DateTime))
                .IsRequired();
        }
    }
}
