/*
 * Declares part of a control whose page-load handler performs no work.
 */
using System;
using LS;

public partial class Widgets_MonthlyTickets : BaseControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }

}
