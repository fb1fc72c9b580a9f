namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by DbObjectMap.
    /// </summary>
    public class DbObject
    {
        public string DbObjName { get; set; }

        public string Query { get; set; }

        public string Comment { get; set; }

        public string DisplayName { get; set; }

        public bool? HdOverseerOnly { get; set; }
    }
}
