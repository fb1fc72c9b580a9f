ASP.export_aspx
