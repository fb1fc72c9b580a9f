/// <summary>
/// RSA key parameters: the modulus and the public or private exponent.
/// </summary>
internal sealed class CipherParameters2 : CipherParameters
{
    private readonly bool isPrivate;

    private readonly RsaKey modulus;

    private readonly RsaKey exponent;

    public CipherParameters2(bool isPrivate, RsaKey modulus, RsaKey exponent)
    {
        this.isPrivate = isPrivate;
        this.modulus = modulus;
        this.exponent = exponent;
    }

    public bool IsPrivate()
    {
        return this.isPrivate;
    }

    public RsaKey GetModulus()
    {
        return this.modulus;
    }

    public RsaKey GetExponent()
    {
        return this.exponent;
    }
}
