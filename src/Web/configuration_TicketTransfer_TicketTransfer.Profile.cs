/*
 * Adds typed Profile and ApplicationInstance accessors to the import page class by casting the
 * values on Context, and marks the class for read-only session access.
 */
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using LS;


public partial class configuration_TicketTransfer_TicketTransfer : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState {
    
    protected new DefaultProfile Profile {
        get {
            return ((DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected new ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}
