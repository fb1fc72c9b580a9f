/*
 * Renders the quick search page inside main.master. The head content adds a versioned script tag.
 * The main content runs the "web50fullsearch" procedure on the "q" request value and writes each
 * result as a table row whose links go to goto.aspx. FrameworkInitialize builds the control tree
 * and registers two content templates. Their build methods attach render delegates, and those
 * delegates run only when the master renders the matching placeholders. When the search returns
 * exactly one row, the page redirects before it writes any table. The file dependency list is
 * computed once and held in static fields shared by all instances.
 */
using System;
using System.Data;
using System.Web.UI;

using LS;
using System.Web;
using System.Web.SessionState;

namespace ASP
{
	public class quicksearch_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
	{
		/// <summary>
		/// Static flag shared across all instances and requests. The first constructor sets it
		/// after filling __fileDependencies, so later instances reuse that list.
		/// </summary>
		private static bool @__initialized;
		private static object @__fileDependencies;
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public quicksearch_aspx()
		{
			string[] dependencies;
			this.AppRelativeVirtualPath = "~/quicksearch.aspx";
			if ((ASP.quicksearch_aspx.@__initialized == false))
			{
				// The page depends on its own markup, the master page and the master's code file.
				// AddWrappedFileDependencies registers these in FrameworkInitialize.
				dependencies = new string[3];
				dependencies[0] = "~/quicksearch.aspx";
				dependencies[1] = "~/main.master";
				dependencies[2] = "~/main.master.cs";
				ASP.quicksearch_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
				ASP.quicksearch_aspx.@__initialized = true;
			}
		}
		protected System.Web.Profile.DefaultProfile Profile
		{
			get
			{
				return (System.Web.Profile.DefaultProfile)this.Context.Profile;
			}
		}
		
		protected override bool SupportAutoEvents
		{
			get
			{
				return false;
			}
		}
		
		protected new global_asax ApplicationInstance
		{
			get
			{
				return (global_asax)this.Context.ApplicationInstance;
			}
		}
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		private void @__BuildControlTitle1(System.Web.UI.Control @__ctrl)
		{

			// Nothing is written here. The template's output comes from __RenderTitle1 when the
			// HeadContent container renders.
			@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTitle1));

		}

		private void @__RenderTitle1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
		{

			@__w.Write("\r\n    <script src=\"");

			@__w.Write( LS.General.PathPrefix());

			@__w.Write("js/JSON2.js?");

			// The version text goes into the script URL as a query string and is HTML-encoded
			// because it sits inside an attribute.
			@__w.Write( System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

			@__w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n");

		}

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		private void @__BuildControlContent2(System.Web.UI.Control @__ctrl)
		{

			@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));

		}

		private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
		{

			@__w.Write("\r\n    ");

			// The role check runs before any database work, so a redirect from it happens before
			// the search.
			LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.None);
			DataTable results;
			string searchstring, searchstringf;
			// A missing or empty "q" gives an empty table, which leads to zero rows, no redirect
			// and an empty results list.
			if (Request["q"] != null && Request["q"] != "")
			{
				// For q = "abc", @q is "abc%" (values starting with abc) and @qf is "%abc%"
				// (values containing abc).
				searchstring = Request["q"] + "%";
				searchstringf = "%" + Request["q"] + "%";

				results = DB.ExecuteObject("web50fullsearch", true, DB.NewDBParameter("@q", searchstring), DB.NewDBParameter("@qf", searchstringf));
			}
			else
			{
				results = new DataTable();
			}

			// 1-based row counter, so the 2nd, 4th and later even rows get class "ne".
			int i = 1;

			// Response.Redirect(string) ends the response, so the results table below is never
			// written for a single hit.
			if (results.Rows.Count == 1)
			{
				//go to that one result
				DataRow dr = results.Rows[0];
				Response.Redirect("goto.aspx?s=" + HttpUtility.UrlEncode(dr["searchfield"].ToString()) + "&t=" + dr["type"] + "&l=" + HttpUtility.UrlEncode(dr["line1"].ToString()));
			}

			@__w.Write("\r\n  <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n      <tr>\r\n        <td height=\"100%\" valign=\"top\" id=\"configcontenttable\"><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n          <tr>\r\n            <td class=\"tabheader\">Results for search &quot;");

			@__w.Write( System.Web.HttpUtility.HtmlEncode(Request["q"]));

			@__w.Write("&quot; -\r\n                    ");

			@__w.Write( results.Rows.Count);

			@__w.Write("\r\n                    items found</td>\r\n          </tr>\r\n          <tr>\r\n            <td><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n              ");

			foreach (DataRow dr in results.Rows)
			{

				@__w.Write("\r\n              <tr ");

				if (i % 2 == 0)
				{

					@__w.Write("class=\"ne\" ");

				}

				@__w.Write(">\r\n                <td width=\"24\" height=\"24\" align=\"right\" valign=\"top\" class=\"lijntje\"><a href=\"");

				@__w.Write( LS.General.PathPrefix());

				@__w.Write("goto.aspx?s=");

				@__w.Write(System.Web.HttpUtility.UrlEncode(dr["searchfield"].ToString()));

				@__w.Write("&amp;t=");

				@__w.Write( System.Web.HttpUtility.HtmlEncode(dr["type"]));

				@__w.Write("&amp;l=");

				@__w.Write(System.Web.HttpUtility.UrlEncode(dr["line1"].ToString()));

				@__w.Write("\"> <img src=\"");

				// Convert.ToInt32 needs a numeric "type" value. A DBNull or a non-numeric value
				// throws here.
				@__w.Write( LS.General.MakeSearchImageOK(dr["thumbnail"].ToString(), Convert.ToInt32(dr["type"])));

				@__w.Write("\" border=\"0\" /></a></td>\r\n                <td valign=\"top\" class=\"lijntje\"><a href=\"");

				@__w.Write( LS.General.PathPrefix());

				@__w.Write("goto.aspx?s=");

				@__w.Write(System.Web.HttpUtility.UrlEncode(dr["searchfield"].ToString()));

				@__w.Write("&amp;t=");

				@__w.Write( System.Web.HttpUtility.HtmlEncode(dr["type"]));

				@__w.Write("&amp;l=");

				@__w.Write(System.Web.HttpUtility.UrlEncode(dr["line1"].ToString()));

				@__w.Write("\" class=\"clicklink\"> ");

				@__w.Write( LS.General.MakeLineok((object) dr["line1"].ToString(),Request["q"]));

				// DataRow lookup falls back to case-insensitive column names, so "Type" and
				// "Thumbnail" read the same columns as "type" and "thumbnail". For type 4, the
				// Thumbnail value is shown in brackets only when it differs from line1.
				if (dr["Type"].ToString() == "4" && dr["line1"].ToString() != dr["Thumbnail"].ToString())
				{

					@__w.Write("&nbsp;<span class=\"sml\">(");

					@__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Thumbnail"]));

					@__w.Write(")</span>");

				}

				@__w.Write("</a>&nbsp;<br />\r\n                  <span class=\"sml\"><a href=\"");

				@__w.Write( LS.General.PathPrefix());

				@__w.Write("goto.aspx?s=");

				@__w.Write(System.Web.HttpUtility.UrlEncode(dr["searchfield"].ToString()));

				@__w.Write("&amp;t=");

				@__w.Write( System.Web.HttpUtility.HtmlEncode(dr["type"].ToString()));

				@__w.Write("&amp;l=");

				@__w.Write(System.Web.HttpUtility.UrlEncode(dr["line1"].ToString()));

				@__w.Write("\"> ");

				@__w.Write( System.Web.HttpUtility.HtmlEncode(dr["line2"]));

				@__w.Write("</a>&nbsp;</span></td>\r\n              </tr>\r\n              ");

				i++;

			}

			@__w.Write("\r\n            </table></td>\r\n          </tr>\r\n        </table></td>\r\n      </tr>\r\n    </table>\r\n");

		}

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		private void @__BuildControlTree(ASP.quicksearch_aspx @__ctrl)
		{

			 // View state and event validation are off. The page only renders query results and
			 // has no postback controls.
			 @__ctrl.Title = "";

			 @__ctrl.MasterPageFile = "~/main.master";

			 @__ctrl.ResponseEncoding = "utf-8";

			 @__ctrl.EnableViewState = false;

			 @__ctrl.EnableEventValidation = false;

			this.InitializeCulture();

			 // The names "HeadContent" and "MainContent" must match the placeholder IDs in
			 // main.master, or the content is not placed.
			 this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlTitle1)));

			 this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));

			System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

			@__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));

			@__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));

		}

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected override void FrameworkInitialize()
		{

			// The base initialization runs first. The control tree and the content templates are
			// then built before the dependencies are attached.
			base.FrameworkInitialize();

			this.@__BuildControlTree(this);

			this.AddWrappedFileDependencies(ASP.quicksearch_aspx.@__fileDependencies);

		}

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override System.Int32 GetTypeHashCode()
		{
			// Fixed hash for this page type. It is returned unchanged on every call.
			return -598591119;
		}

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override void ProcessRequest(System.Web.HttpContext context)
		{
			base.ProcessRequest(context);
		}

	}

}
