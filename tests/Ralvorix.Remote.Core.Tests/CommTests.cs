using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Ralvorix.Remote.Core.Tests
{
    public class CommTests
    {
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void Send_PostsGzippedTextAndReturnsTheAnswer()
        {
            var url = "http://127.0.0.1:" + FreePort() + "/";
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                string encoding = null, received = null;
                var server = Task.Run(() =>
                {
                    var ctx = listener.GetContext();
                    var body = new MemoryStream();
                    ctx.Request.InputStream.CopyTo(body);
                    body.Position = 0;
                    encoding = ctx.Request.Headers["Content-Encoding"];
                    received = MyStrings.DecodeCompressedStream(body);
                    var reply = Encoding.UTF8.GetBytes("ok");
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                    ctx.Response.Close();
                });

                var answer = Comm.Send(url, false, null, "<RALVORIX/>");

                Assert.True(server.Wait(10000));
                Assert.Equal("ok", answer);
                Assert.Equal("gzip", encoding);
                Assert.Equal("<RALVORIX/>", received);
            }
        }

        [Fact]
        public void Send_ReturnsNullWhenNothingListens()
        {
            Assert.Null(Comm.Send("http://127.0.0.1:" + FreePort() + "/", false, null, "<RALVORIX/>"));
        }
    }
}
