namespace Ralvorix.Scanning.Mac.Model
{
    /// <summary>
    /// One installed application reported by a Mac agent.
    /// </summary>
    public class MacApplication
    {
        public string Name { get; set; }

        public string Version { get; set; }

        public string Installdate { get; set; }
    }
}
