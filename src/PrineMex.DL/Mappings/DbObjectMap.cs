/*
 * Maps DbObject entities to the "dbobjects" table, in "dbo" unless a schema is passed. Each
 * property gets an "a_"-prefixed column, a database type from GetDbType, and length and null
 * rules.
 */
#region
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;
#endregion

namespace PrineMex.DL.Mappings
{
    public class DbObjectMap : LsEntityTypeConfiguration<DbObject>
    {
        /// <summary>
        /// The parameterless constructor only supplies "dbo" to the schema overload.
        /// </summary>
        public DbObjectMap() : this("dbo") { }

        public DbObjectMap(string schema)
        {
            ToTable("dbobjects", schema);
            // The object name itself is the primary key, so two entries cannot share a name.
            HasKey(w => w.DbObjName);

            // With no generated option, the application must supply the name before insert, up to
            // 75 characters.
            Property(d => d.DbObjName)
                .HasColumnName("a_DbObjName")
                .HasColumnType(GetDbType(DbTypes.Text))
                .IsRequired()
                .HasMaxLength(75)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // IsMaxLength removes any length cap on the query text.
            Property(d => d.Query)
                .HasColumnName("a_query")
                .HasColumnType(GetDbType(DbTypes.Ntext))
                .IsOptional()
                .IsMaxLength();

            // Comment is the one column here marked non-Unicode.
            Property(d => d.Comment)
                .HasColumnName("a_comment")
                .HasColumnType(GetDbType(DbTypes.Text))
                .IsOptional()
                .IsUnicode(false)
                .HasMaxLength(300);

            Property(d => d.DisplayName)
                .HasColumnName("a_DisplayName")
                .HasColumnType(GetDbType(DbTypes.Text))
                .IsOptional()
                .HasMaxLength(300);

            Property(d => d.HdOverseerOnly)
                .HasColumnName("a_HDOverseerOnly")
                .HasColumnType(GetDbType(DbTypes.Bit))
                .IsOptional();
        }
    }
}
