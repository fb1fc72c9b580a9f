using System;

namespace PrineMex.BL.Registry
{
    public static partial class Registry3264Bit
    {
        /// <summary>
        /// True on a 64-bit Windows; the service's values then live in the 32-bit registry view.
        /// </summary>
        public static bool Is64BitArchitecture()
        {
            return Environment.Is64BitOperatingSystem;
        }
    }
}
