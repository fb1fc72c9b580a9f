/*
 * Serves a credentials configuration page. Each load first checks the current user for the
 * EditConfiguration permission, then fills public data from LS.CF.Credentialsactions. On a first
 * request with action=editcred, the details of the credential whose id is in the query string go
 * into Credentials. On every request, postbacks included, the shared Load call fills ScanServers
 * and Servers64Bit through out parameters. The page takes the session read-only through
 * IReadOnlySessionState.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Routing;
using LS;

namespace ASP {
    #line 2 "C:\inetpub\wwwroot\lansweeperdev_next\configuration\Credentials\credentialsactions.aspx.cs"
    using global::System.Data;
    
    #line default
    #line hidden
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Routing;
    using LS;
    using LS.Enums;

    
    #line 4 "C:\inetpub\wwwroot\lansweeperdev_next\configuration\Credentials\credentialsactions.aspx.cs"
    using System.Collections.Generic;
    
    #line default
    #line hidden
    
    #line 3 "C:\inetpub\wwwroot\lansweeperdev_next\configuration\Credentials\credentialsactions.aspx.cs"
    using System.Data.SqlClient;
    
    #line default
    #line hidden
    
    #line 1 "C:\inetpub\wwwroot\lansweeperdev_next\configuration\Credentials\credentialsactions.aspx.cs"
    
    #line default
    #line hidden
    
    #line 6 "C:\inetpub\wwwroot\lansweeperdev_next\configuration\Credentials\credentialsactions.aspx.cs"
    using LS.CF;
    
    #line default
    #line hidden
    
    #line 2 "C:\inetpub\wwwroot\lansweeperdev_next\configuration\Credentials\credentialsactions.aspx.cs"
    using DataTable = System.Data.DataTable;
    
    #line default
    #line hidden

    
    public class configuration_Credentials_credentialsactions : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState {
        
        
        #region Fields
        
        protected System.Web.UI.HtmlControls.HtmlForm frmEditCredentials;
        
        protected System.Web.UI.WebControls.CheckBox ScanSSHLink;
        
        protected System.Web.UI.HtmlControls.HtmlForm addcredfrm;
        
        protected System.Web.UI.WebControls.FileUpload FileText;
        
        protected System.Web.UI.HtmlControls.HtmlForm importForm;
        
        /// <summary>
        /// Stays null unless the editcred branch in Page_Load ran, which happens only on a
        /// non-postback request.
        /// </summary>
        public System.Data.DataTable Credentials;
        
        /// <summary>
        /// Assigned on every load through the out parameter of Credentialsactions.Load.
        /// </summary>
        public System.Data.DataTable ScanServers;
        #endregion
        
        #region Properties
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return (System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }
        
        protected ASP.global_asax ApplicationInstance {
            get {
                return (ASP.global_asax)this.Context.ApplicationInstance;
            }
        }
        #endregion
        
        #region Methods
        
        protected void Page_Load(object sender, System.EventArgs e) {
            
            #line 26 "C:\inetpub\wwwroot\lansweeperdev_next\configuration\Credentials\credentialsactions.aspx.cs"
            // This check comes before any data loading, so no credential or server data is fetched
            // ahead of the permission test.
            LS.User.Current().CheckRoleRedirect(Permission.EditConfiguration);
            
            #line default
            #line hidden
            
            #line 28 "C:\inetpub\wwwroot\lansweeperdev_next\configuration\Credentials\credentialsactions.aspx.cs"
            // Request["action"] looks in the query string, form, cookies and server variables, so
            // the action can come from any of them, while the id below is read from the query
            // string only. On a postback this branch is skipped and Credentials stays null.
            if (!IsPostBack && Request["action"] == "editcred") {
                
                #line 30 "C:\inetpub\wwwroot\lansweeperdev_next\configuration\Credentials\credentialsactions.aspx.cs"
                // Convert.ToInt32 returns 0 when id is missing and throws FormatException for a
                // non-numeric value such as id=abc.
                Credentials = LS.CF.Credentialsactions.Loadcreddetails(Convert.ToInt32(Request.QueryString["id"]));
                
                #line default
                #line hidden
                
                #line 31 "C:\inetpub\wwwroot\lansweeperdev_next\configuration\Credentials\credentialsactions.aspx.cs"
            }
            
            #line default
            #line hidden
            
            #line 33 "C:\inetpub\wwwroot\lansweeperdev_next\configuration\Credentials\credentialsactions.aspx.cs"
            // Sits outside the if, so both out values are replaced on every request, postbacks
            // included.
            LS.CF.Credentialsactions.Load(sender, e, out ScanServers, out Servers64Bit);
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Load must assign this through its out parameter, so the list created here is replaced
        /// during Page_Load and is only seen before that call runs.
        /// </summary>
        public System.Collections.Generic.List<string> Servers64Bit = new System.Collections.Generic.List<string>();
        #endregion
    }
}
