namespace PrineMex.Domain.AirWatch.Dto
{
    /// <summary>
    /// A numeric id as the AirWatch REST API writes it: { "Value": 123 }.
    /// </summary>
    public class AirWatchId
    {
        public int Value { get; set; }
    }
}
