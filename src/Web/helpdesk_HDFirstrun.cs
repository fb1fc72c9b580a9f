/*
 * Page with no load logic whose ReturnUrl turns the ret request value into an absolute URL, or
 * into an empty string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using LS;

public partial class helpdesk_HDFirstrun : NoViewStatePage
{
	protected void Page_Load(object sender, EventArgs e)
	{
	}

	protected string ReturnUrl()
	{
		string ret = Request["ret"];
		if (string.IsNullOrEmpty(ret)) return "";
		Uri uri;
		// Relative values resolve against the current URL, and only http or https URLs on this
		// request's host pass.
		if (!Uri.TryCreate(Request.Url, ret, out uri)) return "";
		if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) return "";
		if (!string.Equals(uri.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase)) return "";
		return uri.AbsoluteUri;
	}
}
