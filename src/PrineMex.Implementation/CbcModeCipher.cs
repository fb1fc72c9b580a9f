using System;

/// <summary>
///     Implements Cipher Block Chaining mode on top of an underlying block cipher.
/// </summary>
internal sealed class CbcModeCipher : ICipherStream
{
    private readonly byte[] iv;

    /// <summary>
    /// Chaining value: the previous ciphertext block, starting as the IV after Reset.
    /// </summary>
    private byte[] cbcV;

    /// <summary>
    /// Decryption stores the incoming ciphertext here before it is consumed; it is swapped with
    /// cbcV after each block.
    /// </summary>
    private byte[] cbcNextV;

    private readonly int blockSize;

    private readonly ICipherStream cipher;

    private bool encrypting;

    /// <summary>
    ///     Class constructor.
    /// </summary>
    /// <param name="cipher"></param>
    public CbcModeCipher(ICipherStream cipher)
    {
        this.cipher = cipher;
        blockSize = cipher.GetBufferSize();
        iv = new byte[blockSize];
        cbcV = new byte[blockSize];
        cbcNextV = new byte[blockSize];
    }

    /// <summary>
    ///     Gets the underlying cipher.
    /// </summary>
    /// <returns>The underlying cipher.</returns>
    public ICipherStream GetInnerCipher()
    {
        return cipher;
    }

    /// <summary>
    ///     Initialise the cipher.
    /// </summary>
    /// <remarks>
    ///     When the parameters carry an IV it is stored for chaining and
    ///     the inner parameters are passed on to the underlying cipher.
    /// </remarks>
    /// <param name="forEncryption">initialise for encryption if true, for
    ///     decryption if false.</param>
    /// <param name="param">the key and other data required by the cipher.</param>
    /// <exception cref="T:System.ArgumentException">
    ///     if the IV length differs from the block size.
    /// </exception>
    public void Initialize(bool forEncryption, CipherParameters param)
    {
        encrypting = forEncryption;

        // Without IV parameters the previously stored IV, initially all zero bytes, is kept and
        // the parameters go to the inner cipher unchanged.
        if (param is ParametersWithIV ivParam)
        {
            var newIv = ivParam.GetIV();

            if (newIv.Length != blockSize)
                throw new ArgumentException("initialisation vector must be the same length as block size");

            Array.Copy(newIv, 0, iv, 0, newIv.Length);
            param = ivParam.GetParameters();
        }

        // Reset must run after the IV copy so cbcV starts from the new IV.
        Reset();
        cipher.Initialize(encrypting, param);
    }

    /// <summary>
    ///     return the underlying algorithm name with the mode appended.
    /// </summary>
    public string GetName()
    {
        return cipher.GetName() + "/CBC";
    }

    /// <summary>
    ///     Always false for this mode.
    /// </summary>
    public bool IsReady()
    {
        return false;
    }

    /// <summary>
    ///     return the cipher's block size.
    /// </summary>
    public int GetBufferSize()
    {
        return cipher.GetBufferSize();
    }

    /// <summary>
    ///     Process one block of input.
    /// </summary>
    public int TransformBlock(byte[] inBuf, int inOff, byte[] outBuf, int outOff)
    {
        // One call handles exactly one block of GetBufferSize bytes in the direction chosen by
        // Init.
        if (encrypting)
            return EncryptBlock(inBuf, inOff, outBuf, outOff);

        return DecryptBlock(inBuf, inOff, outBuf, outOff);
    }

    /// <summary>
    ///     reset the cipher to the same state as it was after the last init (if there was one).
    /// </summary>
    public void Reset()
    {
        // Restores the chain to the IV, so a new message after Reset starts chaining afresh.
        Array.Copy(iv, 0, cbcV, 0, iv.Length);
        Array.Clear(cbcNextV, 0, cbcNextV.Length);
        cipher.Reset();
    }

    /// <summary>
    ///     Do the appropriate chaining step for CBC mode encryption.
    /// </summary>
    /// <param name="inBuf">the array containing the data to be encrypted.</param>
    /// <param name="inOff">offset into the in array the data starts at.</param>
    /// <param name="outBuf">the array the encrypted data will be copied into.</param>
    /// <param name="outOff">the offset into the out array the output will start at.</param>
    /// <returns>the number of bytes processed and produced.</returns>
    /// <exception cref="CipherException"> if there isn't enough data in the input buffer.
    /// </exception>
    private int EncryptBlock(byte[] inBuf, int inOff, byte[] outBuf, int outOff)
    {
        if (inOff + blockSize > inBuf.Length)
            throw new CipherException("input buffer too short");

        // XORs the plaintext into the chaining value in place; cbcV then holds the input to the
        // block cipher.
        for (var i = 0; i < blockSize; i++)
            cbcV[i] ^= inBuf[inOff + i];

        var result = cipher.TransformBlock(cbcV, 0, outBuf, outOff);
        // The ciphertext just written becomes the chaining value for the next block.
        Array.Copy(outBuf, outOff, cbcV, 0, cbcV.Length);

        return result;
    }

    /// <summary>
    ///     Do the appropriate chaining step for CBC mode decryption.
    /// </summary>
    /// <param name="inBuf">the array containing the data to be decrypted.</param>
    /// <param name="inOff">offset into the in array the data starts at.</param>
    /// <param name="outBuf">the array the decrypted data will be copied into.</param>
    /// <param name="outOff">the offset into the out array the output will start at.</param>
    /// <returns>the number of bytes processed and produced.</returns>
    /// <exception cref="CipherException"> if there isn't enough data in the input buffer.
    /// </exception>
    private int DecryptBlock(byte[] inBuf, int inOff, byte[] outBuf, int outOff)
    {
        // Only the input is checked; the output buffer must also hold a full block at outOff.
        if (inOff + blockSize > inBuf.Length)
            throw new CipherException("input buffer too short");

        // Copied before the transform so decryption still works when inBuf and outBuf are the same
        // array.
        Array.Copy(inBuf, inOff, cbcNextV, 0, blockSize);
        var result = cipher.TransformBlock(inBuf, inOff, outBuf, outOff);

        for (var i = 0; i < blockSize; i++)
            outBuf[outOff + i] ^= cbcV[i];

        // Swapping buffers avoids a copy: the saved ciphertext becomes the next chaining value,
        // and the old buffer is reused next time.
        var previousV = cbcV;
        cbcV = cbcNextV;
        cbcNextV = previousV;

        return result;
    }
}
