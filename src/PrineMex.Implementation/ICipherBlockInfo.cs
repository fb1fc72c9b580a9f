/// <summary>
/// Reports block sizes and runs a final transform between buffer ranges.
/// </summary>
internal interface ICipherBlockInfo
{
    int GetInputBlockSize();

    int GetOutputBlockSize();

    int TransformFinal(byte[] input, int inputOffset, int length, byte[] output, int outputOffset);
}
