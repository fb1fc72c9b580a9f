namespace PrineMex.Domain.Api.Lec
{
    /// <summary>
    /// Describes one packet of rows sent to Kinesis: which push it belongs to, its size and the
    /// progress of the push.
    /// </summary>
    public class KinesisMetaData
    {
        public string PushIdentifier { get; set; }

        public long Size { get; set; }

        public short Progress { get; set; }

        public int Total { get; set; }

        public string LsVersion { get; set; }

        public string LsSchemaVersion { get; set; }

        public bool IsFirstInitialPushPacket { get; set; }

        public bool IsLastInitialPushPacket { get; set; }

        public string ResyncTrackId { get; set; }
    }
}
