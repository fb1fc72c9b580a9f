ASP.global_asax
