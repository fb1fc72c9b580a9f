using System;
using System.Configuration;
using System.Globalization;

namespace PrineMex.Utilities.Helpers
{
    /// <summary>
    /// Settings of the service read from the appSettings of its configuration file.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// The appSettings value of the name as T (an enum by its name or number, other types in the invariant
        /// culture); the default when the file has no such value or it does not convert.
        /// </summary>
        public static T Read<T>(string name, T defaultValue)
        {
            var text = ConfigurationManager.AppSettings[name];
            if (string.IsNullOrWhiteSpace(text))
                return defaultValue;
            try
            {
                if (typeof(T).IsEnum)
                    return (T)Enum.Parse(typeof(T), text.Trim(), true);
                return (T)Convert.ChangeType(text.Trim(), typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
    }
}
