/*
 * Maps BitLockerRecoveryKey to a BitLockerRecoveryKey table in the chosen schema, dbo by default.
 * The identity key column is named BitLockerRecoveryKeyId rather than Id.
 */
using PrineMex.Domain.ActiveDirectory;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings.ActiveDirectory
{
    public class BitLockerRecoveryKeyMap : LsEntityTypeConfiguration<BitLockerRecoveryKey>
    {
        public BitLockerRecoveryKeyMap()
            : this("dbo")
        {
        }

        public BitLockerRecoveryKeyMap(string schema)
        {
            ToTable("BitLockerRecoveryKey", schema);

            HasKey(e => e.Id);
            Property(e => e.Id).HasColumnName("BitLockerRecoveryKeyId").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Only a required integer column is configured here. This map declares no navigation
            // or relationship to AdObject.
            Property(e => e.AdObjectId).HasColumnName("AdObjectId").HasColumnType(GetDbType("int")).IsRequired();
            Property(e => e.RecoveryKey).HasColumnName("RecoveryKey").HasColumnType(GetDbType("nvarchar(max)")).HasMaxLength(256).IsRequired();
        }
    }
}
