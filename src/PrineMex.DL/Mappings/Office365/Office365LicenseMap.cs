/*
 * Maps the Office365License entity onto its table, setting each column's name, type, length and
 * nullability, then sets up two relationships: a many-to-many link to users through a join table
 * and a one-to-many link to service plans by their LicenseId. The schema given, or dbo by default,
 * is used for both the license table and the join table.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration.Conventions;
using PrineMex.Domain.Office365;

namespace PrineMex.DL.Mappings.Office365
{
    public class Office365LicenseMap : LsEntityTypeConfiguration<Office365License>
    {
        public Office365LicenseMap() : this("dbo")
        {
        }

        public Office365LicenseMap(string schema)
        {
            ToTable("Office365License", schema);
            HasKey(x => x.Id);

            // The database generates ID on insert.
            Property(x => x.Id).HasColumnName("ID").HasColumnType(GetDbType("Int32")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.OrganizationId).HasColumnName("OrganizationID").HasColumnType(GetDbType("Int32")).IsRequired();
            Property(x => x.SkuId).HasColumnName("SkuID").HasColumnType(GetDbType("Guid")).IsRequired();
            Property(x => x.ConsumedUnits).HasColumnName("ConsumedUnits").HasColumnType(GetDbType("Int32")).IsRequired();
            Property(x => x.PrepaidUnitsEnabled).HasColumnName("PrepaidUnitsEnabled").HasColumnType(GetDbType("Int32")).IsRequired();
            Property(x => x.PrepaidUnitsSuspended).HasColumnName("PrepaidUnitsSuspended").HasColumnType(GetDbType("Int32")).IsRequired();
            Property(x => x.PrepaidUnitsWarning).HasColumnName("PrepaidUnitsWarning").HasColumnType(GetDbType("Int32")).IsRequired();
            Property(x => x.SkuPartNumber).HasColumnName("SkuPartNumber").HasColumnType(GetDbType("String")).HasMaxLength(150).IsRequired();
            // AppliesTo is the only optional column here, so saving a license with a null
            // SkuPartNumber or CapabilityStatus fails Entity Framework's validation.
            Property(x => x.AppliesTo).HasColumnName("AppliesTo").HasColumnType(GetDbType("String")).HasMaxLength(32).IsOptional();
            Property(x => x.CapabilityStatus).HasColumnName("CapabilityStatus").HasColumnType(GetDbType("String")).HasMaxLength(128).IsRequired();
            HasMany(x => x.Users).WithMany().Map(x => x.MapLeftKey("OfflineLicenseID").MapRightKey("OfflineUserID").ToTable("Office365licenseUser", schema));
            // WithRequired makes LicenseId a required foreign key, so a service plan cannot be
            // saved without a license.
            HasMany(x => x.ServicePlans).WithRequired().HasForeignKey(x => x.LicenseId);
        }
    }
}
