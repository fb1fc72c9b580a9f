/*
 * Contract for event log scanning: scheduling, queueing by ADSI path, per-asset collection through
 * a WMI query string, alert checks and filtering. EvAlert is a type nested in EventLogScanning.
 */
using System;
using System.Data;
using System.Management;
using PrineMex.BaseClasses;

namespace PrineMex.Interfaces
{
    public interface IEventLogScanning
    {
        void EventLogSchedule();

        void EnqueueEventLogAdsiPath(string adsiPath, string domainNetbiosname, ref string error);

        DateTime EventLogToDateTime(string s, bool vistaOrLater, string bias);

        void LsEventLog(Asset myAsset, string section, IDbConnection sqlcon);

        void GetBias(Asset myAsset);

        void GetEventLog(string queryString, Asset myAsset, string section, IDbConnection sqlcon);

        void CheckAlertEvent(Asset myAsset, EventLogScanning.EvAlert alertRow);

        bool CheckOperator(int theOperator, string compareValue, string compareTo);

        /// <summary>
        /// One overload takes a raw WMI ManagementObject, the other an event code and source name
        /// already extracted.
        /// </summary>
        bool IgnoreEvent(ManagementObject objMgmt);

        bool IgnoreEvent(int eventCode, string sourceName);

    }
}
