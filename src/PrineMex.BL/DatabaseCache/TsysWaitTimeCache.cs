/*
 * Loads wait-time settings from one query into a cache keyed by int. Each row becomes a
 * WaitTimeField with an ID, name, value and enabled flag.
 */
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using System;
using System.Data;
using System.Data.SqlClient;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysWaitTimeCache : SimpleDataCache<int, WaitTimeField>
    {
        public TsysWaitTimeCache():base()
        {
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, cw.apq(-279181226));
        }

        protected override WaitTimeField CreateData(DataRow data)
        {
            // Value is read as a decimal, and Convert.ToInt32 rounds halves to even: 2.5 becomes 2
            // and 3.5 becomes 4.
            return new WaitTimeField(Utils.FixDbNullInt(data["ID"]), Utils.FixDbNull<string>(data["Name"]), Convert.ToInt32(Utils.FixDbNull<decimal>(data["Value"])), Utils.FixDbNull<bool>(data["Enabled"]));
        }
    }

}
