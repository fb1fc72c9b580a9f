/*
 * Maps AdDomainScanningTarget to the adDomains table for Entity Framework, using the "passive"
 * schema unless another is given. Each property gets an explicit column name, SQL type, length
 * limit and required or optional setting. Each domain row links to one required scanning server
 * through its serverName column. It also owns collections of OU and site rows keyed by AdDomainId.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.DL.Mappings.ScanningTargets
{
    public class AdDomainScanningTargetMap : EntityTypeConfiguration<AdDomainScanningTarget>
    {
        /// <summary>
        /// Chaining to the schema constructor means the parameterless form maps to
        /// passive.adDomains.
        /// </summary>
        public AdDomainScanningTargetMap() : this("passive")
        {
        }

        public AdDomainScanningTargetMap(string schema)
        {
            ToTable("adDomains", schema);
            HasKey(e => e.Id);
            Property(e => e.Id).HasColumnName("adDomainId").HasColumnType("int").IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(e => e.ServerName).HasColumnName("serverName").HasColumnType("nvarchar").HasMaxLength(60)
                .IsRequired();
            Property(e => e.Domainname).HasColumnName("domainname").HasColumnType("nvarchar").HasMaxLength(380)
                .IsRequired();
            Property(e => e.Netbiosname).HasColumnName("netbiosName").HasColumnType("nvarchar").HasMaxLength(50)
                .IsRequired();
            Property(e => e.Description).HasColumnName("description").HasColumnType("nvarchar").HasMaxLength(1000)
                .IsOptional();
            // ScanNow and Enabled are stored as bit.
            Property(e => e.ScanNow).HasColumnName("scanNow").HasColumnType("bit").IsRequired();
            Property(e => e.LastScanned).HasColumnName("dateLastScanned").HasColumnType("datetime").IsOptional();
            Property(e => e.Enabled).HasColumnName("enabled").HasColumnType("bit").IsRequired();
            Property(e => e.ErrorText).HasColumnName("errorText").HasColumnType("nvarchar").HasMaxLength(250)
                .IsOptional();

            // ServerName is both a stored column and the foreign key, so its value must match an
            // existing scanning server's key. WithMany() with no argument gives the server no
            // collection of domains.
            HasRequired(e => e.ScanningServer).WithMany().HasForeignKey(e => e.ServerName);

            // WithRequired makes every OU row belong to exactly one domain.
            HasMany(e => e.OusAsObject)
                .WithRequired()
                .HasForeignKey(p => p.AdDomainId);

            HasMany(e => e.SitesAsObject)
                .WithRequired()
                .HasForeignKey(p => p.AdDomainId);

            Property(e => e.CloudId).HasColumnName("cloudId").HasColumnType("nvarchar").HasMaxLength(128).IsOptional();

            // Ous and Sites are left out of the model, so only the AsObject collections are saved.
            Ignore(e => e.Ous);
            Ignore(e => e.Sites);
        }
    }
}
