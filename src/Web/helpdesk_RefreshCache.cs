/*
 * Refreshes the current user's cached helpdesk state from application-wide values and writes it
 * out as JSON. Load checks website access, copies the index flag, scan-server errors and
 * mail-server errors into the cache, translates reminder types, then serializes the cache.
 */
using System;
using System.Collections.Generic;
using System.Web;
using LS;
using LS.WS;
using System.Web.Services;
using Newtonsoft.Json;
using System.Data.SqlClient;
using LS.Models.Helpdesk;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;

public partial class helpdesk_RefreshCache : NoViewStatePage
{
    protected void Page_PreInit(object sender, EventArgs e)
    {
        HelpdeskActions2.HdPagePreInit(this);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        User user = LS.User.Current();

        user.CheckUserWebsiteAccess();
        var cache = user.Cache;

        // A missing application entry falls back to false or an empty list, so these cache fields
        // are never set to null.
        cache.BuildingIndex = (bool?)base.Application["BuildingIndex"] ?? false;
        // The bag is built from a copy of the shared list's items.
        cache.ScanServerErrorList = new System.Collections.Concurrent.ConcurrentBag<LS.Models.ScanServerError>((List<LS.Models.ScanServerError>)base.Application["scanserverlist"] ?? new List<LS.Models.ScanServerError>());
        cache.SetMailservers((List<string[]>)base.Application["mailservererrors"] ?? new List<string[]>());

        // This runs before serialization so the JSON carries the translated reminder types.
        foreach (var notif in cache.EventReminders)
        {
            notif.TranslateReminderTypes();
        }

        Response.Write(cache.GetJson());
    }
}
