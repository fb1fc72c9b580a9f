/*
 * Forwards each page load, with its sender and arguments, to Thumbnailaspx.
 */
using LS.WS;

public partial class Thumbnail : LS.NoViewStatePage
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        Thumbnailaspx.Load(sender, e);
    }
}
