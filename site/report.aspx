ASP.report_aspx
