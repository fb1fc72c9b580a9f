using System;
using System.Collections.Generic;
using PrineMex.BL.Echo.Enums;

namespace PrineMex.BL.Echo.Comm
{
    public static partial class PrivateComm
    {
        /// <summary>
        /// The multipart body for a reply whose content type ends in the boundary (the content type is
        /// "application/json" followed by the boundary, with or without a semicolon between them).
        /// </summary>
        internal static byte[] GetMultiPartData(Dictionary<RequestParam, string> data, Dictionary<RequestFile, byte[]> files, string contentType)
        {
            var start = contentType.IndexOf("--", StringComparison.Ordinal);
            var boundary = start < 0 ? contentType : contentType.Substring(start);
            return CreateFormMultiPartPostData(data, files, boundary);
        }
    }
}
