// Code-behind files that import only "LS" name LS's sub-namespaces by their short names
// (CF.Credentials.Load(), Enums.Permission.Config, Controllers.CacheController): these aliases
// let the short names resolve in every file of the web project.
global using CF = LS.CF;
global using Enums = LS.Enums;
global using Controllers = LS.Controllers;
global using WS = LS.WS;
global using Models = LS.Models;
// "License" is the licence (LS.License), also in files that import LS.Enums, which holds an enum
// of that name for the Intune pages' feature notices.
global using License = LS.License;
