using System.Data;
using System.Data.SqlClient;

public partial class configuration_HelpdeskEmail_HelpdeskEmailActions
{
    /// <summary>
    /// Reads the ticket states for the auto-reply template being edited, each with the number of
    /// other templates (@id) that already answer it for the template's priority (@priorityid),
    /// fewest first, as the ticket type query before it does for the types.
    /// </summary>
    private DataTable queryAutoReplyStates(SqlConnection cn, SqlDataAdapter da, SqlCommand cmd)
    {
        cmd.CommandText = @"SELECT hts.id, hts.name, (SELECT COUNT(id) FROM AutoReplyTemplates ar WHERE ar.id != @id AND ar.ticketstateid = hts.id AND ar.helpticketpriorityid = @priorityid) templates
                            FROM helpticketstates hts
                            ORDER BY templates ASC, hts.name";
        DataTable states = new DataTable();
        da.Fill(states);
        return states;
    }
}
