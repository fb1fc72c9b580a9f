namespace PrineMex.Domain.PhoneHome
{
    /// <summary>
    /// The update server's answer to a phone-home report.
    /// </summary>
    public class PhoneHomeResponse
    {
        public bool Ok { get; set; }

        public string ErrorMessage { get; set; }
    }
}
