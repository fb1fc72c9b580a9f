/*
 * Keeps a record payload as raw bytes, and Serialize returns that same array, so changing the
 * returned array changes the record.
 */
using System;
using System.Diagnostics;

namespace PrineMex.Nbtstat
{
	public class NbtstatResourceRecordDataNull : NbtstatResourceRecordData
	{
		#region Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly byte[] _data;

		#endregion Fields

		#region Construction

		public NbtstatResourceRecordDataNull(byte[] bytes, int i, short len)
		{
			// Clamps to what the buffer holds. For example, len 10 at i 15 in 20 bytes copies 5
			// bytes, while a negative i or len copies nothing.
			int length = i < 0 ? 0 : Math.Max(0, Math.Min((int)len, bytes.Length - i));
			_data = new byte[length];
			for (int x = 0; x < length; x++)
				Data[x] = bytes[i + x];
		}

		#endregion Construction

		#region Properties

		public byte[] Data
		{
			get
			{
				return this._data;
			}
		}

		#endregion Properties

		#region Methods

		public override byte[] Serialize()
		{
			return Data;
		}

		#endregion Methods
	}
}
