using PrineMex.BL.Mailing;
using Xunit;

namespace PrineMex.BL.Tests
{
    /// <summary>
    /// The plain-text part the mail sender makes of an HTML mail body.
    /// </summary>
    public sealed class MailingTests
    {
        [Fact]
        public void ThePlainTextOfAnHtmlBodyLeavesOutHeadAndStyleBlocksOverSeveralLines()
        {
            const string html = "<html><head>\r\n<title>Notice</title>\r\n</head><body><style>\r\np { color: red; }\r\n</style><p>Your ticket is closed.</p></body></html>";

            Assert.Equal("Your ticket is closed.", Mailing.Mailing.RemoveHtmlTags(html));
        }
    }
}
