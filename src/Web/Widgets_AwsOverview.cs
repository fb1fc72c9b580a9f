using LS;
using LS.Enums;
using System.Web;
using System.Xml.XPath;
using System.Data.SqlClient;
using LS.Controllers;
using LS.Models.AWS;

public partial class Widgets_AwsOverview : WidgetBasePage
{
}
