/*
 * Maps AdUser entities to the AD_USERS table in a given schema, defaulting to DBNames.Default.
 * Each user has a generated integer key, an optional link to an AD object, and a required username
 * and user domain.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.ActiveDirectory;

namespace PrineMex.DL.Mappings
{
    sealed class AdUserMapping : LsEntityTypeConfiguration<AdUser>
    {
        public AdUserMapping() : this (DBNames.Default)
        {
            
        }

        public AdUserMapping(string schema)
        {
            // Primary Key
            this.HasKey(t => t.Id);


            // Properties
            this.Property(t => t.Id)
                .HasColumnName("Id")
                .HasColumnType(GetDbType(DBDataTypes.Int))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Optional, so the column allows nulls and a user row can exist without an AD object.
            this.Property(t => t.AdObjectId)
                .HasColumnName("AdObjectID")
                .HasColumnType(GetDbType(DBDataTypes.Int))
                .IsOptional();


            // The username and domain are separate required columns, each capped at 150
            // characters; null or longer values fail validation.
            this.Property(t => t.Username)
                .HasColumnName("Username")
                .HasColumnType(GetDbType(DBDataTypes.NVarChar))
                .HasMaxLength(150)
                .IsRequired();


            this.Property(t => t.Userdomain)
                .HasColumnName("Userdomain")
                .HasColumnType(GetDbType(DBDataTypes.NVarChar))
                .HasMaxLength(150)
                .IsRequired();

            // Table & Column Mappings
            this.ToTable("AD_USERS", schema);
        }
    }
}
