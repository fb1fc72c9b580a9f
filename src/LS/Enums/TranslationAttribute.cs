namespace LS.Enums
{
    /// <summary>
    /// The attributes of a cached helpdesk item (ticket type, state, priority, ...) that can be
    /// read by id through CacheController.GetItemFromCache.
    /// </summary>
    public enum TranslationAttribute
    {
        Name,
        Color,
        Icon,
        COLORNAME,
        BackgroundColor
    }
}
