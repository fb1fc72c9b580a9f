namespace PrineMex.DL.Lec.Constants
{
    /// <summary>
    /// Names used by the cloud-sync database readers.
    /// </summary>
    public static class Constants
    {
        public static class Lec
        {
            /// <summary>
            /// The data set table of the user tables, and its name column (the query's alias).
            /// </summary>
            public const string TableName = "TableName";

            public const string Name = "Name";

            /// <summary>
            /// The data set table of the foreign keys and its referenced-table column (the
            /// query's alias), joined to TableName by the relation.
            /// </summary>
            public const string ForeignMasterName = "ForeignMaster";

            public const string ReferenceTable = "ReferenceTable";

            public const string Relation = "Relation";

            /// <summary>
            /// The database functions that give the current database size and the size limit, in
            /// MB, and the limit the first is asked about.
            /// </summary>
            public const string SpaceExceededTableDbSize = "dbo.SpaceExceededTableDbSize";

            public const string SpaceExceededMaxDbSize = "dbo.SpaceExceededMaxDbSize";

            public const string CurrentSpaceLimit = "dbo.SpaceExceededMaxDbSize()";
        }
    }
}
