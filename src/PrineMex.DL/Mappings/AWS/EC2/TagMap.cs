/*
 * Maps the Tag entity for Entity Framework. The parameterless constructor passes the default
 * schema to the other constructor, which sets the table, the key, and each column's name, type,
 * length and nullability.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings.AWS.EC2
{
    using Domain.AWS.EC2;

    public partial class TagMap : LsEntityTypeConfiguration<Tag>
    {
        public TagMap(): this(DB_SCHEMA) { }

        public TagMap(string schema)
        {
            this.ToTable(TABLE_TAG, schema);
            this.HasKey(t => t.Id);

            // Identity means the database assigns Id on insert, and Entity Framework reads it
            // back.
            this.Property(t => t.Id).HasColumnName(COLUMN_ID).HasColumnType(GetDbType(DbType.INT)).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.AwsInstanceId).HasColumnName(COLUMN_AWS_INSTANCE_ID).HasColumnType(GetDbType(DbType.INT)).IsRequired();
            this.Property(t => t.Key).HasColumnName(COLUMN_KEY).HasColumnType(GetDbType(DbType.STRING_50)).HasMaxLength(127).IsRequired();
            // Value is the only nullable column. A Key over 127 characters fails validation on
            // save.
            this.Property(t => t.Value).HasColumnName(COLUMN_VALUE).HasColumnType(GetDbType(DbType.STRING_50)).HasMaxLength(255).IsOptional();
        }
    }
}
