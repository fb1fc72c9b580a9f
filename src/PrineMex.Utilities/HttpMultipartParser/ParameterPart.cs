namespace PrineMex.Utilities.HttpMultipartParser
{
    /// <summary>
    /// A text field of a multipart/form-data body.
    /// </summary>
    public class ParameterPart
    {
        public ParameterPart(string name, string data)
        {
            Name = name;
            Data = data;
        }

        public string Name { get; }

        public string Data { get; }
    }
}
