using System.Collections.Generic;

namespace PrineMex.Utilities.IpScanning
{
    /// <summary>
    /// Probes the ports of one device and remembers which of the probed ports were open.
    /// </summary>
    public interface IPortScanner
    {
        /// <summary>
        /// Probes the given TCP ports together, so later checks of them answer from the results.
        /// </summary>
        void ScanOpenPortTCP(params int[] ports);

        bool CheckOpenPortTcp(int port);

        bool CheckOpenPortUdp(int port, int retries);

        /// <summary>
        /// The ports found open so far.
        /// </summary>
        List<int> GetCheckedOpenPorts();

        /// <summary>
        /// Reads the banner a service sends on connect; returns currentHeader when none comes.
        /// </summary>
        string GetPortHeader(string ipAddress, int port, string currentHeader);
    }
}
