ASP.goto_aspx
