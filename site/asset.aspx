ASP.asset_aspx
