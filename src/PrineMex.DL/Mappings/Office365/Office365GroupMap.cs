/*
 * Maps the Office365Group entity onto its table with Entity Framework's fluent configuration,
 * setting each column's name, type, length and nullability, and links each group to its users
 * through a join table. The parameterless constructor passes dbo to the schema-taking one, so the
 * group table and its join table always share one schema.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration.Conventions;
using PrineMex.Domain.Office365;

namespace PrineMex.DL.Mappings.Office365
{
    public class Office365GroupMap : LsEntityTypeConfiguration<Office365Group>
    {
        /// <summary>
        /// Uses the dbo schema when the caller gives none.
        /// </summary>
        public Office365GroupMap() : this("dbo")
        {
        }

        public Office365GroupMap(string schema)
        {
            ToTable("Office365Group", schema);
            HasKey(x => x.Id);

            // With the Identity option the database assigns ID on insert and Entity Framework
            // reads it back, so a new group needs no Id set.
            Property(x => x.Id).HasColumnName("ID").HasColumnType(GetDbType("Int32")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ObjectId).HasColumnName("Office365GroupObjectId").HasColumnType(GetDbType("Guid")).IsRequired();
            Property(x => x.OrganizationId).HasColumnName("OrganizationID").HasColumnType(GetDbType("Int32")).IsRequired();
            Property(x => x.DisplayName).HasColumnName("Name").HasColumnType(GetDbType("String")).HasMaxLength(256).IsOptional();
            Property(x => x.Description).HasColumnName("Description").HasColumnType(GetDbType("String")).HasMaxLength(4000).IsOptional();
            Property(x => x.MailEnabled).HasColumnName("MailEnabled").HasColumnType(GetDbType("Boolean")).IsRequired();
            Property(x => x.SecurityEnabled).HasColumnName("SecurityEnabled").HasColumnType(GetDbType("Boolean")).IsRequired();
            Property(x => x.Mail).HasColumnName("Mail").HasColumnType(GetDbType("String")).HasMaxLength(256).IsOptional();
            Property(x => x.MailNickname).HasColumnName("MailNickname").HasColumnType(GetDbType("String")).HasMaxLength(256).IsOptional();
            Property(x => x.ProxyAddresses).HasColumnName("ProxyAddresses").HasColumnType(GetDbType("String")).HasMaxLength(4000).IsOptional();
            // WithMany() with no argument gives users no navigation back to groups; in the join
            // table the left key column holds this group's key and the right key column the user's
            // key.
            HasMany(x => x.Users).WithMany().Map(x => x.MapLeftKey("Office365GroupObjectId").MapRightKey("Office365UserObjectId").ToTable("Office365GroupUser", schema));
        }
    }
}
