using Microsoft.Win32;
using PrineMex.BL.Helper;
using PrineMex.BL.Registry;
using PrineMex.Utilities.Logging;
using Xunit;

namespace PrineMex.BL.Tests
{
    /// <summary>
    /// The TLS 1.2 check of the service's auto-update, on Mono's file-based registry.
    /// </summary>
    public sealed class TlsCheckTests
    {
        private const string Protocols = @"SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Protocols";

        [Fact]
        public void TheAutoUpdateReadsTheTls12ClientKeyThatEnablesIt()
        {
            using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(Protocols + @"\TLS 1.2\Client"))
            {
                key.SetValue("Enabled", 1, RegistryValueKind.DWord);
                key.SetValue("DisabledByDefault", 0, RegistryValueKind.DWord);
            }
            try
            {
                Assert.True(new RegistryManager().ServiceHasTls1Dot2Available(LogSection.AutoUpdate, LogLevel.Warning));
            }
            finally
            {
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(Protocols + @"\TLS 1.2", false);
            }
        }
    }
}
