/*
 * Master page with two content placeholders and a url field; its properties cast the context's
 * profile, application instance and parent master to typed forms.
 */
using System;
using LS;

public partial class Software_Software : System.Web.UI.MasterPage
{
  protected System.Web.UI.WebControls.ContentPlaceHolder HeadContent;
  protected System.Web.UI.WebControls.ContentPlaceHolder MainContent;

  /// <summary>
  /// Set by the field initializer when the instance is built, before Page_Load runs.
  /// </summary>
  public string url = LS.Utils.GetEncodedQueryString();

  protected void Page_Load(object sender, EventArgs e)
  {

  }
  protected System.Web.Profile.DefaultProfile Profile
  {
    get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
  }
  protected ASP.global_asax ApplicationInstance
  {
    get { return (ASP.global_asax)this.Context.ApplicationInstance; }
  }
  /// <summary>
  /// Hides the base Master; the cast throws if the parent master is another type.
  /// </summary>
  public new ASP.main_master Master
  {
    get { return (ASP.main_master)base.Master; }
  }
}
