/*
 * Maps integer ids to strings, answering from a lock-guarded dictionary cache and otherwise
 * producing the value through Decrypt. The static constructor builds the cache, sets the
 * Initialized flag in mode and adjusts seed before any lookup. Decompress expands a flag-driven
 * stream of literal bytes and back-references into a buffer of preset length.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Data.Common;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.IO;

internal static partial class StringTable
{
	private static int state;

	private static int seed;

	private static Mode mode;

	private static byte[] assemblyToken;

	private static short keyLength;

	private static int key;

	private static Dictionary<int, string> cache;

	private static byte[] resourceKey;

	private static ResourceReader reader;

	[MethodImpl(MethodImplOptions.NoInlining)]
	static StringTable()
	{
		int mask;
		int baseValue = 191737337;
		mask = (-1816943780 ^ baseValue);
		StringTable.cache = new Dictionary<int, string>(baseValue + -1922012077 - mask);
		StringTable.mode |= Mode.Initialized;
		StringTable.seed += -~~-~-~-~((201394968 - baseValue) ^ mask);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static string Get(int id)
	{
		Dictionary<int, string> sync;
		string result;
		// The lock covers both the cache check and Decrypt, so concurrent callers take turns.
		lock ((sync = StringTable.cache))
		{
			string text;
			if (StringTable.cache.TryGetValue(id, out text))
			{
				result = text;
			}
			else
			{
				result = StringTable.Decrypt(id, true);
			}
		}
		return result;
	}

	private static AssemblyName GetAssemblyName(Assembly assembly)
	{
		AssemblyName result;
		try
		{
			result = assembly.GetName();
		}
		catch
		{
			// When GetName throws, the name is parsed from the full display name instead.
			result = new AssemblyName(assembly.FullName);
		}
		return result;
	}

	private static byte[] GetPublicKeyToken(AssemblyName assemblyName)
	{
		byte[] publicKeyToken = assemblyName.GetPublicKeyToken();
		// An empty token becomes null, so callers test only for null.
		if (publicKeyToken != null && publicKeyToken.Length == 0)
		{
			publicKeyToken = null;
		}
		return publicKeyToken;
	}

	private static void Decompress(byte[] encryptedBytes, int encryptedIndex, byte[] decryptedBytes)
	{
		int num = 0;
		int i = 128;
		int num4 = 0;
		int num5 = 0;
		int num6 = 0;
		int num7 = decryptedBytes.Length;
		while (num < num7)
		{
			int num3;
			// Each flag byte drives eight steps, lowest bit first; starting i at 128 makes the
			// first step read a flag byte.
			if ((i = (i << 1) % 256) == 0)
			{
				i++;
				num5 = (int)((long)encryptedBytes[encryptedIndex++]);
			}
			if ((num5 & i) != 0)
			{
				// Set bit means a two-byte back-reference: bytes 0x08,0x05 give length (8>>2)+3 =
				// 5 and distance ((8<<8)+5)&1023 = 5.
				num3 = (int)(encryptedBytes[encryptedIndex] >> 2) + 3;
				num6 = (((int)encryptedBytes[encryptedIndex] << 8) + (int)encryptedBytes[encryptedIndex + 1] & 1023);
				encryptedIndex += 2;
				num4 = num - num6;
				// A distance reaching before the output start ends decoding.
				if (num4 < 0)
				{
					break;
				}
				while (--num3 >= 0)
				{
					if (num >= num7)
					{
						break;
					}
					decryptedBytes[num++] = decryptedBytes[num4++];
				}
			}
			else
			{
				decryptedBytes[num++] = encryptedBytes[encryptedIndex++];
			}
		}
	}

	private sealed class ResourceReader
	{
		private Stream stream;

		private byte[] buffer;
		public ResourceReader(Stream stream)
		{
			this.stream = stream;
			this.buffer = new byte[4];
		}
	}
}
