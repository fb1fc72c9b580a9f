ASP._404_aspx
