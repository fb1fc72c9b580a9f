/*
 * Maps Role to the Role table with an identity key and a required name of up to 300 characters,
 * defaulting to the dbo schema.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.DL.Mappings
{
    public class RoleMap: LsEntityTypeConfiguration<Role>
    {
        public RoleMap() : this("dbo")
        {
        }

        public RoleMap(string schema)
        {
            ToTable("Role", schema);

            HasKey(a => a.Id);
            Property(s => s.Id).
                HasColumnName("id").
                HasColumnType(typeof(int).GetDbType()).
                IsRequired().
                HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(s => s.Name).
                HasColumnName("name").
                HasColumnType(typeof(string).GetDbType()).
                HasMaxLength(300).
                IsRequired();

            // Roles and permissions form a many-to-many link stored in the Role_Permission join
            // table, whose key column names are not set here.
            HasMany(a => a.Permissions).
                WithMany(a => a.Roles).
                Map(m => m.ToTable("Role_Permission"));
        }
    }
}
