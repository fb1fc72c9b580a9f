/*
 * Supplies the phones tab. It fetches the user's Active Directory phone properties and the phone
 * user data through one controller. It also exposes fixed label and type lists, plus MakeCallTo,
 * which builds an HTML-encoded callto link.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Extensions;
using LS.Models.ActiveDirectory;

public partial class User_Tabs_Phones : NoViewStatePage
{
    public List<AdProperty> PhoneList = new List<AdProperty>();
    public DataTable UserPhoneData = new DataTable();


    /// <summary>
    /// Six label/type pairs, one for each phone property type handled here.
    /// </summary>
    public readonly List<Tuple<string, AdPropertyType>> PhoneTypes = new List<Tuple<string, AdPropertyType>>()
    {
        new Tuple<string, AdPropertyType>("Telephone", AdPropertyType.Telephone),
        new Tuple<string, AdPropertyType>("Homephone", AdPropertyType.HomePhone),
        new Tuple<string, AdPropertyType>("Mobile", AdPropertyType.Mobile),
        new Tuple<string, AdPropertyType>("IpPhone", AdPropertyType.IPPhone),
        new Tuple<string, AdPropertyType>("Fax", AdPropertyType.Fax),
        new Tuple<string, AdPropertyType>("Pager", AdPropertyType.Pager)
    };
    /// <summary>
    /// Fax and Pager are left out of this subset of four types.
    /// </summary>
    public readonly List<AdPropertyType> CallToType = new List<AdPropertyType>(){
        AdPropertyType.Telephone, AdPropertyType.HomePhone, AdPropertyType.Mobile, AdPropertyType.IPPhone };

    protected void Page_Load(object sender, EventArgs e)
    {
        var domain = Request["userdomain"];
        var username = Request["username"];
        var emailAddresses = Request["email"];
        if ((!string.IsNullOrEmpty(domain) && !string.IsNullOrEmpty(username)) || !string.IsNullOrEmpty(emailAddresses))
        {
            var controller = new ActiveDirectoryController(new ActiveDirectoryRepository());
            // GetPhonesList takes only domain and username, so an email-only request passes null
            // for both here, while GetPhoneUserData also receives the email.
            this.PhoneList = controller.GetPhonesList(domain, username);
            this.UserPhoneData = controller.GetPhoneUserData(domain, username, emailAddresses);
        }
    }

    public string MakeCallTo(string link)
    {
        // The value is HTML-encoded in both the href and the link text; for example, 555 1234
        // yields <a href="callto:555 1234">555 1234</a>.
        return "<a href=\"callto:" + Server.HtmlEncode(link) + "\">" + Server.HtmlEncode(link) + "</a>";
    }
}
