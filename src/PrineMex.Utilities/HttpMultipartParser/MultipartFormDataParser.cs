using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace PrineMex.Utilities.HttpMultipartParser
{
    /// <summary>
    /// Reads a multipart/form-data body. The boundary is taken from the body's first line; parts with a filename go
    /// to Files, the others to Parameters (UTF-8 text, keyed by name; a repeated name keeps the last value).
    /// </summary>
    public class MultipartFormDataParser
    {
        private static readonly Regex NameAttribute = new Regex("(?:^|;)\\s*name=\"?([^\";]*)\"?", RegexOptions.IgnoreCase);
        private static readonly Regex FileNameAttribute = new Regex("(?:^|;)\\s*filename=\"?([^\";]*)\"?", RegexOptions.IgnoreCase);

        public MultipartFormDataParser(Stream stream)
        {
            byte[] body;
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                body = copy.ToArray();
            }
            Parse(body);
        }

        public Dictionary<string, ParameterPart> Parameters { get; } = new Dictionary<string, ParameterPart>();

        public List<FilePart> Files { get; } = new List<FilePart>();

        private void Parse(byte[] body)
        {
            var firstLineEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n"), 0);
            if (firstLineEnd <= 2 || body[0] != '-' || body[1] != '-')
                throw new InvalidDataException("The body is not multipart/form-data: it does not start with a boundary.");
            var boundary = Encoding.ASCII.GetBytes("\r\n" + Encoding.ASCII.GetString(body, 0, firstLineEnd));
            var position = firstLineEnd + 2;
            while (position < body.Length)
            {
                var headerEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), position);
                if (headerEnd < 0)
                    break;
                var headers = Encoding.UTF8.GetString(body, position, headerEnd - position).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                var contentStart = headerEnd + 4;
                var contentEnd = IndexOf(body, boundary, contentStart);
                if (contentEnd < 0)
                    throw new InvalidDataException("The multipart body ends before its closing boundary.");
                AddPart(headers, body, contentStart, contentEnd - contentStart);
                position = contentEnd + boundary.Length;
                if (position + 1 < body.Length && body[position] == '-' && body[position + 1] == '-')
                    break;
                position += 2;
            }
        }

        private void AddPart(string[] headers, byte[] body, int offset, int count)
        {
            string name = null, fileName = null, contentType = "text/plain";
            foreach (var header in headers)
            {
                var colon = header.IndexOf(':');
                if (colon < 0)
                    continue;
                var key = header.Substring(0, colon).Trim();
                var value = header.Substring(colon + 1).Trim();
                if (key.Equals("Content-Disposition", StringComparison.OrdinalIgnoreCase))
                {
                    var nameMatch = NameAttribute.Match(value);
                    if (nameMatch.Success)
                        name = nameMatch.Groups[1].Value;
                    var fileMatch = FileNameAttribute.Match(value);
                    if (fileMatch.Success)
                        fileName = fileMatch.Groups[1].Value;
                }
                else if (key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    contentType = value;
                }
            }
            if (fileName != null)
            {
                var data = new byte[count];
                Buffer.BlockCopy(body, offset, data, 0, count);
                Files.Add(new FilePart(name, fileName, contentType, new MemoryStream(data)));
            }
            else if (name != null)
            {
                Parameters[name] = new ParameterPart(name, Encoding.UTF8.GetString(body, offset, count));
            }
        }

        private static int IndexOf(byte[] data, byte[] pattern, int start)
        {
            for (var i = start; i <= data.Length - pattern.Length; i++)
            {
                var match = true;
                for (var j = 0; j < pattern.Length; j++)
                {
                    if (data[i + j] != pattern[j])
                    {
                        match = false;
                        break;
                    }
                }
                if (match)
                    return i;
            }
            return -1;
        }
    }
}
