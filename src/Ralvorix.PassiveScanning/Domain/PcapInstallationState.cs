namespace Ralvorix.PassiveScanning.Domain
{
    /// <summary>
    /// State of the capture driver installation, as PcapInstallation finds it.
    /// </summary>
    public enum PcapInstallationState
    {
        PcapInstallationMissing,
        PcapInstallationObsolete,
        PcapInstallationOk,
        /// <summary>
        /// The name the callers outside this assembly use for PcapInstallationOk.
        /// </summary>
        Installed = PcapInstallationOk
    }
}
