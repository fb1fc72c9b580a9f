using System;
using System.Text;

using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace Ralvorix.Remote.Core {
    /// <summary>
    ///string function like in VB.Net contains helpers for inventory
    /// </summary>
    public class MyStrings
    {

        /// <summary>
        /// XMLs the encode.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>System.String.</returns>
        public static string XMLEncode(string text)
        {
            // Whitespace-only text also returns "", so "   " is not preserved.
            if (string.IsNullOrWhiteSpace(text))
            {
                return "";
            }

            var result = "";

            for (var i = 0; i < text.Length;i++)
            {
                var c = text[i];
                // Each character is handled once, so existing entities are escaped again: "&lt;"
                // becomes "&amp;lt;". Apostrophes pass through unchanged.
                switch (c)
                {
                    case '&':
                        result = result + "&amp;";
                        break;
                    case '<':
                        result = result + "&lt;";
                        break;


                    case '>':
                        result = result + "&gt;";
                        break;

                    case '"':
                        result = result + "&quot;";
                        break;


                    default:
                        result = result + text[i];
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// XMLs the decode.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>System.String.</returns>
        public static string XMLDecode(string text)
        {
           // DecodeName reverses _xHHHH_ name escapes; the entities written by XMLEncode are then
           // replaced, with "&amp;" last so that "&amp;lt;" becomes "&lt;".
           return XmlConvert.DecodeName(text)?.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&amp;", "&");
        }

        /// <summary>
        /// Determines whether the specified s maybe A number is numeric.
        /// </summary>
        /// <param name="sMaybeANumber">The s maybe A number.</param>
        /// <returns>true if the text parses as a number, false otherwise.</returns>
        public static bool IsNumeric(string sMaybeANumber)
        {
            double f;

            // This parses with the current culture, so whether "1,5" counts as a number depends on
            // it. Null gives false.
            return System.Double.TryParse(sMaybeANumber, out f);
        }
        /// <summary>
        /// Determines whether the specified o is DB null.
        /// </summary>
        /// <param name="o">The o.</param>
        /// <returns>true if the value is DBNull, false otherwise.</returns>
        public static bool IsDBNull(object o)
        {
            return (o == DBNull.Value);
        }

        /// <summary>
        /// Takes any numeric part from the string and returns it's int value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.Int32.</returns>
        public static int Val(string value)
        {
            var singleString = string.Empty;
            var result = 0;
            // After trimming, only digits at the very start count. " 42abc" gives 42, while
            // "abc42" and "-5" give 0. A value above int.MaxValue fails TryParse and gives 0. Null
            // throws.
            var matches = Regex.Matches(value.Trim(), @"^\d+");
            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (Match match in matches)                                            
                singleString += match.ToString();

            int.TryParse(singleString,out result);
            return result;
        }

       /// <summary>
       /// Returns part of a string.
       /// </summary>
       /// <param name="text">Return length characters from the left side</param>
       /// <param name="length">The length.</param>
       /// <returns>System.String.</returns>
        public static string Left(string text, int length)
        {
            // Null counts as empty, and only a negative length throws.
            if (text == null)
                text = "";
            if (length < 0)
                throw new ArgumentOutOfRangeException();
            if (length == 0 || text.Length == 0)
                return "";

            if (text.Length <= length)
                return text;
            else
                return text.Substring(0, length);
        }

        /// <summary>
        /// Right
        /// </summary>
        /// <param name="param">The param.</param>
        /// <param name="length">The length.</param>
        /// <returns>System.String.</returns>
        public static string Right(string param, int length)
        { 
            // A length beyond the text returns the whole text, and Right("Service Pack 2", 1) is
            // "2". Null text throws.
            return param.Length < length ? param : param.Substring(param.Length - length, length);
        }

        /// <summary>
        /// Mids the specified param.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <param name="startIndex">Index of the start.</param>
        /// <param name="length">The length.</param>
        /// <returns>System.String.</returns>
        public static string Mid(string param, int startIndex, int length)
        {
            var result = "";
            if (param.Length > 0 && startIndex < param.Length)
            {
                // The length is clipped to the end, so Mid("abcdef", 4, 5) gives "ef". A start at
                // or past the end gives "".
                if (startIndex + length > param.Length){
                    length = param.Length - startIndex;
               }

                result = param.Substring(startIndex, length);
            }
            return result;
        }

        /// <summary>
        /// Mids the specified param.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <param name="startIndex">Index of the start.</param>
        /// <returns>System.String.</returns>
        public static string Mid(string param, int startIndex)
        {
            return param.Substring(startIndex);
        }

        /// <summary>
        /// Lengths the specified text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>System.Int32.</returns>
        public static int Len(string text)
        {
            return text.Length;
        }

        /// <summary>
        /// UCases the specified param.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <returns>Converts the specified string to uppercase.</returns>
        public static string UCase(string param)
        {
            return param?.ToUpperInvariant() ?? "";
        }

        /// <summary>
        /// LCases the specified param.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <returns>Converts the specified string to lowercase.</returns>
        public static string LCase(string param)
        {
            return param?.ToLowerInvariant() ?? "";
        }

        /// <summary>
        /// Trims the specified param.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <returns>Removes all leading and trailing spaces from the specified string.</returns>
        public static string Trim(string param)
        {
            return param == null ? "" : param.Trim();
        }

        /// <summary>
        /// INs the string.
        /// </summary>
        /// <param name="str">The string to work on</param>
        /// <param name="searchfor">The string to look for</param>
        /// <returns>Returns the first position of searchfor in str</returns>
        public static int InStr(string str, string searchfor)
        {
            return str.IndexOf(searchfor, 0);
        }

        /// <summary>
        /// CHRs the specified i.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns>Returns the char for a specified ASCII code</returns>
        public static char Chr(int i)
        {
            // The cast gives a UTF-16 code unit rather than a code-page character, so for values
            // above 127 it need not reverse Asc.
            return (char)i;
        }

        /// <summary>
        /// Replaces the specified string.
        /// </summary>
        /// <param name="str">The string.</param>
        /// <param name="search">The search.</param>
        /// <param name="replaceby">The replaceby.</param>
        /// <returns>System.String.</returns>
        public static string Replace(string str, string search, string replaceby)
        {
            return str.Replace(search, replaceby);
        }

        /// <summary>
        /// ASCs the specified string.
        /// </summary>
        /// <param name="String">The string.</param>
        /// <returns>Returns the ASCII code of the first char in the string</returns>
        public static short Asc(string String)
        {
            // Encoding.Default is the system ANSI code page, so for non-ASCII text the result
            // depends on the machine. An empty string throws.
            return Encoding.Default.GetBytes(String)[0];
        }


        //'vbCrLf are some carriage return characters from VB.NET. Just added them here for easy use
       /// <summary>
       /// VBs the lf.
       /// </summary>
       /// <returns>System.String.</returns>
        public static string VbLf()
        {
            return "\n";
        }
        /// <summary>
        /// VBs the cr.
        /// </summary>
        /// <returns>System.String.</returns>
        public static string VbCr()
        {
            return "\r";
        }

        /// <summary>
        /// VBs the cr lf.
        /// </summary>
        /// <returns>System.String.</returns>
        public static string VbCrLf()
        {
            return "\r\n";
        }

        /// <summary>
        /// VBs the tab.
        /// </summary>
        /// <returns>System.String.</returns>
        public static string VbTab()
        {
            return "\t";
        }

        /// <summary>
        /// Zips the specified text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>System.Byte[].</returns>
        public static byte[] Zip(string text)
        {
            // Text is encoded as UTF-16, which DecodeCompressedStream expects when decoding.
            return Zip(Encoding.Unicode.GetBytes(text));
        }

        /// <summary>
        /// Zips the specified unique.
        /// </summary>
        /// <param name="guid">The unique.</param>
        /// <returns>System.Byte[].</returns>
        public static byte[] Zip(Guid guid)
        {
            return Zip(guid.ToString());
        }


        /// <summary>
        /// Zips the specified bytes.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <returns>System.Byte[].</returns>
        public static byte[] Zip(byte[] buffer)
        {
            var ms = new System.IO.MemoryStream();
            // leaveOpen keeps ms usable after the GZipStream is disposed. Disposal must come
            // before reading, because it flushes the last compressed bytes.
            using (var zip = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Compress, true))
            {
                zip.Write(buffer, 0, buffer.Length);
            }

            ms.Position = 0;

            var compressedData = new byte[ms.Length];
            ms.Read(compressedData, 0, compressedData.Length);

            // The layout is the gzip data followed by 4 bytes holding the uncompressed length in
            // machine byte order. A 10-character string gives 20 input bytes, so the trailer holds
            // 20.
            var gZipBuffer = new byte[compressedData.Length + 4];
            System.Buffer.BlockCopy(compressedData, 0, gZipBuffer, 0, compressedData.Length);
            System.Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, gZipBuffer, compressedData.Length,
                                    4);
            return gZipBuffer;
        }

        /// <summary>
        /// Decodes the compressed stream.
        /// </summary>
        /// <param name="Instream">The instream.</param>
        /// <returns>System.String.</returns>
        /// <exception cref="System.Exception"></exception>
        public static string DecodeCompressedStream(MemoryStream Instream)
        {
            var HTMLCode = "";
            var myData = new byte[5]; //number size 4+1 ...

            if ((Instream != null) && (Instream.Length > 0))
            {
                var gzBuffer = new byte[(int)Instream.Length + 1];
                Instream.Read(gzBuffer, 0, (int)Instream.Length);

                // The last 4 bytes hold the length written by Zip.
                var msgLength = (int)(Instream.Length - 4);

                Instream.Position = msgLength;
                Instream.Read(myData, 0, 4);
                var dataLength = BitConverter.ToInt32(myData, 0);

                // The limit 104857600 is 100 × 1024 × 1024 bytes (100 MiB). Zero and negative
                // lengths are rejected too.
                if ((dataLength < 1) || (dataLength >= 104857600))
                {
                    throw new Exception("Illegal file length: " + dataLength);
                }
                    // Decompression restarts at position 0 whatever the stream position was.
                    // Disposing the GZipStream also closes Instream.
                    Instream.Position = 0;
                var dataBuf = new byte[dataLength];
                using (var instr = new System.IO.Compression.GZipStream(Instream, System.IO.Compression.CompressionMode.Decompress))
                {
                    ReadAllBytesFromStream(instr, dataBuf, 100);
                    instr.Close();
                }
                // The buffer is exactly the trailer length. If fewer bytes decompress, the rest
                // stays zero and decodes as NUL characters.
                HTMLCode = Encoding.Unicode.GetString(dataBuf);
            }
            return HTMLCode;
        }

        /// <summary>
        /// Reads all bytes from stream.
        /// </summary>
        /// <param name="from">From.</param>
        /// <param name="to">To.</param>
        /// <param name="bufferSize">Size of the buffer.</param>
        /// <returns>System.Int32.</returns>
        public static int ReadAllBytesFromStream(Stream from, byte[] to, int bufferSize)
        {
            var offset = 0;
            var result = 0;
            while (true)
            {
                // The loop stops when the source ends or the target is full, because a zero-length
                // read returns 0. bufferSize must be positive, or the first read returns 0 and
                // nothing is copied.
                var read = from.Read(to, offset, Math.Min(bufferSize, to.Length - offset));
                if (read == 0)
                    break;

                offset += read;
                result += read;
            }
            return result;
        }
    }
}
