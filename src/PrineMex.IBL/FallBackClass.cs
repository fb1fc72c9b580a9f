/*
 * Plain holder pairing a date, an asset and an import flag. ILsFallBackListManager keeps these in
 * a dictionary keyed by string.
 */
using Ralvorix.Scanning;
using System;

namespace PrineMex.IBL {
    public class FallBackClass {
        /// <summary>
        /// With this constructor Date stays DateTime.MinValue, myAsset stays null and Import stays
        /// false until they are set.
        /// </summary>
        public FallBackClass() { }
        public FallBackClass(DateTime date, IAsset myAsset, bool import) {
            Date = date;
            this.myAsset = myAsset;
            Import = import;
        }

        public DateTime Date { get; set; }
        public IAsset myAsset { get; set; }
        public bool Import { get; set; }
    }
}
