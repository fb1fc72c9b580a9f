// Stands in for Rebex.Mail.LinkedResource (Rebex components, paid): an inline part that the HTML body refers to by Content-ID.
using System.IO;
using MimeKit;

namespace Rebex.Mail
{
    public class LinkedResource : AttachmentBase
    {
        internal LinkedResource()
        {
        }

        /// <summary>Reads the stream to its end and closes it; the media type follows the file name.</summary>
        public LinkedResource(Stream input, string fileName, string name)
        {
            using (input)
                SetContent(input);
            FileName = fileName;
            Name = name;
            ContentType = new Mime.Headers.ContentType(MimeTypes.GetMimeType(fileName ?? string.Empty));
        }

        public string Name { get; private set; }
    }
}
