namespace PrineMex.SA.Vmware
{
    /// <summary>
    /// Turns the VMware Tools states a vCenter reports into the codes stored with a virtual machine;
    /// text it does not know (or none) gives 0. Matching ignores case and surrounding spaces.
    /// </summary>
    public static class StatusMapper
    {
        public static byte? SetToolsStatus(string value)
        {
            switch (value?.ToLowerInvariant().Trim())
            {
                case "toolsnotinstalled":
                    return 1;
                case "toolsnotrunning":
                    return 2;
                case "toolsok":
                    return 3;
                case "toolsold":
                    return 4;
                default:
                    return 0;
            }
        }

        public static byte? SetToolsRunningStatus(string value)
        {
            switch (value?.ToLowerInvariant().Trim())
            {
                case "guesttoolsexecutingscripts":
                    return 1;
                case "guesttoolsnotrunning":
                    return 2;
                case "guesttoolsrunning":
                    return 3;
                default:
                    return 0;
            }
        }

        public static byte? SetToolsVersionStatus(string value)
        {
            switch (value?.ToLowerInvariant().Trim())
            {
                case "guesttoolscurrent":
                    return 1;
                case "guesttoolsneedupgrade":
                    return 2;
                case "guesttoolsnotinstalled":
                    return 3;
                case "guesttoolsunmanaged":
                    return 4;
                default:
                    return 0;
            }
        }
    }
}
