/// <summary>
/// Base of the key material handed to a cipher's Initialize.
/// </summary>
internal abstract class CipherParameters
{
}
