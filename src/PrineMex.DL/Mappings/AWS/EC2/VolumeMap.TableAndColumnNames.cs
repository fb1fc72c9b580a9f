namespace PrineMex.DL.Mappings.AWS.EC2
{
    public partial class VolumeMap
    {
        private const string COLUMN_ATTACHMENT_STATE = "AttachmentState";
        private const string COLUMN_ATTACH_TIME = "AttachTime";
        private const string COLUMN_AVAILABILITY_ZONE = "AvailabilityZone";
        private const string COLUMN_AWS_INSTANCE_ID = "AwsInstanceId";
        private const string COLUMN_CREATION_DATE = "CreationDate";
        private const string COLUMN_ID = "Id";
        private const string COLUMN_IOPS = "Iops";
        private const string COLUMN_IS_DELETE_ON_TERMINATION = "IsDeleteOnTermination";
        private const string COLUMN_IS_ENCRYPTED = "IsEncrypted";
        private const string COLUMN_KMS_KEY_ID = "KmsKeyId";
        private const string COLUMN_LAST_CHANGED = "LastChanged";
        private const string COLUMN_SIZE = "Size";
        private const string COLUMN_STATUS = "Status";
        private const string COLUMN_VOLUME_ID = "VolumeId";
        private const string COLUMN_VOLUME_TYPE = "VolumeType";
        private const string DB_SCHEMA = "dbo";
        private const string TABLE_VOLUME = "Volume";
    }
}
