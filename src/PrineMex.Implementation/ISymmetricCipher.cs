/// <summary>
/// Symmetric cipher configured by Initialize with a direction and CipherParameters. GetOutputSize
/// and GetUpdateSize take an input length, letting callers size the arrays that the int-returning
/// methods write into at outputOffset. Byte-array methods return their output instead, and Reset
/// clears the cipher for reuse.
/// </summary>
internal interface ISymmetricCipher
{
    string GetAlgorithmName();

    void Initialize(bool forEncryption, CipherParameters parameters);

    int GetBlockSize();

    int GetOutputSize(int length);

    int GetUpdateSize(int length);

    byte[] ProcessBytes(byte[] input);

    byte[] ProcessBytesRange(byte[] input, int offset, int length);

    int ProcessBlock(byte[] input, byte[] output, int outputOffset);

    int ProcessBlockRange(byte[] input, int inputOffset, int length, byte[] output, int outputOffset);

    byte[] FinishBlock();

    byte[] FinishBytes(byte[] input);

    byte[] FinishBytesRange(byte[] input, int offset, int length);

    int UpdateFromOffset(byte[] output, int outputOffset);

    int EncryptBlock(byte[] input, byte[] output, int outputOffset);

    int TransformRange(byte[] input, int inputOffset, int length, byte[] output, int outputOffset);

    void Reset();
}
