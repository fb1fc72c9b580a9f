namespace LS
{
    /// <summary>
    /// The colour palettes offered for helpdesk items (states, priorities, teams): the Metro
    /// colours and their lighter shades.
    /// </summary>
    public static class LSColors
    {
        public static string[] MetroColors1()
        {
            return new[] { "#A4C400", "#60A917", "#008A00", "#00ABA9", "#1BA1E2", "#0050EF", "#6A00FF", "#AA00FF", "#F472D0", "#D80073", "#A20025", "#E51400", "#FA6800", "#F0A30A", "#E3C800", "#825A2C", "#6D8764", "#647687", "#76608A", "#87794E" };
        }

        public static string[] MetroColors2()
        {
            return new[] { "#DBE799", "#BFDDA2", "#99D099", "#99DDDC", "#A4D9F3", "#99B9F9", "#C399FF", "#DD99FF", "#FBC7EC", "#EF99C7", "#DA99A8", "#F5A199", "#FDC399", "#F9DA9D", "#F4E999", "#CDBDAB", "#C5CFC1", "#C1C8CF", "#C8BFD0", "#CFC9B8" };
        }
    }
}
