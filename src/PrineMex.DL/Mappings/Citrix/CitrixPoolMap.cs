/*
 * Configures how Entity Framework maps the CitrixPool entity to the Pool table. The constructors
 * fix the table name and schema, then declare the key, the column name, SQL type, nullability and
 * length of each stored property, the one-to-many links to child collections, and the members left
 * out of the database. Column types are given as SQL type names passed through GetDbType from the
 * LsEntityTypeConfiguration base class, so the resulting type strings depend on that base class.
 * Everything is configured in the constructor, so an instance is complete as soon as it is
 * created.
 */
using PrineMex.Domain.Citrix;
using System.Data.Entity.ModelConfiguration.Configuration;

namespace PrineMex.DL.Mappings.Citrix
{
    /// <summary>
    /// Each mapping instance describes one schema placement of CitrixPool; the same entity can be
    /// placed in another schema by passing a different name to the second constructor.
    /// </summary>
    public class CitrixPoolMap
        : LsEntityTypeConfiguration<CitrixPool>
    {
        /// <summary>
        /// Chains to the schema constructor with "citrix", so ToTable resolves to the table
        /// citrix.Pool.
        /// </summary>
        public CitrixPoolMap() : this(@"citrix")
        { }

        /// <summary>
        /// All configuration runs here, so every call below sees the schema given by the caller.
        /// </summary>
        public CitrixPoolMap(string schema)
        {
            // Table
            ToTable(@"Pool", schema);

            // Primary Key
            HasKey(t => t.PoolId);

            // Properties
            Property(t => t.PoolId)
                .HasColumnName(@"PoolID")
                .HasColumnType(GetDbType(@"int"))
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // AssetID is stored as a plain required int; because Asset is ignored further down, no
            // relationship or foreign key to an asset is configured in this mapping.
            Property(t => t.AssetId)
                .HasColumnName(@"AssetID")
                .HasColumnType(GetDbType(@"int"))
                .IsRequired();

            // Name is the only required text column; Description and the other nvarchar columns
            // are optional and map to NULL when unset.
            Property(t => t.Name)
                .HasColumnName(@"Name")
                .HasColumnType(GetDbType(@"nvarchar"))
                .IsRequired()
                .HasMaxLength(150);

            Property(t => t.Description)
                .HasColumnName(@"Description")
                .HasColumnType(GetDbType(@"nvarchar"))
                .IsOptional()
                .HasMaxLength(150);

            Property(t => t.CpuCount)
                .HasColumnName(@"CpuCount")
                .HasColumnType(GetDbType(@"int"))
                .IsOptional();

            Property(t => t.SocketCount)
                .HasColumnName(@"SocketCount")
                .HasColumnType(GetDbType(@"int"))
                .IsOptional();

            Property(t => t.CpuVendor)
                .HasColumnName(@"CpuVendor")
                .HasColumnType(GetDbType(@"nvarchar"))
                .IsOptional()
                .HasMaxLength(150);

            // The storage IDs are stored as nullable ints, while the matching *Ref members are
            // ignored, so only these IDs reach the database.
            Property(t => t.DefaultStorageId)
                .HasColumnName(@"DefaultStorageID")
                .HasColumnType(GetDbType(@"int"))
                .IsOptional();

            Property(t => t.CrashDumpStorageId)
                .HasColumnName(@"CrashDumpStorageID")
                .HasColumnType(GetDbType(@"int"))
                .IsOptional();

            Property(t => t.LivePatching)
                .HasColumnName(@"LivePatching")
                .HasColumnType(GetDbType(@"bit"))
                .IsOptional();

            Property(t => t.PolicyNoVendorDevice)
                .HasColumnName(@"PolicyNoVendorDevice")
                .HasColumnType(GetDbType(@"bit"))
                .IsOptional();

            Property(t => t.RedoLog)
                .HasColumnName(@"RedoLog")
                .HasColumnType(GetDbType(@"bit"))
                .IsOptional();

            Property(t => t.SuspendImageStorageId)
                .HasColumnName(@"SuspendImageStorageID")
                .HasColumnType(GetDbType(@"int"))
                .IsOptional();

            // The property and column names differ here: Tags is read from and written to
            // TagsString, which allows 300 characters instead of the 150 used by the other text
            // columns.
            Property(t => t.Tags)
                .HasColumnName(@"TagsString")
                .HasColumnType(GetDbType(@"nvarchar"))
                .IsOptional()
                .HasMaxLength(300);

            Property(t => t.VSwitchController)
                .HasColumnName(@"VSwitchController")
                .HasColumnType(GetDbType(@"nvarchar"))
                .IsOptional()
                .HasMaxLength(150);

            Property(t => t.HighAvailability)
                .HasColumnName(@"HighAvailability")
                .HasColumnType(GetDbType(@"bit"))
                .IsOptional();

            Property(t => t.HighAvailabilityAllowOvercommit)
                .HasColumnName(@"HighAvailabilityAllowOvercommit")
                .HasColumnType(GetDbType(@"bit"))
                .IsOptional();

            Property(t => t.HighAvailabilityOvercommitted)
                .HasColumnName(@"HighAvailabilityOvercommitted")
                .HasColumnType(GetDbType(@"bit"))
                .IsOptional();

            // This and the next column use bigint, so the CLR properties must be 64-bit integers
            // to match.
            Property(t => t.HighAvailabilityHostFailuresToTolerate)
                .HasColumnName(@"HighAvailabilityHostFailuresToTolerate")
                .HasColumnType(GetDbType(@"bigint"))
                .IsOptional();

            Property(t => t.HighAvailabilityPlanExistsFor)
                .HasColumnName(@"HighAvailabilityPlanExistsFor")
                .HasColumnType(GetDbType(@"bigint"))
                .IsOptional();

            Property(t => t.HighAvailabilityClusterStack)
                .HasColumnName(@"HighAvailabilityClusterStack")
                .HasColumnType(GetDbType(@"nvarchar"))
                .IsOptional()
                .HasMaxLength(150);

            Property(t => t.WorkloadBalancing)
                .HasColumnName(@"WorkloadBalancing")
                .HasColumnType(GetDbType(@"bit"))
                .IsOptional();

            Property(t => t.WorkloadBalancingUrl)
                .HasColumnName(@"WorkloadBalancingURL")
                .HasColumnType(GetDbType(@"nvarchar"))
                .IsOptional()
                .HasMaxLength(150);

            // The username is stored as ordinary nvarchar; this mapping adds no encryption or
            // masking.
            Property(t => t.WorkloadBalancingUsername)
                .HasColumnName(@"WorkloadBalancingUsername")
                .HasColumnType(GetDbType(@"nvarchar"))
                .IsOptional()
                .HasMaxLength(150);

            Property(t => t.WorkloadBalancingVerifyCert)
                .HasColumnName(@"WorkloadBalancingVerifyCert")
                .HasColumnType(GetDbType(@"bit"))
                .IsOptional();

            // Each HasMany/WithRequired pair makes Pool mandatory on the child entity; because no
            // foreign key property is named here, EF finds or creates the key column by
            // convention.
            HasMany(t => t.Hosts)
                .WithRequired(t => t.Pool);

            HasMany(t => t.PhysicalInterfaces)
                .WithRequired(t => t.Pool);

            HasMany(t => t.VirtualInterfaces)
                .WithRequired(t => t.Pool);

            HasMany(t => t.Networks)
                .WithRequired(t => t.Pool);

            HasMany(t => t.OtherConfigurations)
                .WithRequired(t => t.Pool);

            HasMany(t => t.Restrictions)
                .WithRequired(t => t.Pool);

            HasMany(t => t.Patches)
                .WithRequired(t => t.Pool);

            HasMany(t => t.Users)
                .WithRequired(t => t.Pool);

            HasMany(t => t.Templates)
                .WithRequired(t => t.Pool);

            // Ignore
            Ignore(t => t.MasterHostUuid);
            // These members are not mapped to any column, so their values exist only in memory and
            // are lost when an entity is reloaded from the database.
            Ignore(t => t.CrashDumpStorageRef);
            Ignore(t => t.SuspendImageStorageRef);
            Ignore(t => t.DefaultStorageRef);
            Ignore(t => t.Asset);
        }
    }
}
