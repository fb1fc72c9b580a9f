// SQL Server stand-in: one client connection speaking TDS 7.4: PRELOGIN (answered "encryption not supported"),
// LOGIN7, SQL batches, RPCs with typed parameters, transaction-manager requests, attention and the reset-connection
// bit of pooled connections. The statements themselves are run by the session's Executor.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Threading;

namespace SqlServer
{
    public sealed class TdsSession
    {
        static int _lastSpid = 50;

        static readonly Encoding Ansi = CodePagesEncodingProvider.Instance.GetEncoding(1252);

        readonly TcpClient _client;
        readonly NetworkStream _stream;
        readonly string _databasePath;
        readonly int _spid;
        readonly TdsWriter _writer;
        Executor _executor;

        public TdsSession(TcpClient client, string databasePath)
        {
            _client = client;
            _stream = client.GetStream();
            _databasePath = databasePath;
            _spid = Interlocked.Increment(ref _lastSpid);
            _writer = new TdsWriter(_stream) { Spid = (ushort)_spid };
        }

        public void Run()
        {
            try
            {
                while (ReadMessage(out byte type, out byte status, out byte[] payload))
                {
                    switch (type)
                    {
                        case 0x12:
                            PreLogin();
                            break;
                        case 0x10:
                            Login(payload);
                            break;
                        case 0x01:
                            ResetIfAsked(status);
                            _executor.Batch(Encoding.Unicode.GetString(payload, SkipHeaders(payload), payload.Length - SkipHeaders(payload)), _writer);
                            break;
                        case 0x03:
                            ResetIfAsked(status);
                            Rpc(payload);
                            break;
                        case 0x0E:
                            ResetIfAsked(status);
                            TransactionManager(payload);
                            break;
                        case 0x06:
                            _writer.Done(0xFD, TdsWriter.DoneAttention, 0, 0);
                            break;
                        default:
                            throw new InvalidDataException($"Unsupported TDS packet type 0x{type:X2}.");
                    }
                    _writer.Flush(0x04, true);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException || ex is ObjectDisposedException)
            {
                // The client went away.
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"[{_spid}] session ended: {ex}");
            }
            finally
            {
                _executor?.Dispose();
                _client.Dispose();
            }
        }

        bool ReadMessage(out byte type, out byte status, out byte[] payload)
        {
            var message = new MemoryStream();
            type = 0;
            status = 0;
            var header = new byte[8];
            bool first = true;
            while (true)
            {
                if (!ReadExactly(header, 8))
                {
                    payload = null;
                    return false;
                }
                if (first)
                {
                    type = header[0];
                    status = header[1];
                    first = false;
                }
                int length = (header[2] << 8) | header[3];
                var body = new byte[length - 8];
                if (!ReadExactly(body, body.Length))
                {
                    payload = null;
                    return false;
                }
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                {
                    break;
                }
            }
            payload = message.ToArray();
            return true;
        }

        bool ReadExactly(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = _stream.Read(buffer, read, count - read);
                if (n == 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        void ResetIfAsked(byte status)
        {
            if ((status & 0x18) != 0)
            {
                _executor.Reset(_writer, (status & 0x10) != 0);
            }
        }

        static int SkipHeaders(byte[] payload)
        {
            return payload.Length >= 4 ? BitConverter.ToInt32(payload, 0) : 0;
        }

        void PreLogin()
        {
            // Options: VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS, then terminator.
            var options = new (byte Token, byte[] Data)[]
            {
                (0x00, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }),
                (0x01, new byte[] { 0x02 }),
                (0x02, new byte[] { 0x00 }),
                (0x03, new byte[0]),
                (0x04, new byte[] { 0x00 }),
            };
            var response = new MemoryStream();
            int offset = options.Length * 5 + 1;
            foreach (var option in options)
            {
                response.WriteByte(option.Token);
                response.WriteByte((byte)(offset >> 8));
                response.WriteByte((byte)offset);
                response.WriteByte((byte)(option.Data.Length >> 8));
                response.WriteByte((byte)option.Data.Length);
                offset += option.Data.Length;
            }
            response.WriteByte(0xFF);
            foreach (var option in options)
            {
                response.Write(option.Data, 0, option.Data.Length);
            }
            _writer.Raw(response.ToArray());
        }

        static string LoginString(byte[] payload, int at)
        {
            int offset = BitConverter.ToUInt16(payload, at);
            int length = BitConverter.ToUInt16(payload, at + 2);
            return Encoding.Unicode.GetString(payload, offset, length * 2);
        }

        void Login(byte[] payload)
        {
            int packetSize = BitConverter.ToInt32(payload, 8);
            _executor = new Executor(_databasePath, _spid)
            {
                HostName = LoginString(payload, 36),
                UserName = LoginString(payload, 40) is string user && user.Length > 0 ? user : "sa",
                AppName = LoginString(payload, 48),
            };
            string database = LoginString(payload, 68);
            _executor.DatabaseName = database.Length > 0 ? database : "master";
            // Any database a client names is served from the one file; naming it makes it exist.
            _executor.Catalog.AddDatabase(_executor.DatabaseName);
            _writer.EnvChange(1, _executor.DatabaseName, "master");
            _writer.Info(5701, $"Changed database context to '{_executor.DatabaseName}'.", Environment.MachineName);
            _writer.EnvChange(2, "us_english", "");
            _writer.EnvChangeCollation();
            _writer.LoginAck("Microsoft SQL Server");
            int size = packetSize >= 512 && packetSize <= 32767 ? packetSize : 4096;
            _writer.EnvChange(4, size.ToString(), "4096");
            _writer.Done(0xFD, 0, 0, 0);
            _writer.Flush(0x04, true);
            _writer.PacketSize = size;
        }

        void TransactionManager(byte[] payload)
        {
            int position = SkipHeaders(payload);
            int request = BitConverter.ToUInt16(payload, position);
            position += 2;
            try
            {
                switch (request)
                {
                    case 5:
                        _executor.BeginTransaction(_writer, null);
                        break;
                    case 7:
                    case 8:
                    {
                        int nameLength = payload[position++];
                        string name = Encoding.Unicode.GetString(payload, position, nameLength * 2);
                        position += nameLength * 2;
                        bool beginNew = position < payload.Length && (payload[position] & 0x01) != 0;
                        if (request == 7)
                        {
                            while (_executor.TranCount > 1)
                            {
                                _executor.CommitTransaction(_writer);
                            }
                            _executor.CommitTransaction(_writer);
                        }
                        else
                        {
                            _executor.RollbackTransaction(_writer, name);
                        }
                        if (beginNew)
                        {
                            _executor.BeginTransaction(_writer, null);
                        }
                        break;
                    }
                    case 9:
                    {
                        int nameLength = payload[position++];
                        _executor.SaveTransaction(Encoding.Unicode.GetString(payload, position, nameLength * 2));
                        break;
                    }
                    default:
                        throw new SqlServerError(8509, "Distributed transactions are not supported by the SQL Server stand-in.");
                }
                _writer.Done(0xFD, 0, 0, 0);
            }
            catch (SqlServerError error)
            {
                _writer.Error(error, Environment.MachineName);
                _writer.Done(0xFD, TdsWriter.DoneError, 0, 0);
            }
        }

        // ----- RPC -----

        void Rpc(byte[] payload)
        {
            var reader = new BinaryReader(new MemoryStream(payload), Encoding.Unicode);
            reader.BaseStream.Position = SkipHeaders(payload);
            while (reader.BaseStream.Position < payload.Length)
            {
                int nameLength = reader.ReadUInt16();
                string name = null;
                int procId = 0;
                if (nameLength == 0xFFFF)
                {
                    procId = reader.ReadUInt16();
                }
                else
                {
                    name = Encoding.Unicode.GetString(reader.ReadBytes(nameLength * 2));
                }
                reader.ReadUInt16();
                var arguments = new List<Executor.Argument>();
                while (reader.BaseStream.Position < payload.Length && payload[reader.BaseStream.Position] != 0xFF && payload[reader.BaseStream.Position] != 0x80 && payload[reader.BaseStream.Position] != 0xFE)
                {
                    int parameterNameLength = reader.ReadByte();
                    string parameterName = Encoding.Unicode.GetString(reader.ReadBytes(parameterNameLength * 2));
                    byte status = reader.ReadByte();
                    SqlType type = ReadTypeInfo(reader, out byte typeCode);
                    object value = ReadValue(reader, typeCode, type);
                    arguments.Add(new Executor.Argument
                    {
                        Name = parameterName.Length > 0 ? parameterName : null,
                        Type = type,
                        Value = value,
                        Output = (status & 0x01) != 0,
                        IsDefault = (status & 0x02) != 0,
                    });
                }
                _executor.Rpc(name, procId, arguments, _writer);
                if (reader.BaseStream.Position < payload.Length)
                {
                    reader.ReadByte();
                }
            }
        }

        static SqlType ReadTypeInfo(BinaryReader reader, out byte code)
        {
            code = reader.ReadByte();
            switch (code)
            {
                case 0x30: return SqlType.TinyInt;
                case 0x34: return SqlType.SmallInt;
                case 0x38: return SqlType.Int;
                case 0x7F: return SqlType.BigInt;
                case 0x32: return SqlType.Bit;
                case 0x3B: return new SqlType("real");
                case 0x3E: return SqlType.Float;
                case 0x3D: return SqlType.DateTime;
                case 0x3A: return new SqlType("smalldatetime");
                case 0x3C: return new SqlType("money", 0, 19, 4);
                case 0x7A: return new SqlType("smallmoney", 0, 10, 4);
                case 0x26:
                {
                    int length = reader.ReadByte();
                    return length == 1 ? SqlType.TinyInt : length == 2 ? SqlType.SmallInt : length == 4 ? SqlType.Int : SqlType.BigInt;
                }
                case 0x68: reader.ReadByte(); return SqlType.Bit;
                case 0x6A:
                case 0x6C:
                {
                    reader.ReadByte();
                    int precision = reader.ReadByte();
                    int scale = reader.ReadByte();
                    return new SqlType(code == 0x6A ? "decimal" : "numeric", 0, precision, scale);
                }
                case 0x6D: return reader.ReadByte() == 4 ? new SqlType("real") : SqlType.Float;
                case 0x6E: return reader.ReadByte() == 4 ? new SqlType("smallmoney", 0, 10, 4) : new SqlType("money", 0, 19, 4);
                case 0x6F: return reader.ReadByte() == 4 ? new SqlType("smalldatetime") : SqlType.DateTime;
                case 0x24: reader.ReadByte(); return SqlType.UniqueIdentifier;
                case 0x28: return SqlType.Date;
                case 0x29: return new SqlType("time", 0, 0, reader.ReadByte());
                case 0x2A: return new SqlType("datetime2", 0, 0, reader.ReadByte());
                case 0x2B: return new SqlType("datetimeoffset", 0, 0, reader.ReadByte());
                case 0xA7:
                case 0xAF:
                case 0xE7:
                case 0xEF:
                {
                    int maxLength = reader.ReadUInt16();
                    reader.ReadBytes(5);
                    bool unicode = code == 0xE7 || code == 0xEF;
                    string name = (unicode ? "n" : "") + (code == 0xA7 || code == 0xE7 ? "varchar" : "char");
                    return new SqlType(name, maxLength == 0xFFFF ? -1 : unicode ? maxLength / 2 : maxLength);
                }
                case 0xA5:
                case 0xAD:
                {
                    int maxLength = reader.ReadUInt16();
                    return new SqlType(code == 0xA5 ? "varbinary" : "binary", maxLength == 0xFFFF ? -1 : maxLength);
                }
                case 0x63:
                case 0x23:
                    reader.ReadInt32();
                    reader.ReadBytes(5);
                    return new SqlType(code == 0x63 ? "ntext" : "text", -1);
                case 0x22:
                    reader.ReadInt32();
                    return new SqlType("image", -1);
                case 0xF1:
                    if (reader.ReadByte() != 0)
                    {
                        throw new SqlServerError(102, "XML schema collections are not supported by the SQL Server stand-in.");
                    }
                    return new SqlType("xml", -1);
                default:
                    throw new SqlServerError(8016, $"The SQL Server stand-in does not read RPC parameters of TDS type 0x{code:X2}.");
            }
        }

        static object ReadValue(BinaryReader reader, byte code, SqlType type)
        {
            switch (code)
            {
                case 0x30: return (long)reader.ReadByte();
                case 0x34: return (long)reader.ReadInt16();
                case 0x38: return (long)reader.ReadInt32();
                case 0x7F: return reader.ReadInt64();
                case 0x32: return reader.ReadByte() != 0;
                case 0x3B: return (double)reader.ReadSingle();
                case 0x3E: return reader.ReadDouble();
                case 0x3D: return DateTimeValue(reader, 8);
                case 0x3A: return DateTimeValue(reader, 4);
                case 0x3C: return MoneyValue(reader, 8);
                case 0x7A: return MoneyValue(reader, 4);
            }
            if (type.Length < 0 && code != 0x63 && code != 0x23 && code != 0x22)
            {
                byte[] plp = ReadPlp(reader);
                return plp == null ? null : type.IsText ? (type.IsUnicode ? Encoding.Unicode.GetString(plp) : Ansi.GetString(plp)) : (object)plp;
            }
            switch (code)
            {
                case 0x63:
                case 0x23:
                case 0x22:
                {
                    int length = reader.ReadInt32();
                    if (length < 0)
                    {
                        return null;
                    }
                    byte[] bytes = reader.ReadBytes(length);
                    return code == 0x63 ? Encoding.Unicode.GetString(bytes) : code == 0x23 ? Ansi.GetString(bytes) : (object)bytes;
                }
                case 0xA7:
                case 0xAF:
                case 0xE7:
                case 0xEF:
                case 0xA5:
                case 0xAD:
                {
                    int length = reader.ReadUInt16();
                    if (length == 0xFFFF)
                    {
                        return null;
                    }
                    byte[] bytes = reader.ReadBytes(length);
                    if (code == 0xA5 || code == 0xAD)
                    {
                        return bytes;
                    }
                    return code == 0xE7 || code == 0xEF ? Encoding.Unicode.GetString(bytes) : Ansi.GetString(bytes);
                }
            }
            int size = reader.ReadByte();
            if (size == 0)
            {
                return null;
            }
            switch (code)
            {
                case 0x26:
                    return size == 1 ? reader.ReadByte() : size == 2 ? reader.ReadInt16() : size == 4 ? reader.ReadInt32() : (object)reader.ReadInt64();
                case 0x68:
                    return reader.ReadByte() != 0;
                case 0x6A:
                case 0x6C:
                {
                    bool positive = reader.ReadByte() == 1;
                    var magnitude = new BigInteger(reader.ReadBytes(size - 1), isUnsigned: true);
                    decimal value = (decimal)magnitude;
                    for (int i = 0; i < type.Scale; i++)
                    {
                        value /= 10;
                    }
                    return positive ? value : -value;
                }
                case 0x6D:
                    return size == 4 ? reader.ReadSingle() : (object)reader.ReadDouble();
                case 0x6E:
                    return MoneyValue(reader, size);
                case 0x6F:
                    return DateTimeValue(reader, size);
                case 0x24:
                    return new Guid(reader.ReadBytes(16));
                case 0x28:
                    return DateValue(reader);
                case 0x29:
                    return TimeValue(reader, size, type.Scale);
                case 0x2A:
                {
                    TimeSpan time = TimeValue(reader, size - 3, type.Scale);
                    return DateValue(reader).Add(time);
                }
                case 0x2B:
                {
                    TimeSpan time = TimeValue(reader, size - 5, type.Scale);
                    DateTime date = DateValue(reader).Add(time);
                    short offset = reader.ReadInt16();
                    return new DateTimeOffset(date.AddMinutes(offset), TimeSpan.FromMinutes(offset));
                }
                default:
                    throw new SqlServerError(8016, $"The SQL Server stand-in does not read RPC values of TDS type 0x{code:X2}.");
            }
        }

        static byte[] ReadPlp(BinaryReader reader)
        {
            ulong total = reader.ReadUInt64();
            if (total == ulong.MaxValue)
            {
                return null;
            }
            var data = new MemoryStream();
            while (true)
            {
                int chunk = reader.ReadInt32();
                if (chunk == 0)
                {
                    break;
                }
                byte[] bytes = reader.ReadBytes(chunk);
                data.Write(bytes, 0, bytes.Length);
            }
            return data.ToArray();
        }

        static DateTime DateTimeValue(BinaryReader reader, int size)
        {
            if (size == 4)
            {
                int smallDays = reader.ReadUInt16();
                int minutes = reader.ReadUInt16();
                return new DateTime(1900, 1, 1).AddDays(smallDays).AddMinutes(minutes);
            }
            int days = reader.ReadInt32();
            uint ticks = reader.ReadUInt32();
            return new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round(ticks * (TimeSpan.TicksPerSecond / 300.0)));
        }

        static decimal MoneyValue(BinaryReader reader, int size)
        {
            if (size == 4)
            {
                return reader.ReadInt32() / 10000m;
            }
            long high = reader.ReadInt32();
            long low = reader.ReadUInt32();
            return ((high << 32) | low) / 10000m;
        }

        static DateTime DateValue(BinaryReader reader)
        {
            byte[] bytes = reader.ReadBytes(3);
            return DateTime.MinValue.AddDays(bytes[0] | (bytes[1] << 8) | (bytes[2] << 16));
        }

        static TimeSpan TimeValue(BinaryReader reader, int size, int scale)
        {
            byte[] bytes = reader.ReadBytes(size);
            long value = 0;
            for (int i = size - 1; i >= 0; i--)
            {
                value = (value << 8) | bytes[i];
            }
            return TimeSpan.FromTicks(value * (long)Math.Pow(10, 7 - scale));
        }
    }
}
