/*
 * Returns warranty entries for one serial number as a list.
 */
using System.Collections.Generic;
using PrineMex.WarrantyScanning.Helper;

namespace PrineMex.Interfaces
{
    public interface IDellWarrantyScanner
    {
        List<Warranty> GetWarrantyDell(string serial);
    }
}
