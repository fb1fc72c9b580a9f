/*
 * Configures how the SystemPackage entity is stored: its table, its key, and each column's name,
 * type, nullability and length. All of this is set in the schema constructor, which the
 * parameterless constructor reaches by passing Constants.SCHEMA_DBO. The key property Id is stored
 * under Constants.COLUMN_NAME_PACKAGEID, the same constant SystemPackageLogMap uses for its
 * PackageId column.
 */
using PrineMex.Domain;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings
{
    public class SystemPackageMap : LsEntityTypeConfiguration<SystemPackage>
    {
        public SystemPackageMap()
            : this(Constants.SCHEMA_DBO)
        {
        }

        public SystemPackageMap(string schema)
        {
            ToTable(Constants.TABLE_NAME_SYSTEMPACKAGE, schema);
            HasKey(u => u.Id);

            // Id is an identity column, so the database generates its value when a row is
            // inserted.
            Property(u => u.Id).HasColumnName(Constants.COLUMN_NAME_PACKAGEID).IsRequired().HasColumnType(Constants.COLUMN_TYPE_INT).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // PackageName is the only required text column and is capped at 255 characters, while
            // Description is optional and allows up to 1000.
            Property(u => u.PackageName).HasColumnName(Constants.COLUMN_NAME_PACKAGENAME).IsRequired().HasColumnType(Constants.COLUMN_TYPE_VCHAR).HasMaxLength(255);
            Property(u => u.Description).HasColumnName(Constants.COLUMN_NAME_DESCRIPTION).IsOptional().HasColumnType(Constants.COLUMN_TYPE_VCHAR).HasMaxLength(1000);
            // Created must be set on every row, while Lastchanged, Createdby and Changedby may all
            // be null.
            Property(u => u.Created).HasColumnName(Constants.COLUMN_NAME_CREATED).IsRequired().HasColumnType(Constants.COLUMN_TYPE_DATA);
            Property(u => u.Lastchanged).HasColumnName(Constants.COLUMN_NAME_LASTCHANGED).IsOptional().HasColumnType(Constants.COLUMN_TYPE_DATA);
            Property(u => u.Createdby).HasColumnName(Constants.COLUMN_NAME_CREATEDBY).IsOptional().HasColumnType(Constants.COLUMN_TYPE_VCHAR).HasMaxLength(255);
            Property(u => u.Changedby).HasColumnName(Constants.COLUMN_NAME_CHANGEDBY).IsOptional().HasColumnType(Constants.COLUMN_TYPE_VCHAR).HasMaxLength(255);
            // Enabled, Rescan, Timeout and RunMode are required; ShutdownOption and ShutdownTime
            // are the only int columns allowed to be null.
            Property(u => u.Enabled).HasColumnName(Constants.COLUMN_NAME_ENABLED).IsRequired().HasColumnType(Constants.COLUMN_TYPE_BOOL);
            Property(u => u.ShutdownOption).HasColumnName(Constants.COLUMN_NAME_SHUTDOWNOPTION).IsOptional().HasColumnType(Constants.COLUMN_TYPE_INT);
            Property(u => u.ShutdownTime).HasColumnName(Constants.COLUMN_NAME_SHUTDOWNTIME).IsOptional().HasColumnType(Constants.COLUMN_TYPE_INT);
            Property(u => u.Timeout).HasColumnName(Constants.COLUMN_NAME_TIMEOUT).IsRequired().HasColumnType(Constants.COLUMN_TYPE_INT);
            Property(u => u.Rescan).HasColumnName(Constants.COLUMN_NAME_RESCAN).IsRequired().HasColumnType(Constants.COLUMN_TYPE_BOOL);
            Property(u => u.RunMode).HasColumnName(Constants.COLUMN_NAME_RUNMODE).IsRequired().HasColumnType(Constants.COLUMN_TYPE_INT);

        }
    }
}
