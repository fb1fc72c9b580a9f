/*
 * Groups a template text and two boolean flags as public fields with no behaviour.
 */
namespace PrineMex.BL.Mailing
{
    public class FilteredTemplate
    {
        public string Text;

        public bool AddNoteHistory;

        public bool ForcedEnglish;

        public FilteredTemplate()
        {
        }
    }
}
