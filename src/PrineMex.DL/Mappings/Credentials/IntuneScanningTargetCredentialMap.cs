/*
 * Maps Intune scanning target credentials to dbo.IntuneCredential, replacing the base layout so
 * the key column is named Id instead of CredentialScanningTargetId. The base constructor calls
 * this override, so the whole mapping is set while the object is still being constructed.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.DL.Mappings.Credentials
{
    public class IntuneScanningTargetCredentialMap : ScanningTargetCredentialMap<IntuneScanningTargetCredential,
        IntuneScanningTarget>
    {
        public IntuneScanningTargetCredentialMap() : base("IntuneCredential")
        {
        }

        /// <summary>
        /// Runs from the base constructor before this class's constructor body, so it must not rely
        /// on anything that body would set.
        /// </summary>
        protected override void MapProperties(string schema, string tableName)
        {
            ToTable(tableName, schema);

            // Primary Key
            HasKey(cred => cred.Id);

            // Properties
            Property(cred => cred.Id)
                .HasColumnName("Id") // Intune table field for Database First Ids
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

            // Unlike the base mapping, this names no inverse collection or foreign key, so
            // ScanningTargetId is not explicitly tied to this relationship.
            HasRequired(cred => cred.ScanningTarget);

            Ignore(cred => cred.CloudId); //doesn't exist for this type
        }
    }
}
