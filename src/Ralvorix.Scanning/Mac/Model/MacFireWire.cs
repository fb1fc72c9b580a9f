namespace Ralvorix.Scanning.Mac.Model
{
    /// <summary>
    /// One FireWire bus reported by a Mac agent.
    /// </summary>
    public class MacFireWire
    {
        public string Name { get; set; }

        public string MaxSpeed { get; set; }
    }
}
