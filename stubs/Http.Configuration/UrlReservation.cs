// Stands in for Http.Configuration.UrlReservation (HTTP.sys URL reservations; not served): lists and deletes the
// URL ACLs of HTTP.sys through "netsh http". Outside Windows there is no HTTP.sys, so there are none.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Http.Configuration
{
    public class UrlReservation
    {
        private static readonly Regex ReservedUrl = new Regex(@"^\s*Reserved URL\s*:\s*(\S+)\s*$", RegexOptions.Multiline);

        private UrlReservation(string url)
        {
            Url = url;
        }

        public string Url { get; }

        public static List<UrlReservation> GetAll()
        {
            var result = new List<UrlReservation>();
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return result;
            foreach (Match match in ReservedUrl.Matches(Netsh("http show urlacl")))
                result.Add(new UrlReservation(match.Groups[1].Value));
            return result;
        }

        public static void Delete(UrlReservation reservation)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            Netsh("http delete urlacl url=" + reservation.Url);
        }

        private static string Netsh(string arguments)
        {
            var start = new ProcessStartInfo("netsh", arguments) { UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true };
            using (var process = Process.Start(start))
            {
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("netsh " + arguments + " failed: " + output.Trim());
                return output;
            }
        }
    }
}
