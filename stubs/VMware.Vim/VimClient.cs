// Stands in for VMware.Vim.VimClient of the vSphere .NET SDK (not served): the client contract that
// 099's VCenterClient uses.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace VMware.Vim
{
    public interface VimClient
    {
        ServiceContent ServiceContent { get; }

        ServiceContent Connect(string serviceUrl);

        UserSession Login(string username, string password);

        void Disconnect();

        IList<EntityViewBase> FindEntityViews(Type viewType, ManagedObjectReference beginEntity, NameValueCollection filter, string[] properties);
    }
}
