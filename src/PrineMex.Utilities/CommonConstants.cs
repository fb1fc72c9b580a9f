namespace PrineMex.Utilities
{
    /// <summary>
    /// Names shared by the service's parts.
    /// </summary>
    public static class CommonConstants
    {
        /// <summary>The registry value (under HKLM\Software) that holds the encoded start of the product trial.</summary>
        public const string RegAppTrialStart = "RalvorixTrialStart";

        /// <summary>The registry value (under HKLM\Software) that holds the encoded start of the agent trial.</summary>
        public const string RegAgentTrialStart = "RalvorixAgentTrialStart";
    }
}
