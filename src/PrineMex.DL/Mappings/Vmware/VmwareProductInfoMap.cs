/*
 * Maps the VmwareProductInfo entity to a table through the Entity Framework fluent configuration
 * inherited from LsEntityTypeConfiguration. The constructor sets the table and key, then each
 * column's name, SQL type (chosen by GetDbType from a TypeCode), nullability and maximum length.
 * Last, it links each row to an optional vCenter and an optional ESXi host. Changing any setting
 * here changes the schema the model expects from the database.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.vCenter;

namespace PrineMex.DL.Mappings.Vmware
{
    public class VmwareProductInfoMap : LsEntityTypeConfiguration<VmwareProductInfo>
    {
        /// <summary>
        /// Defaults to the dbo schema; the overload below accepts any other schema name for the
        /// same table.
        /// </summary>
        public VmwareProductInfoMap() : this("dbo") { }

        public VmwareProductInfoMap(string schema) {
            ToTable("VmwareProductInfo", schema);
            // Id is an identity column, so the database assigns the key on insert rather than
            // taking a value set in code.
            HasKey(key => key.Id);
            Property(key => key.Id).HasColumnName("Id")
                .HasColumnType(GetDbType(TypeCode.Int32)).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(key => key.Name).HasColumnName("Name")
                .HasColumnType(GetDbType(TypeCode.String)).IsRequired().HasMaxLength(255);
            Property(key => key.ApiType).HasColumnName("ApiType")
                .HasColumnType(GetDbType(TypeCode.String)).IsOptional().HasMaxLength(255);
            Property(key => key.ApiVersion).HasColumnName("ApiVersion")
                .HasColumnType(GetDbType(TypeCode.String)).IsOptional().HasMaxLength(50);
            Property(key => key.Build).HasColumnName("Build")
                .HasColumnType(GetDbType(TypeCode.String)).IsRequired().HasMaxLength(50);
            Property(key => key.FullName).HasColumnName("FullName")
                .HasColumnType(GetDbType(TypeCode.String)).IsRequired().HasMaxLength(255);
            // 36 characters fits a UUID in its hyphenated text form, 32 hex digits plus 4 hyphens.
            Property(key => key.InstanceUuid).HasColumnName("InstanceUuid")
                .HasColumnType(GetDbType(TypeCode.String)).IsOptional().HasMaxLength(36);
            Property( key => key.LicenseProductName ).HasColumnName( "LicenseProductName" )
                .HasColumnType( GetDbType( TypeCode.String ) ).IsOptional().HasMaxLength( 255 );
            Property( key => key.LicenseProductVersion ).HasColumnName( "LicenseProductVersion" )
                .HasColumnType( GetDbType( TypeCode.String ) ).IsOptional().HasMaxLength( 50 );
            Property(key => key.LocaleBuild).HasColumnName("LocaleBuild")
                .HasColumnType(GetDbType(TypeCode.String)).IsOptional().HasMaxLength(50);
            Property(key => key.LocaleVersion).HasColumnName("LocaleVersion")
                .HasColumnType(GetDbType(TypeCode.String)).IsOptional().HasMaxLength(50);
            Property(key => key.OsType).HasColumnName("OsType")
                .HasColumnType(GetDbType(TypeCode.String)).IsRequired().HasMaxLength(50);
            Property( key => key.ProductLineId ).HasColumnName( "ProductLineId" )
                .HasColumnType( GetDbType( TypeCode.String ) ).IsOptional().HasMaxLength(50);
            Property(key => key.Vendor).HasColumnName("Vendor")
                .HasColumnType(GetDbType(TypeCode.String)).IsRequired().HasMaxLength(255);
            Property(key => key.Version).HasColumnName("Version")
                .HasColumnType(GetDbType(TypeCode.String)).IsOptional().HasMaxLength(50);
            // WithOptionalDependent makes this entity the dependent side, so the VCenterId and
            // EsxiId foreign keys are columns of this table, named by MapKey, with no matching
            // properties on the entity. With cascade off, deleting a vCenter or host does not
            // delete this row through the database. The two links are configured independently, so
            // a row may reference either, both or neither.
            HasOptional(key => key.VCenter).WithOptionalDependent(opt => opt.ProductInfo).Map(map => map.MapKey("VCenterId")).WillCascadeOnDelete(false);
            HasOptional(key => key.Esxi).WithOptionalDependent( opt => opt.ProductInfo ).Map( map => map.MapKey( "EsxiId" ) ).WillCascadeOnDelete( false );
        }
    }
}
