// Stands in for Rebex.Mail.MailMessage (Rebex components, paid): a mail with its bodies, parts and headers,
// turned into and read from MIME by MimeKit.
using System;
using System.IO;
using System.Linq;
using MimeKit;
using Rebex.Mime.Headers;

namespace Rebex.Mail
{
    public class MailMessage
    {
        /// <summary>Headers the properties above stand for; a read mail lists them in Headers too, but they are not written twice.</summary>
        private static readonly System.Collections.Generic.HashSet<string> OwnHeaders = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "From", "To", "Cc", "Bcc", "Reply-To", "Sender", "Subject", "Date", "Message-Id", "In-Reply-To", "References",
            "MIME-Version",
        };

        public MailAddressCollection From { get; set; } = new MailAddressCollection();

        public MailAddressCollection To { get; set; } = new MailAddressCollection();

        public MailAddressCollection CC { get; set; } = new MailAddressCollection();

        public MailAddressCollection Bcc { get; set; } = new MailAddressCollection();

        public MailAddressCollection ReplyTo { get; set; } = new MailAddressCollection();

        /// <summary>The Sender header, null when the mail has none.</summary>
        public MailAddress Sender { get; set; }

        public string Subject { get; set; } = string.Empty;

        public string BodyText { get; set; } = string.Empty;

        public string BodyHtml { get; set; } = string.Empty;

        public bool HasBodyText => !string.IsNullOrEmpty(BodyText);

        public bool HasBodyHtml => !string.IsNullOrEmpty(BodyHtml);

        public MessageIdCollection InReplyTo { get; set; } = new MessageIdCollection();

        /// <summary>The Message-ID header, null when the mail has none.</summary>
        public MessageId MessageId { get; set; }

        public MimeHeaderCollection Headers { get; } = new MimeHeaderCollection();

        public AttachmentCollection Attachments { get; } = new AttachmentCollection();

        public LinkedResourceCollection Resources { get; } = new LinkedResourceCollection();

        public AlternateViewCollection AlternateViews { get; } = new AlternateViewCollection();

        /// <summary>A deep copy, made by writing the mail as MIME and reading it back.</summary>
        public MailMessage Clone()
        {
            using (var buffer = new MemoryStream())
            {
                ToMimeMessage().WriteTo(buffer);
                buffer.Position = 0;
                return FromMimeMessage(MimeMessage.Load(buffer));
            }
        }

        /// <summary>
        /// Builds the MIME form: text and HTML bodies as alternatives, linked resources beside the HTML body,
        /// attachments after them; the extra headers go in as they are.
        /// </summary>
        internal MimeMessage ToMimeMessage()
        {
            var message = new MimeMessage();
            message.From.AddRange(From.ToMimeKit());
            message.To.AddRange(To.ToMimeKit());
            message.Cc.AddRange(CC.ToMimeKit());
            message.Bcc.AddRange(Bcc.ToMimeKit());
            message.ReplyTo.AddRange(ReplyTo.ToMimeKit());
            if (Sender != null)
                message.Sender = Sender.ToMailbox();
            message.Subject = Subject ?? string.Empty;
            if (MessageId != null)
                message.MessageId = MessageId.Id;
            var inReplyTo = InReplyTo.FirstOrDefault();
            if (inReplyTo != null)
            {
                message.InReplyTo = inReplyTo.Id;
                foreach (var id in InReplyTo)
                    message.References.Add(id.Id);
            }
            foreach (var header in Headers.Where(h => !OwnHeaders.Contains(h.Name) && !h.Name.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)))
                message.Headers.Add(header.Name, header.Value?.ToString() ?? string.Empty);

            var builder = new BodyBuilder
            {
                TextBody = HasBodyText ? BodyText : null,
                HtmlBody = HasBodyHtml ? BodyHtml : null,
            };
            foreach (var resource in Resources)
                builder.LinkedResources.Add(resource.ToMimePart());
            foreach (var attachment in Attachments)
            {
                var part = attachment.ToMimePart();
                part.ContentDisposition = new ContentDisposition(ContentDisposition.Attachment) { FileName = attachment.FileName };
                builder.Attachments.Add(part);
            }
            message.Body = builder.ToMessageBody();
            return message;
        }

        internal static MailMessage FromMimeMessage(MimeMessage message)
        {
            var mail = new MailMessage();
            mail.ReadFrom(message);
            return mail;
        }

        private void ReadFrom(MimeMessage message)
        {
            From = MailAddressCollection.FromMimeKit(message.From);
            To = MailAddressCollection.FromMimeKit(message.To);
            CC = MailAddressCollection.FromMimeKit(message.Cc);
            Bcc = MailAddressCollection.FromMimeKit(message.Bcc);
            ReplyTo = MailAddressCollection.FromMimeKit(message.ReplyTo);
            Sender = message.Sender == null ? null : new MailAddress(message.Sender.Address, message.Sender.Name);
            Subject = message.Subject ?? string.Empty;
            MessageId = string.IsNullOrEmpty(message.MessageId) ? null : new MessageId(message.MessageId);
            InReplyTo = new MessageIdCollection();
            if (!string.IsNullOrEmpty(message.InReplyTo))
                InReplyTo.Add(new MessageId(message.InReplyTo));
            foreach (var header in message.Headers)
                Headers.Add(header.Field, header.Value);
            BodyText = string.Empty;
            BodyHtml = string.Empty;
            Attachments.Clear();
            Resources.Clear();
            AlternateViews.Clear();
            if (message.Body != null)
                ReadEntity(message.Body, false, false);
        }

        /// <summary>
        /// Sorts each part: the first plain and HTML texts are the bodies, other forms inside an alternative are
        /// alternate views, parts with a Content-ID or inside a related part are linked resources, the rest
        /// (and everything marked as attachment) are attachments.
        /// </summary>
        private void ReadEntity(MimeEntity entity, bool inAlternative, bool inRelated)
        {
            if (entity is Multipart multipart)
            {
                var alternative = string.Equals(multipart.ContentType.MediaSubtype, "alternative", StringComparison.OrdinalIgnoreCase);
                var related = string.Equals(multipart.ContentType.MediaSubtype, "related", StringComparison.OrdinalIgnoreCase);
                foreach (var child in multipart)
                    ReadEntity(child, alternative || (inAlternative && !related), related || inRelated);
                return;
            }

            if (entity is MessagePart messagePart)
            {
                var attached = new Attachment();
                using (var raw = new MemoryStream())
                {
                    messagePart.Message?.WriteTo(raw);
                    raw.Position = 0;
                    attached.LoadFrom(new MimePart("message", "rfc822") { Content = new MimeContent(raw), FileName = messagePart.ContentDisposition?.FileName ?? "message.eml" });
                }
                Attachments.Add(attached);
                return;
            }

            if (!(entity is MimePart part))
                return;

            if (!part.IsAttachment && part is TextPart text)
            {
                if (text.IsPlain && string.IsNullOrEmpty(BodyText) && string.IsNullOrEmpty(part.FileName))
                {
                    BodyText = text.Text;
                    return;
                }
                if (text.IsHtml && string.IsNullOrEmpty(BodyHtml) && string.IsNullOrEmpty(part.FileName))
                {
                    BodyHtml = text.Text;
                    return;
                }
            }

            if (!part.IsAttachment && inAlternative && string.IsNullOrEmpty(part.ContentId))
            {
                var view = new AlternateView();
                view.LoadFrom(part);
                AlternateViews.Add(view);
            }
            else if (!part.IsAttachment && (inRelated || !string.IsNullOrEmpty(part.ContentId)))
            {
                var resource = new LinkedResource();
                resource.LoadFrom(part);
                Resources.Add(resource);
            }
            else
            {
                var attachment = new Attachment();
                attachment.LoadFrom(part);
                Attachments.Add(attachment);
            }
        }
    }
}
