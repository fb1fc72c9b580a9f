namespace Ralvorix
{
    /// <summary>
    /// Checks shared by the older widget pages.
    /// </summary>
    public static class General
    {
        /// <summary>
        /// Whether the widget may query the database: not when the session recorded a connection
        /// error (connectionError), which is logged when logError is set. The filter is the
        /// widget's own and needs no further rights.
        /// </summary>
        public static bool CheckDBAccess(object connectionError, string filter, bool logError)
        {
            if (connectionError == null || connectionError.ToString() == "")
            {
                return true;
            }
            if (logError)
            {
                LS.ErrorLogging.Info("Widget not loaded, connection error: " + connectionError);
            }
            return false;
        }
    }
}
