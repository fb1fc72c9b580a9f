using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.Implementation.Tests;
using Xunit;

namespace PrineMex.BL.Tests
{
    /// <summary>
    /// Configuration caches of the scanning service loading from the service's schema in the SQL Server stand-in.
    /// </summary>
    public sealed class DatabaseCacheTests : IDisposable
    {
        private readonly SqlServerStandIn _database = new SqlServerStandIn().LoadSchema();

        public void Dispose()
        {
            _database.Dispose();
        }

        [Fact]
        public void TheMailSettingsCacheHoldsOnlyThisServersSettings()
        {
            Insert("INSERT INTO tsysMailConfig (ServerName, SMTPserver, SMTPport, SMTPUseSSL) VALUES ('scan01', 'smtp.one', 25, 1)");
            Insert("INSERT INTO tsysMailConfig (ServerName, SMTPserver, SMTPport, SMTPUseSSL) VALUES ('scan02', 'smtp.two', 587, 0)");
            var cache = new TsysMailConfigCache(ScanConfig("scan01"));

            cache.Update(_database.Connection);

            var settings = Assert.Single(cache.GetData());
            Assert.Equal("smtp.one", settings.SmtpServer);
            Assert.Equal(1, settings.SmtpSsl);
            Assert.Equal(AlertProtocol.SMTP, settings.Protocol);
        }

        [Fact]
        public void ADomainsCredentialsAreTheMappedOnesWhateverTheCaseOfItsName()
        {
            Insert("INSERT INTO DomainCredentialsView (DomainName, CredentialId, IsWorkgroup, Priority) VALUES ('CORP', 4, 0, 1)");
            var cache = new TsysDomainCredentialsCache();

            cache.Update(_database.Connection);

            Assert.Equal(new[] { 4 }, cache.GetData("corp").Relations);
        }

        [Fact]
        public void ThisServersCleanupSwitchesFollowTheDaysTheOptionsPageStores()
        {
            Insert("INSERT INTO TsysasServer (server, enabled, serviceRunning, concurrentThreads, ipScanThreads) VALUES ('scan01', 1, 1, 6, 5)");
            Insert("INSERT INTO TsysasServer (server, enabled, serviceRunning, concurrentThreads, ipScanThreads) VALUES ('scan02', 1, 1, 6, 5)");
            Insert("UPDATE AsServers SET NaCompDays = 30, Listenport = 9600 WHERE Servername = 'scan01'");
            var cache = new TsysASServersCache(ScanConfig("scan01"));

            cache.Update(_database.Connection);

            Assert.Equal(9600, cache.ThisServer.Listenport);
            Assert.True(cache.ThisServer.NACOMP);
            Assert.Equal(30, cache.ThisServer.NACOMPDAYS);
            Assert.False(cache.ThisServer.DELCOMP);
        }

        private void Insert(string sql)
        {
            DB.Instance.ExecuteNonQuery(_database.Connection, sql);
        }

        /// <summary>A scan configuration that knows only the name of this scanning server.</summary>
        private static IScanConfig ScanConfig(string thisServer)
        {
            return (IScanConfig)new ThisServerOnly(thisServer).GetTransparentProxy();
        }

        private sealed class ThisServerOnly : RealProxy
        {
            private readonly string _thisServer;

            public ThisServerOnly(string thisServer) : base(typeof(IScanConfig))
            {
                _thisServer = thisServer;
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                object result = call.MethodName == "get_ThisServer" ? _thisServer : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
