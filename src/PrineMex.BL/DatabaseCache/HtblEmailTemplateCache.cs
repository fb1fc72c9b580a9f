/*
 * Caches email alert templates, standard and custom together, and chooses the text for a reply.
 * LoadData merges both result sets into one table. CreateData maps rows with null Language or text
 * columns to 0 or empty. GetFilteredData narrows the cached rows by ticket type, state, reply type
 * and priority, then chooses translated or base text by client language.
 */
using PrineMex.BL.Mailing;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.BL.DatabaseCache
{
    public class HtblEmailTemplateCache : SimpleDataCache<int, HtblEmailTemplateCacheRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            using (var emailTable = DB.Instance.ExecuteDataset(conn, "usp_HtblEmailAlertTempl_elect_Cached"))
            using (var emailCustomTable = DB.Instance.ExecuteDataset(conn, "usp_HtblEmailAlertTemplCustom_selectCached"))
            {
                // ImportRow copies each custom row into the standard table, matching values to
                // columns by name. Both procedures therefore have to return the same column names
                // for the custom values to survive.
                foreach (DataRow row in emailCustomTable.Rows)
                {
                    emailTable.ImportRow(row);
                }
                return emailTable;
            }
        }

        protected override HtblEmailTemplateCacheRow CreateData(DataRow data)
        {
            return new HtblEmailTemplateCacheRow(
                Utils.FixDbNullInt(data["idHtblSupportTTypesCustom"]),
                Utils.FixDbNullInt(data["idHtblSupportTStatesCustom"]),
                Utils.FixDbNullInt(data["idHtblEmailAlertTypesCustom"]),
                Utils.FixDbNullInt(data["Priority"]),
                Utils.FixDbNullInt(data["Language"] == null || data["Language"] == DBNull.Value ? 0 : data["Language"]),
                Utils.FixDbNull<string>(data["Template"] == null || data["Template"] == DBNull.Value ? string.Empty : data["Template"]).Trim(),
                Utils.FixDbNull<string>(data["TranslatedTemplate"] == null || data["TranslatedTemplate"] == DBNull.Value ? string.Empty : data["TranslatedTemplate"]).Trim(),
                Utils.FixDbNull<bool>(data["AddNoteHistory"]));
        }

        /// <summary>
        /// No row is rejected.
        /// </summary>
        protected override bool IsValid(HtblEmailTemplateCacheRow data)
        {
            return true;
        }

        /// <summary>
        /// Each criterion narrows the rows only when it is greater than zero, so a zero value means
        /// "any". The LINQ chain is deferred and is re-evaluated at each Any and First call. If the
        /// cache is empty, a default FilteredTemplate is returned.
        /// </summary>
        public FilteredTemplate GetFilteredData(int replyType, EmailInfo emailInfo)
        {
            var filteredTemplate = new FilteredTemplate();
            IEnumerable<HtblEmailTemplateCacheRow> data = GetData();
            if (data.Any())
            {
                if (emailInfo.TicketTypeId > 0)
                {
                    data = data.Where(pair => pair.TicketTypeId == emailInfo.TicketTypeId);
                }

                if (emailInfo.TicketStateId > 0)
                {
                    data = data.Where(pair => pair.TicketStateId == emailInfo.TicketStateId);
                }

                if (replyType > 0)
                {
                    data = data.Where(pair => pair.ReplyType == replyType);
                }

                if (emailInfo.TicketPriority > 0)
                {
                    data = data.Where(pair => pair.Priority == emailInfo.TicketPriority);
                }

                // AddNoteHistory comes from the first remaining match, regardless of language.
                filteredTemplate.AddNoteHistory = data.Any() && data.First().AddNoteHistory;

                IEnumerable<HtblEmailTemplateCacheRow> languageSubset = data.Where(pair => pair.Language == emailInfo.ClientLanguageId);

                // Language 1, 0 and negative languages all take the base-text branch. Example:
                // with ClientLanguageId 3 and a matching row whose TranslatedText is blank, Text
                // becomes the base Text of the first overall match and ForcedEnglish is true.
                if (emailInfo.ClientLanguageId > 0 && emailInfo.ClientLanguageId != 1 && languageSubset.Any())
                {
                    filteredTemplate.Text = string.IsNullOrWhiteSpace(languageSubset.First().TranslatedText) ? data.First().Text : languageSubset.First().TranslatedText;
                    filteredTemplate.ForcedEnglish = string.IsNullOrWhiteSpace(languageSubset.First().TranslatedText);
                }
                else
                {
                    filteredTemplate.ForcedEnglish = true;
                    // Empty when the filters removed every row.
                    filteredTemplate.Text = data.Any() ? data.First().Text : string.Empty;
                }
            }

            return filteredTemplate;
        }
    }
}
