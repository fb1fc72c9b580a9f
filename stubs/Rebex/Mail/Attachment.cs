// Stands in for Rebex.Mail.Attachment (Rebex components, paid): a file attached to a mail.
using System.IO;
using MimeKit;

namespace Rebex.Mail
{
    public class Attachment : AttachmentBase
    {
        /// <summary>An attachment without name or content.</summary>
        public Attachment()
        {
        }

        /// <summary>Reads the file now; its own name is the attachment's name.</summary>
        public Attachment(string path)
            : this(path, Path.GetFileName(path))
        {
        }

        /// <summary>Reads the file now and names the attachment displayName.</summary>
        public Attachment(string path, string displayName)
        {
            SetContent(File.ReadAllBytes(path));
            FileName = displayName;
            ContentType = new Mime.Headers.ContentType(MimeTypes.GetMimeType(displayName ?? path));
        }

        /// <summary>The attachment's name as the receiver sees it.</summary>
        public string Name => FileName;
    }
}
