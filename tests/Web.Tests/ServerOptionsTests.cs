using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// The server options form, posted as the browser posts it (every field of the form, with the chkr/chksm pair its
    /// script sets and the session's form token that main.master writes into it), stores the scan server's options,
    /// and the page shows them again; a save without that token is refused.
    /// </summary>
    [Collection("web console")]
    public class ServerOptionsTests
    {
        private readonly WebConsole _console;

        public ServerOptionsTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void SavedOptionsShowOnThePage()
        {
            string page = "/configuration/ServerOptions/Default.aspx?server=" + Environment.MachineName.ToLowerInvariant();
            var form = new StringBuilder("save=Save");
            foreach (Match input in Regex.Matches(Regex.Match(_console.Get(page), "<form method=\"post\"[\\s\\S]*</form>").Value, "<input [^>]*>"))
            {
                string name = Attribute(input.Value, "name"), type = Attribute(input.Value, "type");
                if (name == null || type == "submit" || (type == "checkbox" && !input.Value.Contains("checked")))
                {
                    continue;
                }
                string value = name.EndsWith("$DELEVENTDAYS") ? "45" : name.EndsWith("$proxyName") ? "proxy.example"
                    : name.EndsWith("$KEEPSCANLOGSDAYS") ? "60" : name == "chkr" ? "1700000000000" : name == "chksm" ? "3303656565"
                    : Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : "");
                form.Append("&" + Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value));
            }
            _console.Request(page, form.ToString(), out HttpStatusCode status, out string location);
            Assert.Equal(HttpStatusCode.Found, status);

            string saved = _console.Get(page);
            Assert.Matches("value=\"45\" name=\"[^\"]*DELEVENTDAYS\"", saved);
            Assert.Matches("value=\"proxy.example\" name=\"[^\"]*proxyName\"", saved);
            Assert.Matches("value=\"60\" name=\"[^\"]*KEEPSCANLOGSDAYS\"", saved);
            Assert.Matches("value=\"9524\" name=\"[^\"]*Listenport\"", saved);
        }

        [Fact]
        public void SaveWithoutTheFormTokenIsRefused()
        {
            string page = "/configuration/ServerOptions/Default.aspx?server=" + Environment.MachineName.ToLowerInvariant();
            string proxyName = Regex.Match(_console.Get(page), "name=\"([^\"]*proxyName)\"").Groups[1].Value;
            _console.Request(page, "save=Save&chkr=1700000000000&chksm=3303656565&" + Uri.EscapeDataString(proxyName) + "=forged.example",
                out HttpStatusCode status, out _);
            Assert.Equal(HttpStatusCode.Forbidden, status);
            Assert.DoesNotContain("forged.example", _console.Get(page));
        }

        private static string Attribute(string tag, string name)
        {
            Match match = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"");
            return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value) : null;
        }
    }
}
