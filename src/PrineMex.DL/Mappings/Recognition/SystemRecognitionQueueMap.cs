/*
 * Maps SystemRecognitionQueue rows to the SystemRecognitionQueue table, taking every column type
 * from GetDbType on the matching CLR type instead of from literal SQL names. The parameterless
 * constructor supplies the dbo schema.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.DL.Mappings.Recognition
{
    public class SystemRecognitionQueueMap : LsEntityTypeConfiguration<SystemRecognitionQueue>
    {
        public SystemRecognitionQueueMap() : this("dbo")
        {
        }

        public SystemRecognitionQueueMap(string schema)
        {
            ToTable("SystemRecognitionQueue", schema);

            HasKey(a => a.Id);
            // Id is a long identity key, so the database assigns it on insert.
            Property(s => s.Id).
                HasColumnName("id").
                IsRequired().
                HasColumnType(typeof(long).GetDbType()).
                HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // MacAddress keeps the same 20-character limit as the device recognition table.
            Property(s => s.MacAddress).
                HasColumnName("macAddress").
                HasColumnType(typeof(string).GetDbType()).
                HasMaxLength(20).
                IsRequired();

            Property(s => s.DateAdded).
                HasColumnName("dateAdded").
                HasColumnType(typeof(System.DateTime).GetDbType()).
                IsRequired();

            // Priority is required, so each queued row carries one.
            Property(s => s.Priority).
                HasColumnName("priority").
                HasColumnType(typeof(int).GetDbType()).
                IsRequired();
        }
    }
}
