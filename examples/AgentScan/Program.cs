using System;
using System.IO;
using Microsoft.Win32;
using Ralvorix.Remote.Core;

/// <summary>
/// The agent program's part, done with Ralvorix.Remote.Core: the agent settings point at the service's listener,
/// the library scans this computer into a scan file, and Comm posts it to the service's /push.
/// Usage: AgentScan.exe [server, default http://127.0.0.1] [port, default 9524]
/// </summary>
internal static class Program
{
    private static void Main(string[] args)
    {
        // SNAME and SPORT are what the agent's installer writes; the library reads them from here.
        using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Ralvorix\Echo"))
        {
            key.SetValue("SNAME", args.Length > 0 ? args[0] : "http://127.0.0.1");
            key.SetValue("SPORT", args.Length > 1 ? args[1] : "9524");
        }

        // Its ConfigClient reads the settings (Url) and this machine's details when made. The agent configuration
        // (registry values, files and serials to inventory) comes from the server; here it names one value and one file.
        var inventory = new InventoryComputer();
        inventory.Config.NeedsFullRescan = true;
        inventory.Config.ConfigFile = "HKEY_LOCAL_MACHINE\tSOFTWARE\\Ralvorix\\Echo\tSNAME\r\n------\r\n/etc/os-release\r\n------\r\n";
        try
        {
            inventory.ScanComputer();
        }
        catch (NotImplementedException)
        {
            // Mono's System.Management runs no WMI query. Each WMI section catches that and stays empty, except the
            // share permissions, whose exception ends the scan there: the document is closed where it stopped (every
            // section after it reads WMI too).
            inventory.Xml += "</Details>\r\n</RALVORIX>\r\n";
        }
        var scanFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scan.xml");
        File.WriteAllText(scanFile, inventory.Xml);
        Console.WriteLine("Scan file: " + scanFile + " (" + inventory.Xml.Length + " characters)");

        var url = inventory.Config.Url + "/push";
        Console.WriteLine("POST " + url);
        var answer = Comm.Send(url, false, null, inventory.Xml);
        Console.WriteLine(answer == null ? "No answer: the request failed." : "Service's answer (" + answer.Length + " characters): \"" + answer.Trim() + "\"");
    }
}
