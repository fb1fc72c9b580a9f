using System;
using Microsoft.Win32;
using Xunit;

namespace Ralvorix.Remote.Core.Tests
{
    /// <summary>
    /// Each test writes its own keys into the registry (Mono keeps it in files) and removes them.
    /// </summary>
    public class RegTests : IDisposable
    {
        private readonly string sid = "S-1-5-21-" + Guid.NewGuid().ToString("N");
        private readonly string name = "rvxtest" + Guid.NewGuid().ToString("N"); // Mono keeps key names in lower case
        private readonly ConfigClient config = new ConfigClient { NeedsFullRescan = true };

        public RegTests()
        {
            config.LoggedOnUserSID = sid;
        }

        public void Dispose()
        {
            Registry.Users.DeleteSubKeyTree(sid, false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\" + name, false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Code Store Database\Distribution Units\" + name, false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Wow6432Node\Microsoft\Code Store Database\Distribution Units\" + name, false);
        }

        [Fact]
        public void GetRegistry_ReadsConfiguredValuesAndCurrentUserThroughTheUserSid()
        {
            using (var key = Registry.Users.CreateSubKey(sid + @"\Software\" + name))
            {
                key.SetValue("Text", "hello");
                key.SetValue("Bytes", new byte[] { 1, 2 });
            }
            config.RegistryList.Add(new ScanRegistry { Rootkey = "HKEY_CURRENT_USER", KeyName = @"Software\" + name, ValueName = "Text" });
            config.RegistryList.Add(new ScanRegistry { Rootkey = "HKEY_CURRENT_USER", KeyName = @"Software\" + name, ValueName = "Missing" });
            config.RegistryList.Add(new ScanRegistry { Rootkey = "HKEY_CURRENT_USER", KeyName = @"Software\" + name, ValueName = "Bytes" });

            var xml = Reg.GetRegistry(config);

            Assert.Contains("<l1>\r\n<Regkey value=\"HKEY_CURRENT_USER\\Software\\" + name + "\"/>\r\n<Valuename value=\"Text\"/>\r\n<Value value=\"hello\"/>", xml);
            Assert.DoesNotContain("<l2>", xml);
            Assert.Contains("<Value value=\"01-02\"/>\r\n</l3>", xml);

            config.LoggedOnUserSID = "";
            Assert.DoesNotContain("<l1>", Reg.GetRegistry(config));
        }

        [Fact]
        public void GetAllSoftware_ListsTheUsersNamedUninstallEntries()
        {
            using (var app = Registry.Users.CreateSubKey(sid + @"\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + name))
            {
                app.SetValue("DisplayName", name);
                app.SetValue("DisplayVersion", "1.2");
                app.SetValue("WindowsInstaller", 1, RegistryValueKind.DWord);
            }
            Registry.Users.CreateSubKey(sid + @"\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Nameless").Close();

            var xml = Reg.GetAllSoftware(config);

            Assert.Contains("<SoftwareName value=\"" + name + "\"/>\r\n<SoftwareVersion value=\"1.2\"/>\r\n<SoftwarePublisher value=\"\"/>\r\n<Installdate value=\"\"/>\r\n<CurrentUser value=\"1\"/>\r\n<MSI value=\"1\"/>", xml);
            Assert.DoesNotContain("Nameless", xml);
        }

        [Fact]
        public void Getmappeddrives_ListsTheUsersNetworkDrives()
        {
            using (var drive = Registry.Users.CreateSubKey(sid + @"\Network\z"))
            {
                drive.SetValue("RemotePath", @"\\server\share");
            }
            config.Userdomain = "corp";
            config.Username = "bob";

            var xml = Reg.Getmappeddrives(config);

            Assert.Contains("<l1>\r\n<Driveletter value=\"z:\"/>\r\n<RemotePath value=\"\\\\server\\share\"/>\r\n<Username value=\"corp\\bob\"/>\r\n</l1>", xml);
        }

        [Fact]
        public void GetSerialNumbers_DecodesDigitalProductIds()
        {
            var classic = new byte[67];
            classic[52] = 25; // 1 * 24 + 1: the last two key digits are 'C'
            var win8 = new byte[67];
            win8[66] = 0x08; // Windows 8 flag: an 'N' goes where the last digit points
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\" + name))
            {
                key.SetValue("ProductId", "00330-80000-00000-AA123");
                key.SetValue("Classic", classic);
                key.SetValue("Win8", win8);
            }
            foreach (var value in new[] { "ProductId", "Classic", "Win8" })
                config.SerialsList.Add(new ScanSerials { Product = "Windows", Regkey = @"SOFTWARE\" + name, SerialID = "1", Value = value });

            var xml = Reg.GetSerialNumbers(config);

            Assert.Contains("<ProductID value=\"00330-80000-00000-AA123\"/>", xml);
            Assert.Contains("<Productkey value=\"BBBBB-BBBBB-BBBBB-BBBBB-BBBCC\"/>", xml);
            Assert.Contains("<Productkey value=\"NBBBB-BBBBB-BBBBB-BBBBB-BBBBB\"/>", xml);
        }

        [Fact]
        public void LSIEActiveX_ReadsDownloadInformationOfEachControl()
        {
            var units = config.IsWOW64 ? @"SOFTWARE\Wow6432Node\Microsoft\Code Store Database\Distribution Units\" : @"SOFTWARE\Microsoft\Code Store Database\Distribution Units\";
            using (var info = Registry.LocalMachine.CreateSubKey(units + name + @"\DownloadInformation"))
            {
                info.SetValue("Codebase", "http://example.invalid/x.cab");
            }

            var xml = Reg.LSIEActiveX(config);

            Assert.Contains("<Control value=\"" + name + "\"/>\r\n<Codebase value=\"http://example.invalid/x.cab\"/>\r\n<INF value=\"\"/>\r\n<OSD value=\"\"/>", xml);
        }
    }
}
