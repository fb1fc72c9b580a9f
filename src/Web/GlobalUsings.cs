// Code-behind files that import only "LS" name LS's sub-namespaces by their short names
// (CF.Credentials.Load(), Enums.Permission.Config, Controllers.CacheController): these aliases
// let the short names resolve in every file of the web project.
global using CF = LS.CF;
global using Enums = LS.Enums;
global using Controllers = LS.Controllers;
global using WS = LS.WS;
global using Models = LS.Models;
