namespace PrineMex.Domain.Exchange
{
    /// <summary>
    /// Entity mapped by ExchangeGroupMemberMap.
    /// </summary>
    public class ExchangeGroupMember
    {
        public int Id { get; set; }

        public int GroupId { get; set; }

        public int? UserId { get; set; }

        public int? ChildGroupId { get; set; }
    }
}
