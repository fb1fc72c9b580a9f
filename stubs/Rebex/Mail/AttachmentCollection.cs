// Stands in for Rebex.Mail.AttachmentCollection (Rebex components, paid): the Attachment parts of a mail.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rebex.Mail
{
    public class AttachmentCollection : Collection<Attachment>
    {
        public void AddRange(IEnumerable<Attachment> items)
        {
            foreach (var item in items)
                Add(item);
        }
    }
}
