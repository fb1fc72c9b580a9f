/*
 * Maps the SystemPackageLog entity to its table through fluent configuration calls, giving every
 * column a name from Constants along with its SQL type, whether it may be null and, for text
 * columns, a maximum length. The parameterless constructor passes Constants.SCHEMA_DBO to the
 * schema constructor, which holds all of the configuration. PackageId is stored under the same
 * column-name constant that SystemPackageMap uses for a package's own key, but no relationship
 * between the two entities is declared here.
 */
using PrineMex.Domain;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings
{
    public class SystemPackageLogMap : LsEntityTypeConfiguration<SystemPackageLog>
    {
        public SystemPackageLogMap()
            : this(Constants.SCHEMA_DBO)
        {
        }

        /// <summary>
        /// The schema argument is handed straight to ToTable without any check, so a null or empty
        /// value is passed on unchanged.
        /// </summary>
        public SystemPackageLogMap(string schema)
        {
            ToTable(Constants.TABLE_NAME_SYSTEMPACKAGELOG, schema);
            HasKey(u => u.PackageLogId);

            // The key is an identity column, so the database generates its value when a row is
            // inserted.
            Property(u => u.PackageLogId).HasColumnName(Constants.COLUMN_NAME_PACKAGELOGID).HasColumnType(Constants.COLUMN_TYPE_INT).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // IsOptional marks nullable columns: AssetId, LastStepId, PackageScheduleId and
            // RunMode may be absent, while PackageId, Success, Added and TypeId must always be
            // present.
            Property(u => u.AssetId).HasColumnName(Constants.COLUMN_NAME_ASSETID).HasColumnType(Constants.COLUMN_TYPE_INT).IsOptional();
            Property(u => u.PackageId).HasColumnName(Constants.COLUMN_NAME_PACKAGEID).HasColumnType(Constants.COLUMN_TYPE_INT).IsRequired();
            Property(u => u.Success).HasColumnName(Constants.COLUMN_NAME_SUCCESS).HasColumnType(Constants.COLUMN_TYPE_BOOL).IsRequired();
            // All text columns share one varchar type constant and differ only in their length
            // caps: 300 for error code and destination, 1000 for the message, 60 for server name,
            // 50 for address, guid and version, and 100 for executor.
            Property(u => u.Errorcode).HasColumnName(Constants.COLUMN_NAME_ERRORCODE).HasColumnType(Constants.COLUMN_TYPE_VCHAR).IsOptional().HasMaxLength(300);
            Property(u => u.Destination).HasColumnName(Constants.COLUMN_NAME_DESTINATION).HasColumnType(Constants.COLUMN_TYPE_VCHAR).IsOptional().HasMaxLength(300);
            Property(u => u.Errormessage).HasColumnName(Constants.COLUMN_NAME_ERRORMESSAGE).HasColumnType(Constants.COLUMN_TYPE_VCHAR).IsOptional().HasMaxLength(1000);
            Property(u => u.LastStepId).HasColumnName(Constants.COLUMN_NAME_LASTSTEPID).HasColumnType(Constants.COLUMN_TYPE_INT).IsOptional();
            Property(u => u.Added).HasColumnName(Constants.COLUMN_NAME_ADDED).HasColumnType(Constants.COLUMN_TYPE_DATA).IsRequired();
            Property(u => u.TypeId).HasColumnName(Constants.COLUMN_NAME_TYPEID).HasColumnType(Constants.COLUMN_TYPE_INT).IsRequired();
            Property(u => u.ServerName).HasColumnName(Constants.COLUMN_NAME_SERVERNAME).HasColumnType(Constants.COLUMN_TYPE_VCHAR).IsOptional().HasMaxLength(60);
            Property(u => u.Ipaddress).HasColumnName(Constants.COLUMN_NAME_IPADDRESS).HasColumnType(Constants.COLUMN_TYPE_VCHAR).IsOptional().HasMaxLength(50);
            Property(u => u.Guid).HasColumnName(Constants.COLUMN_NAME_GUID).HasColumnType(Constants.COLUMN_TYPE_VCHAR).IsOptional().HasMaxLength(50);
            Property(u => u.Version).HasColumnName(Constants.COLUMN_NAME_VERSION).HasColumnType(Constants.COLUMN_TYPE_VCHAR).IsOptional().HasMaxLength(50);
            Property(u => u.Executor).HasColumnName(Constants.COLUMN_NAME_EXECUTOR).HasColumnType(Constants.COLUMN_TYPE_VCHAR).IsOptional().HasMaxLength(100);
            Property(u => u.PackageScheduleId).HasColumnName(Constants.COLUMN_NAME_PACKAGESCHEDULEID).HasColumnType(Constants.COLUMN_TYPE_INT).IsOptional();
            // RunMode is optional here but required on SystemPackage, so a log row can lack a run
            // mode even though its package must have one.
            Property(u => u.RunMode).HasColumnName(Constants.COLUMN_NAME_RUNMODE).HasColumnType(Constants.COLUMN_TYPE_INT).IsOptional();
        }
    }
}
