/*
 * Maps the SccmSite entity to the SccmSite table with the Entity Framework fluent API. It sets
 * column names, types, nullability and lengths, and ties each site to one required SccmServer.
 */
using PrineMex.Domain.Sccm;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings.Sccm
{
    public class SccmSiteMap : LsEntityTypeConfiguration<SccmSite>
    {
        /// <summary>
        /// The parameterless constructor uses the AppConstants.SCHEMA_WEB schema.
        /// </summary>
        public SccmSiteMap() : this(AppConstants.SCHEMA_WEB)
        {
        }

        public SccmSiteMap(string schema)
        {
            // Table & Column Mappings
            this.ToTable("SccmSite", schema);
            this.HasKey(t => t.Id);

            //Properties
            this.Property(t => t.Id).HasColumnName("Id").IsRequired().HasColumnType(GetDbType(AppConstants.DBTYPE_INT)).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Because the relationship below is required, each site row must point at a server.
            // Deleting that server also deletes all of its sites.
            this.Property(t => t.SccmServerId).HasColumnName("SccmServerID").IsRequired().HasColumnType(GetDbType(AppConstants.DBTYPE_INT));
            // Several properties are stored under different column names: Code as SiteCode,
            // Version as CurrentVersion, and Status as InstallationStatus.
            this.Property(t => t.Code).HasColumnName("SiteCode").IsRequired().HasColumnType(GetDbType(AppConstants.DBTYPE_NVARCHAR)).HasMaxLength(25);
            this.Property(t => t.Name).HasColumnName("SiteName").IsRequired().HasColumnType(GetDbType(AppConstants.DBTYPE_NVARCHAR)).HasMaxLength(100);
            this.Property(t => t.Version).HasColumnName("CurrentVersion").IsOptional().HasColumnType(GetDbType(AppConstants.DBTYPE_NVARCHAR)).HasMaxLength(25);
            // Version and BuildNumber are optional, so those columns accept NULL.
            this.Property(t => t.BuildNumber).HasColumnName("BuildNumber").IsOptional().HasColumnType(GetDbType(AppConstants.DBTYPE_INT));
            this.Property(t => t.Status).HasColumnName("InstallationStatus").IsRequired().HasColumnType(GetDbType(AppConstants.DBTYPE_NVARCHAR)).HasMaxLength(20);

            // Relationships
            this.HasRequired(t => t.SccmServer)
                .WithMany(t => t.SccmSites)
                .HasForeignKey(d => d.SccmServerId).WillCascadeOnDelete(true);

        }
    }
}
