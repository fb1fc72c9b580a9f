namespace Ralvorix.PassiveScanning.Domain
{
    /// <summary>
    /// Class containing ping results
    /// </summary>
    public class PingResult
    {
        /// <summary>
        /// Answer is true on success, and also when the ping call throws, so it does not always
        /// mean the host replied.
        /// </summary>
        public bool Answer;

        public int TTL;

        public long RoundTripTime;
    }
}
