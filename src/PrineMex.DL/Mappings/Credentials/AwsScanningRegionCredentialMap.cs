/*
 * Maps AWS scanning region credentials to the CredentialXAwsScanningSources table, linking a
 * credential to a region with a required priority.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using PrineMex.Domain;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.DL.Mappings.Credentials
{
    public class AwsScanningRegionCredentialMap : ScanningTargetCredentialMap<AwsScanningRegionCredential, AwsScanningRegion>
    {
        public AwsScanningRegionCredentialMap() : base("CredentialXAwsScanningSources")
        {
            
        }

        /// <summary>
        /// Overrides the base mapping step to declare the table, identity key, columns and both
        /// relationships explicitly, with CloudId left unmapped.
        /// </summary>
        protected override void MapProperties(string schema, string tableName)
        {
            ToTable(tableName, schema);

            // Primary Key
            HasKey(x => x.Id);

            Property(x => x.Id)
                .HasColumnName("Id")
                .HasColumnType(DbTypes.Int)
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Properties
            Property(x => x.CredId).HasColumnName("CredID").HasColumnType(DbTypes.Int).IsRequired();
            // The region foreign key is stored in the ComputerRegionID column, not in a column
            // named after the property.
            Property(x => x.ScanningTargetId).HasColumnName("ComputerRegionID").HasColumnType(DbTypes.Int).IsRequired();
            Property(x => x.Priority).HasColumnName("Priority").HasColumnType(DbTypes.Int).IsRequired();

            // Relationships
            HasRequired(t => t.Credential).WithMany().HasForeignKey(x => x.CredId);

            // WithMany() with no argument gives the region no collection of credentials, so the
            // link can only be navigated from the credential side.
            HasRequired(x => x.ScanningTarget).WithMany().HasForeignKey(x => x.ScanningTargetId);


            // Ignore properties
            Ignore(x => x.CloudId);
        }
    }
}
