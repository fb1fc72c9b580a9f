/*
 * Maps the HyperVGuest entity to the HyperVGuests table for Entity Framework, giving its key,
 * column names and types, nullability, string lengths and its required link to an asset. Each
 * column type comes from GetDbType applied to that property's CLR type.
 */
namespace PrineMex.DL.Mappings.HyperV
{
    using Domain.HyperV;
    using System;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    public class HyperVGuestMap : LsEntityTypeConfiguration<HyperVGuest>
    {
        /// <summary>
        /// Uses the "Ralvorix" schema unless a schema is passed in.
        /// </summary>
        public HyperVGuestMap()
            : this("Ralvorix")
        {
        }

        /// <summary>
        /// All mappings are set here, and the parameterless constructor only picks the default
        /// schema, so both paths build the same model.
        /// </summary>
        public HyperVGuestMap(string schema)
        {
            ToTable("HyperVGuests", schema);

            HasKey(p => p.Id);

            Property(p => p.Id).HasColumnName("Id").HasColumnType(GetDbType(typeof(Int32))).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(p => p.AssetId).HasColumnName("AssetId").HasColumnType(GetDbType(typeof(Int32))).IsRequired();
            Property(p => p.Name).HasColumnName("Name").HasColumnType(GetDbType(typeof(String))).IsOptional().HasMaxLength(255);

            Property(p => p.EnabledState).HasColumnName("EnabledState").HasColumnType(GetDbType(typeof(int))).IsOptional();
            Property(p => p.HealthState).HasColumnName("HealthState").HasColumnType(GetDbType(typeof(int))).IsOptional();
            // LastChanged has to be set by the application before saving, because None tells
            // Entity Framework that the database does not generate it.
            Property(p => p.LastChanged).HasColumnName("LastChanged").HasColumnType(GetDbType(typeof(DateTime))).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(p => p.Memory).HasColumnName("Memory").HasColumnType(GetDbType(typeof(Int32))).IsOptional();
            Property(p => p.InstanceId).HasColumnName("InstanceId").HasColumnType(GetDbType(typeof(String))).IsOptional().HasMaxLength(50);

            // Stored as a plain nullable integer, with no relationship configured for it in this
            // map.
            Property(p => p.GuestAssetId).HasColumnName("GuestAssetId").HasColumnType(GetDbType(typeof(Int32))).IsOptional();

            // Every guest needs an asset through AssetId, and the asset side has no collection
            // navigation back to its guests.
            HasRequired(p => p.Asset).WithMany().HasForeignKey(p => p.AssetId);
        }
    }
}
