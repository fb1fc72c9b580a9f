/// <summary>
/// Applies and checks PKCS#7 padding: ReadBytes fills a block from offset with the pad count, and
/// ReadAllBytes verifies the trailing pad bytes and returns their count.
/// </summary>
internal sealed class Pkcs7Padding : IStreamReader
{
	public Pkcs7Padding()
	{
	}

	public void Open()
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string GetSourceName()
	{
		return "PKCS7";
	}

	public int ReadBytes(byte[] data, int offset)
	{
		// Length 16, offset 13 fills three bytes of 3.
		byte b = (byte)(data.Length - offset);
		while (offset < data.Length)
		{
			data[offset] = b;
			offset++;
		}
		return b;
	}

	public int ReadAllBytes(byte[] data)
	{
		int padCount = data[data.Length - 1];
		if (padCount < 1 || padCount > data.Length)
		{
			throw new PaddingException("pad block corrupted");
		}
		for (int i = 1; i <= padCount; i++)
		{
			if (data[data.Length - i] != padCount)
			{
				throw new PaddingException("pad block corrupted");
			}
		}
		return padCount;
	}
}
