using System;
using System.IO;
using System.Linq;

namespace PrineMex.Utilities
{
    /// <summary>
    /// Data files that ship inside the service's assemblies as embedded resources.
    /// </summary>
    public class CommonDIT
    {
        private static readonly CommonDIT Instance = new CommonDIT();

        public static CommonDIT GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// The text of the embedded resource with this name in any loaded assembly; null when none holds it.
        /// </summary>
        public object GetObject(string resourceName)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                if (!assembly.GetManifestResourceNames().Contains(resourceName))
                    continue;
                using (var stream = assembly.GetManifestResourceStream(resourceName))
                using (var reader = new StreamReader(stream))
                    return reader.ReadToEnd();
            }
            return null;
        }
    }
}
