/*
 * Configures storage of SqlServerDatabase rows in the SQL_ServerDatabases table of the given
 * schema, dbo by default. Rows get a key generated by the database, mostly optional size, name and
 * timestamp columns, and a required link to their SqlServer through SqlServerId.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.SQL_Server;

namespace PrineMex.DL.Mappings.Azure
{
    //SQL Server Database:

    public class SqlServerDatabaseMap : LsEntityTypeConfiguration<SqlServerDatabase>
    {
        public SqlServerDatabaseMap() : this("dbo")
        {
        }

        public SqlServerDatabaseMap(string schema)
        {
            ToTable("SQL_ServerDatabases", schema);
            // SqlDatabaseId is the key, stored as SQL_ServerDatabaseId and assigned by the
            // database on insert.
            HasKey(t => t.SqlDatabaseId);

            // Primary Key
            HasKey(t => t.SqlDatabaseId);


            // Properties
            Property(t => t.SqlDatabaseId)
                .HasColumnName("SQL_ServerDatabaseId")
                .HasColumnType(GetDbType("Int64"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // The three kilobyte size columns are optional and may be null.
            Property(t => t.DataFilesSizeKb).HasColumnName("DataFilesSizeKb").HasColumnType(GetDbType("Integer")).IsOptional();
            Property(t => t.LogFilesSizeKb).HasColumnName("LogFilesSizeKb").HasColumnType(GetDbType("Integer")).IsOptional();
            Property(t => t.LogFilesUsedSizeKb).HasColumnName("LogFilesUsedSizeKb").HasColumnType(GetDbType("Integer")).IsOptional();
            Property(t => t.Name).HasColumnName("Name").HasColumnType(GetDbType("String")).IsOptional().HasMaxLength(255);
            Property(t => t.Lastchanged).HasColumnName("Lastchanged").HasColumnType(GetDbType("DateTime")).IsOptional();

            Property(t => t.SqlServerId).HasColumnName("SqlServerId").HasColumnType(GetDbType("Int64")).IsRequired();

            // Relationships
            HasRequired(t => t.SqlServer).WithMany(t => t.Databases).HasForeignKey(d => d.SqlServerId);

        }
    }
}
