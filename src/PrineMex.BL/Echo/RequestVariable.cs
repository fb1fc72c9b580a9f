/*
 * Holds the values of one request as settable properties. The scan file stays a stream that this
 * class never opens or disposes.
 */
using PrineMex.BL.Echo.Enums;
using System;
using System.IO;

namespace PrineMex.BL.Echo
{
    public class RequestVariable
    {
        public Guid CompanyKey { get; set; }
        public Guid AssetKey { get; set; }
        public Stream ScanFile { get; set; }
        public string ClientVersion { get; set; }
        public RequestAction Action { get; set; }
        public OperatingSystemFamily OperatingSystem { get; set; }
    }
}
