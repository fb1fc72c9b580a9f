ASP.hist_aspx
