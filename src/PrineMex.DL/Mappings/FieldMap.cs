using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Maps the fields that asset types show.
    /// </summary>
    public class FieldMap : LsEntityTypeConfiguration<Field>
    {
        public FieldMap() : this(DbSchemaNames.Master)
        {
        }

        public FieldMap(string schema)
        {
            ToTable("Field", schema);
            HasKey(t => t.Id);
            Property(t => t.Id).HasColumnName("Id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property(t => t.Name).HasColumnName("Name").HasColumnType(GetDbType("nvarchar")).IsRequired().HasMaxLength(100);
        }
    }
}
