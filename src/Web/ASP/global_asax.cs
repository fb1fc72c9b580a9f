/*
 * Gates every request and session on whether a pending database schema update has finished, and
 * hands normal work to LS.WS.Global once it has. Application_Start clears the runtime cache, seeds
 * cache items and sets the application flags "updateinprogress" and "sessionInitiated".
 * BeginRequest and AcquireRequestState read those flags. While an update is pending, BeginRequest
 * rechecks the schema on each request. It then either clears the flag and runs the deferred
 * LS.WS.Global start, or redirects to the upgrade page.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.Profile;
using System.Web.UI;
using System.Globalization;
using System.Threading;
using LS.WS;
using System.Linq;
using LS.Enums;
using System.IO;
using LS.Controllers;
using LS;
using System.Diagnostics;
using log4net;
using log4net.Config;

namespace ASP
{
	public class global_asax : System.Web.HttpApplication
	{
		private static bool __initialized;

		[DebuggerNonUserCode]
		public global_asax()
		{
			if (!__initialized)
			{
				__initialized = true;
			}
		}

		protected DefaultProfile Profile
		{
			get
			{
				return (DefaultProfile)Context.Profile;
			}
		}

		private void Application_BeginRequest(System.Object sender, System.EventArgs e)
		{
			var context = HttpContext.Current;
			int iLocked = 0;
			bool Skipped = false;
			// The normal path needs the flag present and false. A null or true flag falls to the
			// recheck below. A request for the upgrade page while the flag is false matches
			// neither branch and passes through untouched.
			if (context.Application["updateinprogress"] != null && !(bool)context.Application["updateinprogress"] && !(context.Request.RawUrl.ToLower().Contains("upgradeinprogress.aspx")))
			{
				// Forced HTTPS applies only when the process command line names iisexpress.config.
				// It skips the toggleHttps action so that request can still reach its handler.
				if ((context.Request["action"] != "toggleHttps" && context.Application != null && context.Application["forceHttps"] != null && context.Application["httpsPort"] != null && LS.Strings.InStr(Environment.CommandLine.ToLowerInvariant(), "iisexpress.config") != -1))
				{
					if ((bool)context.Application["forceHttps"] && !context.Request.IsSecureConnection && (string)context.Application["httpsPort"] != "")
					{
						Response.Redirect("https://" + Request.ServerVariables["SERVER_NAME"] + ":" + context.Application["httpsPort"] + context.Request.RawUrl);
					}
					else
					{
						LS.WS.Global.Application_BeginRequest(sender, e);
					}
				}
				else
				{
					LS.WS.Global.Application_BeginRequest(sender, e);
				}
			}
			else if (!(context.Request.RawUrl.ToLower().Contains("upgradeinprogress.aspx")) && !(context.Request.RawUrl.ToLower().Contains("compilecheck.aspx")))
			{
				Skipped = false;
				try
				{
					// A failing check is swallowed and leaves Skipped false, which sends the
					// request to the upgrade page below.
					Skipped = General.SchemaVersionUpToDate(ref iLocked);
				}
				catch
				{
				}
				if (Skipped && General.ScanServerAvailable())
				{
					context.Application.Lock();
					try
					{
						// The flag is tested again under the lock so that, when several requests
						// pass the schema check at once, only the first clears it and runs the
						// deferred application start.
						if (!false.Equals(context.Application["updateinprogress"]))
						{
							context.Application["updateinprogress"] = false;
							LS.WS.Global.Application_Start(sender, e);
						}
					}
					finally
					{
						context.Application.UnLock();
					}
				}
				else
				{
					context.Response.Redirect(General.PathPrefix() + "UpgradeInProgress.aspx?action=schema");
				}
				
			}
			// An exception stored under "error" in application state is rethrown on every request,
			// so each one fails through the application's error handling.
			if (this.Application["error"] != null)
				throw (Exception)Application["error"];
		}

		private void Application_AcquireRequestState(object sender, System.EventArgs e)
		{
			var context = HttpContext.Current;
			PossibleXssRedirect(context);
			// This catches sessions whose Session_Start ran while an update was pending and so
			// skipped LS.WS.Global.Session_Start. It runs that call once, on the first request
			// after the update clears.
			if (context.Application["updateinprogress"] != null && context.Application["sessionInitiated"] != null && !(bool)context.Application["updateinprogress"] && !(bool)context.Application["sessionInitiated"])
			{
				if (context.Session != null)
				{
					LS.WS.Global.Session_Start(sender, e);
					context.Application["sessionInitiated"] = true;
				}
			}

		}

		private void PossibleXssRedirect(HttpContext c)
		{
			List<string> OkPaths = new List<string>();
			OkPaths.Add("/css/aqb/Custom.css");
			OkPaths.Add("/js/aqb/jquery-3.3.1.min.js");
			List<string> OkWildcardPaths = OkPaths;
			var customPath = General.PathPrefix();
			// The path prefix is stripped case-insensitively when it is longer than one character.
			// With prefix "/app", "/App/x.aspx" becomes "/x.aspx" and "/app" becomes "".
			string path = customPath.Length > 1 && c.Request.Path.Length >= customPath.Length && string.Equals(c.Request.Path.Substring(0, customPath.Length), customPath, StringComparison.InvariantCultureIgnoreCase) ? (c.Request.Path.Length == customPath.Length ? "" : c.Request.Path.Substring(customPath.Length)) : c.Request.Path;
			// Handler URLs without a dot are exempt from the existence and query checks.
			if (path.Contains("/ActiveQueryBuilder/Handler/") && !path.Contains('.'))
			{
				return;
			}
			if (!OkPaths.Contains(path))
			{
				//Abort if the mapped path to given request url does not exist
				var mappedPath = c.Server.MapPath("~/") + path;
				// A dotless path must be an existing directory, and a dotted path not ending in
				// '/' must be an existing file. Anything else goes to the 404 page.
				if ((!path.Contains('.') && !Directory.Exists(mappedPath)) || (path.Contains('.') && path[path.Length - 1] != '/' && !File.Exists(mappedPath)))
				{
					c.Response.Redirect(customPath + "404.aspx");
				}
				//Get Query string
				//Check if the query string contains both < and >
				string QueryString = HttpUtility.UrlDecode(c.Request.QueryString.ToString());
				if (QueryString.Contains('<') && QueryString.Contains('>'))
				{
					string newPath = path.Length > 0 ? path.Substring(1) : "";
					c.Response.Redirect(General.PathPrefix() + newPath);
				}
			}
		}

		private void Application_Start(object sender, System.EventArgs e)
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			// Log4Net is configured before anything else so the Info calls that follow are
			// written.
			XmlConfigurator.Configure(new System.IO.FileInfo(Path.Combine(dir, "Log4Net.config")));
			LS.ErrorLogging.Info("Execution Application_Start()");
			LS.ErrorLogging.Info("Clear cache");
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			var context = HttpContext.Current;
			context.Application.Lock();
			//remove the cache on the server (this happens a lot when the application holds the cache and some windows service stops or restarts
			//the windows service removes the cache so we have to remove this one as well
			if (System.Web.HttpRuntime.Cache != null)
			{
				foreach (DictionaryEntry item in System.Web.HttpRuntime.Cache)
				{
					LS.ErrorLogging.Info("cache " + (string)item.Key + " cleared");
					System.Web.HttpRuntime.Cache.Remove((string)item.Key);
				}
			}
			context.Application.UnLock();
			LS.ErrorLogging.Info("fill cache");
			CacheController.SetCacheItem(CacheItem.SessionCount, new Dictionary<String, int>());
			CacheController.SetCacheItem(CacheItem.PollerQueue, new object());
			CacheController.SetCacheItem(CacheItem.CurrentlyScanning, "");
			CacheController.SetCacheItem(CacheItem.PageLoading, true);
			CacheController.SetCacheItem(CacheItem.DocumentationTemplateBuilderPageLoading, true);
			CacheController.SetCacheItem(CacheItem.LastFailureTime, "");
			// The Testmode cache item and the IIS Express version call below both depend on
			// whether the host process is iisexpress.
			bool debugging = string.Compare(Process.GetCurrentProcess().ProcessName, "iisexpress") == 0;
			CacheController.SetCacheItem(CacheItem.Testmode, debugging ? "IIS Express" : "IIS Server");
			CacheController.SetCacheItem(CacheItem.LogLockObject, new object());
			CacheController.SetCacheItem(CacheItem.ApplicationToken, 0);
			LS.WS.Global.SetDatabaseInfo();

			LS.ErrorLogging.Info("Verify DB script progress");
			int iLocked = 0;
			bool Skipped = false;
			try
			{
				Skipped = General.SchemaVersionUpToDate(ref iLocked);
			}
			catch
			{
			}
			
			// The update counts as in progress when the schema is not current, when the check
			// threw, or when the scan server is unavailable.
			context.Application["updateinprogress"] = !Skipped || !General.ScanServerAvailable();
			System.Web.HttpContext.Current.Application["sessionInitiated"] = false;

			if (!(bool)context.Application["updateinprogress"])
			{
				General.SetIISExpressVersion(debugging);
				LS.WS.Global.Application_Start(sender, e);
			}
			LS.ErrorLogging.Info("Encrypt ConnectionString");
			// The connection string is encrypted even while an update is pending.
			PasswordChanger.EncryptConnectionString();
		}

		private void Session_Start(object sender, System.EventArgs e)
		{
			LS.ErrorLogging.Info("Execution Session_Start()");
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

			// The PollerQueue cache object serves as the lock around the shared session-count
			// dictionary. A repeated start for the same session ID raises its count, for example
			// from 1 to 2.
			lock (CacheController.GetFromCache(CacheItem.PollerQueue))
			{
				var sessions = (Dictionary<string, int>)CacheController.GetFromCache(CacheItem.SessionCount);
				if (sessions.ContainsKey(Session.SessionID))
				{
					sessions[Session.SessionID] = sessions[Session.SessionID] + 1;
				}
				else
				{
					sessions.Add(Session.SessionID, 1);
				}
			}
			var context = HttpContext.Current;
			// While an update is pending, the LS.WS.Global session start is deferred to
			// Application_AcquireRequestState.
			if (!(bool)context.Application["updateinprogress"])
			{
				LS.WS.Global.Session_Start(sender, e);
				System.Web.HttpContext.Current.Application["sessionInitiated"] = true;
			}
			if (this.Application["error"] != null)
				throw (Exception)Application["error"];
		}

		private void Application_Error(object sender, System.EventArgs e)
		{
			LS.WS.Global.Application_Error(sender, e);

		}

		private void Session_End(object sender, System.EventArgs e)
		{
			LS.WS.Global.Session_End(sender, e, Session, Application, false);
		}
	}
}
