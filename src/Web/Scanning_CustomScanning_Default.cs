/*
 * On the first request only, reads three scanning tables in full into public fields for the page
 * to render, and adds a display column to the files table. ConvertChecked turns a stored boolean
 * string into a checkbox attribute.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using System.Data.SqlClient;
using System.Data.OracleClient;
using LS;
using LS.Enums;


public partial class Scanning_CustomScanning_Default : LS.NoViewStatePage
{ 
    /// <summary>
    /// These are assigned only when the request is not a postback.
    /// </summary>
    public DataTable TsysFiles, TsysRegistry,Tsyseventignore;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.PermissionWrite);

        if (!IsPostBack)
        {
         
            TsysFiles = DB.ExecuteDataset("SELECT * FROM tsysFiles", new IDbDataParameter[0]);
            TsysFiles.Columns.Add("decodedname",typeof(string));
            foreach (DataRow row in TsysFiles.Rows)
            {
               // Example: "%windir%\x.dll" becomes "%\x.dll". The replacements are case-sensitive.
               row["decodedname"] = row["Searchfile"].ToString().Replace("%windir%", "%").Replace("%programfiles%", "%").Replace("%programfiles(x86)%", "%");
            }



            TsysRegistry = DB.ExecuteDataset("SELECT * FROM tsysRegistry", new IDbDataParameter[0]);
            Tsyseventignore = DB.ExecuteDataset("SELECT * FROM tsyseventignore", new IDbDataParameter[0]);

        }
    }


    public string ConvertChecked(string s)
    {
        // bool.Parse throws on anything but "true" or "false".
        bool isChecked = bool.Parse(s);
        if (isChecked)
        {
            return "checked='checked'";
        }
        else
        {
            return "";
        }
    }
}
