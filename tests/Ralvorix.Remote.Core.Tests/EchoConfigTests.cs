using System;
using Microsoft.Win32;
using Xunit;

// The tests share Mono's file-based registry, whose values another test's keys can overwrite
// while they run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ralvorix.Remote.Core.Tests
{
    public class EchoConfigTests
    {
        [Fact]
        public void ReadFromRegistry_TakesAgentSettingsAndDefaults()
        {
            var companyId = Guid.NewGuid();
            RegHelper.WriteGuid("", "ID", companyId);
            RegHelper.WriteString("", "SNAME", "");
            RegHelper.WriteString("", "SPORT", "0");
            RegHelper.WriteString("", "Retry", "0");
            try
            {
                var config = new EchoConfig();

                Assert.Equal(companyId, config.CompanyId);
                Assert.Equal("https://localhost:9524", config.Url);
                Assert.Equal(15, config.RetryMinutes);
            }
            finally
            {
                using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Ralvorix\Echo", true))
                {
                    foreach (var name in new[] { "ID", "SNAME", "SPORT", "Retry" })
                        key.DeleteValue(name, false);
                }
            }
        }

        [Fact]
        public void ReadFromRegistry_RestoresTheStoredCheckedFlag()
        {
            RegHelper.WriteDword("", "Checked", 0);
            try
            {
                Assert.False(new EchoConfig().NotChecked);
            }
            finally
            {
                using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Ralvorix\Echo", true))
                    key.DeleteValue("Checked", false);
            }
            Assert.True(new EchoConfig().NotChecked);
        }
    }
}
