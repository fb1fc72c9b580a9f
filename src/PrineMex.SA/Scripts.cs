namespace PrineMex.SA
{
    /// <summary>
    /// The PowerShell scripts the Exchange scan runs on an Exchange server over remote PowerShell
    /// (PsRunner). A script's output is read as sections: an object with IsObjectName and Value
    /// starts the section named by Value, and the objects after it belong to that section
    /// (ExchangeClient.Connect). Properties are copied by name onto the Exchange entities, so the
    /// scripts pass the Exchange cmdlets' own property names on. Errors are silenced so that a
    /// missing cmdlet of another Exchange version gives an empty section instead of a failed run.
    /// </summary>
    internal static class Scripts
    {
        /// <summary>
        /// Loads the Exchange management snap-in (2010 and later, else 2007) and defines Section.
        /// </summary>
        private const string Prologue = @"$ErrorActionPreference = 'SilentlyContinue'
Add-PSSnapin Microsoft.Exchange.Management.PowerShell.E2010 -ErrorAction SilentlyContinue
if (-not (Get-Command Get-ExchangeServer -ErrorAction SilentlyContinue)) { Add-PSSnapin Microsoft.Exchange.Management.PowerShell.Admin -ErrorAction SilentlyContinue }
function Section($name) { New-Object PSObject -Property @{ IsObjectName = $true; Value = $name } }
";

        /// <summary>
        /// The fully qualified name of the host the session runs on (the first output item).
        /// </summary>
        public const string ExchangeCheckTestScript = @"$ErrorActionPreference = 'SilentlyContinue'
[System.Net.Dns]::GetHostEntry($env:COMPUTERNAME).HostName
if (Get-Command Get-ExchangeServer -ErrorAction SilentlyContinue) { 'Exchange cmdlets available' }
";

        /// <summary>
        /// Keeps the remote session busy for a moment and answers with the host's fully qualified
        /// name (the first output item).
        /// </summary>
        public const string KeepWinRMAlive = @"[System.Net.Dns]::GetHostEntry($env:COMPUTERNAME).HostName
";

        /// <summary>
        /// The Exchange servers of the organization, one object with Name (the server's FQDN) each.
        /// </summary>
        public const string ExchangeServersScript = Prologue + @"Get-ExchangeServer | ForEach-Object { New-Object PSObject -Property @{ Name = [string]$_.Fqdn } }
";

        /// <summary>
        /// The throttling policy of the user {{USER}} (its default policy when none is assigned).
        /// </summary>
        public const string ExchangeThrottlingPolicyScript = Prologue + @"$association = Get-ThrottlingPolicyAssociation -Identity '{{USER}}'
if ($association -and $association.ThrottlingPolicy) { Get-ThrottlingPolicy -Identity $association.ThrottlingPolicy } else { Get-ThrottlingPolicy | Where-Object { $_.IsDefault } }
";

        /// <summary>
        /// Section ExchangeServer: the servers with all their properties (FQDN picks the one
        /// scanned).
        /// </summary>
        public const string ExchangeDetailsScript = Prologue + @"Section 'ExchangeServer'
Get-ExchangeServer | Select-Object *, @{ Name = 'FQDN'; Expression = { [string]$_.Fqdn } } -ExcludeProperty Fqdn
";

        private const string MailboxList = @"Section 'Scripts.ExchangeMailboxesScript'
$mailboxes | Select-Object *, @{ Name = 'EmailAddresses'; Expression = { ($_.EmailAddresses | ForEach-Object { [string]$_ }) -join ';' } }, @{ Name = 'Identity'; Expression = { [string]$_.Identity } }, @{ Name = 'Database'; Expression = { [string]$_.Database } } -ExcludeProperty EmailAddresses, Identity, Database
Section 'Exchange Mailbox'
$mailboxes | ForEach-Object {
    $statistics = Get-MailboxStatistics -Identity $_.Identity
    New-Object PSObject -Property @{ Identity = [string]$_.Identity; DisplayName = $statistics.DisplayName; ItemCount = $statistics.ItemCount; LastLogonTime = $statistics.LastLogonTime; LastLogoffTime = $statistics.LastLogoffTime; MailboxStatistics = [string]$statistics.TotalItemSize }
}
";

        /// <summary>
        /// Section Scripts.ExchangeMailboxesScript: every mailbox; section Exchange Mailbox: the
        /// statistics of every mailbox, with its size as text ("1.5 MB (1,572,864 bytes)").
        /// </summary>
        public const string ExchangeMailboxesScript = Prologue + @"$mailboxes = @(Get-Mailbox -ResultSize Unlimited)
" + MailboxList;

        /// <summary>
        /// As ExchangeMailboxesScript, with the mailboxes read per database (older servers).
        /// </summary>
        public const string ExchangeMailboxesScript2 = Prologue + @"$mailboxes = @(Get-MailboxDatabase | ForEach-Object { Get-Mailbox -Database $_.Identity -ResultSize Unlimited })
" + MailboxList;

        /// <summary>
        /// As ExchangeMailboxesScript, for Exchange 2007 (mailboxes of every mailbox server).
        /// </summary>
        public const string ExchangeMb7MailboxesScript = Prologue + @"$mailboxes = @(Get-MailboxServer | ForEach-Object { Get-Mailbox -Server $_.Name -ResultSize Unlimited })
" + MailboxList;

        /// <summary>
        /// As ExchangeMailboxesScript, for Exchange 2007 without a result size limit option.
        /// </summary>
        public const string ExchangeMbl7MailboxesScript = Prologue + @"$mailboxes = @(Get-Mailbox)
" + MailboxList;

        /// <summary>
        /// Section MB7ExchangeMailboxStatisticsScript: Outlook Web App and ActiveSync access of
        /// every mailbox (by Identity).
        /// </summary>
        public const string ExchangeMailboxStatisticsScript = Prologue + @"Section 'MB7ExchangeMailboxStatisticsScript'
Get-CASMailbox -ResultSize Unlimited | ForEach-Object { New-Object PSObject -Property @{ Identity = [string]$_.Identity; OWAEnabled = $_.OWAEnabled; ActiveSyncEnabled = $_.ActiveSyncEnabled } }
";

        /// <summary>
        /// As ExchangeMailboxStatisticsScript, for servers without a result size limit option.
        /// </summary>
        public const string MailboxStatisticsScript = Prologue + @"Section 'MB7ExchangeMailboxStatisticsScript'
Get-CASMailbox | ForEach-Object { New-Object PSObject -Property @{ Identity = [string]$_.Identity; OWAEnabled = $_.OWAEnabled; ActiveSyncEnabled = $_.ActiveSyncEnabled } }
";

        /// <summary>
        /// Section AllMailboxStatisticsScript: the journal recipient (PrimarySmtpAddress) of every
        /// mailbox database (Identity).
        /// </summary>
        public const string AllMailboxStatisticsScript = Prologue + @"Section 'AllMailboxStatisticsScript'
Get-MailboxDatabase | Where-Object { $_.JournalRecipient } | ForEach-Object { New-Object PSObject -Property @{ Identity = [string]$_.Identity; PrimarySmtpAddress = [string](Get-Recipient -Identity $_.JournalRecipient).PrimarySmtpAddress } }
";

        /// <summary>
        /// Section Exchange User: every user.
        /// </summary>
        public const string ExchangeUsersScript = Prologue + @"Section 'Exchange User'
Get-User -ResultSize Unlimited | Select-Object *, @{ Name = 'Identity'; Expression = { [string]$_.Identity } } -ExcludeProperty Identity
";

        /// <summary>
        /// As ExchangeUsersScript, for servers without a result size limit option.
        /// </summary>
        public const string ExchangeDirectoryEntry = Prologue + @"Section 'Exchange User'
Get-User | Select-Object *, @{ Name = 'Identity'; Expression = { [string]$_.Identity } } -ExcludeProperty Identity
";

        private const string GroupList = @"Section 'Exchange Group'
$groups | ForEach-Object {
    $group = $_
    $members = New-Object System.Collections.ArrayList
    Get-DistributionGroupMember -Identity $group.Identity | ForEach-Object { [void]$members.Add([string]$_.Name) }
    $group | Select-Object *, @{ Name = 'GroupMembers'; Expression = { $members } } -ExcludeProperty GroupMembers
}
";

        /// <summary>
        /// Section Exchange Group: every distribution group with the names of its members
        /// (GroupMembers).
        /// </summary>
        public const string ExchangeGroupsScript = Prologue + @"$groups = @(Get-DistributionGroup -ResultSize Unlimited)
" + GroupList;

        /// <summary>
        /// As ExchangeGroupsScript, for servers without a result size limit option.
        /// </summary>
        public const string ExchangeGroupsScript2 = Prologue + @"$groups = @(Get-DistributionGroup)
" + GroupList;

        /// <summary>
        /// Section Exchange License: the server's licenses (Get-ExchangeServerAccessLicense);
        /// section Exchange License Detail: the users of each mailbox license (Walk =
        /// UserListDescription, UserName).
        /// </summary>
        public const string ExchangeLicensesScript = Prologue + @"$licenses = @(Get-ExchangeServerAccessLicense)
Section 'Exchange License'
$licenses
Section 'Exchange License Detail'
$licenses | Where-Object { $_.UnitLabel -eq 'Mailbox' } | ForEach-Object { Get-ExchangeServerAccessLicenseUser -LicenseName $_.LicenseName | ForEach-Object { New-Object PSObject -Property @{ Walk = 'UserListDescription'; UserName = [string]$_.UserName } } }
";

        private const string ActiveSyncDeviceList = @"Section 'Exchange Active Sync Device'
$devices | Select-Object *, @{ Name = 'Identity'; Expression = { [string]$_.Identity } } -ExcludeProperty Identity
";

        /// <summary>
        /// Section Exchange Active Sync Device: every mobile device with its statistics.
        /// </summary>
        public const string ExchangeActiveSyncDevicesScript = Prologue + @"$devices = @(Get-MobileDevice -ResultSize Unlimited | ForEach-Object { Get-MobileDeviceStatistics -Identity $_.Identity })
" + ActiveSyncDeviceList;

        /// <summary>
        /// As ExchangeActiveSyncDevicesScript, through the ActiveSync device statistics of every
        /// mailbox (with the device's notification e-mail addresses).
        /// </summary>
        public const string ExchangeActiveSyncDevicesWithNotificationEmailScript = Prologue + @"$devices = @(Get-CASMailbox -ResultSize Unlimited | Where-Object { $_.HasActiveSyncDevicePartnership } | ForEach-Object { Get-ActiveSyncDeviceStatistics -Mailbox $_.Identity })
" + ActiveSyncDeviceList;

        /// <summary>
        /// As ExchangeActiveSyncDevicesScript, for Exchange 2007 (ActiveSync devices per mailbox).
        /// </summary>
        public const string MbExchangeActiveSyncDevicesScript = Prologue + @"$devices = @(Get-Mailbox -ResultSize Unlimited | ForEach-Object { Get-ActiveSyncDeviceStatistics -Mailbox $_.Identity })
" + ActiveSyncDeviceList;

        /// <summary>
        /// As MbExchangeActiveSyncDevicesScript, without a result size limit option.
        /// </summary>
        public const string MblExchangeActiveSyncDevicesScript = Prologue + @"$devices = @(Get-Mailbox | ForEach-Object { Get-ActiveSyncDeviceStatistics -Mailbox $_.Identity })
" + ActiveSyncDeviceList;
    }
}
