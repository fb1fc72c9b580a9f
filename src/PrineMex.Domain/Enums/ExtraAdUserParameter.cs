using System.ComponentModel;

namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The keys (by their descriptions) of the extra domain data gathered once per domain scan and
    /// read for each user. Members with the same description name the same entry as written and as
    /// read.
    /// </summary>
    public enum ExtraAdUserParameter
    {
        /// <summary>The domain controllers searched, with whether each answered.</summary>
        [Description("domainControllers")]
        DomainControllers,

        /// <summary>Per user, the lastLogon values found on each domain controller.</summary>
        [Description("lastLogonTimestamp")]
        LastLogonTimestamp,

        [Description("lastLogonTimestamp")]
        UserLastLogon,

        /// <summary>The domain's minimum password age in days.</summary>
        [Description("minPwdAge")]
        MinimumPasswordAge,

        [Description("minPwdAge")]
        MinPwdAge,

        /// <summary>The domain's maximum password age in days.</summary>
        [Description("maxPwdAge")]
        MaximumPasswordAge,

        [Description("maxPwdAge")]
        MaxPwdAge
    }
}
