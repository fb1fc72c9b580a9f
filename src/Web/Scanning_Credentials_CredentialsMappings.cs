using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using LS;
using LS.Models;

public partial class Scanning_Credentials_CredentialsMappings : System.Web.UI.Page
{
    public Tuple<int, Dictionary<string, CredentialMapping>> CredentialMappings;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The CF loader fills CredentialMappings by ref; the markup reads the count and the keyed
        // mappings from it.
        CF.CredentialsMappings.Load(sender, e, ref CredentialMappings);
    }
}
