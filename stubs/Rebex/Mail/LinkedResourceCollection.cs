// Stands in for Rebex.Mail.LinkedResourceCollection (Rebex components, paid): the LinkedResource parts of a mail.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rebex.Mail
{
    public class LinkedResourceCollection : Collection<LinkedResource>
    {
        public void AddRange(IEnumerable<LinkedResource> items)
        {
            foreach (var item in items)
                Add(item);
        }
    }
}
