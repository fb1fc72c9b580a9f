/*
 * Caches footer attachment file paths, marking each entry with the attachement filter type.
 */
using PrineMex.BL.Mailing;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using System.Data;

namespace PrineMex.BL.DatabaseCache
{
    public class HtblFooterAttachmentsCache : SimpleDataCache<int, CachedFooterAttachments>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "usp_HtblFooterAttachments_SelectCached");
        }

        protected override CachedFooterAttachments CreateData(DataRow data)
        {
            return new CachedFooterAttachments(MailFilterRegex.FilterType.attachement, Utils.FixDbNull<string>(data["FilePath"]));
        }
    }
}
