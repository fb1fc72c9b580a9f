/*
 * Configures how the SqlDatabase entity is stored. The constructor names the table and schema and
 * sets an identity key. It maps each property to a named column with a type from GetDbType, a
 * required or optional rule and, for strings, a length limit. Two properties are left out of
 * persistence, and tag data is written through TagsInternal instead.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.AzureScanning;

namespace PrineMex.DL.Mappings.Azure
{
    //SQL Database:

    public class SqlDatabaseMap : LsEntityTypeConfiguration<SqlDatabase>
    {
        /// <summary>
        /// The parameterless form passes "dbo" to the schema constructor, so every mapping rule
        /// lives in one place.
        /// </summary>
        public SqlDatabaseMap() : this("dbo")
        {
        }

        public SqlDatabaseMap(string schema)
        {
            // The table name differs from the entity name, so queries and migrations address
            // "Databases" in the supplied schema.
            ToTable("Databases", schema);
            // Id is the key but is stored in column DatabaseId. Because it is an Identity column,
            // the database assigns its value on insert, so a new entity's Id is known only after
            // saving.
            HasKey(t => t.Id);

            // Properties
            Property(t => t.Id)
                .HasColumnName("DatabaseId")
                .HasColumnType(GetDbType("Number"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(t => t.SqlServerId).HasColumnName("SqlServerId").HasColumnType(GetDbType("Number")).IsRequired();
            Property(t => t.AzureId).HasColumnName("AzureId").HasColumnType(GetDbType("String")).IsRequired()
                .HasMaxLength(500);
            Property(t => t.Name).HasColumnName("Name").HasColumnType(GetDbType("String")).IsRequired()
                .HasMaxLength(255);
            Property(t => t.Region).HasColumnName("Region").HasColumnType(GetDbType("String")).IsOptional()
                .HasMaxLength(50);
            // The stored column is named Tags but is filled from TagsInternal. The Tags property
            // itself is ignored below, so a tag change must reach TagsInternal to be saved.
            Property(t => t.TagsInternal).HasColumnName("Tags").HasColumnType(GetDbType("String")).IsOptional()
                .HasMaxLength(2000);
            // Status is persisted under the column name State, with at most 20 characters.
            Property(t => t.Status).HasColumnName("State").HasColumnType(GetDbType("String")).IsOptional()
                .HasMaxLength(
                    20);
            Property(t => t.Collation).HasColumnName("Collation").HasColumnType(GetDbType("String")).IsOptional()
                .HasMaxLength(50);
            
            Property(t => t.ElasticPoolName).HasColumnName("ElasticPoolName").HasColumnType(GetDbType("String")).IsOptional()
                .HasMaxLength(100);
            Property(t => t.Edition).HasColumnName("Edition").HasColumnType(GetDbType("String")).IsOptional()
                .HasMaxLength(50);
            Property(t => t.CreationDate).HasColumnName("CreationDate").HasColumnType(GetDbType("DateTime")).IsOptional();
            // Both byte sizes are required Int64 columns, so rows always carry a value for them.
            Property(t => t.MaxSizeBytes).HasColumnName("MaxSizeBytes").HasColumnType(GetDbType("Int64")).IsRequired();
            Property(t => t.DatabaseSizeBytes).HasColumnName("DatabaseSizeBytes").HasColumnType(GetDbType("Int64")).IsRequired();
            Property(t => t.IsDataWarehouse).HasColumnName("IsDataWarehouse").HasColumnType(GetDbType("bool")).IsRequired();
            Property(t => t.EarliestRestoreDate).HasColumnName("EarliestRestoreDate").HasColumnType(GetDbType("DateTime")).IsOptional();
            Property(t => t.LastRestoreDate).HasColumnName("LastRestoreDate").HasColumnType(GetDbType("DateTime")).IsOptional();

            // Ignored properties
            Ignore(t => t.Tags);
            // ProvisioningState is not mapped, so it is never read from or written to the table.
            Ignore(t => t.ProvisioningState);
        }
    }
}
