using System.Web;

namespace LS.Models
{
    /// <summary>
    /// An input of a first-run wizard credential page; Name is the posted form field.
    /// </summary>
    public class FirstRunCredentialField
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public string Value { get; set; }
        public string Placeholder { get; set; }

        /// <summary>
        /// Extra CSS classes, each with a leading space.
        /// </summary>
        public string Classname { get; set; }

        public bool IsPassword { get; set; }

        /// <summary>
        /// The password input of a password field.
        /// </summary>
        public string PasswordControl
        {
            get
            {
                string name = HttpUtility.HtmlAttributeEncode(Name);
                return "<input id=\"" + name + "\" name=\"" + name + "\" class=\"stylish" + HttpUtility.HtmlAttributeEncode(Classname) + "\" type=\"password\" autocomplete=\"off\" placeholder=\"" + HttpUtility.HtmlAttributeEncode(Placeholder) + "\" />";
            }
        }
    }
}
