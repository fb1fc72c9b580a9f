/*
 * Backs two ticket content configuration pages. The handler class calls base initialization,
 * builds its control tree and registers file dependencies, then passes each request to its base
 * class. The page checks the current user's configure permission and then fills its data fields
 * with one load call.
 */
namespace ASP  {
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    #line 1 "C:\inetpub\wwwroot\configuration\TicketContent\TicketContentActions.aspx"
    using System;
    
    #line default
    #line hidden
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;
    
    
    public partial class configuration_ticketcontent_ticketcontentactions_aspx : global::configuration_TicketContent_TicketContentActions, System.Web.IHttpHandler {

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first, then the control tree is built on this instance, and
            // only after that are the file dependencies added.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            base.AddWrappedFileDependencies(@__fileDependencies);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // A fixed value that is the same for every instance of this class.
            return 1874426054;
        }
        
        #pragma warning disable 1591

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Adds nothing of its own: request handling is left wholly to the base page.
            base.ProcessRequest(context);
        }
        #pragma warning restore 1591
    }
}

#line 51 "C:\inetpub\wwwroot\configuration\TicketContent\Default.aspx.cs"
    
#line default
#line hidden
	
public class configuration_TicketContent_Default : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState {
    /// <summary>
    /// Static readonly, so both color arrays are computed once when the type is initialized and
    /// shared by every request.
    /// </summary>
    public readonly static string[] Metrocolors = LS.LSColors.MetroColors1();
	
    public readonly static string[] Metrocolors2 = LS.LSColors.MetroColors2();
	
    /// <summary>
    /// These tables and the icon list stay null until Page_Load fills them through its out
    /// parameters.
    /// </summary>
    public System.Data.DataTable DsTypes;
	
    public System.Data.DataTable DsStates;
	
    public System.Data.DataTable DsPriorities;
	
    public System.Collections.Generic.List<string> icons;
	
    public System.Data.DataTable DsAgents;
	
    public System.Data.DataTable DsSetup;
	
    public System.Data.DataTable DsTeams;
	
    public System.Data.DataTable DsTemplateCategories;
	
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            // A direct cast, so a profile of any other type throws InvalidCastException.
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
	
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
	
    protected void Page_Load(object sender, System.EventArgs e) {
		// The role check is made before any data is loaded.
		LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configure);
		LS.WS.TicketContent.Load(out DsTypes, out DsStates, out DsPriorities, out icons, out DsAgents, out DsSetup, out DsTeams, out DsTemplateCategories);
	}
}
