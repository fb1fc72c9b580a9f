using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// The upload frames as the pages load and post them: a helpdesk user's new picture (hduser.aspx's "Upload image",
    /// then "Save user") and the helpdesk logo (Look &amp; Feel's "Select logo"), each shown where the pages read it.
    /// </summary>
    [Collection("web console")]
    public class PictureUploadTests
    {
        private const string Boundary = "----picture";
        private readonly WebConsole _console;

        public PictureUploadTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void UserPictureAndHelpdeskLogoAreStoredAndShown()
        {
            const string Upload = "/configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage&id=0";
            Assert.Contains("<input type=\"file\" name=\"FileText\" id=\"FileText\" />", _console.Get(Upload));
            Assert.Contains("parent.closeIframex(\"error: no file selected\");", Post(Upload, Part("__VIEWSTATE", "") + File("FileText", "", "") + Part("btnOK2", "OK")));
            string reply = Post(Upload, Part("__VIEWSTATE", "") + File("FileText", "face.png", "PNG picture of the admin") + Part("btnOK2", "OK"));
            string picture = Regex.Match(reply, "parent\\.closeIframex\\(\"([0-9a-f]+\\.png)\"\\);").Groups[1].Value;
            Assert.True(picture != "", reply);
            Assert.Equal("PNG picture of the admin", _console.Get("/configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=tempuserpic&mm=1"));
            Assert.Contains("\"Error\":false", _console.Request("/UserActions.aspx?action=savehduser&uid=0&picture=" + picture, "name=Admin&delimg=0", out _, out _));
            Assert.Contains("&amp;file=" + picture + "&amp;size=100", _console.Get("/hduser.aspx?uid=0"));
            Assert.Equal("PNG picture of the admin", _console.Get("/Thumbnail.aspx?user=Admin&uid=0&size=100"));
            _console.Request("/UserActions.aspx?action=savehduser&uid=0&picture=0", "name=Admin&delimg=1", out _, out _);

            const string Logo = "/configuration/HelpdeskLook/HelpdeskLookActions.aspx?action=hdlogo";
            string form = _console.Get(Logo);
            Assert.Contains("id=\"btnOK\"", form);
            string token = Part("__RequestVerificationToken", Regex.Match(form, "name=\"__RequestVerificationToken\" value=\"([^\"]*)\"").Groups[1].Value);
            Assert.Contains("parent.closeIframe(\"servicedesk.gif\");", Post(Logo, token + File("logo", "servicedesk.gif", "GIF logo")));
            Assert.Contains("<img src=\"/helpdesk/logo/servicedesk.gif\" alt=\"\" />", _console.Get("/configuration/HelpdeskLook/HeaderExample.aspx"));
            Assert.Equal("GIF logo", _console.Get("/helpdesk/logo/servicedesk.gif"));
            _console.Request("/configuration/HelpdeskLook/HelpdeskLookActions.aspx?action=deletelogo", "", out _, out _);
        }

        private static string Part(string name, string value)
        {
            return "--" + Boundary + "\r\nContent-Disposition: form-data; name=\"" + name + "\"\r\n\r\n" + value + "\r\n";
        }

        private static string File(string name, string fileName, string content)
        {
            return "--" + Boundary + "\r\nContent-Disposition: form-data; name=\"" + name + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n" + content + "\r\n";
        }

        // Posts the frame's form as the browser does (multipart).
        private string Post(string path, string parts)
        {
            string body = _console.Request(path, parts + "--" + Boundary + "--\r\n", out HttpStatusCode status, out _, "multipart/form-data; boundary=" + Boundary);
            Assert.True(status == HttpStatusCode.OK, path + " answered " + status + ": " + body);
            return body;
        }
    }
}
