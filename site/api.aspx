ASP.api_aspx
