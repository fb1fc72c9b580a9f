using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Google.Protobuf;
using Grpc.Core;
using Ralvorix.Roundtrip.GRPC;
using Xunit;

namespace PrineMex.Roundtrip.Tests
{
    public class RoundtripJobExecutorTests
    {
        private class Config : IRoundtripServiceIntegrationConfiguration
        {
            public string GrpcConnectionString { get; set; }
            public string GrpcAuthenticationToken { get; set; }
        }

        [Fact]
        public async Task SendsOneCallPerEntityInOrderWithEntityHeaders()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // The executor trusts the default roots only; point them at the test certificate.
            Environment.SetEnvironmentVariable("GRPC_DEFAULT_SSL_ROOTS_FILE_PATH", Path.Combine(dir, "localhost.pem"));
            var keyPair = new KeyCertificatePair(File.ReadAllText(Path.Combine(dir, "localhost.pem")), File.ReadAllText(Path.Combine(dir, "localhost.key")));

            var received = new List<(RoundtripServiceSendOneRequest Request, Metadata Headers)>();
            var method = new Method<RoundtripServiceSendOneRequest, RoundtripServiceSendOneResponse>(MethodType.Unary, "roundtrip.RoundtripService", "SendOne",
                Marshallers.Create(m => m.ToByteArray(), RoundtripServiceSendOneRequest.Parser.ParseFrom),
                Marshallers.Create(m => m.ToByteArray(), RoundtripServiceSendOneResponse.Parser.ParseFrom));
            var server = new Server
            {
                Services = { ServerServiceDefinition.CreateBuilder().AddMethod(method, (request, context) =>
                {
                    lock (received) received.Add((request, context.RequestHeaders));
                    return Task.FromResult(new RoundtripServiceSendOneResponse());
                }).Build() },
                Ports = { new ServerPort("127.0.0.1", 0, new SslServerCredentials(new[] { keyPair })) }
            };
            server.Start();
            try
            {
                var config = new Config { GrpcConnectionString = "localhost:" + server.Ports.First().BoundPort, GrpcAuthenticationToken = "Bearer abc" };
                using (var executor = new RoundtripJobExecutor(config))
                {
                    await executor.SendRoundtripMessageAsync(new[]
                    {
                        new RoundtripEntity("Asset", "c1", "11", "done", 3, true),
                        new RoundtripEntity("IpLocation", "c2", "12", "", 5, false)
                    });
                }

                Assert.Equal(new[] { "c1", "c2" }, received.Select(r => r.Request.CloudId));
                var first = received[0];
                Assert.Equal("11", first.Request.OnPremId);
                Assert.True(first.Request.IsSuccess);
                Assert.Equal("done", first.Request.ResultMessage.Data);
                Assert.False(received[1].Request.IsSuccess);
                Assert.Equal("Bearer abc", first.Headers.GetValue("authorization"));
                Assert.Equal("Asset", first.Headers.GetValue("entityname"));
                Assert.Equal("11", first.Headers.GetValue("entityid"));
                Assert.Equal("3", first.Headers.GetValue("entityaction"));
                Assert.Equal("5", received[1].Headers.GetValue("entityaction"));
            }
            finally
            {
                await server.ShutdownAsync();
            }
        }
    }
}
