using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using PrineMex.BaseClasses;
using PrineMex.BL.Credentials;
using PrineMex.Domain.vCenter;
using PrineMex.IpScanning.Protocols;
using PrineMex.Nbtstat;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Counters;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.IpScanning;
using PrineMex.Utilities.License;
using PrineMex.Utilities.Strings;
using Ralvorix.Scanning;
using Xunit;

namespace PrineMex.Implementation.Tests
{
    /// <summary>
    /// The IP scan's steps on a device, against local servers.
    /// </summary>
    public class IpScanTests
    {
        [Fact]
        public void AWebServerWithAVCenterPageIsAVCenterAndGetsTheVCenterScan()
        {
            // The service's container: each service the IP scan takes from it answers by its methods' names.
            var vcenter = new VCenter { ProductInfo = new VmwareProductInfo { Vendor = "VMware, Inc.", FullName = "VMware vCenter Server 8.0.2" } };
            var container = new SimpleInjector.Container();
            container.ResolveUnregisteredType += (sender, e) => e.Register(() => DeploymentJobTests.Stub(e.UnregisteredServiceType, new Dictionary<string, object> { ["Scan"] = vcenter }));
            typeof(DiContainer).GetField("_container", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, container);
            // An install in its trial has the features.
            var counter = DeploymentJobTests.Stub<ICounter>(new Dictionary<string, object>());
            var trial = new RalvorixLicense(LicenseType.Unlicensed, LicenseStatus.Valid, "", "", DateTime.Now.AddDays(10), 0, 1, counter, counter);
            var config = DeploymentJobTests.Stub<global::PrineMex.BL.IScanConfig>(new Dictionary<string, object>
            {
                ["LicenseCache"] = DeploymentJobTests.Stub<ILicenseCache>(new Dictionary<string, object> { ["License"] = trial }),
                ["CredentialManager"] = DeploymentJobTests.Stub<ICredentialManager>(new Dictionary<string, object>())
            });
            int port = SqlServerStandIn.FreePort();
            using (var web = new HttpListener())
            {
                web.Prefixes.Add($"http://127.0.0.1:{port}/");
                web.Start();
                Task.Run(() =>
                {
                    var context = web.GetContext();
                    byte[] page = Encoding.UTF8.GetBytes("<html><head><title>VMware vCenter Server</title></head></html>");
                    context.Response.OutputStream.Write(page, 0, page.Length);
                    context.Response.Close();
                });
                var asset = new Asset { IpAddress = "127.0.0.1", PortScanner = new PortScanner("127.0.0.1", 5) };
                asset.Credentials.Add(new Credential(1, CredentialType.VMWARE_CENTER, "administrator", MyStrings.StringToSecureString("secret"), null, "vCenter", null, false));
                bool isWindows = false;

                HttpScanner.Scan(port, HTTPProtocol.HTTP, asset, config, ref isWindows);
                typeof(IpScanner).GetMethod("ScanVmware", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { asset, config });

                Assert.Equal(202, (int)asset.AssetType);
                Assert.Same(vcenter, asset.VCenter);
                Assert.Null(asset.Esxi);
            }
        }

        [Fact]
        public void ANameStatusReplyWhoseAnswerNamesTheQuestionByAPointerIsReadWhole()
        {
            // The reply repeats the query's question; its answer names it by a pointer (offset 12) and holds one name.
            var reply = new List<byte>(NbtstatMessage.CreateNodeStatusRequest("*").Serialize());
            reply[2] = 0x84;
            reply[7] = 1;
            reply.AddRange(new byte[] { 0xC0, 0x0C, 0x00, 0x21, 0x00, 0x01, 0, 0, 0, 0, 0x00, 65, 1 });
            reply.AddRange(Encoding.ASCII.GetBytes("PC1".PadRight(15)));
            reply.AddRange(new byte[] { 0x00, 0x04, 0x00, 0x00, 0x1A, 0x2B, 0x3C, 0x4D, 0x5E });
            reply.AddRange(new byte[40]);

            var answer = new NbtstatMessage(reply.ToArray()).AnswerResourceRecords[0];

            Assert.Equal("*", answer.Name.Name.Replace('\0', ' ').Trim());
            var data = Assert.IsType<NbtstatResourceRecordDataNbstat>(answer.Data);
            Assert.Equal("PC1", data.NodeNames[0].Name);
            Assert.Equal(new byte[] { 0x00, 0x1A, 0x2B, 0x3C, 0x4D, 0x5E }, data.UniqueUnitID.Take(6));
        }
    }
}
