namespace LS.CF
{
    /// <summary>
    /// Deployment settings shared by the deployment pages.
    /// </summary>
    public static class DeploymentActions
    {
        /// <summary>
        /// Whether a default package share was entered (the pages' scripts compare its text,
        /// "True" or "False").
        /// </summary>
        public static bool IsShareFilledIn()
        {
            object share = DB.ExecuteScalar("SELECT TOP 1 default_package_share FROM tsysconfig");
            return share != null && share != System.DBNull.Value && share.ToString().Trim() != "";
        }

        /// <summary>
        /// Tells the scanning servers that packages, schedules or deployments changed: they rebuild
        /// their deployment lists when the Deployments time of tsysupdate moves.
        /// </summary>
        public static void Changed()
        {
            DB.ExecuteNonQuery("UPDATE tsysupdate SET Deployments = GETDATE()");
        }
    }
}
