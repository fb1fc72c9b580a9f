/*
 * Maps AsServerAutoUpdate entities to their table in the given schema, with a database-generated
 * key and four required columns. The parameterless constructor supplies the master schema, and the
 * schema constructor holds the mapping. No relationship is configured, so AutoUpdateId is mapped
 * as a plain integer column with no foreign key or navigation.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.DL;
using PrineMex.Domain.AutoUpdater;


namespace PrineMex.DL.Mappings.AutoUpdater
{
    public class AsServerAutoUpdateMap : LsEntityTypeConfiguration<AsServerAutoUpdate>
    {
        public AsServerAutoUpdateMap()
            : this(DbSchemaNames.Master)
        {
        }

        public AsServerAutoUpdateMap(string schema)
        {
            // Table & Column Mappings
            ToTable(DbTableNames.AutoUpdaterServer, schema);
            //Primary Key
            HasKey(t => t.Id);

            // Properties
            Property(t => t.Id)
                .HasColumnName(DbColumns.AutoUpdaterServer_Id)
                .HasColumnType(GetDbType(DbDataTypes.Integer))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(t => t.Status)
                .HasColumnName(DbColumns.AutoUpdaterServer_Status)
                .HasColumnType(GetDbType(DbDataTypes.Integer))
                .IsRequired();

            // InstallationDate uses the LongDate type and is required, so every row must record
            // one.
            Property(t => t.InstallationDate)
                .HasColumnName(DbColumns.AutoUpdaterServer_InstallationDate)
                .HasColumnType(GetDbType(DbDataTypes.LongDate))
                .IsRequired();

            // Required and capped at 60 characters, so a server name must be present and no longer
            // than that.
            Property(t => t.ScanServerName)
                .HasColumnName(DbColumns.AutoUpdaterServer_ScanServerName)
                .HasColumnType(GetDbType(DbDataTypes.String))
                .HasMaxLength(60).IsRequired();

            Property(t => t.AutoUpdateId)
                .HasColumnName(DbColumns.AutoUpdaterServer_AutoUpdateId)
                .HasColumnType(GetDbType(DbDataTypes.Integer))
                .IsRequired();
        }

    }
}
