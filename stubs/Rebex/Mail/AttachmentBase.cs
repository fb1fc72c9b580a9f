// Stands in for Rebex.Mail.AttachmentBase (Rebex components, paid): common part of attachments, linked resources and alternate views.
using System.IO;
using MimeKit;
using Rebex.Mime.Headers;
using ContentType = Rebex.Mime.Headers.ContentType;

namespace Rebex.Mail
{
    public abstract class AttachmentBase
    {
        private byte[] _content = new byte[0];

        public string FileName { get; set; }

        public ContentType ContentType { get; set; } = new ContentType("application/octet-stream");

        public MessageId ContentId { get; set; }

        /// <summary>A fresh read-only stream over the part's decoded content.</summary>
        public Stream GetContentStream()
        {
            return new MemoryStream(_content, false);
        }

        /// <summary>Writes the decoded content to a file.</summary>
        public void Save(string path)
        {
            File.WriteAllBytes(path, _content);
        }

        protected void SetContent(Stream input)
        {
            using (var copy = new MemoryStream())
            {
                input.CopyTo(copy);
                _content = copy.ToArray();
            }
        }

        protected void SetContent(byte[] content)
        {
            _content = content ?? new byte[0];
        }

        internal MimePart ToMimePart()
        {
            var part = new MimePart(MimeKit.ContentType.Parse(ContentType.MediaType))
            {
                Content = new MimeContent(new MemoryStream(_content, false)),
                ContentTransferEncoding = ContentEncoding.Base64,
            };
            if (!string.IsNullOrEmpty(FileName))
                part.FileName = FileName;
            if (ContentId != null)
                part.ContentId = ContentId.Id;
            return part;
        }

        internal void LoadFrom(MimePart part)
        {
            FileName = part.FileName ?? part.ContentType.Name;
            ContentType = new ContentType(part.ContentType.MimeType);
            if (!string.IsNullOrEmpty(part.ContentId))
                ContentId = new MessageId(part.ContentId);
            using (var decoded = new MemoryStream())
            {
                part.Content?.DecodeTo(decoded);
                _content = decoded.ToArray();
            }
        }
    }
}
