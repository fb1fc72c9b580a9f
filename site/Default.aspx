ASP.default_aspx
