/*
 * Maps the SystemFile entity onto the sysFiles table with an identity key on VersionId, a required
 * Searchfile string of up to 1000 characters and a required Enabled flag. The parameterless
 * constructor uses the "dbo" schema.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class SystemFileMap : LsEntityTypeConfiguration<SystemFile>
    {
        public SystemFileMap() : this("dbo") { }
        public SystemFileMap(string schema)
        {
            // VersionId is both key and identity, so the database assigns it on insert.
            ToTable("sysFiles", schema);

            // Primary Key
            HasKey(t => t.VersionId);

            // Properties
            Property(t => t.VersionId)
                .HasColumnName("iVersionId")
                .HasColumnType(GetDbType("System.Int32"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.Searchfile)
                .HasColumnName("cSearchfile")
                .HasColumnType(GetDbType("System.String"))
                .IsRequired()
                .HasMaxLength(1000);
            // Enabled is required, so every row holds an explicit true or false.
            Property(t => t.Enabled)
                .HasColumnName("bEnabled")
                .HasColumnType(GetDbType("System.Boolean"))
                .IsRequired();
        }
    }
}
