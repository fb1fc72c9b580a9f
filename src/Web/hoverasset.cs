/*
 * Serves an asset's hover card. Page_Load checks the current user's website access, then passes
 * every public field and two table-row controls by ref to LS.WS.HoverAsset.Load, which fills them
 * for the markup to read. The fields hold no logic. Their initial values stay only if Load does
 * not assign them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Security;
using System.Web.UI.HtmlControls;

using LS;

using LS.Models;
using LS.Models.ChromeOs;
using LS.Models.HyperV;
using LS.Models.WindowsCluster;

public class hoverasset : NoViewStatePage {
    #region Fields

    public DataTable ItemData = new DataTable();
    public DataTable lastlogon = new DataTable();

    public int children = 0;
    /// <summary>
    /// The literal 0 converts implicitly to any enum type, so this starts at HoverType value 0
    /// whether or not a named member has that value.
    /// </summary>
    public LS.Enums.HoverType type = 0;
    public int assetid = 0;
    public DataTable dsAssetRelations;
    public int tasks;
    public int notes;
    public int agentnotes;
    public string[] metroimgs;
    public string lastnote = "";
    public DataTable subscribers = new DataTable();
    public int subtype;
    public bool showpriority;
    public LS.Models.Helpdesk.Event ev;

    public License License;
    public string FeatureGatingQuerystring;

    public ChromeOsEntity ChromeOs;
    public List<AssetUserRelation> AssetUserRelations;
    public WindowsClusterNode WindowsClusterNode;
    public bool ExistsInDatabase;

    public bool HasWindowsClusterLog = false;
    public bool HasHyperVLog = false;
    public List<AssetMenuItem> MenuItems;
    public HyperVGuest HyperVGuest;

    public ChromeOsRecentUser ChromeOsLastUser;

    /// <summary>
    /// A path to the OS version image for AV/IOS
    /// </summary>
    public string MobileOsImage;

    /// <summary>
    /// These rows are passed by ref along with the data fields, so Load can change or replace them
    /// before rendering.
    /// </summary>
    protected HtmlTableRow assetrelationsdiv;
    protected HtmlTableRow userrelationsdiv;

    #endregion

    #region Protected methods

    protected void Page_Load(object sender, EventArgs e) {
        //check the website access control list
        LS.User.Current().CheckUserWebsiteAccess();

        // This runs after the access check. Passing by ref lets Load replace the DataTables
        // created above with new instances, not just fill them. The argument order must match
        // Load's parameter list.
        LS.WS.HoverAsset.Load(
            sender,
            e,
            ref this.ItemData,
            ref ev,
            ref this.children,
            ref this.type,
            ref this.lastlogon,
            ref this.assetid,
            ref this.dsAssetRelations,
            ref this.tasks,
            ref this.notes,
            ref this.agentnotes,
            ref this.metroimgs,
            ref this.lastnote,
            ref this.subscribers,
            ref this.subtype,
            ref this.assetrelationsdiv,
            ref this.userrelationsdiv,
            ref this.showpriority,
            ref this.License,
            ref this.FeatureGatingQuerystring,
            ref this.AssetUserRelations,
            ref this.ChromeOs,
            ref this.WindowsClusterNode,
            ref this.HasWindowsClusterLog,
            ref this.HasHyperVLog,
            ref this.ExistsInDatabase,
            ref this.MenuItems,
            ref this.HyperVGuest, 
            ref this.ChromeOsLastUser,
            ref this.MobileOsImage
        );
    }

    #endregion
}
