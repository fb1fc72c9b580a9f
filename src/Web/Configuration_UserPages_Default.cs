/*
 * Builds the data that the user pages configuration page renders. Page_Load reads every row of
 * Tsysuseractions in ascending sortorder into the public Tsysuseractions table and lists the files
 * of the ~/actions folder into Iconlist. ConvertChecked turns a stored "True" string into an HTML
 * checked attribute, so the page markup can pre-tick checkboxes from row values.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;

public partial class Configuration_UserPages_Default : System.Web.UI.Page
{
    public SqlConnection conn;
    public SqlCommand cmd;
    public DataTable Tsysuseractions;
    public DataTable Tsysuseraall;
    public Int32? ctrl = 0;
    public string language = "NLD";
    public DataTable Translations = null;
    public string ctrlid;
    public string userslist;
    public FileInfo[] Iconlist;

    protected void Page_Load(object sender, EventArgs e)
    {
            conn = LS.DataHandler.GetConnection();
            conn.Open();
            // Rows arrive in sortorder, so anything that walks Tsysuseractions sees them in that
            // sequence.
            cmd = new SqlCommand("SELECT * FROM Tsysuseractions order by sortorder asc", conn);
        cmd.CommandTimeout = LS.DataHandler.GetBigCommandTimeout();
            cmd.CommandType = CommandType.Text;
            Tsysuseractions = new DataTable();
            Tsysuseractions.Load(cmd.ExecuteReader());
            // DataTable.Load reads the reader to its end before returning, so closing the
            // connection here loses no rows.
            conn.Close();
            // The FileInfo is only a way to reach the ~/actions directory, and Iconlist gets every
            // file in that folder.
            FileInfo file = new FileInfo(Server.MapPath("~/actions/Thumbs.db"));
            Iconlist = file.Directory.GetFiles();
   }

    public string ConvertChecked(string inputstr)
    {
        // Only the exact, case-sensitive "True" matches; "true", null or any other text falls
        // through to the empty string.
        switch (inputstr)
        {
            case "True":
                return "checked='checked'";
        }
        return "";
    }
}
