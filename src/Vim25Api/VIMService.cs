/*
 * Declares completion events on a SOAP client proxy class that derives from
 * SoapHttpClientProtocol. The base class supplies the HTTP transport, XML serialization and the
 * InvokeAsync and CancelAsync members; these declarations add only the events, and the compiler
 * merges them with every other declaration of the partial class VimService. Each event has its own
 * delegate type, so a handler's signature is fixed for one operation and cannot receive another
 * operation's completion. The only state held here is the handler list behind each event.
 */
namespace Vim25Api {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    public partial class VimService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Each event is field-like, so code inside VimService can raise it directly, while outside
        /// code can only add or remove handlers with += and -=. While no handler is attached, the
        /// backing delegate is null, so raising code has to test for null before invoking it. A
        /// handler added after an event has fired does not see that earlier completion, so
        /// subscribe before starting the work whose completion you want.
        /// </summary>
        public event UpdatePassthruConfigCompletedEventHandler UpdatePassthruConfigCompleted;
        public event ConfigurePowerPolicyCompletedEventHandler ConfigurePowerPolicyCompleted;
        /// <summary>
        /// From here through RefreshServicesCompleted, the events are named after service start,
        /// stop, restart, uninstall, policy and refresh operations. Each one is separate, so a
        /// handler on StartServiceCompleted is not called when a stop or restart completes.
        /// </summary>
        public event UpdateServicePolicyCompletedEventHandler UpdateServicePolicyCompleted;
        public event StartServiceCompletedEventHandler StartServiceCompleted;
        public event StopServiceCompletedEventHandler StopServiceCompleted;
        public event RestartServiceCompletedEventHandler RestartServiceCompleted;
        public event UninstallServiceCompletedEventHandler UninstallServiceCompleted;
        public event RefreshServicesCompletedEventHandler RefreshServicesCompleted;
        /// <summary>
        /// The SNMP agent reconfiguration and test notification have distinct events, so a caller
        /// that sends a test after reconfiguring can wait for ReconfigureSnmpAgentCompleted before
        /// starting the test.
        /// </summary>
        public event ReconfigureSnmpAgentCompletedEventHandler ReconfigureSnmpAgentCompleted;
        public event SendTestNotificationCompletedEventHandler SendTestNotificationCompleted;
        /// <summary>
        /// The disk partition and VMFS events begin here. ComputeDiskPartitionInfo and its
        /// ForResize variant raise different events, so code that uses both must subscribe to each.
        /// </summary>
        public event RetrieveDiskPartitionInfoCompletedEventHandler RetrieveDiskPartitionInfoCompleted;
        public event ComputeDiskPartitionInfoCompletedEventHandler ComputeDiskPartitionInfoCompleted;
        public event ComputeDiskPartitionInfoForResizeCompletedEventHandler ComputeDiskPartitionInfoForResizeCompleted;
        public event UpdateDiskPartitionsCompletedEventHandler UpdateDiskPartitionsCompleted;
        public event FormatVmfsCompletedEventHandler FormatVmfsCompleted;
        public event MountVmfsVolumeCompletedEventHandler MountVmfsVolumeCompleted;
        public event UnmountVmfsVolumeCompletedEventHandler UnmountVmfsVolumeCompleted;
        public event RescanVmfsCompletedEventHandler RescanVmfsCompleted;
        public event AttachVmfsExtentCompletedEventHandler AttachVmfsExtentCompleted;
        public event ExpandVmfsExtentCompletedEventHandler ExpandVmfsExtentCompleted;
        public event UpgradeVmfsCompletedEventHandler UpgradeVmfsCompleted;
        public event UpgradeVmLayoutCompletedEventHandler UpgradeVmLayoutCompleted;
        public event QueryUnresolvedVmfsVolumeCompletedEventHandler QueryUnresolvedVmfsVolumeCompleted;
        public event ResolveMultipleUnresolvedVmfsVolumesCompletedEventHandler ResolveMultipleUnresolvedVmfsVolumesCompleted;
        public event UnmountForceMountedVmfsVolumeCompletedEventHandler UnmountForceMountedVmfsVolumeCompleted;
        /// <summary>
        /// The HBA rescan, iSCSI, multipath and SCSI LUN events run from here to
        /// RefreshStorageSystemCompleted. The add and remove events for send targets and for static
        /// targets are declared separately as well.
        /// </summary>
        public event RescanHbaCompletedEventHandler RescanHbaCompleted;
        public event RescanAllHbaCompletedEventHandler RescanAllHbaCompleted;
        public event UpdateSoftwareInternetScsiEnabledCompletedEventHandler UpdateSoftwareInternetScsiEnabledCompleted;
        public event UpdateInternetScsiDiscoveryPropertiesCompletedEventHandler UpdateInternetScsiDiscoveryPropertiesCompleted;
        public event UpdateInternetScsiAuthenticationPropertiesCompletedEventHandler UpdateInternetScsiAuthenticationPropertiesCompleted;
        public event UpdateInternetScsiDigestPropertiesCompletedEventHandler UpdateInternetScsiDigestPropertiesCompleted;
        public event UpdateInternetScsiAdvancedOptionsCompletedEventHandler UpdateInternetScsiAdvancedOptionsCompleted;
        public event UpdateInternetScsiIPPropertiesCompletedEventHandler UpdateInternetScsiIPPropertiesCompleted;
        public event UpdateInternetScsiNameCompletedEventHandler UpdateInternetScsiNameCompleted;
        public event UpdateInternetScsiAliasCompletedEventHandler UpdateInternetScsiAliasCompleted;
        public event AddInternetScsiSendTargetsCompletedEventHandler AddInternetScsiSendTargetsCompleted;
        public event RemoveInternetScsiSendTargetsCompletedEventHandler RemoveInternetScsiSendTargetsCompleted;
        public event AddInternetScsiStaticTargetsCompletedEventHandler AddInternetScsiStaticTargetsCompleted;
        public event RemoveInternetScsiStaticTargetsCompletedEventHandler RemoveInternetScsiStaticTargetsCompleted;
        public event EnableMultipathPathCompletedEventHandler EnableMultipathPathCompleted;
        public event DisableMultipathPathCompletedEventHandler DisableMultipathPathCompleted;
        public event SetMultipathLunPolicyCompletedEventHandler SetMultipathLunPolicyCompleted;
        public event QueryPathSelectionPolicyOptionsCompletedEventHandler QueryPathSelectionPolicyOptionsCompleted;
        public event QueryStorageArrayTypePolicyOptionsCompletedEventHandler QueryStorageArrayTypePolicyOptionsCompleted;
        public event UpdateScsiLunDisplayNameCompletedEventHandler UpdateScsiLunDisplayNameCompleted;
        public event DetachScsiLunCompletedEventHandler DetachScsiLunCompleted;
        public event AttachScsiLunCompletedEventHandler AttachScsiLunCompleted;
        public event RefreshStorageSystemCompletedEventHandler RefreshStorageSystemCompleted;
        public event DiscoverFcoeHbasCompletedEventHandler DiscoverFcoeHbasCompleted;
        public event MarkForRemovalCompletedEventHandler MarkForRemovalCompleted;
        /// <summary>
        /// The IP configuration and virtual NIC selection events follow. The plain Select/Deselect
        /// pair and the ForNicType pair are four distinct events.
        /// </summary>
        public event UpdateIpConfigCompletedEventHandler UpdateIpConfigCompleted;
        public event SelectVnicCompletedEventHandler SelectVnicCompleted;
        public event DeselectVnicCompletedEventHandler DeselectVnicCompleted;
        public event QueryNetConfigCompletedEventHandler QueryNetConfigCompleted;
        public event SelectVnicForNicTypeCompletedEventHandler SelectVnicForNicTypeCompleted;
        public event DeselectVnicForNicTypeCompletedEventHandler DeselectVnicForNicTypeCompleted;
        public event QueryOptionsCompletedEventHandler QueryOptionsCompleted;
        public event UpdateOptionsCompletedEventHandler UpdateOptionsCompleted;
        /// <summary>
        /// Each event name is its delegate type name without the EventHandler suffix. For example,
        /// CheckCompliance_TaskCompletedEventHandler yields CheckCompliance_TaskCompleted, and the
        /// underscore is kept as written.
        /// </summary>
        public event CheckCompliance_TaskCompletedEventHandler CheckCompliance_TaskCompleted;
        public event QueryComplianceStatusCompletedEventHandler QueryComplianceStatusCompleted;
        public event ClearComplianceStatusCompletedEventHandler ClearComplianceStatusCompleted;
        public event QueryExpressionMetadataCompletedEventHandler QueryExpressionMetadataCompleted;
        public event RetrieveDescriptionCompletedEventHandler RetrieveDescriptionCompleted;
        /// <summary>
        /// The profile lifecycle events from DestroyProfile through FindAssociatedProfile each
        /// report on their own. If order matters when chaining them, for example associating before
        /// checking compliance, wait for one event before starting the next.
        /// </summary>
        public event DestroyProfileCompletedEventHandler DestroyProfileCompleted;
        public event AssociateProfileCompletedEventHandler AssociateProfileCompleted;
        public event DissociateProfileCompletedEventHandler DissociateProfileCompleted;
        public event CheckProfileCompliance_TaskCompletedEventHandler CheckProfileCompliance_TaskCompleted;
        public event ExportProfileCompletedEventHandler ExportProfileCompleted;
        public event CreateProfileCompletedEventHandler CreateProfileCompleted;
        public event QueryPolicyMetadataCompletedEventHandler QueryPolicyMetadataCompleted;
        public event FindAssociatedProfileCompletedEventHandler FindAssociatedProfileCompleted;
    }
}
