using LS;
using LS.Enums;

namespace Ralvorix
{
    /// <summary>
    /// The settings of the signed-in web user that the older licence pages read.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Whether the user may see the licence compliance pages without further checks.
        /// </summary>
        public static bool licensesecurity
        {
            get { return User.Current().IsInRole(Permission.LicenseCompliance); }
        }

        public static SettingsUser LSuser
        {
            get { return new SettingsUser { userid = User.Current().UserId }; }
        }
    }
}
