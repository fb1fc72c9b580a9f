/*
 * Maps the Operatingsystem domain entity onto the tblOperatingSystem table using Entity
 * Framework's fluent configuration API, with one chained block per property. All configuration
 * runs inside the constructors, so the mapping is fully defined as soon as an instance exists.
 * Each block names the database column, asks the inherited GetDbType helper for the column type,
 * and sets nullability and a length or precision facet. Only the key, AssetId and Lastchanged are
 * required; every other column accepts NULL.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// The table, key and property calls go through the inherited
    /// LsEntityTypeConfiguration&lt;Operatingsystem&gt; members, which GetDbType also comes from.
    /// </summary>
    public class OperatingsystemMap : LsEntityTypeConfiguration<Operatingsystem>
    {
        /// <summary>
        /// Chains to the schema constructor with "machine", so both constructors produce the same
        /// column layout and differ only in schema.
        /// </summary>
        public OperatingsystemMap() : this(@"machine")
        {
        }

        /// <summary>
        /// The schema argument only affects where the table lives. Every column definition below is
        /// identical whichever constructor is used.
        /// </summary>
        public OperatingsystemMap(string schema)
        {
            // Pairs the entity with the physical table name and the caller's schema, for example
            // machine.tblOperatingSystem when the default constructor is used.
            base.ToTable(@"tblOperatingSystem", schema);
            // Osid is both the primary key and an identity column. The database assigns its value
            // on insert, so Entity Framework leaves it out of INSERT statements and reads the
            // generated value back afterwards.
            base.HasKey(e => e.Osid)
                .Property(e => e.Osid)
                .HasColumnName(@"OSID")
                .HasColumnType(GetDbType("int"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // AssetId is a required plain int column. No relationship is declared in this mapping,
            // so it is configured only as a scalar value.
            base.Property(e => e.AssetId)
                .HasColumnName(@"AssetID")
                .HasColumnType(GetDbType("int"))
                .IsRequired();
            // HasColumnName separates the C# property name from the stored name, here Build_Type.
            // Renaming the property is harmless, but changing this string must match the real
            // column. The 450 limit has to agree with the database column's size.
            base.Property(e => e.BuildType)
                .HasColumnName(@"Build_Type")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(450);
            base.Property(e => e.Caption)
                .HasColumnName(@"Caption")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(450);
            // Several text columns use 50 instead of 450, and WindowsDirectory uses 300. Each
            // limit is set per column, so there is no shared default.
            base.Property(e => e.Codeset)
                .HasColumnName(@"Codeset")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(50);
            base.Property(e => e.Countrycode)
                .HasColumnName(@"Countrycode")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(50);
            // Precision 18 with scale 0 declares a decimal with no fractional digits. The column
            // therefore holds whole numbers of up to 18 digits, and the same facet recurs on every
            // decimal column below.
            base.Property(e => e.Currenttimezone)
                .HasColumnName(@"Currenttimezone")
                .HasColumnType(GetDbType("decimal"))
                .IsOptional()
                .HasPrecision(18, 0);
            // The bit columns are all optional, so each one can be true, false or NULL at the
            // database level.
            base.Property(e => e.DataExecutionPrevention32BitApplications)
                .HasColumnName(@"DataExecutionPrevention_32BitApplications")
                .HasColumnType(GetDbType("_bit"))
                .IsOptional();
            base.Property(e => e.DataExecutionPreventionAvailable)
                .HasColumnName(@"DataExecutionPreventionAvailable")
                .HasColumnType(GetDbType("_bit"))
                .IsOptional();
            base.Property(e => e.DataExecutionPreventionDrivers)
                .HasColumnName(@"DataExecutionPrevention_Drivers")
                .HasColumnType(GetDbType("_bit"))
                .IsOptional();
            base.Property(e => e.DataExecutionPreventionSupportpolicy)
                .HasColumnName(@"DataExecutionPrevention_SupportPolicy")
                .HasColumnType(GetDbType("decimal"))
                .IsOptional()
                .HasPrecision(18, 0);
            // The "_bit" type name goes to GetDbType unchanged. Whatever string that helper
            // returns becomes the column type.
            base.Property(e => e.Debug)
                .HasColumnName(@"Debug")
                .HasColumnType(GetDbType("_bit"))
                .IsOptional();
            base.Property(e => e.EncryptionLevel)
                .HasColumnName(@"EncryptionLevel")
                .HasColumnType(GetDbType("decimal"))
                .IsOptional()
                .HasPrecision(18, 0);
            // ForegroundApplicationBoost is the only optional int column. Most other numeric
            // fields here are decimal(18,0).
            base.Property(e => e.ForegroundApplicationBoost)
                .HasColumnName(@"ForegroundApplicationBoost")
                .HasColumnType(GetDbType("int"))
                .IsOptional();
            // InstallDate is an optional datetime column. Compare it with Lastchanged at the end,
            // which is required.
            base.Property(e => e.InstallDate)
                .HasColumnName(@"InstallDate")
                .HasColumnType(GetDbType("_datetime"))
                .IsOptional();
            base.Property(e => e.LargeSystemCache)
                .HasColumnName(@"LargeSystemCache")
                .HasColumnType(GetDbType("_bit"))
                .IsOptional();
            base.Property(e => e.MaxProcessMemorySize)
                .HasColumnName(@"MaxProcessMemorySize")
                .HasColumnType(GetDbType("decimal"))
                .IsOptional()
                .HasPrecision(18, 0);
            base.Property(e => e.NumberOfLicensedUsers)
                .HasColumnName(@"NumberOfLicensedUsers")
                .HasColumnType(GetDbType("decimal"))
                .IsOptional()
                .HasPrecision(18, 0);
            base.Property(e => e.Organization)
                .HasColumnName(@"Organization")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(450);
            // The column names with underscores (OS_Language, OS_ProductSuite, OS_Type) map to
            // property names without them.
            base.Property(e => e.OsLanguage)
                .HasColumnName(@"OS_Language")
                .HasColumnType(GetDbType("decimal"))
                .IsOptional()
                .HasPrecision(18, 0);
            base.Property(e => e.OsProductSuite)
                .HasColumnName(@"OS_ProductSuite")
                .HasColumnType(GetDbType("decimal"))
                .IsOptional()
                .HasPrecision(18, 0);
            base.Property(e => e.OsType)
                .HasColumnName(@"OS_Type")
                .HasColumnType(GetDbType("decimal"))
                .IsOptional()
                .HasPrecision(18, 0);
            base.Property(e => e.OtherTypeDescription)
                .HasColumnName(@"OtherTypeDescription")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(50);
            // Plus_ProductID maps to the property PlusProductId. The casing and underscore differ,
            // and only the string passed to HasColumnName decides the stored name.
            base.Property(e => e.PlusProductId)
                .HasColumnName(@"Plus_ProductID")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(50);
            base.Property(e => e.PlusVersionNumber)
                .HasColumnName(@"Plus_VersionNumber")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(50);
            base.Property(e => e.ProductType)
                .HasColumnName(@"ProductType")
                .HasColumnType(GetDbType("decimal"))
                .IsOptional()
                .HasPrecision(18, 0);
            base.Property(e => e.RegisteredUser)
                .HasColumnName(@"RegisteredUser")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(450);
            base.Property(e => e.SerialNumber)
                .HasColumnName(@"SerialNumber")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(50);
            base.Property(e => e.ServicePackMajorVersion)
                .HasColumnName(@"ServicePackMajorVersion")
                .HasColumnType(GetDbType("decimal"))
                .IsOptional()
                .HasPrecision(18, 0);
            base.Property(e => e.ServicePackMinorVersion)
                .HasColumnName(@"ServicePackMinorVersion")
                .HasColumnType(GetDbType("decimal"))
                .IsOptional()
                .HasPrecision(18, 0);
            base.Property(e => e.SizeStoredInPagingFiles)
                .HasColumnName(@"SizeStoredInPagingFiles")
                .HasColumnType(GetDbType("decimal"))
                .IsOptional()
                .HasPrecision(18, 0);
            base.Property(e => e.Suitemask)
                .HasColumnName(@"Suitemask")
                .HasColumnType(GetDbType("decimal"))
                .IsOptional()
                .HasPrecision(18, 0);
            base.Property(e => e.SystemDevice)
                .HasColumnName(@"SystemDevice")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(450);
            base.Property(e => e.SystemDrive)
                .HasColumnName(@"SystemDrive")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(50);
            // The column name keeps the lowercase "size" of TotalVirtualMemorysize, unlike
            // TotalVisibleMemorySize below.
            base.Property(e => e.TotalVirtualMemorysize)
                .HasColumnName(@"TotalVirtualMemorysize")
                .HasColumnType(GetDbType("decimal"))
                .IsOptional()
                .HasPrecision(18, 0);
            base.Property(e => e.TotalVisibleMemorySize)
                .HasColumnName(@"TotalVisibleMemorySize")
                .HasColumnType(GetDbType("decimal"))
                .IsOptional()
                .HasPrecision(18, 0);
            base.Property(e => e.Version)
                .HasColumnName(@"Version")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(50);
            // WindowsDirectory is the only column with a 300-character limit.
            base.Property(e => e.WindowsDirectory)
                .HasColumnName(@"WindowsDirectory")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(300);
            // Lastchanged is stored in the lowercase column lastchanged and is required. It is the
            // only datetime column that rejects NULL, so every row needs a value for it.
            base.Property(e => e.Lastchanged)
                .HasColumnName(@"lastchanged")
                .HasColumnType(GetDbType("_datetime"))
                .IsRequired();
        }
    }
}
