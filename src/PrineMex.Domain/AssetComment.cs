namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by AssetCommentMap.
    /// </summary>
    public class AssetComment
    {
        public int CommentId { get; set; }

        public int? AssetId { get; set; }

        public string Comment { get; set; }

        public string AddedBy { get; set; }
    }
}
