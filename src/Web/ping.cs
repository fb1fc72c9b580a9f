/*
 * Hands the whole page load to Ping.Load, with no user check.
 */
using System;
using LS;

public partial class ping : NoViewStatePage {
    protected void Page_Load(object sender, EventArgs e) {
        LS.WS.Ping.Load(sender, e);
    }
}
