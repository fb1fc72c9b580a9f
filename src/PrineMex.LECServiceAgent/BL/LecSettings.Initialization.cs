using System;
using System.Configuration;
using System.Globalization;
using PrineMex.Domain.Enums;

namespace PrineMex.LECServiceAgent.BL;

public static partial class LecSettings
{
    /// <summary>
    /// Fills every setting from the exe's appSettings, each under its property's name. A missing
    /// or unreadable value takes the default below. The cloud URLs have no default: they come from
    /// the configuration alone.
    /// </summary>
    private static void InitializeSettings()
    {
        LecGraphQlUrl = ReadString(nameof(LecGraphQlUrl));
        LecGrpcConnectionString = ReadString(nameof(LecGrpcConnectionString));
        LecJournalSyncIntervalInSeconds = ReadInt(nameof(LecJournalSyncIntervalInSeconds), 30);
        LecJournalBatchSize = ReadInt(nameof(LecJournalBatchSize), 1000);
        LecInitialPushNumberOfAttemptsBeforeAutoDisable = ReadInt(nameof(LecInitialPushNumberOfAttemptsBeforeAutoDisable), 3);
        LecNumberOfMessagesPerCloudConnection = ReadInt(nameof(LecNumberOfMessagesPerCloudConnection), 10);
        LecRetryTimeSpanInHoursForFinalizingInitialPush = ReadInt(nameof(LecRetryTimeSpanInHoursForFinalizingInitialPush), 24);
        LecNumberOfRetriesWhenAuthenticationFails = ReadInt(nameof(LecNumberOfRetriesWhenAuthenticationFails), 3);
        LecPauseBetweenAuthenticationIssues = ReadDouble(nameof(LecPauseBetweenAuthenticationIssues), 5);
        LecPacketSizeInBytes = ReadInt(nameof(LecPacketSizeInBytes), 1000000);
        LecKinesisMetaDataSize = ReadInt(nameof(LecKinesisMetaDataSize), 1024);
        LecKinesisChunks = ReadInt(nameof(LecKinesisChunks), 500);
        LecSendAsMergedAsset = ReadBool(nameof(LecSendAsMergedAsset), false);
        LecFinalizeInitialPushCycleInMinutesAfterFirstHour = ReadDouble(nameof(LecFinalizeInitialPushCycleInMinutesAfterFirstHour), 15);
        LecFinalizeInitialPushCycleInMinutesAfterSecondHour = ReadDouble(nameof(LecFinalizeInitialPushCycleInMinutesAfterSecondHour), 30);
        LecSendStatusWithGrpc = ReadBool(nameof(LecSendStatusWithGrpc), true);
        LecEnablePushToCloudJobCycleInMinutes = ReadDouble(nameof(LecEnablePushToCloudJobCycleInMinutes), 5);

        // Written in lower case by the connection import; absent means production.
        LecEnvironment = Enum.TryParse(ReadString(nameof(LecEnvironment)), true, out ConfigurationEnvironment environment)
            ? environment
            : ConfigurationEnvironment.Production;
    }

    private static string ReadString(string key)
    {
        string value = ConfigurationManager.AppSettings[key];
        return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
    }

    private static int ReadInt(string key, int defaultValue)
    {
        return int.TryParse(ReadString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;
    }

    private static double ReadDouble(string key, double defaultValue)
    {
        return double.TryParse(ReadString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : defaultValue;
    }

    private static bool ReadBool(string key, bool defaultValue)
    {
        return bool.TryParse(ReadString(key), out bool value) ? value : defaultValue;
    }
}
