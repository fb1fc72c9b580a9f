// Stands in for Rebex.Mail.AlternateViewCollection (Rebex components, paid): the AlternateView parts of a mail.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rebex.Mail
{
    public class AlternateViewCollection : Collection<AlternateView>
    {
        public void AddRange(IEnumerable<AlternateView> items)
        {
            foreach (var item in items)
                Add(item);
        }
    }
}
