using System.Web;

namespace LS
{
    /// <summary>
    /// A dashboard widget: a page rendered into a dashboard tab. The tab's control id
    /// (tabcontrolid) keeps the element ids of several widgets on one page apart.
    /// </summary>
    public class BaseControl : NoViewStatePage
    {
        private string _tabControlID;
        private string _formAction;

        public string TabControlID
        {
            get
            {
                if (_tabControlID == null)
                {
                    _tabControlID = HttpContext.Current == null ? "" : HttpContext.Current.Request["tabcontrolid"] ?? "";
                }
                return _tabControlID;
            }
            set
            {
                _tabControlID = value;
            }
        }

        /// <summary>
        /// The widget's settings, serialized.
        /// </summary>
        public string State { get; set; }

        public string StateXML { get; set; }

        /// <summary>
        /// The URL the widget's settings form posts to: the widget itself.
        /// </summary>
        public string FormAction
        {
            get { return _formAction ?? (HttpContext.Current == null ? "" : HttpContext.Current.Request.RawUrl); }
            set { _formAction = value; }
        }

        /// <summary>
        /// The script that reloads the widget in its tab after the given number of minutes.
        /// </summary>
        public string AutoRefresh(int minutes)
        {
            string url = HttpUtility.JavaScriptStringEncode(HttpContext.Current.Request.RawUrl);
            string id = HttpUtility.JavaScriptStringEncode(TabControlID);
            return "<script type=\"text/javascript\">setTimeout(function () { $('#" + id + "').load('" + url + "'); }, " + (minutes * 60000) + ");</script>";
        }
    }
}
