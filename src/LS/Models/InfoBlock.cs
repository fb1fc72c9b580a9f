namespace LS.Models
{
    /// <summary>
    /// An explanation block a page shows until the user closes it (InfoBlock.aspx, by id).
    /// </summary>
    [System.Serializable]
    public class InfoBlock
    {
        /// <summary>
        /// The explanation blocks pages show: 1 explains Asset Radar (Scanning/AssetRadar).
        /// </summary>
        public static readonly System.Collections.Generic.List<InfoBlock> All = new System.Collections.Generic.List<InfoBlock>
        {
            new InfoBlock
            {
                InfoBlockId = 1,
                Title = "Asset Radar",
                Text = "Asset Radar listens on the network interfaces of a scanning server for devices that join the network, and lists or scans them as they appear."
            }
        };

        public int InfoBlockId { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
    }
}
