namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by SystemSerialMap.
    /// </summary>
    public class SystemSerial
    {
        public string Product { get; set; }

        public string Regkey { get; set; }

        public bool Enabled { get; set; }

        public decimal SerialId { get; set; }

        public string Value { get; set; }

        public bool Variations { get; set; }
    }
}
