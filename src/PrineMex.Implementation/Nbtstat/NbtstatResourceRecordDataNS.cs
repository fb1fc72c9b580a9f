/*
 * Reads and rebuilds a record payload made of two NbtstatName values stored back to back. The
 * constructor passes its index by ref to each NbtstatName, so the second name is read from where
 * the first one ended. Serialize writes them in that same order, and the len argument is not read.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace PrineMex.Nbtstat
{
	public class NbtstatResourceRecordDataNS : NbtstatResourceRecordData
	{
		#region Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private NbtstatName _nsdName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private NbtstatName _rrName;

		#endregion Fields

		#region Construction

		public NbtstatResourceRecordDataNS(byte[] bytes, int i, short len)
		{
			// The RR name can only be located after the NSD name has consumed its bytes, so these
			// two reads cannot be swapped.
			SetNsdName(new NbtstatName(bytes, ref i));
			SetRrName(new NbtstatName(bytes, ref i));
		}

		#endregion Construction

		#region Properties

		public NbtstatName NsdName
		{
			get
			{
				return this._nsdName;
			}
		}

		private void SetNsdName(NbtstatName a)
		{
			this._nsdName = a;
		}

		public NbtstatName RrName
		{
			get
			{
				return this._rrName;
			}
		}

		private void SetRrName(NbtstatName a)
		{
			this._rrName = a;
		}

		#endregion Properties

		#region Methods

		public override byte[] Serialize()
		{
			var data = new List<byte>();

			data.AddRange(NsdName.Serialize());
			data.AddRange(RrName.Serialize());

			return data.ToArray();
		}

		#endregion Methods
	}
}
