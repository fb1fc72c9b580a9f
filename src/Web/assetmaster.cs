/*
 * Master page for asset detail pages. Page_Init first runs the role check and then passes nearly
 * every field by ref to LS.WS.AssetMaster.Init. Init loads or replaces them with the asset's data,
 * and content pages and markup read them as public fields. Many tables and lists start as empty
 * instances, so they can be read before or without being filled. Others start null, along with the
 * single VMware, cloud and SCCM objects. Everything is filled during Init, so it is in place by
 * the Load stage of pages that use this master.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;
using LS.Enums;
using LS.Models;
using LS.Models.Azure;
using LS.Models.Citrix;
using LS.Models.ChromeOs;
using LS.Models.AWS;
using LS.Models.AirWatch;
using LS.Models.Intune;
using LS.Models.Exchange;
using LS.Models.Powershell;
using LS.Models.Oid;
using LS.Models.Sccm;
using LS.Models.vCenter;
using LS.Models.WindowsCluster;

public class assetmaster : System.Web.UI.MasterPage
{
	public string Actionpath;
	public string Currentpage = "";
	public DataTable DsActiveDirectory = new DataTable();
	/// <summary>
	/// Unlike most tables here, DsAdvanced, DsBasic and DsCustomNames have no initializer. They are
	/// null unless Init assigns them.
	/// </summary>
	public DataTable DsAdvanced;
	public DataTable DsAsset = new DataTable();
	public DataTable DsAssetVendor = new DataTable();
	public DataTable DsBasic;
	public DataTable DsCustomNames;
	public DataTable DsDiskspace = new DataTable();
	public DataTable DsDoNotScan = new DataTable();
	public DataTable DsDomainExclude = new DataTable();
	public DataTable DsTypeExclude = new DataTable();
	public DataTable DsErrors = new DataTable();
	public DataTable DsOnlyIpAndMac = new DataTable();
	public DataTable DsSNMPInterfaces = new DataTable();
	public DataTable DsToners = new DataTable();
	public DataTable DsVmwareNetwork = new DataTable();
	public DataTable DsWindowsNetwork = new DataTable();
	public DataTable DsVproAMT = new DataTable();
	public DataTable DsSound = new DataTable();
	public DataTable DsMotherboard = new DataTable();
	public DataTable DsGraphics = new DataTable();
	public DataTable DsOptical = new DataTable();
	public List<OIDKey> OIDKeys = new List<OIDKey>();
	public CitrixPool DsPool = new CitrixPool();
	public List<CitrixHost> DsHost = new List<CitrixHost>();
	public List<CitrixGuest> DsGuest = new List<CitrixGuest>();
	public List<CitrixPhysicalInterface> DsCitrixPhysicalInterface = new List<CitrixPhysicalInterface>();
	public List<CitrixVirtualInterface> DsCitrixVirtualInterface = new List<CitrixVirtualInterface>();
	public List<CitrixNetwork> DsCitrixNetwork = new List<CitrixNetwork>();
	public CitrixStorage DsCitrixDefaultStorage = new CitrixStorage();
	public CitrixStorage DsCitrixCrashDumpStorage = new CitrixStorage();
	public CitrixStorage DsCitrixSuspendImageStorage = new CitrixStorage();
	public List<CitrixStorage> DsCitrixStorage = new List<CitrixStorage>();
	public List<CitrixVirtualBlockDevice> DsCitrixVirtualBlockDevice = new List<CitrixVirtualBlockDevice>();
	public List<CitrixAppliance> CitrixApplicances = new List<CitrixAppliance>();
	public List<VmwareGuestNetwork> DsGuestNetwork = new List<VmwareGuestNetwork>();
	public List<LS.Models.vCenter.Snapshot> DsGuestSnapshot = new List<LS.Models.vCenter.Snapshot>();
	public List<AwsNetworkInterface> DsAwsNetworkInterfaces = new List<AwsNetworkInterface>();
	public List<AwsVolume> DsAwsVolumes = new List<AwsVolume>();
	public List<AwsSecurityGroup> DsAwsSecurityGroups = new List<AwsSecurityGroup>();
	public AwsInstance DsAwsInstance = new AwsInstance();
	public AwsContainer DsAwsContainer = new AwsContainer();
	public DataTable DsSNMPInterfaces2 = new DataTable();
	public DataTable DsLinuxNetwork = new DataTable();
	public DataTable location = new DataTable();
	public DataTable coordinates = new DataTable();
	/// <summary>
	/// Default relation offset of "0;0", kept unless Init replaces it through its ref parameter.
	/// </summary>
	public string relationoffset = "0;0";


	public bool Editing;
	public DataTable dsIPExclude = new DataTable();
	public int licensedAssets;
	public bool HasErrors;
	public int Tel;
	public bool newasset;
	public string assetimage;
	public string Vprourl = "";
	public string Vproversion = "";
	public DataTable DsMacintoshNetwork = new DataTable();

	public string Memoryname;
	/// <summary>
	/// These counts stay 0 until Init sets them.
	/// </summary>
	public int CommentCount;
	public int DeploymentCount;
	public int DocCount;

    protected void Page_Init(object sender, EventArgs e)
	{

        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.None);
        // The argument order must match the parameters of AssetMaster.Init exactly. Adding or
        // moving a field means changing both places. Even the assethead placeholder field is
        // passed by ref.
        LS.WS.AssetMaster.Init(sender, e,
			ref Actionpath, ref DsActiveDirectory, ref DsAdvanced, ref DsAsset, ref DsAssetVendor,
			ref DsBasic, ref DsCustomNames, ref DsDiskspace, ref DsErrors, ref DsToners,
			ref DsWindowsNetwork, ref DsOnlyIpAndMac, ref DsSNMPInterfaces, ref DsVmwareNetwork,
			ref DsDoNotScan, ref HasErrors, ref Editing, ref newasset, ref Currentpage,
			ref assethead, ref DsSNMPInterfaces2, ref assetimage, ref DsLinuxNetwork, ref location,
			ref coordinates, ref IsVistaOrLater, ref relationoffset, ref DsMacintoshNetwork, ref DocCount,
			ref CommentCount, ref DeploymentCount, ref DsDomainExclude, ref DsTypeExclude, ref tickets,
			ref unclosedtickets, ref createticket, ref Vproenabled, ref Vprourl, ref Vproversion,
			ref dsIPExclude, ref licensedAssets, ref Memoryname, ref DsSound, ref DsMotherboard,
			ref DsGraphics, ref DsOptical, ref OIDKeys, ref DsPool, ref DsHost, ref DsGuest,
			ref DsCitrixPhysicalInterface, ref DsCitrixVirtualInterface, ref DsCitrixNetwork,
			ref DsCitrixDefaultStorage, ref DsCitrixCrashDumpStorage, ref DsCitrixSuspendImageStorage,
			ref DsCitrixStorage, ref DsCitrixVirtualBlockDevice, ref CitrixApplicances, ref DsGuestNetwork,
			ref DsGuestSnapshot, ref MenuItems, ref VmwareHost, ref VmwareHostCluster, ref VmwareDataCenter,
			ref VmwareGuests, ref VmwareDatastores, ref VmwareProductInfo, ref VmwareDatacenters, ref VmwareHostClusters,
			ref VmwareDatastoreClusters, ref VmwareHosts, ref PowershellDefinitions, ref ResourceGroup, ref AzureVirtualMachine,
			ref DsAwsInstance, ref DsAwsNetworkInterfaces, ref DsAwsVolumes, ref DsAwsSecurityGroups, ref DsAwsContainer,
			ref IntuneDevice, ref ExchangeServerData, ref ChromeOsEntity, ref ChromeOsLastUser, ref WindowsClusterNodeData,
			ref AirWatchDevice, ref CustomAssetPage,ref SccmServer,ref sccmAsset,ref sccmServerAssetId,ref sccmServerName);

	}

	protected System.Web.Profile.DefaultProfile Profile
	{
		get
		{
			return (System.Web.Profile.DefaultProfile)this.Context.Profile;
		}
	}

	protected ASP.global_asax ApplicationInstance
	{
		get
		{
			return (ASP.global_asax)this.Context.ApplicationInstance;
		}
	}

	/// <summary>
	/// Placeholders that asset content pages fill. assethead is also handed to Init by ref.
	/// </summary>
	protected ContentPlaceHolder assethead;
	protected ContentPlaceHolder assetdetail;
	public bool IsVistaOrLater;
    public bool Vproenabled;
    public Int32 tickets;
    public Int32 unclosedtickets;
    public bool createticket;

	/// <summary>
	/// Read from the cache each time a master page object is constructed, before Page_Init runs. A
	/// null cache result leaves license null, and an object of another type throws
	/// InvalidCastException.
	/// </summary>
	public License license = (License)LS.Controllers.CacheController.GetFromCache(CacheItem.LicenseDetails);

	/// <summary>
	/// These single VMware objects have no initializer, so they stay null for assets where Init
	/// does not set them.
	/// </summary>
	public Esxi VmwareHost;
	public EsxiCluster VmwareHostCluster;
	public DataCenter VmwareDataCenter;

	public List<VirtualMachine> VmwareGuests = new List<VirtualMachine>();
	public List<Datastore> VmwareDatastores = new List<Datastore>();
	public VmwareProductInfo VmwareProductInfo;
	public List<DataCenter> VmwareDatacenters = new List<DataCenter>();
	public List<EsxiCluster> VmwareHostClusters = new List<EsxiCluster>();
	public List<DatastoreCluster> VmwareDatastoreClusters = new List<DatastoreCluster>();
	public List<Esxi> VmwareHosts = new List<Esxi>();
	public List<PowershellDefinition> PowershellDefinitions = new List<PowershellDefinition>();


	/// <summary>
	/// MenuItems is null until Init supplies the asset menu. The same holds for the cloud,
	/// Exchange, ChromeOS, cluster, AirWatch, custom page and SCCM fields below.
	/// </summary>
	public List<AssetMenuItem> MenuItems;
	public ResourceGroup ResourceGroup;
	public AzureVirtualMachine AzureVirtualMachine;
	public IntuneDevice IntuneDevice;
	public ExchangeServer ExchangeServerData;
	public ChromeOsEntity ChromeOsEntity;
	public ChromeOsRecentUser ChromeOsLastUser;
	public WindowsClusterNode WindowsClusterNodeData;
	public AirWatchDevice AirWatchDevice;
	public SccmServer SccmServer;
	public LS.Models.CustomAssetPage CustomAssetPage;
	public SccmAsset sccmAsset;
	public int sccmServerAssetId;
	public string sccmServerName;
}
