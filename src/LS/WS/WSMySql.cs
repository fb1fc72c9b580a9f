namespace LS.WS
{
    /// <summary>
    /// Runs a statement that a page has built on the web console's database.
    /// </summary>
    public static class WSMySql
    {
        /// <summary>
        /// The number of rows changed, -1 when the statement failed (the error is logged).
        /// </summary>
        public static int ExecQuery(string statement)
        {
            return DB.ExecuteNonQuery(statement);
        }
    }
}
