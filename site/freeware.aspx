ASP.freeware_aspx
