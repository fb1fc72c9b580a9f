/*
 * Classifies a scanned asset by matching its HTTP title, HTTP server header or certificate subject
 * strings against fixed vendor signatures. Each static TryIdentify method tests one vendor or
 * product. On a match it writes AssetType, and usually Model and Manufacturer, onto the passed
 * IAsset and returns true. Otherwise it returns false and leaves the asset untouched. The methods
 * share no state, so when a caller runs several, a later match can overwrite fields that an
 * earlier one wrote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Scanning;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Strings;

/// <summary>
/// Every member is static, so instances of this class carry no state.
/// </summary>
internal sealed class AssetClassifier
{
    public AssetClassifier()
    {
    }

    public static bool TryIdentifyHpIlo(IAsset a)
    {
        if (!(string.IsNullOrEmpty(a.HttpTitle)))
        {
            // The three prefixes are tried in order. The bare "ilo" prefix also accepts any title
            // whose first word merely begins with those letters.
            if (a.HttpTitle.StartsWith("hp integrated lights-out", StringComparison.InvariantCultureIgnoreCase) || a.HttpTitle.StartsWith("integrated lights-out", StringComparison.InvariantCultureIgnoreCase) || a.HttpTitle.StartsWith("ilo", StringComparison.InvariantCultureIgnoreCase))
            {
                a.AssetType = AssetTypes.OutOfBandManagement;
                a.Model = "HP Integrated Lights-Out";
                a.Manufacturer = "Hewlett Packard";
                return true;
            }
        }

        return false;
    }

    public static bool TryIdentifyCisco(IAsset a, List<string> subjectList)
    {
        if (EnumerableExtensions.IsNullOrEmpty(subjectList))
        {
            return false;
        }

        // Each subject is tested by taking seven characters from offset 13 with MyStrings.Mid and
        // comparing them to "linksys". The loop returns inside its body, so only the first
        // matching subject supplies the model.
        foreach (string i in subjectList.Where(s => string.Equals(MyStrings.Mid(s, 13, 7), "linksys", StringComparison.InvariantCultureIgnoreCase)))
        {
            a.AssetType = AssetTypes.NetworkSwitch;
            // The model is everything from offset 13 onward, trimmed and with double quotes
            // removed.
            a.Model = MyStrings.Replace(MyStrings.Mid(i, 13).Trim(), "\"", string.Empty);
            a.Manufacturer = "Cisco Systems";
            return true;
        }

        return false;
    }

    public static bool TryIdentifyIbmImm(IAsset a, List<string> subjectList)
    {
        if (!(string.IsNullOrEmpty(a.HttpTitle)))
        {
            // The title is trimmed first, so leading whitespace does not stop an "imm" prefix from
            // matching.
            if (a.HttpTitle.Trim().StartsWith("imm", StringComparison.InvariantCultureIgnoreCase))
            {
                a.AssetType = AssetTypes.OutOfBandManagement;
                a.Model = "IBM Integrated Management Module";
                a.Manufacturer = "IBM";
                return true;
            }
        }

        // The certificate subject is only a fallback, checked when the title did not identify the
        // module.
        if (!(EnumerableExtensions.IsNullOrEmpty(subjectList)))
        {
            if (subjectList.Any((i) => i.CaseInsensitiveContains("cn=imm")))
            {
                a.AssetType = AssetTypes.OutOfBandManagement;
                a.Model = "IBM Integrated Management Module";
                a.Manufacturer = "IBM";
                return true;
            }
        }

        return false;
    }

    public static bool TryIdentifySynology(IAsset a, List<string> subjectList)
    {
        if (!(EnumerableExtensions.IsNullOrEmpty(subjectList)))
        {
            // The pattern includes the trailing comma, so the CA common name must be followed by
            // another subject component to match.
            if (subjectList.Any((i) => i.CaseInsensitiveContains("CN=Synology Inc. CA,")))
            {
                a.AssetType = AssetTypes.NetworkStorage;
                a.Manufacturer = "Synology Incorporated";
                return true;
            }
        }

        if (!(string.IsNullOrEmpty(a.HttpTitle)))
        {
            // The literal "&nbsp;" matches titles whose HTML entity was kept undecoded.
            if (a.HttpTitle.CaseInsensitiveContains("Synology&nbsp;DiskStation"))
            {
                a.AssetType = AssetTypes.NetworkStorage;
                a.Manufacturer = "Synology Incorporated";
                return true;
            }
        }

        return false;
    }

    public static bool TryIdentifyChromecast(IAsset a, List<string> subjectList)
    {
        if (EnumerableExtensions.IsNullOrEmpty(subjectList))
        {
            return false;
        }

        if (!(subjectList.Any((i) => i.CaseInsensitiveContains("CN=Chromecast"))))
        {
            return false;
        }

        // Model is left as it was, because only the type and manufacturer are known from this
        // certificate.
        a.AssetType = AssetTypes.MediaPlayer;
        a.Manufacturer = "Google, Inc.";
        return true;
    }

    public static bool TryIdentifyDellIdrac(IAsset a, List<string> subjectList)
    {
        if (!(string.IsNullOrEmpty(a.HttpTitle)))
        {
            if (a.HttpTitle.StartsWith("remote access controller", StringComparison.InvariantCultureIgnoreCase))
            {
                a.AssetType = AssetTypes.OutOfBandManagement;
                // Manufacturer is only filled when blank, so a value already on the asset survives
                // every Dell branch.
                if (string.IsNullOrWhiteSpace(a.Manufacturer))
                {
                    a.Manufacturer = "Dell";
                }

                return true;
            }
        }

        // The server header is checked after the title and before the certificate subject, and the
        // first test that matches wins.
        if (a.HttpServer.StartsWith("rac_one_http", StringComparison.InvariantCultureIgnoreCase))
        {
            a.AssetType = AssetTypes.OutOfBandManagement;
            if (string.IsNullOrWhiteSpace(a.Manufacturer))
            {
                a.Manufacturer = "Dell";
            }

            return true;
        }

        if (!(EnumerableExtensions.IsNullOrEmpty(subjectList)))
        {
            if (subjectList.Any((i) => i.CaseInsensitiveContains("cn=idrac")))
            {
                a.AssetType = AssetTypes.OutOfBandManagement;
                if (string.IsNullOrWhiteSpace(a.Manufacturer))
                {
                    a.Manufacturer = "Dell";
                }

                return true;
            }
        }

        return false;
    }

    public static bool TryIdentifyXenServer(IAsset a)
    {
        if (string.IsNullOrEmpty(a.HttpTitle))
        {
            return false;
        }

        if (!(a.HttpTitle.CaseInsensitiveContains("xenserver")) && !(a.HttpTitle.CaseInsensitiveContains("citrix hypervisor")))
        {
            return false;
        }

        a.AssetType = AssetTypes.CitrixXenServer;
        // An existing Model is kept; only a blank one is derived from the title.
        if (string.IsNullOrWhiteSpace(a.Model))
        {
            if (a.HttpTitle.CaseInsensitiveContains("xenserver"))
            {
                // The model is cut from where the keyword starts, with its original casing. For
                // example, "Welcome to XenServer 7.1" gives IndexOf 11 and a Model of "XenServer
                // 7.1".
                a.Model = a.HttpTitle.Substring(a.HttpTitle.IndexOf("xenserver", StringComparison.InvariantCultureIgnoreCase)).Trim();
            }
            else if (a.HttpTitle.CaseInsensitiveContains("citrix hypervisor"))
                a.Model = a.HttpTitle.Substring(a.HttpTitle.IndexOf("citrix hypervisor", StringComparison.InvariantCultureIgnoreCase)).Trim();
        }

        return true;
    }

    public static bool TryIdentifyWindowsCe(IAsset a)
    {
        if (a.HttpServer.StartsWith("microsoft-wince", StringComparison.InvariantCultureIgnoreCase))
        {
            a.AssetType = AssetTypes.MobileComputer;
            a.Model = "Windows CE";
            a.Manufacturer = "Microsoft";
            return true;
        }

        if (!(string.IsNullOrEmpty(a.HttpTitle)))
        {
            if (a.HttpTitle.StartsWith("windows ce", StringComparison.InvariantCultureIgnoreCase))
            {
                a.AssetType = AssetTypes.MobileComputer;
                a.Model = "Windows CE";
                a.Manufacturer = "Microsoft";
                return true;
            }
        }

        return false;
    }

    public static bool TryIdentifyNetApp(IAsset a)
    {
        // This overload of StartsWith is case-sensitive, so a header beginning "netapp/" does not
        // match. Only AssetType is set.
        if (!(a.HttpServer.StartsWith("NetApp/")))
        {
            return false;
        }

        a.AssetType = AssetTypes.San;
        return true;
    }

    public static bool TryIdentifyAmxIsSpx(IAsset a)
    {
        if (!(a.HttpTitle.Trim().StartsWith("is-spx", StringComparison.InvariantCultureIgnoreCase)))
        {
            return false;
        }

        a.AssetType = AssetTypes.Computer;

        // The '#' is searched in the untrimmed title. Any leading whitespace is removed later by
        // the Trim after Remove.
        int hashIdx = a.HttpTitle.IndexOf('#');
        // The code falls back to the plain "IS-SPX" model when there is no '#' or when '#' is the
        // last character. For example, "IS-SPX-1000 #12" has '#' at index 12, so Remove(12) plus
        // Trim gives "IS-SPX-1000".
        if (hashIdx < 0 || hashIdx >= a.HttpTitle.Length - 1)
        {
            a.Model = "IS-SPX";
        }
        else
        {
            a.Model = a.HttpTitle.Remove(hashIdx).Trim();
        }

        a.Manufacturer = "AMX";

        return true;
    }

    public static bool TryIdentifyHpBladeOa(IAsset a, List<string> subjectList)
    {
        if (EnumerableExtensions.IsNullOrEmpty(subjectList))
        {
            return false;
        }

        // The match uses the organisational-unit component of the subject, not the common name.
        if (!(subjectList.Any((i) => i.CaseInsensitiveContains("ou=onboard administrator"))))
        {
            return false;
        }

        a.AssetType = AssetTypes.OutOfBandManagement;
        a.Model = "BladeSystem Onboard Administrator";
        a.Manufacturer = "HP";
        return true;
    }
}
