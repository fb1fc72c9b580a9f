/*
 * Maps the Volume entity to its table for Entity Framework, in the same pattern as the Tag map.
 * The default constructor supplies the default schema. The schema constructor fixes the key,
 * column names, store types, lengths, and which columns accept null.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings.AWS.EC2
{
    using Domain.AWS.EC2;

    public partial class VolumeMap : LsEntityTypeConfiguration<Volume>
    {
        public VolumeMap(): this(DB_SCHEMA) { }

        public VolumeMap(string schema)
        {
            this.ToTable(TABLE_VOLUME, schema);
            this.HasKey(t => t.Id);

            // Id is store-generated, so its value comes from the database after insert.
            this.Property(t => t.Id).HasColumnName(COLUMN_ID).HasColumnType(GetDbType(DbType.INT)).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.CreationDate).HasColumnName(COLUMN_CREATION_DATE).HasColumnType(GetDbType(DbType.DATETIME)).IsRequired();
            this.Property(t => t.AwsInstanceId).HasColumnName(COLUMN_AWS_INSTANCE_ID).HasColumnType(GetDbType(DbType.INT)).IsRequired();
            // Besides Id, only CreationDate, AwsInstanceId, VolumeId and LastChanged are required;
            // every other property maps to a nullable column.
            this.Property(t => t.IsEncrypted).HasColumnName(COLUMN_IS_ENCRYPTED).HasColumnType(GetDbType(DbType.BIT)).IsOptional();
            this.Property(t => t.Size).HasColumnName(COLUMN_SIZE).HasColumnType(GetDbType(DbType.INT)).IsOptional();
            // The State property is stored in the column named by COLUMN_STATUS, so the property
            // and column names differ.
            this.Property(t => t.State).HasColumnName(COLUMN_STATUS).HasColumnType(GetDbType(DbType.STRING_50)).HasMaxLength(50).IsOptional();
            this.Property(t => t.VolumeId).HasColumnName(COLUMN_VOLUME_ID).HasColumnType(GetDbType(DbType.STRING_50)).HasMaxLength(50).IsRequired();
            this.Property(t => t.VolumeType).HasColumnName(COLUMN_VOLUME_TYPE).HasColumnType(GetDbType(DbType.STRING_50)).HasMaxLength(50).IsOptional();
            this.Property(t => t.IsDeleteOnTermation).HasColumnName(COLUMN_IS_DELETE_ON_TERMINATION).HasColumnType(GetDbType(DbType.BIT)).IsOptional();
            this.Property(t => t.Iops).HasColumnName(COLUMN_IOPS).HasColumnType(GetDbType(DbType.INT)).IsOptional();
            this.Property(t => t.AttachTime).HasColumnName(COLUMN_ATTACH_TIME).HasColumnType(GetDbType(DbType.DATETIME)).IsOptional();
            this.Property(t => t.AttachmentState).HasColumnName(COLUMN_ATTACHMENT_STATE).HasColumnType(GetDbType(DbType.STRING_50)).HasMaxLength(50).IsOptional();
            this.Property(t => t.AvailabilityZone).HasColumnName(COLUMN_AVAILABILITY_ZONE).HasColumnType(GetDbType(DbType.STRING_50)).HasMaxLength(50).IsOptional();
            // KmsKeyId allows up to 150 characters, the longest limit in this map.
            this.Property(t => t.KmsKeyId).HasColumnName(COLUMN_KMS_KEY_ID).HasColumnType(GetDbType(DbType.STRING_50)).HasMaxLength(150).IsOptional();
            this.Property(t => t.LastChanged).HasColumnName(COLUMN_LAST_CHANGED).HasColumnType(GetDbType(DbType.DATETIME)).IsRequired();
            // InstanceId gets no column: it is neither loaded nor saved, so its value lives only
            // on the in-memory object.
            this.Ignore(t => t.InstanceId);
        }
    }
}
