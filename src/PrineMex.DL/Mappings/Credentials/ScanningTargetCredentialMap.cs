/*
 * Shared Entity Framework mapping for rows that link a credential to a scanning target. Each
 * derived map passes a table name, and the constructor builds the mapping at once through the
 * virtual MapProperties. The default layout uses an identity int key and required links to both a
 * credential and a target.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.DL.Mappings.Credentials
{
    public abstract class ScanningTargetCredentialMap<TCredential, TTarget>
        : EntityTypeConfiguration<TCredential>
        where TCredential : ScanningTargetCredential<TTarget>
        where TTarget : ScanningTarget<ScanSchedule>
    {
        /// <summary>
        /// Defaults the schema to dbo, so passing "ChromeOsCredential" maps dbo.ChromeOsCredential.
        /// </summary>
        protected ScanningTargetCredentialMap(string tableName) : this("dbo", tableName)
        {
        }

        protected ScanningTargetCredentialMap(string schema, string tableName)
        {
            // This is a virtual call from the constructor. An override runs before the derived
            // constructor body, and anything that body adds to the configuration is applied on top
            // of this mapping.
            MapProperties(schema, tableName);
        }

        protected virtual void MapProperties(string schema, string tableName)
        {
            ToTable(tableName, schema);

            // Primary Key
            HasKey(cred => cred.Id);

            // Properties
            Property(cred => cred.Id)
                .HasColumnName("CredentialScanningTargetId")
                .HasColumnType("int")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(cred => cred.CredId)
                .HasColumnName("Credid")
                .HasColumnType("int")
                .IsRequired();

            Property(cred => cred.ScanningTargetId)
                .HasColumnName("ScanningTargetId")
                .HasColumnType("int")
                .IsRequired();

            Property(cred => cred.Priority)
                .HasColumnName("Priority")
                .HasColumnType("int")
                .IsRequired();

            // Relationships
            HasRequired(cred => cred.Credential)
                .WithMany()
                .HasForeignKey(cred => cred.CredId);

            // The foreign key is the ScanningTargetId column mapped above, and WithMany() puts no
            // collection on the target.
            HasRequired(cred => cred.ScanningTarget)
                .WithMany()
                .HasForeignKey(cred => cred.ScanningTargetId);

            Ignore(cred => cred.CloudId);
        }
    }
}
