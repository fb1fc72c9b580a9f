namespace PrineMex.LECServiceAgent.UI.Properties
{
    /// <summary>
    /// Texts of the table export.
    /// </summary>
    internal static class LsResources
    {
        internal static string LECFetchingData => "Fetching the table schemas of the database...";

        internal static string LECFetchingDataDone => "Fetching the table schemas of the database is done.";

        /// <summary>
        /// The table count that means every table.
        /// </summary>
        internal static string LECNoLimit => "No limit";
    }
}
