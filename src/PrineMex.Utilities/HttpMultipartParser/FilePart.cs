using System.IO;

namespace PrineMex.Utilities.HttpMultipartParser
{
    /// <summary>
    /// A file of a multipart/form-data body; Data is a MemoryStream over its bytes.
    /// </summary>
    public class FilePart
    {
        public FilePart(string name, string fileName, string contentType, MemoryStream data)
        {
            Name = name;
            FileName = fileName;
            ContentType = contentType;
            Data = data;
        }

        public string Name { get; }

        public string FileName { get; }

        public string ContentType { get; }

        public Stream Data { get; }
    }
}
