using System.Web;

namespace Ralvorix.Middelware
{
    /// <summary>
    /// The signed-in web user's preferences, kept per database in the browser's settings
    /// cookie ("UserSettings", key "{database}.{preference}").
    /// </summary>
    public class LSUser
    {
        private LSUser(LS.User user)
        {
            User = user;
        }

        public static LSUser Current
        {
            get { return new LSUser(LS.User.Current()); }
        }

        public LS.User User { get; private set; }

        /// <summary>
        /// The stored preference; "False" when none is stored.
        /// </summary>
        public string GetPreferenceByKey(string dbName, string key)
        {
            HttpCookie cookie = LS.General.GetUserCookie();
            string value = cookie == null ? null : cookie.Values[dbName + "." + key];
            return string.IsNullOrEmpty(value) ? bool.FalseString : value;
        }
    }
}
