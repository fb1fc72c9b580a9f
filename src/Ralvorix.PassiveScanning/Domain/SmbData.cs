namespace Ralvorix.PassiveScanning.Domain
{
    /// <summary>
    /// Class containing SMB packet data
    /// </summary>
    public class SmbData
    {
        /// <summary>
        /// NativeOs is null until set.
        /// </summary>
        public string NativeOs { get => _nativeOs; set => _nativeOs = value; }

        private string _nativeOs;
    }
}
