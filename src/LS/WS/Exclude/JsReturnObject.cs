using System.Collections.Generic;
using Newtonsoft.Json;

namespace LS.WS.Exclude
{
    /// <summary>
    /// The JSON reply of an AJAX action: Error and Emsg tell the page's script what went wrong,
    /// AddedRows are the table rows (cell HTML) an add puts in a config table, ReturnObject and
    /// ReturnValue carry what the action returns. ErrorType "Cascade" with Action makes the
    /// script ask again before running Action.
    /// </summary>
    public class JsReturnObject
    {
        public JsReturnObject()
        {
            AddedRows = new List<string[]>();
            Emsg = "";
        }

        public bool Error { get; set; }
        public string Emsg { get; set; }
        public string ErrorType { get; set; }
        public string Action { get; set; }
        public List<string[]> AddedRows { get; set; }
        public object ReturnObject { get; set; }
        public object ReturnValue { get; set; }

        /// <summary>
        /// The column names of the rows in AddedRows, when the reply is a table (a report page).
        /// </summary>
        public List<string> Columns { get; set; }

        /// <summary>
        /// Named values the action returns (e.g. IsAllowed and Message of an export check).
        /// </summary>
        public Dictionary<string, object> ReturnValues { get; set; }

        public string GetJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public string ToJSON()
        {
            return GetJson();
        }
    }
}
