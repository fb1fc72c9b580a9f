/// <summary>
/// Named cipher initialized for one direction, then transforming blocks between buffer offsets;
/// Reset restarts it.
/// </summary>
internal interface ICipherStream
{
    string GetName();

    void Initialize(bool forEncryption, CipherParameters parameters);

    int GetBufferSize();

    bool IsReady();

    int TransformBlock(byte[] input, int inputOffset, byte[] output, int outputOffset);

    void Reset();
}
