/*
 * Builds, serializes and parses NetBIOS name service messages, and uses them to ask one host for
 * its node status over UDP port 137. NbtstatProbe.NetbiosProbe gets a request from
 * NbtstatMessage.CreateNodeStatusRequest, sends the bytes from Serialize, and parses the reply
 * with the byte-array constructor of NbtstatMessage. Parsing shares a single offset, passed by ref
 * from the message to its questions, resource records and names, so each part starts where the
 * previous one ended. Record payloads are instead given a start offset and a length and leave that
 * offset alone. From the parsed answer records, the probe picks a computer name, a domain name and
 * a MAC address into an NbtstatProbeResult.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;

using PrineMex.Utilities.Converters;


namespace PrineMex.Nbtstat
{

    // References: http://www.faqs.org/rfcs/rfc1035.html



    // ****        MESSAGE       ****

    public class NbtstatMessage
    {
        /// <summary>
        /// Each backing field here is hidden from the debugger's variable view, so only the
        /// matching properties show up while stepping through.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Int16 _transactionID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly OperationType _OperationCode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _Response;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _Broadcast;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _RecursionAvailable;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _RecursionDesired;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _Truncation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _AuthoritativeAnswer;
        /// <summary>
        /// This is the only header field that can change after construction, through the
        /// ResultCodes setter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _ResultCodes;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NbtstatQuestion[] _QuestionsEntries;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NbtstatResourceRecord[] _AnswerResourceRecords;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NbtstatResourceRecord[] _AuthorityResourceRecords;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NbtstatResourceRecord[] _AdditionalResourceRecords;

        /// <summary>
        /// This message can be parsed back from any array of bytes
        /// <paramref name="bytes" /> containing the data sent or received.</summary>
        public NbtstatMessage(byte[] bytes)
        {
            // i is the read offset into bytes. The question and record constructors advance it by
            // ref, so the order of the parsing steps below matters.
            int i = 0;

            // The fixed header is 12 bytes: a 2-byte big-endian transaction ID, two flag bytes and
            // four 2-byte section counts. Input shorter than that fails with an index exception
            // when the counts are read.
            _transactionID = BigEndianBitConverter.ToShort(bytes, i);
            i += 2;
            // First half of flags
            byte b = bytes[i];
            i++;

            // Second half of flags
            byte c = bytes[i];
            i++;


            // Interpretation of the flags

            // Response (R) – Indicates the frame is either a request or response 
            // Operation (OP) – Indicates operation code for frame 
            // 1111 – Reserved 

            // Authoritative Answer (AA) – Valid in a response and specifies that the responding 
            //                             node is an authority for 
            // the domain name in question section 

            // Truncation (TC) – When set this bit indicates that this frame was truncated 
            // Recursion Desired (RD) – This bit directs the name server to pursue the query 
            //                          recursively

            _Response = ((b & 0x80) != 0);
            // Bits 6 to 3 of the first flag byte hold the opcode. For b = 0x28: 0x28 & 0x78 =
            // 0x28, and shifting right by 3 gives 5, which is Registration. Numbers without a
            // named member, such as 1, are kept as plain enum values.
            _OperationCode = (OperationType)((byte)((b & 0x78) >> 3));
            _AuthoritativeAnswer = ((b & 0x04) != 0);
            _Truncation = ((b & 0x02) != 0);
            _RecursionDesired = ((b & 0x01) != 0);

            // Recursion Available (RA) – Set in a response to indicate if recursive queries are supported 
            // Reserved – Set to zero in requests and responses 
            // Broadcast (B) – This bit is set if the frame was sent as a broadcast 
            // Reply Code (RCODE) – 0 is no error, 1 indicates a format error, 2 indicates an internal 
            //                      processing error 
            //                      3 indicates the name does not exist - ONLY issued by an authoritative name server 
            //                      4 indicates the name sen is unable to process this request type 
            //                      5 indicates the name server refuses to answer this request 
            _RecursionAvailable = ((c & 0x80) != 0);
            // For c = 0x93: RecursionAvailable is true (0x80), Broadcast is true (0x10), and the
            // result code is 0x93 & 0x07 = 3.
            _Broadcast = ((c & 0x10) != 0);
            // Only the low three bits are kept, and the Serialize method masks the same way, so a
            // value of 9 set through the setter goes out as 1.
            _ResultCodes = (byte)(c & 0x07);

            // *********************************************

            // Number of entries in the QuestionsEntries section 
            UInt16 QDcount = (UInt16)((bytes[i] << 8) + bytes[i + 1]);

            // Each count is two bytes read high byte first, so 0x00 0x02 gives 2.
            i += 2;

            // Number of entries in the AnswerResourceRecords section 
            UInt16 ANcount = (UInt16)((bytes[i] << 8) + bytes[i + 1]);

            i += 2;

            // Number of entries in the AuthorityResourceRecords section 
            UInt16 NScount = (UInt16)((bytes[i] << 8) + bytes[i + 1]);

            i += 2;

            // Number of entries in the AdditionalResourceRecords section 
            UInt16 ARcount = (UInt16)((bytes[i] << 8) + bytes[i + 1]);

            i += 2;


            // The arrays are sized from the header counts. Questions are then read before answers,
            // in wire order, with each constructor leaving i on the first byte of the next entry.
            _QuestionsEntries = new NbtstatQuestion[QDcount];

            for (int j = 0; j < QDcount; j++)
                QuestionsEntries[j] = new NbtstatQuestion(bytes, ref i);

            _AnswerResourceRecords = new NbtstatResourceRecord[ANcount];
            for (int j = 0; j < ANcount; j++)
                AnswerResourceRecords[j] = new NbtstatResourceRecord(bytes, ref i);

            // These two arrays are only sized from their counts. Their records are not read, so
            // every element stays null and i does not move past them.
            _AuthorityResourceRecords = new NbtstatResourceRecord[NScount];
            _AdditionalResourceRecords = new NbtstatResourceRecord[ARcount];
        }


        /// <summary>
        /// This constructor creates a message based on the values received in parameters.
        /// It provides all the valid nbtstat required fields.</summary>
        /// 
        /// <param name="transactionID">A 16 bits number used for a request and which identifies the response associated</param>
        /// <param name="Response">Indicates the frame is either a request or response </param>
        /// <param name="OperationCode">Indicates operation code for frame</param>
        /// <param name="AuthoritativeAnswer">Valid in a response and specifies that the responding
        /// node is an authority for the name</param>
        /// <param name="Truncation">When set this bit indicates that this frame was truncated</param>
        /// <param name="RecursionDesired">This bit directs the question to be pursued recursively</param>
        /// <param name="RecursionAvailable">Set in a response to indicate if recursive queries are
        /// supported</param>
        /// <param name="Broadcast">This bit is set if the frame was sent as a broadcast</param>
        /// <param name="ResultCodes">Reply Code, 0 is no error, 1 indicates a format error, 2
        /// indicates an internal processing error 3 indicates the name does not exist - 
        /// ONLY issued by an authoritative name server 4 indicates the name sent is unable to 
        /// process this request type 5 indicates the name server refuses to answer this request</param>

        public NbtstatMessage(short transactionID, bool response, OperationType operationCode,
                              bool authoritativeAnswer, bool truncation, bool recursionDesired,
                              bool recursionAvailable, bool broadcast, byte resultCodes,
                              NbtstatQuestion[] questionsEntries,
                              NbtstatResourceRecord[] answerResourceRecords,
                              NbtstatResourceRecord[] authorityResourceRecords,
                              NbtstatResourceRecord[] additionalResourceRecords
            )
        {
            // The arrays are stored as given, so a caller's later changes show through the
            // properties. Serialize reads .Length on all four arrays, so none may be null.
            this._transactionID = transactionID;
            this._Response = response;
            this._OperationCode = operationCode;
            this._AuthoritativeAnswer = authoritativeAnswer;
            this._Truncation = truncation;
            this._RecursionDesired = recursionDesired;
            this._RecursionAvailable = recursionAvailable;
            this._Broadcast = broadcast;
            this._ResultCodes = resultCodes;

            this._QuestionsEntries = questionsEntries;

            this._AnswerResourceRecords = answerResourceRecords;
            this._AuthorityResourceRecords = authorityResourceRecords;
            this._AdditionalResourceRecords = additionalResourceRecords;

            // everything via the constructor parameters, so no logic
        }


        public short TransactionID
        {
            get { return _transactionID; }
        }

        public OperationType OperationCode
        {
            get { return _OperationCode; }
        }

        public bool Response
        {
            get { return _Response; }
        }

        public bool Broadcast
        {
            get { return _Broadcast; }
        }

        public bool RecursionAvailable
        {
            get { return _RecursionAvailable; }
        }

        public bool RecursionDesired
        {
            get { return _RecursionDesired; }
        }

        public bool Truncation
        {
            get { return _Truncation; }
        }

        public bool AuthoritativeAnswer
        {
            get { return _AuthoritativeAnswer; }
        }

        public byte ResultCodes
        {
            get { return _ResultCodes; }
            set { _ResultCodes = value; }
        }

        public NbtstatQuestion[] QuestionsEntries
        {
            get { return _QuestionsEntries; }
        }

        public NbtstatResourceRecord[] AnswerResourceRecords
        {
            get { return _AnswerResourceRecords; }
        }

        public NbtstatResourceRecord[] AuthorityResourceRecords
        {
            get { return _AuthorityResourceRecords; }
        }

        public NbtstatResourceRecord[] AdditionalResourceRecords
        {
            get { return _AdditionalResourceRecords; }
        }

        /// <summary>
        /// The opcode is a 4-bit field, so only values 0 to 15 survive the shift and mask in
        /// Serialize.
        /// </summary>
        public enum OperationType : byte
        {
            Query = 0,

            Registration = 5,
            Release = 6,
            WACK = 7,
            Refresh = 8
        }

        // Useful for UDP
        public byte[] Serialize()
        {
            // Bytes are written in the same order the parsing constructor reads them: the 12-byte
            // header, then the four sections.
            List<byte> a = new List<byte>();

            // Transaction ID
            a.AddRange(BigEndianBitConverter.GetBytes(TransactionID));

            // First half of flags
            byte firstFlags = 0;
            // Example: Refresh (8) shifted left by 3 gives 0x40. With Response set, the byte
            // becomes 0xC0.
            firstFlags |= (byte)(((byte)OperationCode << 3) & 0x78);
            if (Response) firstFlags |= 0x80;
            if (AuthoritativeAnswer) firstFlags |= 0x04;
            if (Truncation) firstFlags |= 0x02;
            if (RecursionDesired) firstFlags |= 0x01;

            // Second half of flags
            byte secondFlags = 0;
            secondFlags |= (byte)(ResultCodes & 0x07);
            if (RecursionAvailable) secondFlags |= 0x80;
            if (Broadcast) secondFlags |= 0x10;

            // DNS Header
            a.Add(firstFlags);
            a.Add(secondFlags);

            // Counts come from the array lengths and are written high byte first, so one question
            // gives 0x00 0x01.
            UInt16 s;
            s = (UInt16)QuestionsEntries.Length;
            a.Add((byte)(s >> 8));
            a.Add((byte)(s & 0x00FF));

            s = (UInt16)AnswerResourceRecords.Length;
            a.Add((byte)(s >> 8));
            a.Add((byte)(s & 0x00FF));

            s = (UInt16)AuthorityResourceRecords.Length;
            a.Add((byte)(s >> 8));
            a.Add((byte)(s & 0x00FF));

            s = (UInt16)AdditionalResourceRecords.Length;
            a.Add((byte)(s >> 8));
            a.Add((byte)(s & 0x00FF));

            // Each part serializes itself, so the message length is just the header plus the sum
            // of those byte arrays.
            foreach (NbtstatQuestion question in QuestionsEntries)
                a.AddRange(question.Serialize());

            foreach (NbtstatResourceRecord record in AnswerResourceRecords)
                a.AddRange(record.Serialize());

            foreach (NbtstatResourceRecord record in AuthorityResourceRecords)
                a.AddRange(record.Serialize());

            foreach (NbtstatResourceRecord record in AdditionalResourceRecords)
                a.AddRange(record.Serialize());

            return a.ToArray();
        }

        /// <summary>
        /// Builds a plain node status query. For the name "*", if each padded character becomes one
        /// byte, this is the 12-byte header, a 34-byte encoded name and 4 bytes of type and class,
        /// giving 50 bytes in all.
        /// </summary>
        public static NbtstatMessage CreateNodeStatusRequest(string name)
        {
            // A new Random is created on each call. Two random bytes are read big-endian to give
            // the transaction ID.
            Random b = new Random();

            byte[] randData = new byte[2];
            b.NextBytes(randData);
            Int16 randId = BigEndianBitConverter.ToShort(randData, 0);

            // With every flag false and result code 0, both flag bytes are zero. The empty,
            // non-null record arrays give zero counts and keep Serialize from failing on .Length.
            return new NbtstatMessage(randId, false, OperationType.Query, false,

                                  false, false, false, false, 0,

                                  new NbtstatQuestion[] {
                                                        new NbtstatQuestion(NbtstatQuestion.QuestionType.NBSTAT, name)
                                                    },
                                  new NbtstatResourceRecord[0],

                                  new NbtstatResourceRecord[0],

                                  new NbtstatResourceRecord[0]);
        }
    }



    // ****        NBTSTAQUESTION        ****

    // http://www.faqs.org/rfcs/rfc1002.html
    // http://technet.microsoft.com/en-us/library/cc957927.aspx

    public class NbtstatQuestion
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NbtstatName _Name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly QuestionType _Type;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly QuestionClass _Class;

        /// <summary>
        /// Reads the name, then a 2-byte type and a 2-byte class, and leaves i just past the class
        /// so the next entry starts there.
        /// </summary>
        public NbtstatQuestion(byte[] bytes, ref int i)
        {
            _Name = new NbtstatName(bytes, ref i);
            _Type = (QuestionType)BigEndianBitConverter.ToShort(bytes, i);
            i += 2;
            _Class = (QuestionClass)BigEndianBitConverter.ToShort(bytes, i);
            i += 2;
        }


        /// <summary>
        /// Questions built this way always use class IN. The name string is split into labels by
        /// NbtstatName.
        /// </summary>
        public NbtstatQuestion(QuestionType type, string name)
        {
            _Type = type;
            _Name = new NbtstatName(name);
            _Class = QuestionClass.IN;
        }


        public NbtstatName Name
        {
            get { return _Name; }
        }

        public QuestionType Type
        {
            get { return _Type; }
        }

        public QuestionClass Class
        {
            get { return _Class; }
        }

        public byte[] Serialize()
        {
            List<byte> l = new List<byte>();
            l.AddRange(Name.Serialize());
            // Type and class are written as big-endian 16-bit values, so NBSTAT becomes 0x00 0x21
            // and IN becomes 0x00 0x01.
            l.AddRange(BigEndianBitConverter.GetBytes((Int16)Type));
            l.AddRange(BigEndianBitConverter.GetBytes((Int16)Class));
            return l.ToArray();
        }


        /// <summary>
        /// These type codes equal the NB and NBSTAT members of ResourceRecordType, so a question
        /// and its answer record carry the same number.
        /// </summary>
        public enum QuestionType : short
        {
            // Values defined in the RFCs
            NB = 0x0020,

            NBSTAT = 0x0021
        }

        public enum QuestionClass : short
        {
            IN = 0x0001
        }
    }




    // ****        NBTSTATNAME        ****

    // http://www.faqs.org/rfcs/rfc1002.html
    // http://technet.microsoft.com/en-us/library/cc957849.aspx

    public class NbtstatName
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly String[] labels;

        /// <summary>
        /// Splits on dots: "*" gives one label, and "HOST.example" gives two, of which only the
        /// first is nibble-encoded by Serialize.
        /// </summary>
        public NbtstatName(string name)
        {
            labels = name.Split('.');
        }

        /// <summary>
        /// The array is kept as given. An empty array serializes to a single zero byte.
        /// </summary>
        public NbtstatName(string[] labels)
        {
            this.labels = labels;
        }

        /// <summary>
        /// Reads length-prefixed labels starting at i until a zero byte, following compression
        /// pointers. On return, i is just past the name as it appears at its starting position.
        /// </summary>
        public NbtstatName(byte[] bytes, ref int i)
        {
            // first is true until a label has been stored. Only that first label is decoded from
            // the NetBIOS nibble form; later labels are read as plain bytes.
            bool first = true;
            // Holds the position right after the first compression pointer, or -1 while no pointer
            // has been seen.
            int end = -1;

            List<String> ls = new List<String>();
            while (true)
            {
                byte s = bytes[i];
                i++;

                // A zero length byte ends the name.
                if (s == 0x00)
                {

                    break;
                }
                else if ((s & 0xC0) == 0xC0)
                {
                    // Extract the offset (to another place in the DNS packet)
                    int pointerOffset = (s & 0x3f) << 8;
                    // When the top two bits are set, the low six bits and the next byte form a
                    // 14-bit offset. For example, 0xC0 0x0C points to offset 12.
                    pointerOffset += bytes[i];
                    i++;

                    // The name continues at the earlier offset; reading resumes after the pointer
                    if (end < 0)
                        end = i;
                    // Only a pointer to an offset before its own first byte is followed. A pointer
                    // at or after that position ends the name with the labels read so far.
                    if (pointerOffset >= i - 2)
                        break;
                    // Jumping with continue skips the line that clears first. So if no label came
                    // before the pointer, the label at the target is still decoded as the first
                    // one.
                    i = pointerOffset;
                    continue;
                }
                else
                {

                    // Extract the label
                    string l = parseLabel(bytes, i, s, first);
                    // The label body starts at i and is s bytes long, and i then moves past it.
                    ls.Add(l);

                    // Continue to the next label
                    i += s;
                }
                first = false;

            }

            // After following a pointer, reading resumes after the two pointer bytes, not after
            // the target name, because the name occupies only those bytes in place.
            if (end >= 0)
                i = end;

            // Return the ready label list
            labels = ls.ToArray();
        }



        public String Name
        {
            // Labels are joined with dots. A decoded first label keeps any padding characters,
            // which is why the probe replaces NULs and trims.
            get { return String.Join(".", labels); }
        }

        /// <summary>
        /// Returns plain text for any label but the first. The first label is decoded as two
        /// encoded bytes per original byte.
        /// </summary>
        private static string parseLabel(byte[] b, int i, int l, bool first)
        {
            if (!first)
                return BigEndianBitConverter.StringFromBytes(b, i, l);

            // Two input bytes make one output byte: 32 encoded bytes give 16, and an odd length
            // leaves the last byte unused.
            byte[] name = new byte[l / 2];

            // Each byte has 0x41 subtracted to give a nibble. For example, 0x43 0x4B gives (2 <<
            // 4) + 10 = 0x2A.
            for (int j = 0; j < name.Length; j++)
                name[j] = (byte)(((b[2 * j + i] - 0x41) << 4) + (b[2 * j + 1 + i] - 0x41));


            return BigEndianBitConverter.StringFromBytes(name);
        }

        /// <summary>
        /// The first label is written nibble-encoded and the rest length-prefixed and raw, followed
        /// by a zero terminator. This is the layout the byte-array constructor reads back.
        /// </summary>
        public byte[] Serialize()
        {
            // No labels serializes as the single terminating zero, which is the empty name.
            if (labels.Length == 0)
                return new byte[] { 0x00 };

            List<byte> l = new List<byte>();

            serializeLabel(labels[0], l);

            for (int i = 1; i < labels.Length; i++)
            {
                byte[] labelBytes = BigEndianBitConverter.BytesFromString(labels[i]);

                // The length prefix is a single byte holding the encoded byte count of the label.
                l.Add((byte)labelBytes.Length);
                l.AddRange(labelBytes);
            }

            l.Add(0x00);

            return l.ToArray();
        }

        // Includes the length
        private static void serializeLabel(string label, List<byte> list)
        {
            // Pad to 16 chars.
            string paddedlabel = label;
            // Short labels are padded with NUL characters up to 16. A label of 16 or more
            // characters is used as it is, without cutting.
            for (int i = paddedlabel.Length; i < 16; i++)
                paddedlabel += "\0";

            byte[] labelBytes = BigEndianBitConverter.BytesFromString(paddedlabel);

            // The length byte is twice the byte count, because each byte becomes two. For 16 bytes
            // it is 32 (0x20).
            list.Add((byte)(labelBytes.Length * 2));

            for (int i = 0; i < labelBytes.Length; i++)
            {
                byte b = labelBytes[i];

                // Each byte is split into its high and low nibbles, and 0x41 is added to each. For
                // example, 0x2A becomes 0x43 0x4B, and a NUL pad byte becomes 0x41 0x41.
                byte b0 = (byte)(b & 0xf0);
                byte b1 = (byte)(b & 0x0f);

                b0 = (byte)(b0 >> 4);

                b0 = (byte)(b0 + 0x41);

                b1 = (byte)(b1 + 0x41);

                list.Add(b0);
                list.Add(b1);
            }
        }
    }



    // ****        NBTSTATRESOURCERECORD        *****

    public class NbtstatResourceRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NbtstatName _Name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ResourceRecordType _Type;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ResourceRecordClass _Class;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int _TTL;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NbtstatResourceRecordData _Data;


        /// <summary>
        /// Reads the name, a 2-byte type, a 2-byte class, a 4-byte TTL and a 2-byte payload length,
        /// then the payload. It leaves i at the next record.
        /// </summary>
        public NbtstatResourceRecord(byte[] bytes, ref int i)
        {
            // Name
            _Name = new NbtstatName(bytes, ref i);

            // Type

            _Type = (ResourceRecordType)BigEndianBitConverter.ToShort(bytes, i);
            i += 2;

            // Class
            _Class = (ResourceRecordClass)BigEndianBitConverter.ToShort(bytes, i);
            i += 2;

            // TTL
            _TTL = BigEndianBitConverter.ToInt(bytes, i);
            i += 4;

            // RDLENGTH
            short RDLENGTH = BigEndianBitConverter.ToShort(bytes, i);
            // From here, i points at the first payload byte. That offset and RDLENGTH are what the
            // payload parsers receive.
            i += 2;

            // RData
            switch (Type)
            {
                // Payload parsers get the offset and the length by value and do not move i. The
                // step after the switch alone advances past the payload.
                case ResourceRecordType.NS: _Data = new NbtstatResourceRecordDataNS(bytes, i, RDLENGTH); break;
                case ResourceRecordType.Null: _Data = new NbtstatResourceRecordDataNull(bytes, i, RDLENGTH); break;
                case ResourceRecordType.NB: _Data = new NbtstatResourceRecordDataNB(bytes, i, RDLENGTH); break;
                case ResourceRecordType.NBSTAT: _Data = new NbtstatResourceRecordDataNbstat(bytes, i, RDLENGTH); break;
                // A records, and any type not listed, leave Data null while their payload bytes
                // are still skipped.
                case ResourceRecordType.A: break; // Message not required.
            }

            // Skipping by RDLENGTH, whatever the type, keeps the next record aligned even when the
            // payload was not decoded.
            i += RDLENGTH;
        }


        public NbtstatName Name
        {
            get { return _Name; }
        }

        public ResourceRecordType Type
        {
            get { return _Type; }
        }

        public ResourceRecordClass Class
        {
            get { return _Class; }
        }

        public int TTL
        {
            get { return _TTL; }
        }

        public NbtstatResourceRecordData Data
        {
            get { return _Data; }
        }

        /// <summary>
        /// Each NetBIOS type here has the same number as its QuestionType counterpart.
        /// </summary>
        public enum ResourceRecordType : short
        {
            A = 0x0001,
            NS = 0x0002,
            Null = 0x000A,
            NB = 0x0020,
            NBSTAT = 0x0021
        }

        public enum ResourceRecordClass : short
        {
            // Values defined in the RFCs
            IN = 0x0001
        }

        /// <summary>
        /// This is the two-bit owner node type field, held in bits 6 and 5 of the address and node
        /// name flag bytes. Value 3 has no member.
        /// </summary>
        public enum OwnerNodeType : byte
        {
            B = 0x00,
            P = 0x01,
            M = 0x02
        }

        /// <summary>
        /// Writes the fields in parse order. The payload length is taken from the serialized
        /// payload, not from a stored value.
        /// </summary>
        public byte[] Serialize()
        {
            List<byte> bytes = new List<byte>();

            bytes.AddRange(Name.Serialize());
            bytes.AddRange(BigEndianBitConverter.GetBytes((Int16)Type));
            bytes.AddRange(BigEndianBitConverter.GetBytes((Int16)Class));
            bytes.AddRange(BigEndianBitConverter.GetBytes(TTL));

            // Data must be set here. A record whose type left Data null throws at this call.
            byte[] dataToBeSent = Data.Serialize();

            bytes.AddRange(BigEndianBitConverter.GetBytes((Int16)dataToBeSent.Length));
            bytes.AddRange(dataToBeSent);

            return bytes.ToArray();
        }
    }

    // ****        NBTSTATRESOURCERECORDDATA        *****

    public abstract class NbtstatResourceRecordData
    {
        /// <summary>
        /// Subclasses are built from a byte array, a payload offset and a payload length, as the
        /// record constructor passes them.
        /// </summary>
        protected NbtstatResourceRecordData()
        {
        }

        /// <summary>
        /// Returns only the payload bytes. The record adds the 2-byte length in front of them.
        /// </summary>
        public abstract byte[] Serialize();
    }

    // ****        NBTSTATRESOURCERECORDDATANB        ****

    // http://tools.ietf.org/html/rfc1002#page-29

    public class NbtstatResourceRecordDataNB : NbtstatResourceRecordData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NbtstatAddress[] _adressList;

        /// <summary>
        /// The payload is a run of 6-byte address entries read from offset i. Only whole entries
        /// are parsed.
        /// </summary>
        public NbtstatResourceRecordDataNB(byte[] bytes, int i, Int16 len)
        {
            // Integer division sets the count: a length of 12 gives 2 entries, and a length of 13
            // also gives 2, leaving the last byte unread.
            _adressList = new NbtstatAddress[len / NbtstatAddress.Length];
            for (int j = 0; j < AddressList.Length; j++)
                AddressList[j] = new NbtstatAddress(bytes, i + j * NbtstatAddress.Length);
        }

        public NbtstatAddress[] AddressList
        {
            get { return _adressList; }
        }

        public override byte[] Serialize()
        {
            List<byte> l = new List<byte>();
            // The output starts with one byte holding the total entry size (6 per address),
            // followed by each 6-byte entry.
            l.Add((byte)(AddressList.Length * NbtstatAddress.Length));
            foreach (NbtstatAddress address in AddressList)
                l.AddRange(address.Serialize());
            return l.ToArray();
        }
    }


    // ****        NBTSTATADDRESS        ****

    public class NbtstatAddress
    {
        /// <summary>
        /// The size in bytes of one entry: two flag bytes and a 4-byte IPv4 address.
        /// </summary>
        public const int Length = 6;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _Group;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NbtstatResourceRecord.OwnerNodeType _ONT;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IPAddress _Address;

        /// <summary>
        /// Reads a flag byte, skips the second flag byte, and then reads four address bytes. i is a
        /// local copy, so the caller's offset does not change.
        /// </summary>
        public NbtstatAddress(byte[] bytes, int i)
        {
            byte flags = bytes[i];
            i++;
            // Ignore second flag byte
            i++;

            // For flags 0xC0: the group bit is set, and (0xC0 >> 5) & 3 = 2, which is M.
            _Group = ((flags & 0x80) != 0);
            _ONT = (NbtstatResourceRecord.OwnerNodeType)(byte)((flags >> 5) & 0x03);

            // Exactly four bytes are copied, so the address is always built as IPv4.
            byte[] ipBytes = new byte[4];
            for (int j = 0; j < 4; j++)
                ipBytes[j] = bytes[i + j];

            _Address = new IPAddress(ipBytes);
        }

        public bool Group
        {
            get { return _Group; }
        }

        public NbtstatResourceRecord.OwnerNodeType ONT
        {
            get { return _ONT; }
        }

        public IPAddress Address
        {
            get { return _Address; }
        }

        /// <summary>
        /// Mirrors the parser: a flag byte, a zero reserved byte, then the address bytes.
        /// </summary>
        public byte[] Serialize()
        {
            List<byte> l = new List<byte>();

            byte flags = 0;
            if (Group) flags |= 0x80;
            // ONT is masked to two bits and moved to bits 6 and 5, so M (2) becomes 0x40.
            flags |= (byte)((((byte)ONT) & 0x03) << 5);
            l.Add(flags);

            // Reserved
            l.Add(0);

            // An IPv4 address gives four bytes here, making the 6-byte entry size that the NB
            // payload parser expects.
            l.AddRange(Address.GetAddressBytes());
            return l.ToArray();
        }
    }


    // ****        NBTSTATPROBE        ****

    

    public class NbtstatProbe
    {
        public NbtstatProbe() { }
        
        /// <summary>
        /// Sends one node status query to port 137 of ipAddress and reads one reply. It returns
        /// null on any exception, including a receive timeout or a reply that does not parse.
        /// </summary>
        public static NbtstatProbeResult NetbiosProbe(IPAddress ipAddress)
        {
            // Stays empty unless an answer carries a unit ID of at least 6 bytes. A later answer
            // overwrites an earlier one.
            string macAddress = "";
            try
            {
                byte[] receiveBuffer = new byte[1024];
                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    // These 10-second timeouts apply only to the send below. Both are set to 3
                    // seconds right after it.
                    socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 10000);
                    socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 10000);
                    EndPoint ep = new IPEndPoint(ipAddress, 137);

                    // Binds to any local address on a system-chosen port before sending, so the
                    // reply comes back to this socket.
                    IPEndPoint myEp = new IPEndPoint(IPAddress.Any, 0);
                    socket.Bind(myEp);

                    // The wildcard name "*" asks the host to list all of its registered names.
                    NbtstatMessage msgq = NbtstatMessage.CreateNodeStatusRequest("*");

                    socket.SendTo(msgq.Serialize(), ep);
                    // The ReceiveTimeout property sets the same option as SetSocketOption. So
                    // ReceiveFrom below waits at most 3 seconds before throwing into the catch.
                    socket.ReceiveTimeout = 3000;
                    socket.SendTimeout = 3000;

                    // ep is replaced with the sender of whatever datagram arrives first, and is
                    // not compared with ipAddress. A reply longer than the 1024-byte buffer is cut
                    // or makes the call fail.
                    int rlen = socket.ReceiveFrom(receiveBuffer, ref ep);
                    byte[] rdata = new byte[rlen];

                    // The received datagram is copied into an exact-size array, so the parser
                    // never reads stale bytes left in the buffer.
                    Array.Copy(receiveBuffer, rdata, rlen);

                    NbtstatMessage msgr = new NbtstatMessage(rdata);
                    string ipName = "";
                    string domain = "";

                    // Only answers whose payload is a node status record are used. Other records
                    // are skipped.
                    foreach (NbtstatResourceRecord rr in msgr.AnswerResourceRecords)
                    { 
                        NbtstatResourceRecordDataNbstat rrData = rr.Data as NbtstatResourceRecordDataNbstat;
                        if (rrData == null) continue;

                        byte[] mac = rrData.UniqueUnitID;

                        // The first six bytes of the unit ID are written as lowercase hex pairs
                        // separated by colons.
                        if (mac != null && mac.Length >= 6)
                        {
                            macAddress = "";
                            for (int i = 0; i < 6; i++)
                            {
                                byte b = mac[i];
                                // ToString("x") gives one digit for values under 16, so a zero is
                                // added: 0x0A becomes "0a".
                                if (b < 16)
                                    macAddress += "0";
                                macAddress += b.ToString("x");
                                macAddress += ":";
                            }
                            // The trailing separator is removed, giving for example
                            // "00:1a:2b:3c:4d:5e".
                            macAddress = macAddress.TrimEnd(':');
                        }

                        // The fallback name starting with "rnp" is reset for each record, while
                        // ipName and domain carry over between records.
                        string rnpName = "";
                        foreach (NbtstatNodeName name in rrData.NodeNames)
                        {
                            if (!name.Active || String.IsNullOrWhiteSpace(name.Name))
                                continue;

                            // NULs are turned into spaces first, so Trim can also remove NUL
                            // padding.
                            string tmpName = name.Name.Replace('\0', ' ').Trim();

                            // The computer name is the first active unique name with suffix 0x00.
                            // Names starting with "is~" are skipped, and names starting with "rnp"
                            // are held only as a fallback, with a later one replacing an earlier
                            // one.
                            if (String.IsNullOrWhiteSpace(ipName) && !name.Groupname && name.NetbiosSuffix == 0x00)
                            {
                                if (!tmpName.ToLowerInvariant().StartsWith("is~"))
                                {
                                    if (tmpName.ToLowerInvariant().StartsWith("rnp"))
                                        rnpName = tmpName;
                                    else
                                        ipName = tmpName;
                                }

                            }
                            else if (String.IsNullOrWhiteSpace(domain) && name.Groupname && name.NetbiosSuffix == 0x00)
                            {
                                // The domain is the first active group name with suffix 0x00,
                                // skipping names that start with "inet~".
                                if (!tmpName.ToLowerInvariant().StartsWith("inet~"))
                                    domain = tmpName;
                            }
                        }

                        // If no other unique name qualified, the held "rnp" name is used.
                        if (String.IsNullOrWhiteSpace(ipName))
                            ipName = rnpName;

                        if (String.IsNullOrWhiteSpace(ipName))
                        {
                            // As a last resort, the record's own name is used, unless it is the
                            // wildcard echoed from the query.
                            string nm = rr.Name.Name.Replace('\0', ' ').Trim();
                            if (nm != "*")
                                ipName = nm;
                        }
                    }
                    // When nothing is found, the fields are empty strings rather than null. A null
                    // result means only that the probe threw.
                    NbtstatProbeResult res = new NbtstatProbeResult()
                    {
                        ComputerName = ipName,
                        DomainName = domain,
                        MacAddress = macAddress
                    };

                    return res;
                }
            }
            catch
            {
                return null;
            }
        }
    }


    /// <summary>
    /// Holds the probe's output. Each property is null until set, and NetbiosProbe always sets all
    /// three.
    /// </summary>
    public class NbtstatProbeResult
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _computerName = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _domainName = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _mac = null;

        public NbtstatProbeResult() { }

        public string ComputerName
        {
            get { return _computerName; }
            set { _computerName = value; }
        }

        public string DomainName
        {
            get { return _domainName; }
            set { _domainName = value; }
        }

        public string MacAddress
        {
            get { return _mac; }
            set { _mac = value; }
        }
    }


    // ****        NBTSTATNODENAME        *****

    public class NbtstatNodeName
    {
        /// <summary>
        /// Known meanings of the suffix byte of unique names. The probe itself only compares the
        /// suffix against 0x00.
        /// </summary>
        public enum NetbiosComputernameSuffix : byte
        {
            WorkstationService = 0x00,
            MessengerService1 = 0x01,
            MessengerService3 = 0x03,
            RASServerService = 0x06,
            NetDDEService = 0x1F,
            FileServerService = 0x20,
            RASClientService = 0x21,
            MicrosoftExchangeInterchangeMSMailConnector = 0x22,
            MicrosoftExchangeStore = 0x23,
            MicrosoftExchangeDirectory = 0x24,
            ModemSharingServerService = 0x30,
            ModemSharingClientService = 0x31,
            SMSClientsRemoteControl = 0x43,
            SMSAdministratorsRemoteControlTool = 0x44,
            SMSClientsRemoteChat = 0x45,
            SMSClientsRemoteTransfer = 0x46,
            DECPathworksTCPIPserviceonWindowsNT4c = 0x4C,
            mccaffeeantivirus=0x42,
            DECPathworksTCPIPserviceonWindowsNT52 = 0x52,
            MicrosoftExchangeMTA = 0x87,
            MicrosoftExchangeIMC = 0x6a,
            NetworkMonitorAgent = 0xBE,
            NetworkMonitorApplication = 0xBF,
            LotusNotesServerService = 0x2b
        }

        /// <summary>
        /// Known meanings of the suffix byte of group names, where 0x00 is the value the probe
        /// takes as the domain.
        /// </summary>
        public enum NetbiosDomainSuffix : byte
        {
            // Group identifiers
            DomainName = 0x00,
            DomainMasterBrowser = 0x1B,
            DomainControllers = 0x1C,
            MasterBrowser = 0x1D,
            BrowserServiceElections = 0x1E
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly String _Name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly byte _NetbiosSuffix;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _Active;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _Conflict;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _Permanent;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _Deregister;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NbtstatResourceRecord.OwnerNodeType _ONT;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _Groupname;

        /// <summary>
        /// One entry is 18 bytes: a 15-byte name, a suffix byte and two flag bytes, of which only
        /// the first is decoded. i is a local copy, so callers must step by 18 themselves.
        /// </summary>
        public NbtstatNodeName(byte[] bytes, int i)
        {
            // Trim removes whitespace padding but not NULs, which the probe replaces later.
            _Name = BigEndianBitConverter.StringFromBytes(bytes, i, 15).Trim();
            i += 15;
            _NetbiosSuffix = bytes[i];
            i++;

            // Second flag byte has the following bits, left to right
            // Same as for BNRESP

            // Bit:             0 = unique name
            //                  1 = group nam
            // ONT:             bit 2 & 3
            //                     0: B node
            //                     1: P node
            //                     2: M node
            //                     3: Reserved
            // DRG:             1 = Name is deregistered
            // CNF:             1 = Name in Conflict
            // ACT:             1 = Name Is Active
            // PRM:             1 = Name is permananent
            // Reserved:        FOr future use


            byte flags = bytes[i];
            i++;

            // For flags 0x84: a group name that is active. (0x84 >> 5) & 3 = 0 gives owner type B.
            _Groupname = ((flags & 0x80) != 0);
            _Deregister = ((flags & 0x10) != 0);
            _Conflict = ((flags & 0x08) != 0);
            _Active = ((flags & 0x04) != 0);
            _Permanent = ((flags & 0x02) != 0);
            _ONT = (NbtstatResourceRecord.OwnerNodeType)(byte)((flags >> 5) & 0x03);

            i++;
        }

        public string Name
        {
            get { return _Name; }
        }

        public byte NetbiosSuffix
        {
            get { return _NetbiosSuffix; }
        }

        public bool Active
        {
            get { return _Active; }
        }

        public bool Conflict
        {
            get { return _Conflict; }
        }


        public bool Permanent
        {
            get { return _Permanent; }
        }

        public bool Deregister
        {
            get { return _Deregister; }
        }

        public NbtstatResourceRecord.OwnerNodeType ONT
        {
            get { return _ONT; }
        }

        public bool Groupname
        {
            get { return _Groupname; }
        }

        /// <summary>
        /// Truncates or pads the name with spaces to 15 characters, then writes the suffix, the
        /// flag byte and a zero byte. That is 18 bytes when each character becomes one byte,
        /// matching what the parser reads.
        /// </summary>
        public byte[] Serialize()
        {
            List<byte> l = new List<byte>();

            string name = Name;
            if (name.Length > 15)
                name = name.Remove(15);

            for (int i = name.Length; i < 15; i++)
                name += " ";

            l.AddRange(BigEndianBitConverter.BytesFromString(name));
            l.Add(NetbiosSuffix);

            byte flags = 0;
            if (Groupname) flags |= 0x80;
            if (Deregister) flags |= 0x10;
            if (Conflict) flags |= 0x08;
            if (Active) flags |= 0x04;
            if (Permanent) flags |= 0x02;
            // ONT goes into bits 6 and 5, the same place the constructor reads it from.
            flags |= (byte)((((byte)ONT) & 0x03) << 5);
            l.Add(flags);
            l.Add(0x00);
            return l.ToArray();
        }
    }
}
