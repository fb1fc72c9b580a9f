/*
 * Code-behind for an ASP.NET Web Forms page, declaring just an empty load handler.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Data.OleDb;

public partial class Knowledgebase_ImportKnowledgebase : System.Web.UI.Page
{
    /// <summary>
    /// Runs on every request, postbacks included, and performs no work.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
