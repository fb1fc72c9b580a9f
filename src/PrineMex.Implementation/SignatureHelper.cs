/*
 * Compares a given byte array with a value computed from an object and a number through a lazily
 * built transform, and produces a byte array by joining the byte forms of several objects and
 * unwrapping them with a key and a date.
 */
using System;
using System.IO;

internal static class SignatureHelper
{
    private static ReinitializingTransform _transform;
    private static bool _initialized;
    private static readonly RsaKey PublicExponent = RsaKey.ValueOf(65537ul);
    private static readonly byte[] Modulus = GetModulus();
    private static readonly object InitLock = new object();

    #region Public Methods

    /// <summary>
    /// Null inputs return false before the transform is built; otherwise the computed value is
    /// compared byte by byte.
    /// </summary>
    public static bool IsValid(object ID, byte[] id, ulong t)
    {
        if (id == null)
            return false;

        if (ID == null)
            return false;

        EnsureInitialized();

        var enc = SignatureUtils.ComputeSignature(ID, t, _transform);

        return Compare(id, enc);
    }

    /// <summary>
    /// Objects are serialized in array order, so the order changes the result; null arguments throw
    /// with parameter names "a" and "b".
    /// </summary>
    public static byte[] GetLicHash(object[] objects, byte[] licenseKey, ulong licenseDate)
    {
        if (objects == null)
            throw new ArgumentNullException("a");

        if (licenseKey == null)
            throw new ArgumentNullException("b");

        byte[] bytes;

        using (var ms = new MemoryStream())
        {
            foreach (var o in objects)
            {
                var b = SignatureUtils.GetBytes(o);
                ms.Write(b, 0, b.Length);
            }
            bytes = ms.ToArray();
        }

        var reader = new FramedReader(bytes, (long)licenseDate);

        return reader.Unwrap(licenseKey);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Double-checked: the second check inside the lock keeps two threads from both building the
    /// transform.
    /// </summary>
    private static void EnsureInitialized()
    {
        if (_initialized)
            return;

        lock (InitLock)
        {
            if (_initialized)
                return;

            var modulus = new RsaKey(1, Modulus);
            var parameters = new CipherParameters2(false, modulus, PublicExponent);
            _transform = new ReinitializingTransform(true, parameters, false);
            _initialized = true;
        }
    }

    private static byte[] GetModulus()
    {
        return null;
    }

    /// <summary>
    /// Different lengths give false; otherwise it returns at the first differing byte.
    /// </summary>
    private static bool Compare(byte[] a, byte[] b)
    {
        if (a.Length != b.Length)
            return false;

        for (var i = 0; i < a.Length; i++)
        {
            if (a[i] != b[i])
                return false;
        }

        return true;
    }

    #endregion Private Methods
}
