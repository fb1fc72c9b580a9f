using System.Collections.Generic;
using System.Data;
using LS.DAL;

namespace LS.Selections
{
    /// <summary>
    /// The reports a widget can be set to: the report views of tsysreports.
    /// </summary>
    public static class Report
    {
        public class Item
        {
            /// <summary>
            /// The report's view (tsysreports.Reportquery).
            /// </summary>
            public string ID { get; set; }
            public string Name { get; set; }
        }

        public static List<Item> Get()
        {
            var items = new List<Item>();
            foreach (DataRow row in DB.ExecuteDataset("SELECT Reportquery, Reporttitle FROM tsysreports ORDER BY Reporttitle").Rows)
            {
                items.Add(new Item { ID = row.Value<string>("Reportquery"), Name = row.Value<string>("Reporttitle") });
            }
            return items;
        }
    }
}
