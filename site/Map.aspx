ASP.map_aspx
