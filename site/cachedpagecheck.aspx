<%@ Page Language="C#" Debug="false" EnableViewState="false" %><% if(!Context.User.Identity.IsAuthenticated) { 
			if (Session["Webuser"] == null || !LS.User.Current().CustomAuth) { Response.Write(1); return; }
		} %><% Response.Write(0); %>
