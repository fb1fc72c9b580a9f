/*
 * Maps PrivacyConfiguration onto the PrivacyConfigurations table, in the Analytics schema by
 * default, with lowercase column names and types from GetDbType given DbType names.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Privacy;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings.Privacy
{
    public class PrivacyConfigurationMap : LsEntityTypeConfiguration<PrivacyConfiguration>
    {
        public PrivacyConfigurationMap()
            : this(DatabaseSchemas.Analytics)
        { }

        public PrivacyConfigurationMap(string schema)
        {
            ToTable("PrivacyConfigurations", schema);

            HasKey(x => x.Id);
            // Id is an identity column, so the database assigns its value when a row is inserted.
            Property(x => x.Id).HasColumnName("id").HasColumnType(GetDbType(DbType.Int32.ToString())).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ServerName).HasColumnName("servername").HasColumnType(GetDbType(DbType.String.ToString())).IsOptional().HasMaxLength(60);
            // AllowMetrics and WebServer are required, so every row must hold a flag and an
            // integer.
            Property(x => x.AllowMetrics).HasColumnName("allowmetrics").HasColumnType(GetDbType(DbType.Boolean.ToString())).IsRequired();
            Property(x => x.WebServer).HasColumnName("webserver").HasColumnType(GetDbType(DbType.Int32.ToString())).IsRequired();
            // Unlike ServerName, which is capped at 60 characters, LastError sets no maximum
            // length.
            Property(x => x.LastError).HasColumnName("lasterror").HasColumnType(GetDbType(DbType.String.ToString())).IsOptional();
            Property(x => x.LastSentDate).HasColumnName("lastsentdate").HasColumnType(GetDbType(DbType.DateTime.ToString())).IsOptional();
        }
    }
}
