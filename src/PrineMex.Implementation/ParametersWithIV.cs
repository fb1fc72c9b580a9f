/// <summary>
/// Cipher parameters together with the initialisation vector of a chaining mode.
/// </summary>
internal sealed class ParametersWithIV : CipherParameters
{
    private readonly CipherParameters parameters;

    private readonly byte[] iv;

    public ParametersWithIV(CipherParameters parameters, byte[] iv)
    {
        this.parameters = parameters;
        this.iv = iv;
    }

    public byte[] GetIV()
    {
        return (byte[])this.iv.Clone();
    }

    public CipherParameters GetParameters()
    {
        return this.parameters;
    }
}
