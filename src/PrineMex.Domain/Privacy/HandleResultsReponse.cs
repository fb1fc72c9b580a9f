namespace PrineMex.Domain.Privacy
{
    /// <summary>
    /// The metrics service's answer to sent metrics.
    /// </summary>
    public class HandleResultsReponse
    {
        public bool ResultOK { get; set; }

        public string ErrorMessage { get; set; }
    }
}
