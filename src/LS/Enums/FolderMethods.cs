using System.Web.Hosting;

namespace LS.Enums
{
    /// <summary>
    /// The physical paths of the site's folders.
    /// </summary>
    public static class FolderMethods
    {
        public static string GetPath(LSFolder folder)
        {
            switch (folder)
            {
                case LSFolder.HelpdeskLogo:
                    return HostingEnvironment.MapPath("~/helpdesk/logo/");
                case LSFolder.TemplateAttachments:
                    return HostingEnvironment.MapPath("~/helpdesk/templateattachments/");
                default:
                    return HostingEnvironment.MapPath("~/helpdesk/templatefiles/");
            }
        }
    }
}
