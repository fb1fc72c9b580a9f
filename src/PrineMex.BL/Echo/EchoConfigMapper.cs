/*
 * Turns an EchoConfig into the flat list of typed key/value items sent to an agent. The list holds
 * one Settings item, one item per system file, registry entry and serial, one Agent schedule item,
 * and one AssetService URL per group URL in ascending sort order. A null config gives an empty
 * list. When the config has no schedule, a default one is stored onto the passed config before
 * being read, so the caller's object is changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using PrineMex.Domain;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.Utilities.DateSources;

namespace PrineMex.BL.Echo
{
    public class EchoConfigMapper
    {
        public List<LsAgentConfigItem> MapConfigItems(Guid? agentKey, EchoConfig config, string lsAgentVersion)
        {
            if (config == null)
                return new List<LsAgentConfigItem>();

            var configItems = new List<LsAgentConfigItem>();

            // A missing retry count becomes 5 and a missing interval becomes 30. A null agentKey
            // gives an empty string, because a Nullable with no value returns "" from ToString,
            // and a null LastChanged also becomes empty.
            configItems.Add(new LsAgentConfigItem(ConfigItemType.Settings)
            {
                Settings = new DataItemList
                {
                    {"LSAgentKey", agentKey.ToString()},
                    {"RetryAttempts", config.RetrySendAttempts?.ToString() ?? "5"},
                    {"RetryInterval", config.RetrySendTime?.ToString() ?? "30"},
                    {"LSAgentVersion", lsAgentVersion},
                    {"LastChanged", config.LastChanged?.ToString(CultureInfo.InvariantCulture) ?? string.Empty}
                }
            });

            if (config.SystemFiles != null)
            {
                foreach (var sf in config.SystemFiles)
                {
                    configItems.Add(new LsAgentConfigItem(ConfigItemType.File)
                    {
                        Settings = new DataItemList
                        {
                            {"FileName", sf.Searchfile}
                        }
                    });
                }
            }

            if (config.SystemRegistries != null)
            {
                foreach (var sr in config.SystemRegistries)
                {
                    // Each registry entry maps to its root key, path and value name under the
                    // RootKey, RegKey and RegValue keys.
                    configItems.Add(new LsAgentConfigItem(ConfigItemType.Registry)
                    {
                        Settings = new DataItemList
                        {
                            {"RootKey", sr.Rootkey},
                            {"RegKey", sr.RegPath},
                            {"RegValue", sr.Regvalue}
                        }
                    });
                }
            }

            if (config.SystemSerials != null)
            {
                foreach (var ss in config.SystemSerials)
                {
                    configItems.Add(new LsAgentConfigItem(ConfigItemType.Serial)
                    {
                        Settings = new DataItemList
                        {
                            {"Product", ss.Product},
                            {"RegKey", ss.Regkey},
                            {"SerialId", ss.SerialId.ToString(CultureInfo.InvariantCulture)},
                            {"RegValue", ss.Value},
                            {"Variations", ss.Variations.ToString()}
                        }
                    });
                }
            }

            // The default Interval is 86400000L * 10000 = 864,000,000,000, computed in long
            // arithmetic. The start time comes from the database clock, there are no week or month
            // days, and ScheduleId is -1. Because the default is stored on config, later calls
            // with the same object reuse this start time.
            if (config.Schedule == null)
            {
                config.Schedule = new SystemSchedule
                {
                    ExecutionMode = "Channel",
                    Interval = 86400000L * 10000,
                    MonthDays = 0,
                    ScheduleId = -1,
                    ScheduleName = "LsAgent",
                    StartTime = DateTimeServiceHelper.GetDatabaseDateTime(),
                    WeekDays = 0,
                };
            }

            configItems.Add(new LsAgentConfigItem(ConfigItemType.Agent)
            {
                Settings = new DataItemList
                {
                    {"TriggerType", TriggerType.TsysSchedules.ToString()},
                    {"LSASTaskName", config.Schedule.ScheduleName},
                    {"LSASStartTime", config.Schedule.StartTime.ToString(CultureInfo.InvariantCulture)},
                    {"LSASInterval", config.Schedule.Interval.ToString()},
                    {"LSASWeekDays", config.Schedule.WeekDays.ToString()},
                    {"LSASMonthDays", config.Schedule.MonthDays.ToString()},
                    {"LSASExecutionMode", config.Schedule.ExecutionMode}
                }
            });

            if (config.EchoGroupUrls != null)
            {
                // OrderBy is stable, so URLs with equal SortOrder keep their list order.
                foreach (var item in config.EchoGroupUrls.OrderBy(p => p.SortOrder))
                {
                    var echoKeyData = !string.IsNullOrEmpty(item.ScanServer.DNSName) ? "?key=" + item.ScanServer.DNSName : string.Empty;
                    configItems.Add(new LsAgentConfigItem(ConfigItemType.AssetService)
                    {
                        Settings = new DataItemList
                        {
                            {"URL", $"http://{item.ScanServer.Servername}:{item.ScanServer.Listenport}{echoKeyData}"}
                        }
                    });
                }
            }

            return configItems;
        }
    }
}
