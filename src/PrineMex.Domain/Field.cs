namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by FieldMap: a field that asset types show.
    /// </summary>
    public class Field
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
