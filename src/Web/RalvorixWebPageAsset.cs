using LS.Enums;

/// <summary>
/// Base of asset pages that are entries of the asset menu: Selected names the page's menu
/// entry, HeadTab the tab of the asset head that belongs to it (none when null).
/// </summary>
public abstract class RalvorixWebPageAsset : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState
{
    public PageNum Selected { get; set; }

    protected abstract int? HeadTab { get; set; }
}
