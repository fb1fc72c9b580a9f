namespace RalvorixTempDataManager
{
    /// <summary>
    /// Connection settings for pages that open their own SqlConnection.
    /// </summary>
    public static class Data
    {
        public static string ConnectionString
        {
            get { return LS.DataHandler.ConnectionString; }
        }
    }
}
