namespace PrineMex.Domain.AirWatch.Dto
{
    /// <summary>
    /// A reference to another AirWatch object: { "Id": { "Value": 1 }, "Name": "...", "Uuid": "..." }.
    /// </summary>
    public class AirWatchReference
    {
        public AirWatchId Id { get; set; }

        public string Name { get; set; }

        public string Uuid { get; set; }
    }
}
