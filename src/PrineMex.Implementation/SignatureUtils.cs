using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Byte forms and signatures of the values that SignatureHelper checks.
/// </summary>
internal static class SignatureUtils
{
    /// <summary>
    /// Byte arrays as they are, strings as UTF-8, primitive numbers little-endian, anything else
    /// as the UTF-8 of its ToString.
    /// </summary>
    public static byte[] GetBytes(object value)
    {
        switch (value)
        {
            case null:
                return new byte[0];
            case byte[] bytes:
                return bytes;
            case string text:
                return Encoding.UTF8.GetBytes(text);
            case int i:
                return BitConverter.GetBytes(i);
            case long l:
                return BitConverter.GetBytes(l);
            case ulong ul:
                return BitConverter.GetBytes(ul);
            default:
                return Encoding.UTF8.GetBytes(value.ToString());
        }
    }

    /// <summary>
    /// The SHA-256 of the id's bytes followed by t, put through the RSA transform.
    /// </summary>
    public static byte[] ComputeSignature(object id, ulong t, ReinitializingTransform transform)
    {
        using (var ms = new MemoryStream())
        using (var sha = SHA256.Create())
        {
            var idBytes = GetBytes(id);
            ms.Write(idBytes, 0, idBytes.Length);
            var tBytes = GetBytes(t);
            ms.Write(tBytes, 0, tBytes.Length);
            return transform.ProcessBlock(sha.ComputeHash(ms.ToArray()));
        }
    }
}
