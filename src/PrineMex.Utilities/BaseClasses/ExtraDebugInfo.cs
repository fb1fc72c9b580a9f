namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// Raw protocol answers of a device, kept for the asset's custom debug fields when the
    /// WWW-HEADERS setting is on. Fields, so the scanners can set them by reference.
    /// </summary>
    public class ExtraDebugInfo
    {
        public string CustTTL = string.Empty;

        public string CustHTTPWWWAuthenticate = string.Empty;

        public string CustHTTPBODY = string.Empty;

        public string CustHTTPHEADERS = string.Empty;

        public string CustHTTPRESPONSEURI = string.Empty;

        public string CustHTTPSWWWAuthenticate = string.Empty;

        public string CustHTTPSBODY = string.Empty;

        public string CustHTTPSHEADERS = string.Empty;

        public string CustHTTPSRESPONSEURI = string.Empty;

        public string CustHTTPSCertificateSubject = string.Empty;

        public string CustHTTPSCertificateIssuers = string.Empty;

        public string CustUPNPOutput = string.Empty;

        public string CustUPNPXml = string.Empty;

        public string CustSIPResponse = string.Empty;

        public string CustDNSSDOutput = string.Empty;

        public string CustSSDPOutput = string.Empty;

        public string CustSSDPXML = string.Empty;

        public string CustSSDPDevices = string.Empty;
    }
}
