namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// One row of TsysWaittime: how many days a scan section waits before it is scanned again.
    /// </summary>
    public class WaitTimeField : PrineMex.Utilities.Caching.ICachedData<int>
    {
        public WaitTimeField(int id, string name, int waitDays, bool enabled)
        {
            ID = id;
            Name = name;
            WaitDays = waitDays;
            Enabled = enabled;
        }

        public int ID { get; }

        public string Name { get; }

        public int WaitDays { get; }

        public bool Enabled { get; }
    }
}
