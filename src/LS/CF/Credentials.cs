namespace LS.CF
{
    /// <summary>
    /// The credentials page: its lists load through AJAX (current credentials, mappings), so
    /// the page itself only checks the user's right to manage credentials.
    /// </summary>
    public static class Credentials
    {
        public static void Load()
        {
            User.Current().CheckRoleRedirect(Enums.Permission.ManageCredentials);
        }
    }
}
