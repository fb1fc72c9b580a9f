namespace PrineMex.Utilities.DataSource
{
    /// <summary>
    /// A host that commands can be run on (e.g. over SSH), named by ServerName.
    /// </summary>
    public abstract class DataSource
    {
        public string ServerName { get; protected set; }

        public abstract string RunCommand(string command, bool useSudo);
    }
}
