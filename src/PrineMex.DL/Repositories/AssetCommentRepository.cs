/*
 * Looks up a single asset comment by its id.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.Data;
using System.Linq;
using System.Linq.Expressions;
using PrineMex.Domain.Lec;

namespace PrineMex.DL.Repositories
{
    using PrineMex.Domain;

    public class AssetCommentRepository : RepositoryBase<AssetComment>,
        IAssetCommentRepository
    {
        public AssetCommentRepository(
           IDbContextFactory dbContextFactory)
           : base(dbContextFactory) { }

        /// <summary>
        /// Runs FirstOrDefault on the set for the passed context, so an id with no matching comment
        /// returns null rather than throwing.
        /// </summary>
        public AssetComment GetComment(int commentId, IDbContext context) =>
            GetDbSet(context).FirstOrDefault(c => c.CommentId == commentId);
    }
}
