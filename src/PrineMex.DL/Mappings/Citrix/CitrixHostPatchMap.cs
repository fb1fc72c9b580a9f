/*
 * Maps the Citrix host patch entity onto the CitrixHostPatch table for Entity Framework
 * code-first, in a schema the caller chooses or dbo by default. Each column type goes through the
 * inherited GetDbType helper, and the required, optional and length settings set nullability and
 * varchar widths.
 */
using PrineMex.Domain.Citrix;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace PrineMex.DL.Mappings.Citrix
{
    public class CitrixHostPatchMap : LsEntityTypeConfiguration<CitrixHostPatch>
    {
        /// <summary>
        /// Chains to the schema constructor with "dbo", so both constructors apply identical
        /// mappings.
        /// </summary>
        public CitrixHostPatchMap()
            : this("dbo")
        {
        }

        public CitrixHostPatchMap(string schema)
        {
            this.ToTable("CitrixHostPatch", schema);

            this.HasKey(s => s.PatchId);

            // PatchId is the sole key and an identity column, so the database assigns it on
            // insert.
            this.Property(s => s.PatchId)
                .HasColumnName("PatchId")
                .HasColumnType(GetDbType("int"))
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            this.Property(s => s.HostId)
                .HasColumnName("HostId")
                .HasColumnType(GetDbType("int"))
                .IsRequired();

            this.Property(s => s.Name)
                .HasColumnName("Name")
                .HasColumnType(GetDbType("varchar"))
                .IsRequired()
                .HasMaxLength(150);

            this.Property(s => s.Description)
                .HasColumnName("Description")
                .HasColumnType(GetDbType("varchar"))
                .IsRequired()
                .HasMaxLength(150);

            // Bigint lets sizes exceed the int range.
            this.Property(s => s.Size)
                .HasColumnName("Size")
                .HasColumnType(GetDbType("bigint"))
                .IsRequired();

            // Version and Applied are the only nullable columns; Version is capped at 30
            // characters.
            this.Property(s => s.Version)
                .HasColumnName("Version")
                .HasColumnType(GetDbType("varchar"))
                .IsOptional()
                .HasMaxLength(30);

            this.Property(s => s.Applied)
                .HasColumnName("Applied")
                .HasColumnType(GetDbType("datetime"))
                .IsOptional();
        }
    }
}
