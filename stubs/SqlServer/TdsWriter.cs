// SQL Server stand-in: writes the server's TDS 7.4 response tokens (LOGINACK, ENVCHANGE, COLMETADATA, TABNAME,
// COLINFO, ROW, RETURNVALUE, DONE*, ERROR, INFO) and cuts them into packets of the negotiated size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text;

namespace SqlServer
{
    public sealed class TdsWriter
    {
        public const ushort DoneMore = 0x01;
        public const ushort DoneError = 0x02;
        public const ushort DoneCount = 0x10;
        public const ushort DoneAttention = 0x20;

        public const ushort CmdSelect = 0xC1;
        public const ushort CmdInsert = 0xC3;
        public const ushort CmdDelete = 0xC4;
        public const ushort CmdUpdate = 0xC5;

        /// <summary>SQL_Latin1_General_CP1_CI_AS.</summary>
        static readonly byte[] CollationBytes = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        static readonly Encoding Ansi;

        readonly Stream _stream;
        readonly MemoryStream _buffer = new MemoryStream();
        byte _packetId = 1;

        static TdsWriter()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Ansi = Encoding.GetEncoding(1252);
        }

        public TdsWriter(Stream stream)
        {
            _stream = stream;
        }

        public int PacketSize { get; set; } = 4096;

        public ushort Spid { get; set; }

        // ----- packets -----

        /// <summary>Sends what is buffered: all of it, the last packet marked end-of-message, when the response is
        /// complete; otherwise only whole packets, keeping the rest for later.</summary>
        public void Flush(byte packetType, bool endOfMessage)
        {
            byte[] data = _buffer.ToArray();
            if (data.Length == 0)
            {
                return;
            }
            int payload = PacketSize - 8;
            int offset = 0;
            while (true)
            {
                int remaining = data.Length - offset;
                if (!endOfMessage && remaining <= payload)
                {
                    break;
                }
                int length = Math.Min(payload, remaining);
                bool last = endOfMessage && offset + length == data.Length;
                var header = new byte[8];
                header[0] = packetType;
                header[1] = (byte)(last ? 0x01 : 0x00);
                header[2] = (byte)((length + 8) >> 8);
                header[3] = (byte)(length + 8);
                header[4] = (byte)(Spid >> 8);
                header[5] = (byte)Spid;
                header[6] = _packetId++;
                header[7] = 0;
                _stream.Write(header, 0, 8);
                _stream.Write(data, offset, length);
                if (Environment.GetEnvironmentVariable("TDS_TRACE") == "1")
                {
                    Console.Error.WriteLine("OUT " + BitConverter.ToString(header) + " | " + BitConverter.ToString(data, offset, length));
                }
                offset += length;
                if (last)
                {
                    break;
                }
            }
            _buffer.SetLength(0);
            _buffer.Write(data, offset, data.Length - offset);
            if (endOfMessage)
            {
                _packetId = 1;
            }
            _stream.Flush();
        }

        /// <summary>Sends full packets while a large result is being written.</summary>
        void MaybeFlush()
        {
            if (_buffer.Length >= PacketSize * 4)
            {
                Flush(0x04, false);
            }
        }

        public void Raw(byte[] bytes)
        {
            _buffer.Write(bytes, 0, bytes.Length);
        }

        void Byte(int value) => _buffer.WriteByte((byte)value);

        void UShort(int value)
        {
            Byte(value);
            Byte(value >> 8);
        }

        void Int(int value)
        {
            UShort(value);
            UShort(value >> 16);
        }

        void Long(long value)
        {
            Int((int)value);
            Int((int)(value >> 32));
        }

        void Bytes(byte[] bytes) => _buffer.Write(bytes, 0, bytes.Length);

        void BVarChar(string text)
        {
            text = text ?? "";
            Byte(text.Length);
            Bytes(Encoding.Unicode.GetBytes(text));
        }

        void UsVarChar(string text)
        {
            text = text ?? "";
            UShort(text.Length);
            Bytes(Encoding.Unicode.GetBytes(text));
        }

        /// <summary>Writes a token whose body starts with its USHORT length.</summary>
        void LengthPrefixed(int token, Action body)
        {
            Byte(token);
            long lengthAt = _buffer.Position;
            UShort(0);
            long start = _buffer.Position;
            body();
            long end = _buffer.Position;
            _buffer.Position = lengthAt;
            UShort((int)(end - start));
            _buffer.Position = end;
        }

        // ----- login -----

        public void LoginAck(string programName)
        {
            LengthPrefixed(0xAD, () =>
            {
                Byte(1);
                Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                BVarChar(programName);
                Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            });
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            LengthPrefixed(0xE3, () =>
            {
                Byte(type);
                BVarChar(newValue);
                BVarChar(oldValue);
            });
        }

        public void EnvChangeCollation()
        {
            LengthPrefixed(0xE3, () =>
            {
                Byte(7);
                Byte(CollationBytes.Length);
                Bytes(CollationBytes);
                Byte(0);
            });
        }

        /// <summary>ENVCHANGE 8 (begin), 9 (commit), 10 (rollback) with the 8-byte transaction descriptor.</summary>
        public void EnvChangeTransaction(byte type, long descriptor)
        {
            LengthPrefixed(0xE3, () =>
            {
                Byte(type);
                if (type == 8)
                {
                    Byte(8);
                    Long(descriptor);
                    Byte(0);
                }
                else
                {
                    Byte(0);
                    Byte(8);
                    Long(descriptor);
                }
            });
        }

        public void EnvChangeResetAck()
        {
            LengthPrefixed(0xE3, () =>
            {
                Byte(18);
                Byte(0);
                Byte(0);
            });
        }

        // ----- messages and completion -----

        public void Error(SqlServerError error, string serverName)
        {
            Message(0xAA, error.Number, error.State, error.Severity, error.Message, serverName);
        }

        public void Info(int number, string message, string serverName)
        {
            Message(0xAB, number, 1, 0, message, serverName);
        }

        void Message(int token, int number, byte state, byte severity, string message, string serverName)
        {
            LengthPrefixed(token, () =>
            {
                Int(number);
                Byte(state);
                Byte(severity);
                UsVarChar(message.Length > 4000 ? message.Substring(0, 4000) : message);
                BVarChar(serverName);
                BVarChar("");
                Int(1);
            });
        }

        /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF).</summary>
        public void Done(byte token, ushort status, ushort command, long count)
        {
            Byte(token);
            UShort(status);
            UShort(command);
            Long(count);
        }

        public void ReturnStatus(int value)
        {
            Byte(0x79);
            Int(value);
        }

        // ----- results -----

        public void ColumnMetadata(IList<ResultColumn> columns)
        {
            Byte(0x81);
            UShort(columns.Count);
            foreach (ResultColumn column in columns)
            {
                Int(column.Type.Name == "timestamp" ? 0x50 : 0);
                int flags = column.NotNull ? 0 : 0x0001;
                flags |= column.Table != null && column.Column != null && column.Column.Computed == null && !column.Column.Identity ? 0x0008 : 0;
                flags |= column.Column != null && column.Column.Identity ? 0x0010 : 0;
                flags |= column.Column?.Computed != null ? 0x0020 : 0;
                flags |= column.Hidden ? 0x2000 : 0;
                UShort(flags);
                if (column.NotNull && FixedType(column.Type) != 0)
                {
                    Byte(FixedType(column.Type));
                }
                else
                {
                    TypeInfo(column.Type);
                }
                BVarChar(column.Name ?? "");
            }
        }

        /// <summary>Browse-mode metadata: the base tables (TABNAME) and each column's table, key and name (COLINFO).</summary>
        public void BrowseInfo(IList<ResultColumn> columns)
        {
            var tables = columns.Where(c => c.Table != null && !c.Table.IsSystem).Select(c => c.Table).Distinct().ToList();
            LengthPrefixed(0xA4, () =>
            {
                foreach (Catalog.Table table in tables)
                {
                    bool dbo = table.Schema.Equals("dbo", StringComparison.OrdinalIgnoreCase);
                    Byte(2);
                    UsVarChar(table.Schema);
                    UsVarChar(table.Name);
                }
            });
            LengthPrefixed(0xA5, () =>
            {
                for (int i = 0; i < columns.Count; i++)
                {
                    ResultColumn column = columns[i];
                    int tableNumber = column.Table == null || column.Table.IsSystem ? 0 : tables.IndexOf(column.Table) + 1;
                    bool key = tableNumber > 0 && column.Column != null && column.Table.PrimaryKey != null
                        && column.Table.PrimaryKey.Columns.Any(k => k.Equals(column.Column.Name, StringComparison.OrdinalIgnoreCase));
                    bool differentName = tableNumber > 0 && column.Column != null && !column.Column.Name.Equals(column.Name, StringComparison.Ordinal);
                    int status = (tableNumber == 0 ? 0x04 : 0) | (key ? 0x08 : 0) | (column.Hidden ? 0x10 : 0) | (differentName ? 0x20 : 0);
                    Byte(i + 1);
                    Byte(tableNumber);
                    Byte(status);
                    if (differentName)
                    {
                        BVarChar(column.Column.Name);
                    }
                }
            });
        }

        /// <summary>The fixed-length TDS type that SqlClient expects for a NOT NULL column, or 0 where there is none.</summary>
        static byte FixedType(SqlType type)
        {
            switch (type.Name)
            {
                case "tinyint": return 0x30;
                case "smallint": return 0x34;
                case "int": return 0x38;
                case "bigint": return 0x7F;
                case "bit": return 0x32;
                case "real": return 0x3B;
                case "float": return 0x3E;
                case "money": return 0x3C;
                case "smallmoney": return 0x7A;
                case "datetime": return 0x3D;
                case "smalldatetime": return 0x3A;
                default: return 0;
            }
        }

        void TypeInfo(SqlType type)
        {
            switch (type.Name)
            {
                case "tinyint": Byte(0x26); Byte(1); break;
                case "smallint": Byte(0x26); Byte(2); break;
                case "int": Byte(0x26); Byte(4); break;
                case "bigint": Byte(0x26); Byte(8); break;
                case "bit": Byte(0x68); Byte(1); break;
                case "decimal": Byte(0x6A); Byte(17); Byte(type.Precision); Byte(type.Scale); break;
                case "numeric": Byte(0x6C); Byte(17); Byte(type.Precision); Byte(type.Scale); break;
                case "money": Byte(0x6E); Byte(8); break;
                case "smallmoney": Byte(0x6E); Byte(4); break;
                case "float": Byte(0x6D); Byte(8); break;
                case "real": Byte(0x6D); Byte(4); break;
                case "datetime": Byte(0x6F); Byte(8); break;
                case "smalldatetime": Byte(0x6F); Byte(4); break;
                case "date": Byte(0x28); break;
                case "time": Byte(0x29); Byte(type.Scale); break;
                case "datetime2": Byte(0x2A); Byte(type.Scale); break;
                case "datetimeoffset": Byte(0x2B); Byte(type.Scale); break;
                case "uniqueidentifier": Byte(0x24); Byte(16); break;
                case "sql_variant": Byte(0x62); Int(8016); break;
                case "varchar": case "char": case "text":
                    Byte(type.Name == "char" ? 0xAF : 0xA7);
                    UShort(type.Length < 0 || type.Name == "text" ? 0xFFFF : type.Length);
                    Bytes(CollationBytes);
                    break;
                case "varbinary": case "binary": case "image": case "timestamp":
                    Byte(type.Name == "binary" || type.Name == "timestamp" ? 0xAD : 0xA5);
                    UShort(type.Length < 0 || type.Name == "image" ? 0xFFFF : type.Length);
                    break;
                default:
                    Byte(type.Name == "nchar" ? 0xEF : 0xE7);
                    UShort(type.Length < 0 || type.Name == "ntext" || type.Name == "xml" ? 0xFFFF : type.Length * 2);
                    Bytes(CollationBytes);
                    break;
            }
        }

        public void Row(IList<ResultColumn> columns, object[] values)
        {
            Byte(0xD1);
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].NotNull && FixedType(columns[i].Type) != 0)
                {
                    long start = _buffer.Position;
                    Value(columns[i].Type, values[i]);
                    // Drop the length byte of the nullable form.
                    byte[] written = _buffer.GetBuffer();
                    int length = (int)(_buffer.Position - start);
                    Buffer.BlockCopy(written, (int)start + 1, written, (int)start, length - 1);
                    _buffer.SetLength(_buffer.Position - 1);
                }
                else
                {
                    Value(columns[i].Type, values[i]);
                }
            }
            MaybeFlush();
        }

        /// <summary>RETURNVALUE of an output parameter.</summary>
        public void ReturnValue(int ordinal, string name, SqlType type, object value)
        {
            Byte(0xAC);
            UShort(ordinal);
            BVarChar(name);
            Byte(1);
            Int(0);
            UShort(0x0001);
            TypeInfo(type);
            Value(type, value);
        }

        void Value(SqlType type, object value)
        {
            bool isNull = value == null || value is DBNull;
            switch (type.Name)
            {
                case "tinyint": case "smallint": case "int": case "bigint":
                {
                    int size = type.Name == "tinyint" ? 1 : type.Name == "smallint" ? 2 : type.Name == "int" ? 4 : 8;
                    if (isNull) { Byte(0); return; }
                    Byte(size);
                    long number = Convert.ToInt64(value);
                    for (int b = 0; b < size; b++)
                    {
                        Byte((int)(number >> (8 * b)));
                    }
                    return;
                }
                case "bit":
                    if (isNull) { Byte(0); return; }
                    Byte(1);
                    Byte(Convert.ToBoolean(value) ? 1 : 0);
                    return;
                case "decimal": case "numeric":
                {
                    if (isNull) { Byte(0); return; }
                    decimal number = Convert.ToDecimal(value);
                    int[] bits = decimal.GetBits(number);
                    var mantissa = (new BigInteger((uint)bits[2]) << 64) | (new BigInteger((uint)bits[1]) << 32) | new BigInteger((uint)bits[0]);
                    int scale = (bits[3] >> 16) & 0xFF;
                    if (scale < type.Scale)
                    {
                        mantissa *= BigInteger.Pow(10, type.Scale - scale);
                    }
                    else if (scale > type.Scale)
                    {
                        mantissa = BigInteger.Divide(mantissa + BigInteger.Pow(10, scale - type.Scale) / 2, BigInteger.Pow(10, scale - type.Scale));
                    }
                    Byte(17);
                    Byte(number < 0 ? 0 : 1);
                    byte[] magnitude = mantissa.ToByteArray();
                    for (int b = 0; b < 16; b++)
                    {
                        Byte(b < magnitude.Length ? magnitude[b] : 0);
                    }
                    return;
                }
                case "money": case "smallmoney":
                {
                    if (isNull) { Byte(0); return; }
                    long scaled = (long)Math.Round(Convert.ToDecimal(value) * 10000m);
                    if (type.Name == "smallmoney")
                    {
                        Byte(4);
                        Int((int)scaled);
                    }
                    else
                    {
                        Byte(8);
                        Int((int)(scaled >> 32));
                        Int((int)scaled);
                    }
                    return;
                }
                case "float":
                    if (isNull) { Byte(0); return; }
                    Byte(8);
                    Bytes(BitConverter.GetBytes(Convert.ToDouble(value)));
                    return;
                case "real":
                    if (isNull) { Byte(0); return; }
                    Byte(4);
                    Bytes(BitConverter.GetBytes(Convert.ToSingle(value)));
                    return;
                case "datetime": case "smalldatetime":
                {
                    if (isNull) { Byte(0); return; }
                    DateTime date = (DateTime)value;
                    int days = (date.Date - new DateTime(1900, 1, 1)).Days;
                    if (type.Name == "smalldatetime")
                    {
                        Byte(4);
                        UShort(days);
                        UShort((int)Math.Round(date.TimeOfDay.TotalMinutes));
                        return;
                    }
                    long ticks = (long)Math.Round(date.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond, MidpointRounding.AwayFromZero);
                    if (ticks >= 25920000)
                    {
                        days++;
                        ticks = 0;
                    }
                    Byte(8);
                    Int(days);
                    Int((int)ticks);
                    return;
                }
                case "date":
                    if (isNull) { Byte(0); return; }
                    Byte(3);
                    Date((DateTime)value);
                    return;
                case "time":
                    if (isNull) { Byte(0); return; }
                    Byte(TimeLength(type.Scale));
                    Time(((TimeSpan)value).Ticks, type.Scale);
                    return;
                case "datetime2":
                {
                    if (isNull) { Byte(0); return; }
                    DateTime date = (DateTime)value;
                    Byte(TimeLength(type.Scale) + 3);
                    Time(date.TimeOfDay.Ticks, type.Scale);
                    Date(date);
                    return;
                }
                case "datetimeoffset":
                {
                    if (isNull) { Byte(0); return; }
                    DateTimeOffset offset = (DateTimeOffset)value;
                    DateTime utc = offset.UtcDateTime;
                    Byte(TimeLength(type.Scale) + 5);
                    Time(utc.TimeOfDay.Ticks, type.Scale);
                    Date(utc);
                    UShort((int)offset.Offset.TotalMinutes);
                    return;
                }
                case "uniqueidentifier":
                    if (isNull) { Byte(0); return; }
                    Byte(16);
                    Bytes(((Guid)value).ToByteArray());
                    return;
                case "sql_variant":
                    Variant(value);
                    return;
                case "varbinary": case "binary": case "image": case "timestamp":
                {
                    byte[] bytes = isNull ? null : (byte[])value;
                    if (type.Length < 0 || type.Name == "image")
                    {
                        Plp(bytes);
                    }
                    else
                    {
                        ShortLength(bytes);
                    }
                    return;
                }
                default:
                {
                    byte[] bytes = isNull ? null : (type.IsUnicode ? Encoding.Unicode : Ansi).GetBytes((string)value);
                    if (type.Length < 0 || type.Name == "text" || type.Name == "ntext" || type.Name == "xml")
                    {
                        Plp(bytes);
                    }
                    else
                    {
                        ShortLength(bytes);
                    }
                    return;
                }
            }
        }

        static int TimeLength(int scale)
        {
            return scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
        }

        void Time(long ticks, int scale)
        {
            long value = ticks / (long)Math.Pow(10, 7 - scale);
            for (int b = 0; b < TimeLength(scale); b++)
            {
                Byte((int)(value >> (8 * b)));
            }
        }

        void Date(DateTime date)
        {
            int days = (date.Date - DateTime.MinValue).Days;
            Byte(days);
            Byte(days >> 8);
            Byte(days >> 16);
        }

        void ShortLength(byte[] bytes)
        {
            if (bytes == null)
            {
                UShort(0xFFFF);
                return;
            }
            UShort(bytes.Length);
            Bytes(bytes);
        }

        /// <summary>Partially length-prefixed value of a (max) type: total length, one chunk, terminator.</summary>
        void Plp(byte[] bytes)
        {
            if (bytes == null)
            {
                Long(-1);
                return;
            }
            Long(bytes.Length);
            if (bytes.Length > 0)
            {
                Int(bytes.Length);
                Bytes(bytes);
            }
            Int(0);
        }

        /// <summary>A sql_variant value with the base type of the .NET value.</summary>
        void Variant(object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    Int(0);
                    return;
                case long number when number >= int.MinValue && number <= int.MaxValue:
                    Int(6);
                    Byte(0x38);
                    Byte(0);
                    Int((int)number);
                    return;
                case long number:
                    Int(10);
                    Byte(0x7F);
                    Byte(0);
                    Long(number);
                    return;
                case double real:
                    Int(10);
                    Byte(0x3E);
                    Byte(0);
                    Bytes(BitConverter.GetBytes(real));
                    return;
                default:
                {
                    byte[] text = Encoding.Unicode.GetBytes(SqlType.ToText(value));
                    Int(2 + 7 + text.Length);
                    Byte(0xE7);
                    Byte(7);
                    Bytes(CollationBytes);
                    UShort(Math.Max(text.Length, 2));
                    Bytes(text);
                    return;
                }
            }
        }
    }
}
