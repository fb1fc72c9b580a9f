namespace LS.Models.ActiveDirectory
{
    /// <summary>
    /// A directory group a user is a member of (tblADGroups).
    /// </summary>
    public class AdGroup
    {
        public int AdObjectId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// The group's scope and kind, e.g. "Global Security".
        /// </summary>
        public string Type { get; set; }
    }
}
