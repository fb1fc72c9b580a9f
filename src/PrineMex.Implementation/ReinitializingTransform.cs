using System;
using System.Numerics;

/// <summary>
/// The raw RSA operation (block^exponent mod modulus) with the key given at construction; the
/// block size is the modulus length.
/// </summary>
internal sealed class ReinitializingTransform
{
    private readonly bool forEncryption;

    private readonly CipherParameters2 parameters;

    private readonly bool reinitialize;

    public ReinitializingTransform(bool forEncryption, CipherParameters2 parameters, bool reinitialize)
    {
        this.forEncryption = forEncryption;
        this.parameters = parameters ?? throw new ArgumentNullException(nameof(parameters));
        this.reinitialize = reinitialize;
    }

    /// <summary>
    /// Transforms one big-endian block and returns the result big-endian, padded to the modulus
    /// length.
    /// </summary>
    public byte[] ProcessBlock(byte[] input)
    {
        var modulus = this.parameters.GetModulus().GetValue();
        var block = new RsaKey(1, input).GetValue();
        if (block >= modulus)
            throw new CipherException("input too large for RSA cipher");

        var result = BigInteger.ModPow(block, this.parameters.GetExponent().GetValue(), modulus).ToByteArray();
        var size = modulus.ToByteArray().Length;
        if (modulus.ToByteArray()[size - 1] == 0)
            size--;
        var output = new byte[size];
        for (var i = 0; i < result.Length && i < size; i++)
            output[size - 1 - i] = result[i];
        return output;
    }
}
