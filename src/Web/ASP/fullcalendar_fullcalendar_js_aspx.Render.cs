using System.IO;

namespace ASP
{
    /// <summary>
    /// The render half of the compiled ~/fullcalendar/fullcalendar.js.aspx: writes the calendar
    /// script, the fullcalendar client library kept beside it in the site folder
    /// (fullcalendar/fullcalendar.js).
    /// </summary>
    public partial class fullcalendar_fullcalendar_js_aspx
    {
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            string library = Server.MapPath("~/fullcalendar/fullcalendar.js");
            if (File.Exists(library))
            {
                @__w.Write(File.ReadAllText(library));
            }
        }
    }
}
