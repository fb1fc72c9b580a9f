/*
 * Carries one virtual machine's details as settable properties, except the three tools status
 * codes, which only setToolsStatus, setToolsRunningStatus and setToolsVersionStatus can set. Each
 * of those trims and lowercases its input, maps a known status name to a small byte code and
 * stores 0 for anything else. A status never set also reads as 0, so 0 covers both an unknown name
 * and no call yet.
 */
using System;
using System.Collections.Generic;

namespace PrineMex.Vmware {
    public class VmInfo {
        private string _name;
        private string _ipAddress;
        private string _isRunning;
        private string _totalMemory;
        /// <summary>
        /// Nullable so a missing CPU count stays distinct from zero.
        /// </summary>
        private int? _cpuCount;
        private byte _toolsRunningStatus;
        private byte _toolsStatus;
        private byte _toolsVersionStatus;
        private string _toolsVersion;
        private List<Disk> _disks;
        private List<GuestData> _guest;

        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        public string IPAddress {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        public string IsRunning {
            get { return _isRunning; }
            set { _isRunning = value; }
        }

        public string TotalMemory {
            get { return _totalMemory; }
            set { _totalMemory = value; }
        }

        public int? CpuCount {
            get { return _cpuCount; }
            set { _cpuCount = value; }
        }

        /// <summary>
        /// No public setter; the value comes only from setToolsRunningStatus.
        /// </summary>
        public byte ToolsRunningStatus {
            get { return _toolsRunningStatus; }
        }

        private void SetToolsRunningStatusValue(byte value) {
            _toolsRunningStatus = value;
        }

        public byte ToolsStatus {
            get { return _toolsStatus; }
        }

        private void SetToolsStatusValue(byte value) {
            _toolsStatus = value;
        }

        /// <summary>
        /// Reads the code stored by setToolsVersionStatus; there is no public setter.
        /// </summary>
        public byte toolsVersionStatus {
            get { return _toolsVersionStatus; }
        }

        private void SetToolsVersionStatusValue(byte value) {
            _toolsVersionStatus = value;
        }

        public string ToolsVersion {
            get { return _toolsVersion; }
            set { _toolsVersion = value; }
        }

        public List<Disk> Disks {
            get { return _disks; }
            set { _disks = value; }
        }

        public List<GuestData> Guest {
            get { return _guest; }
            set { _guest = value; }
        }

        /// <summary>
        /// Matching ignores case and surrounding spaces: ' ToolsOK ' becomes 'toolsok' and stores
        /// 3, while an unlisted name stores 0. A null value throws at ToLower before anything is
        /// stored.
        /// </summary>
        public void setToolsStatus(string value) {
            switch (value.ToLower().Trim()) {
                case "toolsnotinstalled":
                    SetToolsStatusValue(1);
                    break;

                case "toolsnotrunning":
                    SetToolsStatusValue(2);
                    break;

                case "toolsok":
                    SetToolsStatusValue(3);
                    break;

                case "toolsold":
                    SetToolsStatusValue(4);
                    break;

                default:
                    SetToolsStatusValue(0);
                    break;
            }
        }

        /// <summary>
        /// The listed names map to codes 1 to 3; anything else stores 0, and a null value throws at
        /// ToLower.
        /// </summary>
        public void setToolsRunningStatus(string value) {
            switch (value.ToLower().Trim()) {
                case "guesttoolsexecutingscripts":
                    SetToolsRunningStatusValue(1);
                    break;

                case "guesttoolsnotrunning":
                    SetToolsRunningStatusValue(2);
                    break;

                case "guesttoolsrunning":
                    SetToolsRunningStatusValue(3);
                    break;

                default:
                    SetToolsRunningStatusValue(0);
                    break;
            }
        }

        /// <summary>
        /// The listed names map to codes 1 to 4; as with the other setters, case and surrounding
        /// spaces are ignored and an unlisted name stores 0.
        /// </summary>
        public void setToolsVersionStatus(string value) {
            switch (value.ToLower().Trim()) {
                case "guesttoolscurrent":
                    SetToolsVersionStatusValue(1);
                    break;

                case "guesttoolsneedupgrade":
                    SetToolsVersionStatusValue(2);
                    break;

                case "guesttoolsnotinstalled":
                    SetToolsVersionStatusValue(3);
                    break;

                case "guesttoolsunmanaged":
                    SetToolsVersionStatusValue(4);
                    break;

                default:
                    SetToolsVersionStatusValue(0);
                    break;
            }
        }
    }
}
