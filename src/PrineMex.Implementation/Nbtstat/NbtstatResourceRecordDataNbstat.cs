/*
 * Parses and rebuilds a status payload laid out as a one-byte count, that many 18-byte
 * NbtstatNodeName entries, then a fixed 46-byte statistics block. The block holds a 6-byte unit
 * ID, two single bytes, fifteen shorts and two ints, all multi-byte values big-endian. The
 * constructor checks bounds as it reads: it stops the name list when the buffer runs out and
 * leaves every statistic at zero when the block does not fit. Serialize writes the same layout in
 * the same order, and the len argument is not read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace PrineMex.Nbtstat
{
	using PrineMex = global::PrineMex;
	public class NbtstatResourceRecordDataNbstat : NbtstatResourceRecordData
	{
		#region Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private NbtstatNodeName[] _nodeNames;

		public byte[] UniqueUnitID;

		public byte Jumpers;

		public byte TestResult;

		public short VersionNumber;

		public short PeriodOfStatistics;

		public short NumberOfCrcs;

		public short NumberAlignmentErrors;

		public short NumberOfCollisions;

		public short NumberSendAborts;

		public int NumberGoodSends;

		public int NumberGoodReceives;

		public short NumberRetransmits;

		public short NumberNoResourceConditions;

		public short NumberFreeCommandBlocks;

		public short TotalNumberCommandBlocks;

		public short MaxTotalNumberCommandBlocks;

		public short NumberPendingSessions;

		public short MaxNumberPendingSessions;

		public short MaxTotalSessionsPossible;

		public short SessionDataPacketSize;

		#endregion Fields

		#region Construction

		public NbtstatResourceRecordDataNbstat(byte[] bytes, int i, short len)
		{
			// 46 = 6 (unit ID) + 1 + 1 + 15 shorts × 2 + 2 ints × 4; the whole block must fit, or
			// none of it is read.
			const int statisticsLength = 46;
			List<NbtstatNodeName> nodeNames = new List<NbtstatNodeName>();
			// An index outside the buffer gives a count of zero instead of throwing, so no names
			// are read.
			byte count = i >= 0 && i < bytes.Length ? bytes[i] : (byte)0;
			i++;
			// Each entry takes 18 bytes, and the loop also stops once a full entry no longer fits,
			// so a truncated buffer yields fewer names than count. Example: count 2 at i = 10
			// reads names at 11 and 29 and leaves i at 47.
			for (int x = 0; x < count && i >= 0 && i + 18 <= bytes.Length; x++)
			{
				nodeNames.Add(new NbtstatNodeName(bytes, i));
				i += 18;
			}
			SetNodeNames(nodeNames.ToArray());
			// Allocated before the length check so UniqueUnitID is never null, even when the
			// statistics are skipped.
			UniqueUnitID = new byte[6];
			// With fewer than 46 bytes left, every statistic keeps its default of zero.
			if (i < 0 || bytes.Length - i < statisticsLength)
			{
				return;
			}
			Array.Copy(bytes, i, UniqueUnitID, 0, 6);
			i += 6;
			Jumpers = bytes[i];
			i++;
			TestResult = bytes[i];
			i++;
			// Each big-endian read is followed by advancing i by that field's width, so the order
			// of these steps fixes the layout.
			VersionNumber = PrineMex.Utilities.Converters.BigEndianBitConverter.ToShort(bytes, i);
			i += 2;
			PeriodOfStatistics = PrineMex.Utilities.Converters.BigEndianBitConverter.ToShort(bytes, i);
			i += 2;
			NumberOfCrcs = PrineMex.Utilities.Converters.BigEndianBitConverter.ToShort(bytes, i);
			i += 2;
			NumberAlignmentErrors = PrineMex.Utilities.Converters.BigEndianBitConverter.ToShort(bytes, i);
			i += 2;
			NumberOfCollisions = PrineMex.Utilities.Converters.BigEndianBitConverter.ToShort(bytes, i);
			i += 2;
			NumberSendAborts = PrineMex.Utilities.Converters.BigEndianBitConverter.ToShort(bytes, i);
			i += 2;
			// The two counters read here are 4-byte ints, the only fields wider than two bytes.
			NumberGoodSends = PrineMex.Utilities.Converters.BigEndianBitConverter.ToInt(bytes, i);
			i += 4;
			NumberGoodReceives = PrineMex.Utilities.Converters.BigEndianBitConverter.ToInt(bytes, i);
			i += 4;
			NumberRetransmits = PrineMex.Utilities.Converters.BigEndianBitConverter.ToShort(bytes, i);
			i += 2;
			NumberNoResourceConditions = PrineMex.Utilities.Converters.BigEndianBitConverter.ToShort(bytes, i);
			i += 2;
			NumberFreeCommandBlocks = PrineMex.Utilities.Converters.BigEndianBitConverter.ToShort(bytes, i);
			i += 2;
			TotalNumberCommandBlocks = PrineMex.Utilities.Converters.BigEndianBitConverter.ToShort(bytes, i);
			i += 2;
			MaxTotalNumberCommandBlocks = PrineMex.Utilities.Converters.BigEndianBitConverter.ToShort(bytes, i);
			i += 2;
			NumberPendingSessions = PrineMex.Utilities.Converters.BigEndianBitConverter.ToShort(bytes, i);
			i += 2;
			MaxNumberPendingSessions = PrineMex.Utilities.Converters.BigEndianBitConverter.ToShort(bytes, i);
			i += 2;
			MaxTotalSessionsPossible = PrineMex.Utilities.Converters.BigEndianBitConverter.ToShort(bytes, i);
			i += 2;
			SessionDataPacketSize = PrineMex.Utilities.Converters.BigEndianBitConverter.ToShort(bytes, i);
			i += 2;
		}

		#endregion Construction

		#region Properties

		public NbtstatNodeName[] NodeNames
		{
			get
			{
				return this._nodeNames;
			}
		}

		private void SetNodeNames(NbtstatNodeName[] a)
		{
			this._nodeNames = a;
		}

		#endregion Properties

		#region Methods

		public override byte[] Serialize()
		{
			List<byte> data = new List<byte>();

			// The count is written as a single byte, matching the single count byte the
			// constructor reads.
			data.Add((byte)NodeNames.Length);
			foreach (var nodeName in NodeNames)
			{
				data.AddRange(nodeName.Serialize());
			}
			// Always emits exactly six bytes: a shorter UniqueUnitID is padded with zeros and any
			// extra bytes are dropped.
			for (int i = 0; i < 6; i++)
			{
				if (i < UniqueUnitID.Length)
				{
					data.Add(UniqueUnitID[i]);
				}
				else
				{
					data.Add(0);
				}
			}
			data.Add(Jumpers);
			data.Add(TestResult);
			// Fields follow the constructor's read order and byte order, so this block is always
			// 46 bytes long.
			data.AddRange(PrineMex.Utilities.Converters.BigEndianBitConverter.GetBytes(VersionNumber));
			data.AddRange(PrineMex.Utilities.Converters.BigEndianBitConverter.GetBytes(PeriodOfStatistics));
			data.AddRange(PrineMex.Utilities.Converters.BigEndianBitConverter.GetBytes(NumberOfCrcs));
			data.AddRange(PrineMex.Utilities.Converters.BigEndianBitConverter.GetBytes(NumberAlignmentErrors));
			data.AddRange(PrineMex.Utilities.Converters.BigEndianBitConverter.GetBytes(NumberOfCollisions));
			data.AddRange(PrineMex.Utilities.Converters.BigEndianBitConverter.GetBytes(NumberSendAborts));
			data.AddRange(PrineMex.Utilities.Converters.BigEndianBitConverter.GetBytes(NumberGoodSends));
			data.AddRange(PrineMex.Utilities.Converters.BigEndianBitConverter.GetBytes(NumberGoodReceives));
			data.AddRange(PrineMex.Utilities.Converters.BigEndianBitConverter.GetBytes(NumberRetransmits));
			data.AddRange(PrineMex.Utilities.Converters.BigEndianBitConverter.GetBytes(NumberNoResourceConditions));
			data.AddRange(PrineMex.Utilities.Converters.BigEndianBitConverter.GetBytes(NumberFreeCommandBlocks));
			data.AddRange(PrineMex.Utilities.Converters.BigEndianBitConverter.GetBytes(TotalNumberCommandBlocks));
			data.AddRange(PrineMex.Utilities.Converters.BigEndianBitConverter.GetBytes(MaxTotalNumberCommandBlocks));
			data.AddRange(PrineMex.Utilities.Converters.BigEndianBitConverter.GetBytes(NumberPendingSessions));
			data.AddRange(PrineMex.Utilities.Converters.BigEndianBitConverter.GetBytes(MaxNumberPendingSessions));
			data.AddRange(PrineMex.Utilities.Converters.BigEndianBitConverter.GetBytes(MaxTotalSessionsPossible));
			data.AddRange(PrineMex.Utilities.Converters.BigEndianBitConverter.GetBytes(SessionDataPacketSize));
			return data.ToArray();
		}

		#endregion Methods
	}
}
