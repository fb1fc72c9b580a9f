namespace PrineMex.Core.BL
{
    /// <summary>
    /// What the jobs' database contexts are opened under: a number and a name that the context's log lines carry.
    /// </summary>
    internal static class ContextData
    {
        public enum IDs
        {
            SaveIntuneHardwareInfo = 1,
            SaveLastScannedDateIntune = 2,
            SaveOffice365Result = 3,
            HasNegotiatedTerms = 4
        }

        public static class Names
        {
            public const string SaveScanning = "SaveScanning";

            public const string HasNegotiatedTerms = "HasNegotiatedTerms";
        }
    }
}
