using System.Collections.Generic;
using System.Linq;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The fields ticket types can show (htblcustomfields) and each type's settings for them
    /// (htbltickettypecustomfield).
    /// </summary>
    public static class TypeFieldController
    {
        public static Dictionary<int, TypeField> GetCachedTypeFields()
        {
            return ModelLoader.Load<TypeField>(DB.ExecuteDataset("SELECT * FROM htblcustomfields ORDER BY name"), "FieldID=fieldid").ToDictionary(f => f.FieldID);
        }

        /// <summary>
        /// Stores a type's settings for a field (the old ones are removed first by
        /// TicketTypeController.DeleteTypeFieldsForTicketType).
        /// </summary>
        public static void UpdateTypeField(int fieldId, int ticketTypeId, int mandatory, int readOnly, string helpTag)
        {
            DB.ExecuteNonQuery("DELETE FROM htbltickettypecustomfield WHERE tickettypeid = @tickettypeid AND fieldid = @fieldid", DB.NewDBParameter("@tickettypeid", ticketTypeId), DB.NewDBParameter("@fieldid", fieldId));
            DB.ExecuteNonQuery("INSERT INTO htbltickettypecustomfield (tickettypeid, fieldid, mandatory, readonly, helptag) VALUES (@tickettypeid, @fieldid, @mandatory, @readonly, @helptag)",
                DB.NewDBParameter("@tickettypeid", ticketTypeId), DB.NewDBParameter("@fieldid", fieldId), DB.NewDBParameter("@mandatory", mandatory),
                DB.NewDBParameter("@readonly", readOnly), DB.NewDBParameter("@helptag", helpTag ?? ""));
        }
    }
}
