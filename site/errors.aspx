ASP.errors_aspx
