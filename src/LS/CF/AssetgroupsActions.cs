using System;
using System.Collections.Generic;

namespace LS.CF
{
    /// <summary>
    /// Names and types the asset group filters show for stored values: asset types
    /// (tsysAssetTypes), states (Tstates), domain roles (tsysDomainRoles), chassis types
    /// (tsysChassisTypes), and the custom fields (Tsyscustomnames: filter numbers from 19 on are
    /// Custom1, Custom2, …).
    /// </summary>
    public static class AssetgroupsActions
    {
        public const int FirstCustomField = 19;

        public static string GetAssetTypeByID(int id)
        {
            return Lookup("SELECT AssetTypename FROM tsysAssetTypes WHERE AssetType = @id", id);
        }

        public static string GetStateByID(int id)
        {
            return Lookup("SELECT Statename FROM Tstates WHERE State = @id", id);
        }

        public static string GetDomainRoleByID(int id)
        {
            return Lookup("SELECT Domainrolename FROM tsysDomainRoles WHERE Domainrole = @id", id);
        }

        public static string GetChassisByID(int id)
        {
            return Lookup("SELECT ChassisName FROM tsysChassisTypes WHERE Chassistype = @id", id);
        }

        /// <summary>
        /// The custom field name (Custom1, Custom2, …) of a filter number from 19 on.
        /// </summary>
        public static string GetCustomName(int compare)
        {
            return "Custom" + (compare - FirstCustomField + 1);
        }

        /// <summary>
        /// The type of a custom field filter's field (Tsyscustomnames.Type; 2 is a date).
        /// </summary>
        public static int GetCustomType(int compare)
        {
            object type = DB.ExecuteScalar("SELECT Type FROM Tsyscustomnames WHERE Customname = @name", DB.NewDBParameter("@name", GetCustomName(compare)));
            return type == null || type == DBNull.Value ? 0 : Convert.ToInt32(type);
        }

        private static string Lookup(string query, int id)
        {
            object name = DB.ExecuteScalar(query, DB.NewDBParameter("@id", id));
            return name == null || name == DBNull.Value ? id.ToString() : name.ToString();
        }
    }
}
