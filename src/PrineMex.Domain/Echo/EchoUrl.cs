using System;

namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// Entity mapped by EchoUrlMap.
    /// </summary>
    public class EchoUrl
    {
        public Guid Id { get; set; }

        public string Url { get; set; }

        public string EchoGroupUrls { get; set; }
    }
}
