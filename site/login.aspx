ASP.login_aspx
