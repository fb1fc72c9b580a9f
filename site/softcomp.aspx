ASP.softcomp_aspx
