/*
 * Page whose public license field is read from the cache when the page object is created; its load
 * handler does nothing.
 */
using System;

using LS;
using LS.Enums;
using LS.Controllers;
using LS.Models.Powershell;

public partial class Extradata : NoViewStatePage
{
    public License License = (License)CacheController.GetFromCache(CacheItem.license);

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
