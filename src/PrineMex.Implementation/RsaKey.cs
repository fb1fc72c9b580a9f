using System;
using System.Numerics;

/// <summary>
/// A non-negative big integer of an RSA key (modulus or exponent).
/// </summary>
internal sealed class RsaKey
{
    private readonly BigInteger value;

    private RsaKey(BigInteger value)
    {
        this.value = value;
    }

    /// <summary>
    /// The number from its sign (-1, 0, 1) and its big-endian magnitude.
    /// </summary>
    public RsaKey(int sign, byte[] magnitude)
    {
        if (magnitude == null)
            throw new ArgumentNullException(nameof(magnitude));

        var littleEndian = new byte[magnitude.Length + 1];
        for (var i = 0; i < magnitude.Length; i++)
            littleEndian[i] = magnitude[magnitude.Length - 1 - i];
        this.value = sign * new BigInteger(littleEndian);
    }

    public static RsaKey ValueOf(ulong value)
    {
        return new RsaKey(new BigInteger(value));
    }

    public BigInteger GetValue()
    {
        return this.value;
    }
}
