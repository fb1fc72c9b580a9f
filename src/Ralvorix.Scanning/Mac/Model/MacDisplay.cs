namespace Ralvorix.Scanning.Mac.Model
{
    /// <summary>
    /// One display reported by a Mac agent; the yes/no texts are kept as reported.
    /// </summary>
    public class MacDisplay
    {
        public string DisplayType { get; set; }

        public string Resolution { get; set; }

        public string Depth { get; set; }

        public string CoreImage { get; set; }

        public string Main { get; set; }

        public string Mirror { get; set; }

        public string Online { get; set; }

        public string QuartzExtreme { get; set; }

        public string BuiltIn { get; set; }

        public string DeviceType { get; set; }
    }
}
