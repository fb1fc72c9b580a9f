using System.Web;
using LS.Enums;

namespace LS.Controllers
{
    /// <summary>
    /// Refreshes what the web console keeps about updates.
    /// </summary>
    public static class UpdateController
    {
        public const string ServiceVersionsKey = "serviceversions";

        public static void Update(UpdateItem item)
        {
            if (item == UpdateItem.ClearVersionNotifications && HttpContext.Current != null)
            {
                HttpContext.Current.Application.Remove(ServiceVersionsKey);
            }
        }
    }
}
