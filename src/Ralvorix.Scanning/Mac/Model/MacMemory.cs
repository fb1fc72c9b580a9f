namespace Ralvorix.Scanning.Mac.Model
{
    /// <summary>
    /// One memory slot reported by a Mac agent.
    /// </summary>
    public class MacMemory
    {
        public string Name { get; set; }

        public string Size { get; set; }

        public string Speed { get; set; }

        public string Status { get; set; }

        public string Type { get; set; }
    }
}
