/*
 * Identifies a network device over SNMP and fills an Asset with what it reports: identity, vendor,
 * serial number, model, printer data, interfaces and a guessed asset type. UpdateCredentials tries
 * each SNMP credential in turn and builds a community or v3 provider for it. The instance ScanSnmp
 * then runs either the custom OID processing or the built-in static scan. The static scan first
 * reads the device's object ID, then a batch of system values, then calls vendor-specific helpers
 * whose order matters, because later steps read fields that earlier ones set. The first credential
 * that succeeds is stored as the correct one for the device, and the scan stops there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using EntityFramework.Toolkit;
using Ralvorix.Scanning;
using PrineMex.BL.SNMP;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.IBL;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using PrineMex.BaseClasses;
using PrineMex.Helper;
using PrineMex.IpScanning.Hardware;
using PrineMex.SnmpScanning;
using Asset = PrineMex.BaseClasses.Asset;


internal sealed class SnmpScanner : ICredentialUpdater
{

    #region Fields (2) 

    /// <summary>
    /// Used only by ScanCustomSnmpByOid, which hands the whole custom OID scan to it together with
    /// a database context.
    /// </summary>
    private readonly IOidManager _IOidManager;
    /// <summary>
    /// Passed to ContextManager together with the caller's dbContext, so the custom OID results are
    /// saved through a managed context.
    /// </summary>
    private readonly IDbContextFactory _IDbContextFactory;

    #endregion Fields 

    #region Constructors (1) 

    public SnmpScanner( IOidManager oidManager, IDbContextFactory dbContextFactory )
    {
        // Both dependencies are required, and a null one fails construction at once rather than
        // later, inside a scan.
        _IOidManager = oidManager ?? throw new ArgumentNullException( "oidManager" );
        _IDbContextFactory = dbContextFactory ?? throw new ArgumentNullException( "dbContextFactory" );
    }
    #endregion Constructors 

    #region Methods (9) 

    // Public Methods (1) 

    public void UpdateCredentials( Asset asset, IEnumerable<ICredential> credentials, IDbConnection conn, IDbContext dbContext, bool useCustomOids = false )
    {
        // Credentials are tried in the order given, and the method returns on the first successful
        // scan, so later credentials are never contacted. Credentials that are neither SNMP nor
        // SNMPv3 are skipped silently.
        Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, "Scanning SNMP for " + asset.IpAddress );

        foreach ( ICredential cred in credentials )
        {
            if ( cred.Type == CredentialType.SNMP )
            {
                // The low two bits of Flags pick the protocol version. For example, Flags 6 gives
                // 6 & 3 = 2, so only v2 is tried. Flags 0 gives 0, so v2 is tried first and v1
                // after it if v2 fails.
                int version = cred.Flags & 3;

                // Version 2
                if ( version == 0 || version == 2 )
                {

                    // The password of a community credential is used as the community string, with
                    // a timeout argument of 4000.
                    var snmp = new SnmpCommunityProvider( SnmpSharpNet.SnmpVersion.Ver2, asset.IpAddress, cred.Password.SecureStringToString(), 4000 );

                    if ( ScanSnmp( asset, conn, dbContext, useCustomOids, snmp, cred ) )
                        return;
                }

                // Version 1
                if ( version == 0 || version == 1 )
                {

                    // Reached only when v2 was not tried or did not succeed, because a v2 success
                    // has already returned.
                    var snmp = new SnmpCommunityProvider( SnmpSharpNet.SnmpVersion.Ver1, asset.IpAddress, cred.Password.SecureStringToString(), 4000 );

                    if ( ScanSnmp( asset, conn, dbContext, useCustomOids, snmp, cred ) )
                        return;
                }

                // Bitflag error
                if ( version == 4 )
                {
                    // Logs the credential through its own string form, which is also used in the
                    // scan log message.
                    Logging.DBG( string.Format( @"Invalid Version for SNMP credential {0}", cred ) );
                }
            }

            else if ( cred.Type == CredentialType.SNMPv3 )
            {
                // The v3 provider takes both secrets, the context, and the whole Flags value
                // rather than just its low bits, with a timeout argument of 1000.
                var snmp = new SnmpV3Provider( 
                    asset.IpAddress, 
                    cred.Username, 
                    cred.Password.SecureStringToString(), 
                    cred.Password2.SecureStringToString(), 
                    cred.Flags, 
                    cred.Context, 
                    1000 );

                if ( ScanSnmp( asset, conn, dbContext, useCustomOids, snmp, cred ) )
                    return;
            }
        }
    }

    /// <summary>
    /// Runs one credential's provider against the asset and returns true only when the chosen scan
    /// succeeds. A provider that is not Valid is logged and rejected without any request being
    /// sent.
    /// </summary>
    private bool ScanSnmp( Asset asset, IDbConnection conn, IDbContext dbContext, bool useCustomOids, SnmpProvider snmp, ICredential cred )
    {
        // The same message is reused as a prefix for the success, failed and not-valid log lines,
        // so they can be matched up.
        var snmpVersion = snmp.Version.ToString();
        var error = string.Format( "Scanning {0} for {1} with {2}", snmpVersion, asset.IpAddress, cred );
        Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, error );

        if ( snmp.Valid )
        {
            bool success;
            if ( useCustomOids )
            {
                // The custom OID path runs only when the license grants the features. Without it,
                // the method falls back to the standard scan and does not fail.
                if ( ServiceStarter.ScanConfig.LicenseCache.License.HasAccessToFeatures() )
                {
                    // On the custom path the standard static scan is not run, so the asset's SNMP
                    // fields are not filled by this class.
                    success = ScanCustomSnmpByOid( asset, snmp, dbContext );
                }
                else
                {
                    Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, "Skipping Custom OID scan due to outdated unlimited asset license..." );

                    success = ScanSnmp( asset, snmp, conn );
                }
            }
            else
            {
                success = ScanSnmp( asset, snmp, conn );
            }
            if ( success )
            {
                Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, error + @": success" );

                // The credential is recorded against the MAC address when the asset is on the same
                // subnet, and against the IP address otherwise.
                ServiceStarter.ScanConfig.CredentialManager.SetCorrectCredentialForIpMacAddress(
                    asset.SameSubnet ? asset.Mac : asset.IpAddress, 
                    CredentialFamily.SNMP, 
                    cred.ID );

                return true;
            }

            Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, error + @": failed" );
        }
        else
        {
            Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, error + @": not valid" );
        }

        return false;
    }

    /// <summary>
    /// Returns false when the object ID cannot be read or is blank or "null", or when the system
    /// batch request returns null. Any exception also returns false after being logged. The first
    /// Asset change is assigning ObjectID, so an early false can still leave ObjectID set (for
    /// example to "null"). Once the batch result arrives the asset is marked as SNMP and the method
    /// returns true, even if later optional lookups find nothing.
    /// </summary>
    private static bool ScanSnmp( Asset asset, SnmpProvider snmp, IDbConnection conn )
    {
        try
        {
            // These OIDs are the scalar system values. Each is later read from a single batched
            // Get, and every read is guarded by ContainsKey.
            var sysNameOid = new SnmpSharpNet.Oid( "1.3.6.1.2.1.1.5.0" );
            var sysDescrOid = new SnmpSharpNet.Oid( "1.3.6.1.2.1.1.1.0" );
            var objectIdOid = new SnmpSharpNet.Oid( "1.3.6.1.2.1.1.2.0" );
            var uptimeOid = new SnmpSharpNet.Oid( "1.3.6.1.2.1.1.3.0" );
            var contactOid = new SnmpSharpNet.Oid( "1.3.6.1.2.1.1.4.0" );
            var locationOid = new SnmpSharpNet.Oid( "1.3.6.1.2.1.1.6.0" );
            var printerOid = new SnmpSharpNet.Oid( "1.3.6.1.2.1.25.3.2.1.3.1" );

            // The first request asks only for the object ID. For providers whose exact type is not
            // SnmpV3Provider, the binding "1.2.3" is added to it as well; a subclass of
            // SnmpV3Provider would also get it.
            var pdu = new FixedPdu { Type = SnmpSharpNet.PduType.Get };
            pdu.VbList.Add( objectIdOid );

            if ( snmp.GetType() != typeof( SnmpV3Provider ) ) 
            {
                pdu.VbList.Add( "1.2.3" );
            }

            var result = snmp.Get( pdu, "" );
            if ( result == null || !result.ContainsKey( objectIdOid ) )
            {
                // Fallback: a plain Pdu holding only the object ID is sent when the first request
                // failed or did not return the object ID.
                var origPdu = new SnmpSharpNet.Pdu { Type = SnmpSharpNet.PduType.Get };
                origPdu.VbList.Add( objectIdOid );
                result = snmp.Get( origPdu, "" );
                if ( result == null || !result.ContainsKey( objectIdOid ) )
                {
                    Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, "Object OID could not be retrieved." );
                    return false;
                }
            }

            asset.ObjectID = SnmpMethods.GetSnmpString( result[ objectIdOid ] ) ?? string.Empty;

            Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, "OID: " + asset.ObjectID );
            // The text "null", compared case-insensitively, is treated like a blank value here and
            // in every later string check in this file.
            if ( string.IsNullOrWhiteSpace( asset.ObjectID ) || string.Equals( asset.ObjectID, "null", StringComparison.InvariantCultureIgnoreCase ) )
                return false;

            var microsoftOid = new SnmpSharpNet.Oid( "1.3.6.1.4.1.311.1.1.3.1.1" );
            var winServerOid = new SnmpSharpNet.Oid( "1.3.6.1.4.1.311.1.1.3.1.2" );
            var winClientOid = new SnmpSharpNet.Oid( "1.3.6.1.4.1.311.1.1.3.1.3" );
            var oidOid = new SnmpSharpNet.Oid( "1.3.6.1.4.1.311.1.1.3.3" );

            // Compares by string equality with the Oid's text form, so only these three exact IDs
            // count as Windows.
            asset.IsWindowsSnmp = asset.ObjectID == microsoftOid.ToString() || asset.ObjectID == winServerOid.ToString() || asset.ObjectID == winClientOid.ToString();

            // A second batch covers name, description, uptime, contact, location, the printer name
            // and IP forwarding. Keys missing from the reply are handled one by one below.
            pdu = new FixedPdu();
            pdu.VbList.Add( sysNameOid );
            pdu.VbList.Add( sysDescrOid );
            pdu.VbList.Add( uptimeOid );
            pdu.VbList.Add( contactOid );
            pdu.VbList.Add( locationOid );
            pdu.VbList.Add( printerOid );

            var ipForwardingOid = new SnmpSharpNet.Oid( "1.3.6.1.2.1.4.1.0" );
            pdu.VbList.Add( ipForwardingOid );

            result = snmp.Get( pdu, "" );

            if ( result == null )
                return false;

            asset.SNMP = true;

            // The vendor and network flag are derived from the object ID only for devices that are
            // not Windows. The Windows branch leaves Manufacturer for the MAC-based lookup later
            // on.
            if ( !asset.IsWindowsSnmp )
            {
                bool isNetwork;
                asset.Manufacturer = GetVendorFromOid(asset.ObjectID, out isNetwork) ?? string.Empty;
                asset.IsNetwork = isNetwork;
            }

            // If the PrimaryDomain field is empty, and the asset is windows
            else if ( string.IsNullOrWhiteSpace( asset.Domain ) )
            {
                Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, "Windows detected" );

                // See if we can get the windows domain
                var p = new FixedPdu();

                // Asked for in a separate request. The domain is set only when this reply contains
                // a non-empty value and the earlier batch returned a system name.
                var workgroupOid = new SnmpSharpNet.Oid( "1.3.6.1.4.1.77.1.4.1.0" );
                p.VbList.Add( workgroupOid );

                var output = snmp.Get( p, "" );

                // If we could get the windows domain
                if ( output != null && output.ContainsKey( workgroupOid ) )
                {
                    // And if we could get the win machine name
                    if ( result.ContainsKey( sysNameOid ) )
                    {
                        var domain = SnmpMethods.GetSnmpString( output[workgroupOid] ) ?? string.Empty;
                        if ( !string.IsNullOrEmpty( domain ) )
                        {
                            // Set the asset.PrimaryDomain field
                            asset.Domain = domain;

                            // Set the name
                            var assetName = SnmpMethods.GetSnmpString( result[sysNameOid] ) ?? string.Empty;
                            // Cuts the name at its first dot, so "host01.corp.local" becomes
                            // "host01". A name that starts with a dot is kept whole, because the
                            // code requires dot > 0.
                            var dot = assetName.IndexOf( '.' );
                            if ( dot > 0 )
                                assetName = assetName.Remove( dot );

                            asset.AssetName = assetName;

                            if ( !string.IsNullOrEmpty( asset.AssetName ) )
                            {
                                // Here we can set the real asset.AssetUnique field
                                asset.AssetUnique = asset.Domain + @"\" + asset.AssetName + @"\" + ServiceStarter.ScanConfig.SiteId;
                            }
                        }
                    }
                }

                Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, "Windows: " + asset.Domain + @"\" + asset.AssetName );
            }

            if ( asset.IsNetwork )
            {
                // Every asset marked IsNetwork by GetVendorFromOid is also flagged IsCisco.
                asset.IsCisco = true;
                Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, "Cisco detected" );
            }

            asset.SnmpInfo = new PrineMex.BaseClasses.Snmp
            {
                Sysoid = asset.ObjectID,
                Name = result.ContainsKey( sysNameOid ) ? SnmpMethods.GetSnmpString( result[sysNameOid] ) : null,
                Description = result.ContainsKey( sysDescrOid ) ? SnmpMethods.GetSnmpString( result[sysDescrOid] ) : null,
                Location = result.ContainsKey( locationOid ) ? SnmpMethods.GetSnmpString( result[locationOid] ) : null,
                Contact = result.ContainsKey( contactOid ) ? SnmpMethods.GetSnmpString( result[contactOid] ) : null,
            };

            // The asset fields copy the SnmpInfo values, with null replaced by an empty string.
            asset.Hostname = asset.SnmpInfo.Name ?? string.Empty;
            asset.Contact = asset.SnmpInfo.Contact ?? string.Empty;
            asset.Description = asset.SnmpInfo.Description ?? string.Empty;
            asset.Location = asset.SnmpInfo.Location ?? string.Empty;

            try
            {
                // A missing uptime key or a value that is not TimeTicks throws, and the catch sets
                // the uptime to 0. Otherwise the milliseconds are divided by 1000, so 123456 ms
                // becomes 123.
                asset.Uptime = ((SnmpSharpNet.TimeTicks)result[uptimeOid]).Milliseconds;
                asset.Uptime = asset.Uptime / 1000;
            }
            catch
            {
                asset.Uptime = 0;
            }

            // Forwarding counts only when the value's text is exactly "1". This flag is later used
            // to guess the Gateway type.
            if ( result.ContainsKey( ipForwardingOid ) && result[ipForwardingOid] != null && result[ipForwardingOid].ToString() == "1" )
            {
                asset.IpForwarding = true;
            }

            // Runs after Manufacturer has been set, because GetSerial chooses its lookup by the
            // manufacturer text.
            GetSerial( asset, snmp );

            // The printer name is taken unless the object ID equals oidOid. A non-empty name makes
            // the asset a printer below.
            if ( result.ContainsKey( printerOid ) && asset.ObjectID != oidOid.ToString() )
            {
                asset.MyPrinterInfo.PrinterName = SnmpMethods.GetSnmpString( result[printerOid] ) ?? string.Empty;
                Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, "Printer name: " + asset.MyPrinterInfo.PrinterName );
            }

            // Must run before IsPrinter is computed, because for its vendor prefix it clears
            // PrinterName, which stops those devices from being treated as printers.
            GetPaloAltoInformation(asset, snmp);

            GetJuniperInformation(asset, snmp);

            // GetPrinterInformation returns at once unless this flag is true.
            asset.IsPrinter = !string.IsNullOrWhiteSpace( asset.MyPrinterInfo.PrinterName );
            GetPrinterInformation( asset, snmp );

            // if we don't have a cisco name and the asset is a cisco asset
            if ( asset.IsNetwork &&
                 !string.IsNullOrWhiteSpace( asset.Description ) &&
                 string.Equals( asset.Description.Left( 18 ), "cisco ios software", StringComparison.InvariantCultureIgnoreCase )
               )
            {
                // Get the main information string
                var main = asset.Description.Substring( 19 ).Trim();

                // find the first space
                var index = main.IndexOf( " ", StringComparison.Ordinal );
                if ( index >= 0 )
                {
                    asset.CiscoName = main.Left( index ).Trim();
                    Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, "Cisco name: " + asset.CiscoName );
                }
            }

            // UPS values are read only when the type is still Unknown or is already Ups.
            if ( asset.AssetType == AssetTypes.Unknown || asset.AssetType == AssetTypes.Ups )
            {
                Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, "Getting UPS info" );

                Ups.UpsSnmp( asset, snmp );
            }

            // Getting DRAC info
            if ( asset.AssetType == AssetTypes.AOM || asset.ObjectID.StartsWith( "1.3.6.1.4.1.674.10892." ) ) // checks for iDrac oid
            {
                Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, "Getting DRAC info" );

                // The connection is handed on only on this path.
                DeviceHelpers.GetInfoFromImm2( snmp, asset, conn );
            }

            // Interface scanning and the type and model guessing that follow it are best effort. A
            // failure there is logged at debug level, and the scan still reports success.
            try
            {
                GetSnmpInterfaces( asset, snmp );
            }
            catch ( Exception ex )
            {
                Logging.DBG( asset, ex );
            }

            return true;
        }
        catch ( Exception ex )
        {
            Logging.Info( asset, ex, "SNMP error" );
            return false;
        }

    }

    /// <summary>
    /// Fills SnmpInterfaceInfo and MacAddresses, then applies MAC-based and description-based
    /// corrections and guesses the asset type and model. The heuristics below the interface loop
    /// run even when no interface list came back.
    /// </summary>
    private static void GetSnmpInterfaces( Asset asset, SnmpProvider snmp )
    {
        Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, "Scanning interfaces" );

        // Raises the provider's timeout for the interface walk. The same provider keeps this
        // timeout for every later request made in this method.
        snmp.Timeout = 60000;
        var scanner = new SnmpInterfaceScanner();
        asset.SnmpInterfaceInfo = scanner.GetSnmpInterfaces(snmp);

        if ( asset.SnmpInterfaceInfo != null )
        {
            foreach ( var ii in asset.SnmpInterfaceInfo )
            {
                try
                {
                    Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, "Found interface " + ii.Index + ", IP: " + ii.IpAddress + ", MAC: " + ii.PhysAddress );

                    // Loopback interfaces (127.x) add no MAC address.
                    if ( !string.IsNullOrWhiteSpace( ii.IpAddress ) && ii.IpAddress.StartsWith( "127." ) )
                        continue;

                    var mac = ii.PhysAddress;
                    if ( !string.IsNullOrEmpty( mac ) )
                    {
                        if ( !string.IsNullOrWhiteSpace( ii.IpAddress ) && Regex.IsMatch( ii.IpAddress, @"(^|[^\.0-9])" + Regex.Escape( asset.IpAddress ?? string.Empty ) + @"($|[^\.0-9])" ) )
                        {
                            asset.MacAddresses.AddFirst( mac ); // Primary Mac

                            Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, "Set primary MAC: " + ii.PhysAddress );
                        }
                        else
                        {
                            asset.MacAddresses.AddLast( mac );
                        }
                    }

                    // This log line is written even when the MAC was empty and nothing was added.
                    Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, "Added MAC: " + mac );
                }
                catch
                {
                }
            }
        }

        {
            // For this one object ID, when no MAC is known yet, a separate OID is read and its
            // value is put first in the MAC list.
            if ( string.IsNullOrWhiteSpace( asset.Mac ) && asset.ObjectID == "1.3.6.1.4.1.2021.250.10" )
            {
                Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, "Detected Yealink" );

                var wlanOid = "1.3.6.1.2.1.37459.2.1.8.0";

                var wlan = snmp.Get( wlanOid, "" );
                var mac = SnmpMethods.GetSnmpString( wlan );
                if ( !string.IsNullOrWhiteSpace( mac ) )
                {
                    asset.MacAddresses.AddFirst( mac );
                }
            }

            // set manufacturer based on mac
            if ( !string.IsNullOrWhiteSpace( asset.Mac ) && string.IsNullOrWhiteSpace( asset.Manufacturer ) )
            {
                // Fallback vendor lookup from the MAC, used only when the OID-based lookup left
                // Manufacturer blank.
                asset.Manufacturer = DeviceHelpers.GetVendor( asset.Mac, ServiceStarter.ScanConfig );
            }

            // correct the Synology device
            if ( asset.ObjectID == "1.3.6.1.4.1.8072.3.2.10" && asset.Manufacturer.Like( "Synology%" ) )
            {
                // FetchIfMissing keeps any model or serial that is already set, and only queries
                // the device-specific OIDs for blank fields.
                asset.Model = FetchIfMissing("1.3.6.1.4.1.6574.1.5.1.0", asset.Model, snmp);

                asset.SerialNumber = FetchIfMissing("1.3.6.1.4.1.6574.1.5.2.0", asset.SerialNumber, snmp);
            }

            /* if the type is Unknown try to guess based on SNMP information */
            if ( asset.AssetType == AssetTypes.Unknown )
            {
                // The checks run in this order and the first match wins. The description keywords
                // come before IP forwarding, and forwarding comes before the interface count. For
                // example, a device with 5 interfaces and forwarding enabled becomes a Gateway,
                // not a Switch.
                if ( !string.IsNullOrWhiteSpace( asset.Description ) && asset.Description.ToLowerInvariant().Contains( @"switch" ) )
                {
                    asset.AssetType = AssetTypes.Switch;
                }
                else if ( !string.IsNullOrWhiteSpace( asset.Description ) && asset.Description.ToLowerInvariant().Contains( @"vmware" ) )
                {
                    asset.AssetType = AssetTypes.Vmware;
                }
                else if ( !string.IsNullOrWhiteSpace( asset.Description ) && asset.Description.ToLowerInvariant().Contains( @"esx" ) )
                {
                    asset.AssetType = AssetTypes.Vmware;
                }
                else if ( asset.IpForwarding )
                {
                    asset.AssetType = AssetTypes.Gateway;
                }
                else if ( asset.SnmpInterfaceInfo != null && asset.SnmpInterfaceInfo.Count > 3 )
                {
                    asset.AssetType = AssetTypes.Switch;
                }
                else if ( !string.IsNullOrWhiteSpace( asset.Description ) && asset.Description.ToLowerInvariant().Contains( @"imm2" ) )
                {
                    asset.AssetType = AssetTypes.AOM;
                    asset.Model = @"IMM";
                }
                else if ( !string.IsNullOrWhiteSpace( asset.Description ) && asset.Description.ToLowerInvariant().Contains( @"idrac" ) )
                {
                    asset.AssetType = AssetTypes.AOM;
                    asset.Model = @"iDRAC";
                }

                Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, string.Format( "Set type to {0}", asset.AssetType ) );
            }

            // if not model set then try to guess the model info
            if ( string.IsNullOrWhiteSpace( asset.Model ) )
            {
                // The printer name is preferred as the model, except for Vmware and
                // MultifunctionDevice types. Otherwise network devices fall back to the CiscoName
                // parsed earlier.
                if ( asset.MyPrinterInfo.PrinterName != string.Empty )
                {
                    if ( asset.AssetType != AssetTypes.Vmware && asset.AssetType != AssetTypes.MultifunctionDevice )
                    {
                        asset.Model = asset.MyPrinterInfo.PrinterName;
                        return;
                    }
                }
                else if ( asset.IsNetwork )
                {
                    asset.Model = asset.CiscoName;
                }  
            }
        }
    }
    
    /// <summary>
    /// Works only for assets already marked IsPrinter. It fills DNS name and hostname fallbacks,
    /// runs the printer scan, and then copies and cleans the printer's serial number into the
    /// asset.
    /// </summary>
    private static void GetPrinterInformation(Asset asset, SnmpProvider snmp)
    {
        if (!asset.IsPrinter)
            return;

        // Only an exactly empty DNS name triggers a lookup, so a null value is left as it is.
        if (asset.DNSName == string.Empty)
            asset.DNSName = DnsHelpers.GetDnsName(asset);

        // The printer name becomes the hostname only when SNMP gave no name and DNS gave nothing
        // either.
        if (asset.Hostname == string.Empty && string.IsNullOrEmpty(asset.DNSName))
            asset.Hostname = asset.MyPrinterInfo.PrinterName;

        Logging.LogSection(LogSection.SnmpScanner, LogLevel.Queued, asset, "Scanning printer info of " + asset.MyPrinterInfo.PrinterName);

        PrinterScanner.ScanPrinter(snmp, asset);

        // Each rule below applies only to its exact object ID and suffix. For example,
        // "ABC123-99-13" ends with the 6-character "-99-13" and becomes "ABC123". The "-131-13"
        // rule removes 7 characters instead.
        if ( !string.IsNullOrWhiteSpace( asset.MyPrinterInfo.Serialnumber ) )
        {
            asset.SerialNumber = asset.MyPrinterInfo.Serialnumber ?? string.Empty;

            if ( asset.ObjectID == "1.3.6.1.4.1.674.10898.2.100.100.51.1094473267" && asset.SerialNumber.EndsWith( "-99-13" ) )
            {
                asset.SerialNumber = asset.SerialNumber.Remove( asset.SerialNumber.Length - 6 );
            }

            if ( asset.ObjectID == "1.3.6.1.4.1.674.10898.1.1.1094472485" && asset.SerialNumber.EndsWith( "-86-13" ) )
            {
                asset.SerialNumber = asset.SerialNumber.Remove( asset.SerialNumber.Length - 6 );
            }

            if ( asset.ObjectID == "1.3.6.1.4.1.674.10898.2.100.100.51.1094473270" && asset.SerialNumber.EndsWith( "-131-13" ) )
            {
                asset.SerialNumber = asset.SerialNumber.Remove( asset.SerialNumber.Length - 7 );
            }
            
            // in case of KONICA MINOLTA bizhub 4700P
            if ( asset.ObjectID == "1.3.6.1.4.1.18334.1.1.1.1.1.30.1.1" )
            {
                // For this object ID, a valid value from the second serial OID replaces the serial
                // copied from the printer scan.
                var sysSerialNumberOid = "1.3.6.1.4.1.641.2.1.2.1.6.1";
                var sysSerialNumber = SnmpMethods.GetSnmpString( snmp.Get( sysSerialNumberOid, "" ) );
                if ( !string.IsNullOrWhiteSpace( sysSerialNumber ) && !string.Equals( sysSerialNumber, @"null", StringComparison.InvariantCultureIgnoreCase ) )
                {
                    asset.SerialNumber = sysSerialNumber;
                    Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, @"KONICA MINOLTA bizhub 4700P serial: " + asset.SerialNumber );
                }
            }
        }
        
        // Matches a printer name starting with the word shown here, followed by a space and
        // compared case-insensitively, and replaces any earlier manufacturer.
        if (asset.MyPrinterInfo != null && asset.MyPrinterInfo.PrinterName != null && asset.MyPrinterInfo.PrinterName.StartsWith("brother ", StringComparison.InvariantCultureIgnoreCase))
        {
            asset.Manufacturer = "Brother Industries, Ltd.";
        }
    }

    /// <summary>
    /// For object IDs under this enterprise prefix, fills serial, model and description from the
    /// vendor's OIDs. Each field is queried only when it is still blank, and blank or "null"
    /// replies change nothing.
    /// </summary>
    private static void GetJuniperInformation( Asset asset, SnmpProvider snmp )
    {
        if ( !asset.ObjectID.StartsWith( "1.3.6.1.4.1.2636." ) ) //juniper
            return;

        Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, "Juniper detected" );

        if ( string.IsNullOrWhiteSpace( asset.SerialNumber ) )
        {
            var junSnOid = "1.3.6.1.4.1.2636.3.1.3.0";
            string junSn = SnmpMethods.GetSnmpString( snmp.Get( junSnOid, "" ) );
            if ( !string.IsNullOrWhiteSpace( junSn ) && !string.Equals( junSn, @"null", StringComparison.InvariantCultureIgnoreCase ) )
            {
                asset.SerialNumber = junSn;
            }
        }

        if ( string.IsNullOrWhiteSpace( asset.Model ) )
        {
            var jnpr = "1.3.6.1.4.1.2636.3.40.1.4.1.1.1.8.0";
            string j = SnmpMethods.GetSnmpString( snmp.Get( jnpr, "" ) );

            if ( !string.IsNullOrWhiteSpace( j ) && !string.Equals( j, @"null", StringComparison.InvariantCultureIgnoreCase ) )
            {
                asset.Model = j;
            }
        }

        if ( string.IsNullOrWhiteSpace( asset.Description ) )
        {
            var sysDesc = "1.3.6.1.4.1.2636.3.1.2.0";
            var description = SnmpMethods.GetSnmpString( snmp.Get( sysDesc, "" ) );
            if ( !string.IsNullOrWhiteSpace( description ) && !string.Equals( description, @"null", StringComparison.InvariantCultureIgnoreCase ) )
            {
                asset.Description = description;
            }
        }
    }

    /// <summary>
    /// For object IDs under this prefix, clears the printer name and takes the model from the
    /// entity table row whose class value is 3. The walk of the class column uses the same call
    /// form, with 20 as its last argument, as the default serial walk.
    /// </summary>
    private static void GetPaloAltoInformation( Asset asset, SnmpProvider snmp )
    {
        if ( !asset.ObjectID.StartsWith( "1.3.6.1.4.1.25461." ) ) //paloalto
            return;

        Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, "Palo Alto detected" );
        
        asset.MyPrinterInfo.PrinterName = string.Empty;

        var modules = snmp.Walk( @"1.3.6.1.2.1.47.1.1.1.1.5", "", 20 );

        foreach ( var module in modules )
        {
            int moduleType = module.Value as SnmpSharpNet.Integer32;

            // moduleType == 3 means this module has a chassis type
            if ( moduleType == 3 )
            {
                // The row index is the last sub-identifier of the walked key. For example, a key
                // ending in .1 leads to a read of 1.3.6.1.2.1.47.1.1.1.1.13.1.
                string model = "1.3.6.1.2.1.47.1.1.1.1.13." + module.Key.Last().ToString();
                string modelName = SnmpMethods.GetSnmpString( snmp.Get( model, "" ) );
                                      
                if ( !string.IsNullOrWhiteSpace( modelName ) )
                {
                    asset.Model = modelName;
                    Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, "Palo Alto model: " + asset.Model );
                    // Stops at the first row that yields a non-blank model name. Rows with an
                    // empty name do not end the search.
                    break;
                } 
            }  
        }
    }

    /// <summary>
    /// Runs only when no serial number is known. It first walks one or two serial tables and takes
    /// the first usable value. It then tries single-OID lookups, each only while the serial is
    /// still blank, picked by manufacturer text or by object ID prefix.
    /// </summary>
    private static void GetSerial(Asset asset, SnmpProvider snmp)
    {
        if (!string.IsNullOrWhiteSpace(asset.SerialNumber))
            return;

        Logging.LogSection(LogSection.SnmpScanner, LogLevel.Queued, asset, "Scanning serial");

        Dictionary<SnmpSharpNet.Oid, SnmpSharpNet.AsnType> serials = null;

        // Manufacturer is compared in lower case, so this substring check ignores case.
        if (asset.Manufacturer.ToLowerInvariant().Contains("dell"))
        {
            serials = new Dictionary<SnmpSharpNet.Oid, SnmpSharpNet.AsnType>();

            // Both walks are merged into one dictionary, so a key that appears in both keeps the
            // second walk's value.
            foreach (var pair in snmp.Walk("1.3.6.1.4.1.674.10895.3000.1.2.100.8.1.4", null, 1))
                serials[pair.Key] = pair.Value;

            foreach (var pair in snmp.Walk("1.3.6.1.4.1.674.10892.1.300.10.1.11", null, 1))
                serials[pair.Key] = pair.Value;
        }
        else
        {
            serials = snmp.Walk("1.3.6.1.2.1.47.1.1.1.1.11", "", 20);
        }

        foreach (var serial in serials)
        {
            // Takes the first entry whose text is neither blank nor "null", in the dictionary's
            // enumeration order.
            if (serial.Value != null && !string.Equals(serial.Value.ToString(), @"null", StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrWhiteSpace(serial.Value.ToString()))
            {
                asset.SerialNumber = serial.Value.ToString();
                Logging.LogSection(LogSection.SnmpScanner, LogLevel.Queued, asset, "Default or Dell serial: " + asset.SerialNumber);
                break;
            }
        }

        // This is a plain substring match on the lower-cased manufacturer, so any name containing
        // these two letters takes this path.
        if (string.IsNullOrWhiteSpace(asset.SerialNumber) && asset.Manufacturer.ToLowerInvariant().Contains("hp"))
        {
            var sysSerialNumberOid = "1.3.6.1.4.1.232.2.2.2.1";
            var sysSerialNumber = SnmpMethods.GetSnmpString( snmp.Get( sysSerialNumberOid, "" ) );
            if ( !string.IsNullOrWhiteSpace( sysSerialNumber ) && !string.Equals( sysSerialNumber, @"null", StringComparison.InvariantCultureIgnoreCase ) )
            {
                asset.SerialNumber = sysSerialNumber;
                Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, @"HP serial: " + asset.SerialNumber );
            }
        }

        if (string.IsNullOrWhiteSpace(asset.SerialNumber) && asset.ObjectID.StartsWith("1.3.6.1.4.1.318."))
        {
            var sysSerialNumberOid = "1.3.6.1.4.1.318.1.1.4.1.5.0";
            var sysSerialNumber = SnmpMethods.GetSnmpString( snmp.Get( sysSerialNumberOid, "" ) );
            if ( !string.IsNullOrWhiteSpace( sysSerialNumber ) && !string.Equals( sysSerialNumber, @"null", StringComparison.InvariantCultureIgnoreCase ) )
            {
                asset.SerialNumber = sysSerialNumber;

                Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, @"APC serial: " + asset.SerialNumber );
            }
        }

        if (string.IsNullOrWhiteSpace(asset.SerialNumber) && asset.ObjectID.StartsWith("1.3.6.1.4.1.714."))
        {
            var sysSerialNumberOid = "1.3.6.1.4.1.714.1.2.6.2.1.0";
            var sysSerialNumber = SnmpMethods.GetSnmpString( snmp.Get( sysSerialNumberOid, "" ) );
            if ( !string.IsNullOrWhiteSpace( sysSerialNumber ) && !string.Equals( sysSerialNumber, @"null", StringComparison.InvariantCultureIgnoreCase ) )
            {
                asset.SerialNumber = sysSerialNumber;

                Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, @"Wyse serial: " + asset.SerialNumber );
            }
        }

        if (string.IsNullOrWhiteSpace(asset.SerialNumber) && asset.ObjectID.StartsWith("1.3.6.1.4.1.12740.")) //Equallogic
        {
            var sysSerialNumberOid = "1.3.6.1.4.1.12740.2.1.11.1.8.0";
            var sysSerialNumber = SnmpMethods.GetSnmpString( snmp.Get( sysSerialNumberOid, "" ) );
            if ( !string.IsNullOrWhiteSpace( sysSerialNumber ) && !string.Equals( sysSerialNumber, @"null", StringComparison.InvariantCultureIgnoreCase ) )
            {
                asset.SerialNumber = sysSerialNumber;

                Logging.LogSection( LogSection.SnmpScanner, LogLevel.Queued, asset, @"EqualLogic serial: " + asset.SerialNumber );
            }
        }
    }

    /// <summary>
    /// Hands the asset to the OID manager with its identity, type, vendor, model and server
    /// settings, then saves the context changes and returns the manager's result. A non-positive
    /// numeric id is logged and returns false without touching the database. Any exception is
    /// logged and also returns false.
    /// </summary>
    private bool ScanCustomSnmpByOid(IAsset asset, SnmpProvider snmp, IDbContext dbContext)
    {
        try
        {
            if ( asset.AssetIdNumeric > 0 )
            {
                // The using block disposes the managed context on every path, including the early
                // return inside it.
                using ( var dbCtx = new ContextManager(_IDbContextFactory, dbContext) )
                {
                    var success = _IOidManager.Process(asset.AssetIdNumeric, asset.AssetType, asset.Manufacturer, asset.Model, Scanner.Snmp, snmp, asset.IpAddress,
                        ServiceStarter.ScanConfig.IsSqlServer, ServiceStarter.ScanConfig.ThisServer, dbCtx.Context);

                    // Called after Process and before the result is returned, so changes are saved
                    // whether Process reported success or not.
                    dbCtx.SaveChanges();

                    return success;
                }
            }

            Logging.LogSection(LogSection.SnmpScanner, LogLevel.Queued, @"ScanCustomSnmpByOid: Invalid AssetID: " + asset.AssetID);

            return false;
        }
        catch ( Exception ex )
        {
            Logging.Info( asset, ex, "SNMP error" );
            return false;
        }
    }

    #endregion Methods 

    #region Members (2) 

    /// <summary>
    /// Returns currentValue unchanged when it is not blank, without querying the device. Otherwise
    /// it reads the OID and returns the value only if it is neither blank nor "null". In every
    /// other case it returns the original blank currentValue.
    /// </summary>
    public static string FetchIfMissing(string oidString, string currentValue, SnmpProvider snmp)
    {
        if (!string.IsNullOrWhiteSpace(currentValue))
            return currentValue;

        var fetchedValue = SnmpMethods.GetSnmpString(snmp.Get(oidString, ""));

        if (!string.IsNullOrWhiteSpace(fetchedValue) && !string.Equals(fetchedValue, @"null", StringComparison.InvariantCultureIgnoreCase))
        {
            return fetchedValue;
        }

        return currentValue;
    }

    /// <summary>
    /// Takes the seventh dot-separated part of the object ID as a vendor number. For example,
    /// "1.3.6.1.4.1.9.1.516" gives parts[6] = "9", so isNetwork becomes true. Shorter IDs,
    /// non-numeric parts and failed lookups all return an empty string.
    /// </summary>
    private static string GetVendorFromOid(string oid, out bool isNetwork)
    {
        isNetwork = false;
        try
        {
            var parts = oid.Split('.');

            if (parts.Length > 6 && int.TryParse(parts[6], out int vendor))
            {
                isNetwork = vendor == 9 || vendor == 43;

                // A vendor number missing from VenderOids leaves userVendor null, which produces
                // an empty result. A name that is found is passed through the configured
                // manufacturer translation.
                VenderOids.TryGetValue(vendor, out string userVendor);
                
                return string.IsNullOrWhiteSpace(userVendor) ? string.Empty : ServiceStarter.ScanConfig.TranslateManufacturer(userVendor);
            }
        }
        catch (Exception ex)
        {
            // Errors are only logged at debug level, and the method falls through to return an
            // empty string. isNetwork was set to false at entry, so it stays false unless it was
            // already set.
            Logging.DBG(ex, "Error during get vendor from oid");
        }

        return string.Empty;
    }

    #endregion Members 

}
