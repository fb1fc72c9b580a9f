/*
 * Partial master page class that only declares public fields for helpdesk data such as agents,
 * teams, priorities, ticket states and filter tabs; without logic here, each field keeps its
 * default (null, false or zero) until assigned.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Web;
using System.Web.UI;
using LS;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.WS;
using HDCustomFieldController = LS.Controllers.Helpdesk.HDCustomFieldController;

public partial class helpdesk_helpdesk : MasterPage
{
	#region Shared Variables
	public Dictionary<int, LS.Models.Helpdesk.Agent> agents;
	public string askforemail;
	public DataTable customticketfilters;
	public bool[] filteritems;
	public Dictionary<int, LS.Models.Helpdesk.TicketType> filteredtickettypes;
	public Dictionary<int, LS.Models.Helpdesk.HDSource> hdsource;
	public DataRow hdSettings;
	public DataRow hdlook;
	public Dictionary<string, LS.Models.Helpdesk.KBCategory> kbcategories;
	/// <summary>
	/// OrderedDictionary keeps insertion order and allows lookup by key or by index.
	/// </summary>
	public OrderedDictionary lasttickets;
	public Dictionary<int, LS.Models.Helpdesk.Priority> priorities;
	public Dictionary<int, LS.Models.Helpdesk.State> ticketstates;
	public Dictionary<int, LS.Models.Helpdesk.Team> teams;
	public bool websiteaccess;
	public int TicketID;
	public bool hasCloseRights;
	public bool hasdemotickets;
	public bool isleader;

	// tab management:
	public int filterid;
		public int tabid;
        /// <summary>
        /// SortedDictionary enumerates entries in ascending int key order.
        /// </summary>
        public SortedDictionary<int, DataRow> filtertabs;
	public Dictionary<string, string> filtercache;
	/// <summary>
	/// A list of pairs keeps order and, unlike a dictionary, permits duplicate int keys.
	/// </summary>
	public List<KeyValuePair<int, string>> opentabs;

	#endregion

	#region General Variables
	public string[] singleticket;
	public DataTable ticketData;
	#endregion
}
