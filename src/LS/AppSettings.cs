using System.Configuration;
using System.Globalization;

namespace LS
{
    /// <summary>
    /// Settings of the web console from web.config's appSettings, with their defaults: the
    /// columns of the scanned directory users the user pickers show, and how many rows a page of
    /// such a list holds.
    /// </summary>
    public class AppSettings
    {
        private static readonly AppSettings _current = new AppSettings();

        private AppSettings()
        {
            ADUsernameAttribute = Read("ADUsernameAttribute", "Username");
            ADCanDisplayNameAttribute = Read("ADCanDisplayNameAttribute", "Displayname");
            ADDomainAttribute = Read("ADDomainAttribute", "Userdomain");
            ADAccountDisabledAttribute = Read("ADAccountDisabledAttribute", "IsEnabled");
            int rows;
            MaxQueryRowsForPage = int.TryParse(Read("MaxQueryRowsForPage", "100"), NumberStyles.Integer, CultureInfo.InvariantCulture, out rows) && rows > 0 ? rows : 100;
        }

        public string ADUsernameAttribute { get; private set; }
        public string ADCanDisplayNameAttribute { get; private set; }
        public string ADDomainAttribute { get; private set; }
        public string ADAccountDisabledAttribute { get; private set; }
        public int MaxQueryRowsForPage { get; private set; }

        public static AppSettings Current()
        {
            return _current;
        }

        private static string Read(string name, string defaultValue)
        {
            string value = ConfigurationManager.AppSettings[name];
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }
}
