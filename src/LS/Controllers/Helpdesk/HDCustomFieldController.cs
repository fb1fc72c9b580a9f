using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// Custom ticket fields (htblcustomfields), their choices (htblcustomfieldvalues), the fields
    /// of each ticket type (htbltickettypecustomfield) and of each ticket (htblticketcustomfield).
    /// </summary>
    public static class HDCustomFieldController
    {
        /// <summary>
        /// The kinds of field, in the order of the page script's customFieldTypes.
        /// </summary>
        private static readonly string[] FieldTypes = { "Textbox", "Textarea", "Date", "Checkbox", "Combobox", "Radiobuttons", "Hyperlink", "Currency", "Numeric", "Time", "ColorCombobox", "DateTime", "MultiSelect" };

        internal static object Load()
        {
            List<HDCustomField> fields = ModelLoader.Load<HDCustomField>(DB.ExecuteDataset("SELECT * FROM htblcustomfields ORDER BY name"), "HDCustomFieldID=fieldid");
            foreach (HDCustomField field in fields)
            {
                field.Data = string.Join("\n", DB.ExecuteDataset("SELECT value FROM htblcustomfieldvalues WHERE fieldid = @p1 ORDER BY visible", DB.NewDBParameter("@p1", field.HDCustomFieldID)).Rows.Cast<DataRow>().Select(r => Convert.ToString(r["value"])));
            }
            return fields.ToDictionary(f => f.HDCustomFieldID);
        }

        public static Dictionary<int, HDCustomField> GetClonedCachedCustomFields()
        {
            return HelpdeskCache.Clone<HDCustomField>(CacheItem.HelpdeskCustomFields, f => f.Clone());
        }

        /// <summary>
        /// The fields of a ticket type. A field is linked when it is only shown through a choice
        /// of another field of the type (htblcustomfieldvaluelinks).
        /// </summary>
        public static Dictionary<int, HDCustomField> GetCachedTypeCustomFields(int ticketTypeId)
        {
            DataTable typeFields = DB.ExecuteDataset(@"SELECT htbltickettypecustomfield.fieldid, CASE WHEN EXISTS (SELECT 1 FROM htblcustomfieldvaluelinks WHERE htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.tickettypecustomfieldid) THEN 1 ELSE 0 END AS linked
                FROM htbltickettypecustomfield WHERE htbltickettypecustomfield.tickettypeid = @typeid", DB.NewDBParameter("@typeid", ticketTypeId));
            Dictionary<int, HDCustomField> fields = GetClonedCachedCustomFields();
            var result = new Dictionary<int, HDCustomField>();
            foreach (DataRow row in typeFields.Rows)
            {
                int id = Convert.ToInt32(row["fieldid"]);
                if (fields.ContainsKey(id) && !result.ContainsKey(id))
                {
                    result[id] = WithLinked(fields[id], Convert.ToInt32(row["linked"]) == 1);
                }
            }
            return result;
        }

        /// <summary>
        /// The fields of a ticket's type, for editing the ticket.
        /// </summary>
        public static Dictionary<int, HDCustomField> GetTicketCustomFields(int ticketId, int ticketTypeId)
        {
            Dictionary<int, HDCustomField> fields = GetCachedTypeCustomFields(ticketTypeId);
            foreach (HDCustomField field in fields.Values)
            {
                field.TicketID = ticketId;
            }
            return fields;
        }

        /// <summary>
        /// The fields filled in on a ticket that its type does not have.
        /// </summary>
        public static Dictionary<int, HDCustomField> GetIndependantCustomFields(int ticketId, int ticketTypeId)
        {
            Dictionary<int, HDCustomField> typeFields = GetCachedTypeCustomFields(ticketTypeId);
            Dictionary<int, HDCustomField> fields = GetClonedCachedCustomFields();
            return DB.ExecuteDataset("SELECT fieldid FROM htblticketcustomfield WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketId)).Rows.Cast<DataRow>()
                .Select(r => Convert.ToInt32(r["fieldid"])).Distinct().Where(id => fields.ContainsKey(id) && !typeFields.ContainsKey(id))
                .ToDictionary(id => id, id => { HDCustomField field = WithLinked(fields[id], false); field.TicketID = ticketId; return field; });
        }

        /// <summary>
        /// The kinds of field (typeid, typename).
        /// </summary>
        public static DataTable LoadCustomFieldTypes()
        {
            var types = new DataTable();
            types.Columns.Add("typeid", typeof(int));
            types.Columns.Add("typename", typeof(string));
            for (int i = 0; i < FieldTypes.Length; i++)
            {
                types.Rows.Add(i, FieldTypes[i]);
            }
            return types;
        }

        /// <summary>
        /// Writes the table row of a field for a ticket (ticketId -1: a new ticket) with its value:
        /// the label and an input named c_{id} of the field's kind (a checkbox cc_{id} with its value 1 or 0 in c_{id}),
        /// as the helpdesk pages' script (declareCustomFields, the edit forms) reads them. counter numbers the rows.
        /// </summary>
        public static void RenderCustomField(HDCustomField field, int ticketId, int ticketTypeId, bool independent, ref int counter, Dictionary<int, HDCustomField> fields)
        {
            string value = "";
            ticketId = ticketId > 0 ? ticketId : field.TicketID;
            if (ticketId > 0)
            {
                object stored = DB.ExecuteScalar("SELECT value FROM htblticketcustomfield WHERE ticketid = @tid AND fieldid = @fieldid", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@fieldid", field.HDCustomFieldID));
                value = stored == null || stored == DBNull.Value ? "" : stored.ToString();
            }
            string name = "c_" + field.HDCustomFieldID;
            string type = field.Type >= 0 && field.Type < FieldTypes.Length ? FieldTypes[field.Type] : FieldTypes[0];
            string[] choices = (field.Data ?? "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var html = new StringBuilder();
            html.Append("<tr class=\"").Append(independent ? "independantCustomField" : "customfield").Append("\" data-cfid=\"").Append(field.HDCustomFieldID).Append("\" data-type=\"").Append(field.Type).Append("\">");
            html.Append("<td valign=\"top\"><label for=\"").Append(name).Append("\">").Append(HttpUtility.HtmlEncode(field.GetNameTranslation())).Append(":</label></td><td>");
            switch (type)
            {
                case "Textarea":
                    html.Append("<textarea id=\"").Append(name).Append("\" name=\"").Append(name).Append("\">").Append(HttpUtility.HtmlEncode(value)).Append("</textarea>");
                    break;
                case "Checkbox":
                    bool isChecked = value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
                    html.Append("<input type=\"checkbox\" class=\"editfield\" data-type=\"3\" id=\"c").Append(name).Append("\" name=\"c").Append(name).Append("\" value=\"1\"").Append(isChecked ? " checked=\"checked\"" : "")
                        .Append("/><input type=\"hidden\" id=\"").Append(name).Append("\" name=\"").Append(name).Append("\" value=\"").Append(isChecked ? "1" : "0").Append("\"/>");
                    break;
                case "Combobox":
                case "ColorCombobox":
                case "MultiSelect":
                    html.Append("<select id=\"").Append(name).Append("\" name=\"").Append(name).Append("\"").Append(type == "MultiSelect" ? " multiple=\"multiple\"" : "").Append("><option value=\"\"></option>");
                    foreach (string choice in choices)
                    {
                        bool selected = value.Split(',').Contains(choice);
                        html.Append("<option value=\"").Append(HttpUtility.HtmlAttributeEncode(choice)).Append("\"").Append(selected ? " selected=\"selected\"" : "").Append(">").Append(HttpUtility.HtmlEncode(choice)).Append("</option>");
                    }
                    html.Append("</select>");
                    break;
                case "Radiobuttons":
                    int index = 0;
                    foreach (string choice in choices)
                    {
                        html.Append("<input type=\"radio\" id=\"").Append(name).Append('_').Append(index++).Append("\" name=\"").Append(name).Append("\" value=\"").Append(HttpUtility.HtmlAttributeEncode(choice)).Append("\"").Append(choice == value ? " checked=\"checked\"" : "").Append("/> ").Append(HttpUtility.HtmlEncode(choice)).Append("<br/>");
                    }
                    break;
                default:
                    html.Append("<input type=\"text\" class=\"cf").Append(type.ToLowerInvariant()).Append("\" id=\"").Append(name).Append("\" name=\"").Append(name).Append("\" value=\"").Append(HttpUtility.HtmlAttributeEncode(value)).Append("\"/>");
                    break;
            }
            html.Append("</td></tr>");
            counter++;
            HttpContext.Current.Response.Write(html.ToString());
        }

        private static HDCustomField WithLinked(HDCustomField field, bool linked)
        {
            field.Linked = linked;
            return field;
        }
    }
}
