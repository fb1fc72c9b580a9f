namespace PrineMex.SA
{
    /// <summary>
    /// The PowerShell scripts the Office 365 scan runs in a local PowerShell session: checks of
    /// the scan server, the connection to Microsoft Online (MSOnline module) and Exchange Online
    /// (ExchangeOnlineManagement module), and one read per kind of data. The objects are the
    /// cmdlets' own, read by property name (Office365Client).
    /// </summary>
    internal static class Office365Scripts
    {
        /// <summary>
        /// Fails (writes an error) on PowerShell older than 5.1, which the modules need.
        /// </summary>
        public const string PowershellCheck = @"if ($PSVersionTable.PSVersion -lt [Version]'5.1') { Write-Error ('PowerShell 5.1 or later is needed; this is ' + $PSVersionTable.PSVersion) }
";

        /// <summary>
        /// Defines Test-PendingReboot, which fails when Windows waits for a restart (after updates
        /// or component changes), since modules installed before it do not load.
        /// </summary>
        public const string RebootCheckFunction = @"function Test-PendingReboot {
    $pending = (Test-Path 'HKLM:\SOFTWARE\Microsoft\Windows\CurrentVersion\Component Based Servicing\RebootPending') -or
               (Test-Path 'HKLM:\SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate\Auto Update\RebootRequired')
    if ($pending) { Write-Error 'The scan server must be restarted before Office 365 can be scanned.' }
}
";

        public const string RebootCheckCall = "Test-PendingReboot";

        /// <summary>
        /// Fails when the MSOnline or ExchangeOnlineManagement module is missing, or when Office 365
        /// cannot be reached through the proxy variables ($proxyUrl, $proxyPort, $proxyUsername,
        /// $proxyPassword) when they are set.
        /// </summary>
        public const string Prerequisites = @"if (-not (Get-Module -ListAvailable -Name MSOnline)) { Write-Error 'The MSOnline PowerShell module is not installed.' }
if (-not (Get-Module -ListAvailable -Name ExchangeOnlineManagement)) { Write-Error 'The ExchangeOnlineManagement PowerShell module is not installed.' }
if ($proxyUrl) {
    $proxy = New-Object System.Net.WebProxy(('{0}:{1}' -f $proxyUrl, $proxyPort))
    if ($proxyUsername) { $proxy.Credentials = New-Object System.Net.NetworkCredential($proxyUsername, $proxyPassword) }
    [System.Net.WebRequest]::DefaultWebProxy = $proxy
}
$request = [System.Net.WebRequest]::Create('https://outlook.office365.com/powershell-liveid')
try { $request.GetResponse().Close() } catch [System.Net.WebException] { if (-not $_.Exception.Response) { Write-Error $_.Exception.Message } }
";

        /// <summary>
        /// Loads the modules of the scan.
        /// </summary>
        public const string Initiate = @"Import-Module MSOnline
Import-Module ExchangeOnlineManagement
";

        /// <summary>
        /// Signs in to Microsoft Online and Exchange Online with $myUserName and $myPassword,
        /// through the proxy variables when they are set.
        /// </summary>
        public const string Connection = @"if ($proxyUrl) {
    $proxy = New-Object System.Net.WebProxy(('{0}:{1}' -f $proxyUrl, $proxyPort))
    if ($proxyUsername) { $proxy.Credentials = New-Object System.Net.NetworkCredential($proxyUsername, $proxyPassword) }
    [System.Net.WebRequest]::DefaultWebProxy = $proxy
}
$credential = New-Object System.Management.Automation.PSCredential($myUserName, (ConvertTo-SecureString $myPassword -AsPlainText -Force))
Connect-MsolService -Credential $credential
Connect-ExchangeOnline -Credential $credential -ShowBanner:$false
";

        public const string Organization = "Get-MsolCompanyInformation";

        public const string Domains = "Get-MsolDomain";

        public const string Users = "Get-MsolUser -All";

        /// <summary>
        /// The Exchange Online data of every user (department, office, phone numbers, ...).
        /// </summary>
        public const string ExtraUserData = "Get-User -ResultSize Unlimited";

        /// <summary>
        /// The members of the global administrator role.
        /// </summary>
        public const string Administrators = @"$role = Get-MsolRole -RoleName 'Company Administrator'
Get-MsolRoleMember -RoleObjectId $role.ObjectId -All
";

        public const string Groups = "Get-MsolGroup -All";

        public const string Mailboxes = "Get-EXOMailbox -ResultSize Unlimited -PropertySets All";

        public const string Licenses = "Get-MsolAccountSku";

        public const string Contacts = "Get-MsolContact -All";

        /// <summary>
        /// Every mobile device with its statistics (the Exchange Online cmdlets).
        /// </summary>
        public const string GetMobileDevicesUnlimitedWithStatistics = @"Get-EXOMobileDeviceStatistics -ResultSize Unlimited";

        /// <summary>
        /// Every mobile device, without statistics (the Exchange Online cmdlets).
        /// </summary>
        public const string GetMobileDevicesUnlimited = "Get-MobileDevice -ResultSize Unlimited";

        /// <summary>
        /// The mobile devices with their statistics, read per mailbox (older tenants).
        /// </summary>
        public const string GetMobileDevicesLimitedWithStatistics = @"Get-Mailbox -ResultSize Unlimited | ForEach-Object { Get-MobileDeviceStatistics -Mailbox $_.Identity }";

        /// <summary>
        /// The mobile devices read per mailbox, without statistics (older tenants).
        /// </summary>
        public const string GetMobileDevicesLimited = @"Get-Mailbox -ResultSize Unlimited | ForEach-Object { Get-MobileDevice -Mailbox $_.Identity }";
    }
}
