namespace LS.Objects.Helpdesk
{
    /// <summary>
    /// The helpdesk data of the current session.
    /// </summary>
    public static class HelpdeskSessionData
    {
        /// <summary>
        /// The signed-in user.
        /// </summary>
        public static User CurentUser
        {
            get { return User.Current(); }
        }
    }
}
