// Stands in for Microsoft.Graph.DeviceHealthAttestationState of Microsoft.Graph 4.x (not usable here, see the project file):
// the health attestation of a Windows device.
using System;
using System.Collections.Generic;

namespace Microsoft.Graph
{
    public class DeviceHealthAttestationState
    {
        public string LastUpdateDateTime { get; set; }

        public string ContentNamespaceUrl { get; set; }

        public string DeviceHealthAttestationStatus { get; set; }

        public string ContentVersion { get; set; }

        public string AttestationIdentityKey { get; set; }

        public string DataExcutionPolicy { get; set; }

        public string BitLockerStatus { get; set; }

        public string BootManagerVersion { get; set; }

        public string CodeIntegrityCheckVersion { get; set; }

        public string SecureBoot { get; set; }

        public string BootDebugging { get; set; }

        public string OperatingSystemKernelDebugging { get; set; }

        public string CodeIntegrity { get; set; }

        public string TestSigning { get; set; }

        public string SafeMode { get; set; }

        public string WindowsPE { get; set; }

        public string EarlyLaunchAntiMalwareDriverProtection { get; set; }

        public string VirtualSecureMode { get; set; }

        public string PcrHashAlgorithm { get; set; }

        public string BootAppSecurityVersion { get; set; }

        public string BootManagerSecurityVersion { get; set; }

        public string TpmVersion { get; set; }

        public string Pcr0 { get; set; }

        public string SecureBootConfigurationPolicyFingerPrint { get; set; }

        public string CodeIntegrityPolicy { get; set; }

        public string BootRevisionListInfo { get; set; }

        public string OperatingSystemRevListInfo { get; set; }

        public string HealthStatusMismatchInfo { get; set; }

        public string HealthAttestationSupportedStatus { get; set; }

        public DateTimeOffset? IssuedDateTime { get; set; }

        public long? ResetCount { get; set; }

        public long? RestartCount { get; set; }
    }
}
