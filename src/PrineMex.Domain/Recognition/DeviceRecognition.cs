using System;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// Entity mapped by DeviceRecognitionMap.
    /// </summary>
    public class DeviceRecognition
    {
        public int Id { get; set; }

        public string MacAddress { get; set; }

        public DateTime RecognitionDate { get; set; }

        public int? Rank { get; set; }

        public string RecogType { get; set; }

        public string MacVendor { get; set; }

        public string Model { get; set; }

        public string OsName { get; set; }

        public string OsBuild { get; set; }

        public string OsVersion { get; set; }

        public string Brand { get; set; }

        public AssetTypes Type { get; set; }

        public string TypeName { get; set; }

        public string TypeGroupName { get; set; }
    }
}
