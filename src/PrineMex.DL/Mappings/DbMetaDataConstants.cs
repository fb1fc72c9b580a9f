namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class DbMetaDataConstants
    {
        public static class GenericColumnTypes
        {
            public const string BIGINT = "bigint";
            public const string BIT = "bit";
            public const string INT = "int";
            public const string NVARCHAR = "nvarchar";
        }

        public static class KnownSchemas
        {
            public const string DEFAULT = "dbo";
        }

        public static class VmwareColumnConstants
        {
            public const string CAPACITY = "Capacity";
            public const string DATACENTERID = "DatacenterId";
            public const string DEFAULTINTRAVMAFFINITY = "DefaultIntraVmAffinity";
            public const string DEFAULTVMBEHAVIOR = "Defaultvmbehavior";
            public const string ENABLED = "Enabled";
            public const string FREESPACE = "FreeSpace";
            public const string ID = "Id";
            public const string INTERNALKEY = "InternalKey";
            public const string IOLATENCYTHRESHOLD = "IoLatencyThreshold";
            public const string IOLOADBALANCEENABLED = "IoLoadBalanceEnabled";
            public const string IOLOADIMBALANCETHRESHOLD = "IoLoadImbalanceThreshold";
            public const string LOADBALANCEINTERVAL = "LoadBalanceInterval";
            public const string MINSPACEUTILIZATIONDIFFERENCE = "MinSpaceUtilizationDifference";
            public const string NAME = "Name";
            public const string SPACEUTILIZATIONTHRESHOLD = "SpaceUtilizationThreshold";
        }

        public static class VmwareTableConstants
        {
            public const string DATASTORECLUSTER = "DatastoreCluster";
        }
    }
}
