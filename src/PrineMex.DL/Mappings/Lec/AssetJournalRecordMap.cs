/*
 * Maps AssetJournalRecord onto the LecOnPremOutboundMessageLog table, in dbo unless another schema
 * is given. Several properties take column names that differ from their own: Action is stored as
 * MessageType, and EntityId and EntityTable are stored as RelatedEntityId and RelatedEntityTable.
 * Column types go through GetDbType. HasBeenSent is kept out of the table.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Lec;

namespace PrineMex.DL.Mappings.Lec
{
    public class AssetJournalRecordMap : LsEntityTypeConfiguration<AssetJournalRecord>
    {
        public AssetJournalRecordMap() : this("dbo")
        {
        }

        public AssetJournalRecordMap(string schema)
        {
            ToTable("LecOnPremOutboundMessageLog", schema);
            HasKey(l => l.Id);
            // The database generates the bigint Id on insert, and Entity Framework reads it back
            // after saving.
            Property(l => l.Id)
                .HasColumnName("Id")
                .HasColumnType(GetDbType("bigint"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(l => l.CreatedOn)
                .HasColumnName("CreatedOn")
                .HasColumnType(GetDbType("datetime"))
                .IsRequired();

            Property(l => l.Action)
                .HasColumnName("MessageType")
                .HasColumnType(GetDbType("int"))
                .IsRequired();

            // These columns are neither required nor marked optional, so their nullability follows
            // the property type. The 128 limit is a column length.
            Property(l => l.EntityId)
                .HasColumnName("RelatedEntityId")
                .HasColumnType(GetDbType("varchar"))
                .HasMaxLength(128);

            Property(l => l.EntityTable)
                .HasColumnName("RelatedEntityTable")
                .HasColumnType(GetDbType("varchar"))
                .HasMaxLength(128);


            Property(l => l.PartitionKey)
                .HasColumnName("PartitionKey")
                .HasColumnType(GetDbType("varchar"))
                .HasMaxLength(50);

            Property(l => l.ChangedBy)
                .HasColumnName("ChangedBy")
                .HasColumnType(GetDbType("varchar"))
                .IsRequired()
                .HasMaxLength(128);

            // Object has no configured maximum length, unlike every other string column in this
            // map.
            Property(l => l.Object)
                .HasColumnName("Object")
                .HasColumnType(GetDbType("varchar"))
                .IsOptional();

            // HasBeenSent has no column, so a value set on it is not saved, and a record read back
            // from the table does not carry it.
            Ignore(l => l.HasBeenSent);
        }
    }
}
