/*
 * Holds process-wide LEC agent settings as static properties: endpoints, sync intervals, batch and
 * packet sizes, retry counts, Kinesis sizes and feature flags. The static constructor fills them
 * through InitializeSettings. Auto-properties with private setters can be assigned only inside
 * this class.
 */
using PrineMex.Domain.Enums;

namespace PrineMex.LECServiceAgent.BL;

public static partial class LecSettings
{
    #region LecGraphQlUrl

    public static string LecGraphQlUrl { get; private set; }

    #endregion

    #region LecJournalSyncIntervalInSeconds

    public static int LecJournalSyncIntervalInSeconds { get; private set; }

    #endregion

    #region LecJournalBatchSize

    public static int LecJournalBatchSize { get; private set; }

    #endregion

    #region LecInitialPushNumberOfAttemptsBeforeAutoDisable

    private static int _lecInitialPushNumberOfAttemptsBeforeAutoDisable;

    /// <summary>
    /// This is one of four settings with a public setter; any code can change it at runtime, and
    /// every reader in the process sees the new value.
    /// </summary>
    public static int LecInitialPushNumberOfAttemptsBeforeAutoDisable { get => _lecInitialPushNumberOfAttemptsBeforeAutoDisable; set
    {
        _lecInitialPushNumberOfAttemptsBeforeAutoDisable = value; 
    }
    }

    #endregion

    #region LecNumberOfMessagesPerCloudConnection

    public static int LecNumberOfMessagesPerCloudConnection { get; private set; }

    #endregion

    #region LecRetryTimeSpanInHoursForFinalizingInitialPush

    public static int LecRetryTimeSpanInHoursForFinalizingInitialPush { get; private set; }

    #endregion

    #region LecNumberOfRetriesWhenAuthenticationFails

    public static int LecNumberOfRetriesWhenAuthenticationFails { get; private set; }

    #endregion

    #region LecPauseBetweenAuthenticationIssues

    public static double LecPauseBetweenAuthenticationIssues { get; private set; }

    #endregion

    #region LecPacketSizeInBytes

    private static int _lecPacketSizeInBytes;

    /// <summary>
    /// Publicly settable, so a value set elsewhere replaces the initialized one for the whole
    /// process.
    /// </summary>
    public static int LecPacketSizeInBytes
    {
        get => _lecPacketSizeInBytes;
        set
        {
            _lecPacketSizeInBytes = value;
        }
    }

    #endregion

    #region LecEnvironment

    public static ConfigurationEnvironment LecEnvironment { get; private set; }

    #endregion

    #region LecKinesisMetaDataSize

    public static int LecKinesisMetaDataSize { get; private set; }

    #endregion
    
    #region LecKinesisChunks
    
    public static int LecKinesisChunks { get; private set; }
    
    #endregion
    
    #region LecSendAsMergedAsset

    public static bool LecSendAsMergedAsset { get; private set; }

    #endregion
    
    #region LecFinalizeInitialPushCycleInMinutesAfterFirstHour
    
    public static double LecFinalizeInitialPushCycleInMinutesAfterFirstHour { get; private set; }
    
    #endregion
    
    #region LecFinalizeInitialPushCycleInMinutesAfterSecondHour

    public static double LecFinalizeInitialPushCycleInMinutesAfterSecondHour { get; private set; }
    
    #endregion

    #region LecSendStatusWithGrpc

    private static bool _sendStatusWithGrpc;
    
    /// <summary>
    /// Publicly settable flag; changing it affects every reader at once, since there is a single
    /// static field.
    /// </summary>
    public static bool LecSendStatusWithGrpc
    {
        get => _sendStatusWithGrpc;
        set { _sendStatusWithGrpc = value; }
    }

    #endregion

    #region LecEnablePushToCloudJobCycleInMinutes
    
    private static double _enablePushToCloudJobCycleInMinutes;
    
    /// <summary>
    /// Publicly settable like the packet size and the push attempt count, so it is not fixed after
    /// initialization.
    /// </summary>
    public static double LecEnablePushToCloudJobCycleInMinutes
    {
        get => _enablePushToCloudJobCycleInMinutes;
        set
        {
            _enablePushToCloudJobCycleInMinutes = value;
        }
    }
    #endregion
    
    #region LecGrpcConnectionString

    public static string LecGrpcConnectionString { get; private set; }

    #endregion

    /// <summary>
    /// The runtime runs this once, before the first access to any member; if InitializeSettings
    /// throws, every later use of LecSettings throws TypeInitializationException.
    /// </summary>
    static LecSettings()
    {
        InitializeSettings();
    }
}
