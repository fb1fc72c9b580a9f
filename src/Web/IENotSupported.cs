/*
 * An ASP.NET page with read-write session state whose load does nothing; it exposes the request's
 * profile and application object through casting properties.
 */
using System; 
public class IENotSupported : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
	protected void Page_Load(object sender, EventArgs e) 
	{ 
	}
	protected global::System.Web.Profile.DefaultProfile Profile 
	{
		get 
		{
			// The cast throws InvalidCastException if the context's profile is of another type.
			return (global::System.Web.Profile.DefaultProfile)this.Context.Profile; 
		}
	}

	protected global::ASP.global_asax ApplicationInstance
	{
		get 
		{
			return (global::ASP.global_asax)this.Context.ApplicationInstance;
		}
	}
}
