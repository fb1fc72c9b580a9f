ASP.hardware_aspx
