/*
 * Holds one email template entry. Its int ID is computed from the five selection values, so the ID
 * identifies a combination and not a database row.
 */
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class HtblEmailTemplateCacheRow : ICachedData<int>
    {
        public int ID { get; private set; }
        public int TicketTypeId;
        public int TicketStateId;
        public int ReplyType;
        public int Priority;
        public int Language;
        public string Text;
        public string TranslatedText;
        public bool AddNoteHistory;

        public HtblEmailTemplateCacheRow(int ticketTypeId, int ticketStateId, int replyType, int priority, int language, string text, string translatedText, bool addnotehistory)
        {
            // Example: type 1 and every other value 0 gives 23*31+1=714, then 22134, 686154,
            // 21270774 and 659393994. In C#'s default unchecked context larger inputs wrap around
            // instead of throwing. Rows that share all five values get the same ID.
            var hash = 23;

            hash = hash * 31 + ticketTypeId;
            hash = hash * 31 + ticketStateId;
            hash = hash * 31 + replyType;
            hash = hash * 31 + priority;
            hash = hash * 31 + language;

            SetHash(hash);

            TicketTypeId = ticketTypeId;
            TicketStateId = ticketStateId;
            ReplyType = replyType;
            Priority = priority;
            Language = language;
            Text = text;
            TranslatedText = translatedText;
            AddNoteHistory = addnotehistory;
        }

        private void SetHash(int hash)
        {
            ID = hash;
        }
    }
}
