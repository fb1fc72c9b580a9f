/*
 * Maps Office 365 scanning target credentials to dbo.Office365Credential with the same columns,
 * key and credential link as the base mapping. It differs from the base only in how the target
 * relationship is declared, and the base constructor calls this override while the object is being
 * built.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.DL.Mappings.Credentials
{
    public class Office365ScanningTargetCredentialMap : ScanningTargetCredentialMap<Office365ScanningTargetCredential,
        Office365ScanningTarget>
    {
        public Office365ScanningTargetCredentialMap() : base("Office365Credential")
        {
        }

        /// <summary>
        /// Invoked from the base constructor, so nothing set in this class's constructor body is
        /// available yet.
        /// </summary>
        protected override void MapProperties(string schema, string tableName)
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

            // Declared without WithMany or HasForeignKey, unlike the base, which ties the target
            // to ScanningTargetId explicitly.
            HasRequired(cred => cred.ScanningTarget);

            Ignore(cred => cred.CloudId); // Doesn't exist for this type
        }
    }
}
