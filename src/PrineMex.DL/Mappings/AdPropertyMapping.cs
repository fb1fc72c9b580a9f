/*
 * Maps AdProperty entities to the AD_PROPERTIES table through Entity Framework's fluent
 * configuration. Each row gets a database-generated integer key, two required integer columns
 * linking it to a type and an AD object, and a required text value.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using PrineMex.Domain.ActiveDirectory;

namespace PrineMex.DL.Mappings
{
    sealed class AdPropertyMapping : LsEntityTypeConfiguration<AdProperty>
    {
        /// <summary>
        /// Falls back to the DBNames.Default schema when no schema is passed.
        /// </summary>
        public AdPropertyMapping() : this (DBNames.Default)
        {
            
        }

        public AdPropertyMapping(string schema)
        {
            // Primary Key
            this.HasKey(t => t.Id);


            // Properties
            this.Property(t => t.Id)
                .HasColumnName("Id")
                .HasColumnType(GetDbType(DBDataTypes.Int))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.TypeId)
                .HasColumnName("TypeID")
                .HasColumnType(GetDbType(DBDataTypes.Int))
                .IsRequired();


            this.Property(t => t.AdObjectId)
                .HasColumnName("AdObjectID")
                .HasColumnType(GetDbType(DBDataTypes.Int))
                .IsRequired();


            // Null or over-1024-character values should fail Entity Framework validation on save.
            this.Property(t => t.Value)
                .HasColumnName("Value")
                .HasColumnType(GetDbType(DBDataTypes.NVarChar))
                .IsRequired()
                .HasMaxLength(1024);

            // Table & Column Mappings
            this.ToTable("AD_PROPERTIES", schema);
        }
    }
}
