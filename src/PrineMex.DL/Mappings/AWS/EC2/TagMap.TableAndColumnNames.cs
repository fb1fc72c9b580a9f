namespace PrineMex.DL.Mappings.AWS.EC2
{
    public partial class TagMap
    {
        private const string COLUMN_AWS_INSTANCE_ID = "AwsInstanceId";
        private const string COLUMN_ID = "Id";
        private const string COLUMN_KEY = "Key";
        private const string COLUMN_VALUE = "Value";
        private const string DB_SCHEMA = "dbo";
        private const string TABLE_TAG = "Tag";
    }
}
