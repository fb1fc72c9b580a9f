using System.Web;
using LS.Enums;
using LS.Enums.Cloud;
using LS.Models.ViewModels;

namespace LS.CF
{
    /// <summary>
    /// The prerequisites check dialog: the scan server to check (servername) for the job
    /// (type), the opt-in asked first for Asset Recognition, and the checks of the
    /// IT asset data platform link.
    /// </summary>
    public static class PrerequisitesActions
    {
        public static void Load(ref PrerequisitesCheckViewModel viewModel)
        {
            HttpRequest request = HttpContext.Current.Request;
            int type;
            int.TryParse(request["type"], out type);
            viewModel = new PrerequisitesCheckViewModel
            {
                Type = (PrerequisitesType)type,
                ServerName = request["servername"] ?? "",
                HasPreCheck = (PrerequisitesType)type == PrerequisitesType.PreRequisiteCheckView_AR
            };
            if (viewModel.Type == PrerequisitesType.PreRequisiteCheckView)
            {
                viewModel.PrerequisitesList = ItAssetDataPlatformPrerequisite.All;
            }
        }
    }
}
