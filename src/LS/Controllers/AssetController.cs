using System;
using System.Data;
using System.Web;
using LS.Controllers.AirWatch;
using LS.Controllers.Aws;
using LS.Controllers.Azure;
using LS.Controllers.ChromeOs;
using LS.Controllers.HyperV;
using LS.Controllers.Intune;
using LS.Controllers.Sccm;
using LS.Controllers.WindowsCluster;
using LS.DAL;

namespace LS.Controllers
{
    /// <summary>
    /// An asset and what is known of it from every source that scans assets: the inventory
    /// itself, VMware, LsAgent, extra MAC addresses, OID scanning, Azure, Intune, AWS, asset
    /// relations, Chrome OS, Windows clusters, Hyper-V, AirWatch and SCCM.
    /// </summary>
    public class AssetController
    {
        private readonly AssetRepository _assetRepository;
        private readonly VmwareRepository _vmwareRepository;
        private readonly LsAgentRepository _lsAgentRepository;
        private readonly AssetMacAddressRepository _assetMacAddressRepository;
        private readonly OidRepository _oidRepository;

        public AssetController(AssetRepository assetRepository, VmwareRepository vmwareRepository, LsAgentRepository lsAgentRepository,
            AssetMacAddressRepository assetMacAddressRepository, OidRepository oidRepository, AzureController azureController,
            IntuneController intuneController, AwsController awsController, AssetRelationController assetRelationController,
            ChromeOsController chromeOsController, WindowsClusterNodeController windowsClusterNodeController,
            WindowsClusterLogController windowsClusterLogController, WindowsClusterController windowsClusterController,
            HyperVGuestController hyperVGuestController, HyperVLogController hyperVLogController, AirWatchController airWatchController,
            SccmController sccmController)
        {
            _assetRepository = assetRepository;
            _vmwareRepository = vmwareRepository;
            _lsAgentRepository = lsAgentRepository;
            _assetMacAddressRepository = assetMacAddressRepository;
            _oidRepository = oidRepository;
            AzureController = azureController;
            IntuneController = intuneController;
            AwsController = awsController;
            AssetRelationController = assetRelationController;
            ChromeOsController = chromeOsController;
            WindowsClusterNodeController = windowsClusterNodeController;
            WindowsClusterLogController = windowsClusterLogController;
            WindowsClusterController = windowsClusterController;
            HyperVGuestController = hyperVGuestController;
            HyperVLogController = hyperVLogController;
            AirWatchController = airWatchController;
            SccmController = sccmController;
        }

        public AzureController AzureController { get; private set; }
        public IntuneController IntuneController { get; private set; }
        public AwsController AwsController { get; private set; }
        public AssetRelationController AssetRelationController { get; private set; }
        public ChromeOsController ChromeOsController { get; private set; }
        public WindowsClusterNodeController WindowsClusterNodeController { get; private set; }
        public WindowsClusterLogController WindowsClusterLogController { get; private set; }
        public WindowsClusterController WindowsClusterController { get; private set; }
        public HyperVGuestController HyperVGuestController { get; private set; }
        public HyperVLogController HyperVLogController { get; private set; }
        public AirWatchController AirWatchController { get; private set; }
        public SccmController SccmController { get; private set; }

        /// <summary>
        /// The asset's type (tsysAssetTypes.AssetType), or -1 when there is no such asset.
        /// </summary>
        public int GetAssetType(int assetId)
        {
            object assetType = _assetRepository.GetAssetType(assetId);
            return assetType == null || assetType == DBNull.Value ? -1 : Convert.ToInt32(assetType);
        }

        /// <summary>
        /// The asset's name, or an empty string when there is no such asset.
        /// </summary>
        public string GetAssetName(int assetId)
        {
            object assetName = _assetRepository.GetAssetName(assetId);
            return assetName == null || assetName == DBNull.Value ? "" : assetName.ToString();
        }

        /// <summary>
        /// A link to the asset's page that opens the asset pop-up, or an empty string when there
        /// is no such asset.
        /// </summary>
        public string GetAssetLink(int assetId)
        {
            string assetName = GetAssetName(assetId);
            if (assetName == "")
            {
                return "";
            }
            return "<a class=\"popup\" rel=\"" + assetId + "\" href=\"" + General.PathPrefix() + "asset.aspx?AssetID=" + assetId + "\">" + HttpUtility.HtmlEncode(assetName) + "</a>";
        }

        /// <summary>
        /// The asset's IP and MAC addresses with the switch ports they were seen on.
        /// </summary>
        public DataTable LoadLimitedNetworkInfo(int assetId)
        {
            return _assetRepository.GetLimitedNetworkInfo(assetId);
        }
    }
}
