ASP.hduser_aspx
