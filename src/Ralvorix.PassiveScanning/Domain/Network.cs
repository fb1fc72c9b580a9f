/*
 * Static helpers for the local network: a one-shot ping that reports TTL and round trip time, a
 * list of this machine's IPv4 addresses, a display string for a round trip time, and a match of an
 * address against two fixed values.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Ralvorix.PassiveScanning.Domain
{
    /// <summary>
    /// Network helper class
    /// </summary>
    public static class Network
    {
        /// <summary>
        /// The timeout is in seconds and is multiplied by 1000 for Ping.Send, so the default of 2
        /// waits 2000 ms. A parse or ping exception gives Answer false with TTL and RoundTripTime
        /// at 0. A success without Options still gives Answer true, with both values at 0.
        /// </summary>
        public static PingResult PingOk(string ipstring, int pingTimeout = 2)
        {
            PingResult res = new PingResult();
            using (Ping pingSender = new Ping())
            {
                try
                {
                    IPAddress address = IPAddress.Parse(ipstring);
                    PingReply reply = pingSender.Send(address, pingTimeout * 1000);
                    if (reply != null && reply.Status == IPStatus.Success)
                    {
                        if (reply.Options != null)
                        {
                            res.TTL = reply.Options.Ttl;
                            res.RoundTripTime = reply.RoundtripTime;
                        }

                        res.Answer = true;
                    }
                }
                catch
                {
                    res.Answer = false;
                }
            }

            return res;
        }

        public static Dictionary<string, string> GetLocalIPAddresses()
        {
            Dictionary<string, string> devToResolve = new Dictionary<string, string>();
            try
            {
                foreach (NetworkInterface current in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // Only interfaces that are up and whose description lacks a fixed text are
                    // scanned.
                    if (current.OperationalStatus == OperationalStatus.Up && current.Description.IndexOf(StringDecryptor.Decrypt(-264973131), StringComparison.InvariantCultureIgnoreCase) < 0)
                    {

                        foreach (UnicastIPAddressInformation uniCast in current.GetIPProperties().UnicastAddresses)
                        {
                            if (uniCast.IPv4Mask != null && uniCast.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                IPv4AndMask ipv4AndMask = new IPv4AndMask
                                {
                                    IPv4Address = uniCast.Address,
                                    SubnetMask = uniCast.IPv4Mask
                                };

                                // Keys are address strings with empty values, and the mask is read
                                // but not returned. A duplicate address makes Add throw, and the
                                // catch then returns whatever was collected so far.
                                devToResolve.Add(ipv4AndMask.IPv4Address.ToString(), string.Empty);
                            }
                        }
                    }
                }
            }
            catch { }

            return devToResolve;
        }

        public static string FormatRTT(long RTT)
        {
            // Zero gets its own fixed text; any other value goes through a format string.
            if (RTT == 0L) return StringDecryptor.Decrypt(-264973182);

            return string.Format(StringDecryptor.Decrypt(-264973153), RTT.ToString());
        }

        public static bool IsExternalIpAddress(string ipAddress)
        {
            // Uses exact string equality with two fixed values. The address is not parsed, so
            // other spellings of the same address return false.
            if (ipAddress == StringDecryptor.Decrypt(-264973205) || ipAddress == StringDecryptor.Decrypt(-264973191))
            {
                return true;
            }

            return false;
        }
    }
}
