namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by NtLogMessageMap.
    /// </summary>
    public class NtlogMessage
    {
        public int Id { get; set; }

        public string Hash { get; set; }

        public string Message { get; set; }
    }
}
