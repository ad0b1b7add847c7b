// SQL Server stand-in (not SQL Server): reading and writing the TDS 7.4 tokens and values it uses.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    internal class TdsWriter
    {
        private readonly MemoryStream stream = new MemoryStream();

        public byte[] ToArray() { return stream.ToArray(); }
        public void Byte(int b) { stream.WriteByte((byte)b); }
        public void Bytes(byte[] bytes) { stream.Write(bytes, 0, bytes.Length); }
        public void UInt16(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
        public void Int32(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void Int64(long v) { Bytes(BitConverter.GetBytes(v)); }
        public void BigEndian16(int v) { Byte(v >> 8); Byte(v); }
        public void BVarChar(string s) { Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { UInt16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void Token(int token, byte[] body)
        {
            Byte(token);
            UInt16(body.Length);
            Bytes(body);
        }

        public void EnvChange(int type, string newValue, string oldValue)
        {
            TdsWriter body = new TdsWriter();
            body.Byte(type);
            body.BVarChar(newValue);
            body.BVarChar(oldValue);
            Token(0xE3, body.ToArray());
        }

        public void EnvChangeBytes(int type, byte[] newValue, byte[] oldValue)
        {
            TdsWriter body = new TdsWriter();
            body.Byte(type);
            body.Byte(newValue.Length);
            body.Bytes(newValue);
            body.Byte(oldValue.Length);
            body.Bytes(oldValue);
            Token(0xE3, body.ToArray());
        }

        public void Error(int number, int severity, int state, string message)
        {
            TdsWriter body = new TdsWriter();
            body.Int32(number);
            body.Byte(state);
            body.Byte(severity);
            body.UsVarChar(message);
            // the server name is always "standin", the procedure name empty and the line number 1,
            // where SQL Server reports its own server name and the real procedure and line
            body.BVarChar("standin");
            body.BVarChar("");
            body.Int32(1);
            Token(0xAA, body.ToArray());
        }

        public void Done(int token, int status, int command, long count)
        {
            Byte(token);
            UInt16(status);
            UInt16(command);
            Int64(count);
        }

        public void TypeInfo(ColumnType type, byte[] collation)
        {
            switch (type)
            {
                case ColumnType.Int: Byte(0x26); Byte(4); break;
                case ColumnType.TinyInt: Byte(0x26); Byte(1); break;
                case ColumnType.BigInt: Byte(0x26); Byte(8); break;
                case ColumnType.Bit: Byte(0x68); Byte(1); break;
                case ColumnType.Guid: Byte(0x24); Byte(16); break;
                case ColumnType.DateTime: Byte(0x6F); Byte(8); break;
                // datetime2 always goes out with scale 7 and an 8-byte value, where SQL Server
                // uses the scale the column was declared with
                case ColumnType.DateTime2: Byte(0x2A); Byte(7); break;
                case ColumnType.Float: Byte(0x6D); Byte(8); break;
                // every NVarChar column is described as nvarchar(max) and sent as PLP whatever its
                // declared length, where SQL Server sends the declared length
                case ColumnType.NVarChar: Byte(0xE7); UInt16(0xFFFF); Bytes(collation); break;
                case ColumnType.VarBinary: Byte(0xA5); UInt16(0xFFFF); break;
            }
        }

        public void Value(ColumnType type, object value)
        {
            bool isNull = value == null || value == DBNull.Value;
            switch (type)
            {
                case ColumnType.Int: if (isNull) Byte(0); else { Byte(4); Int32(Convert.ToInt32(value)); } break;
                case ColumnType.TinyInt: if (isNull) Byte(0); else { Byte(1); Byte(Convert.ToByte(value)); } break;
                case ColumnType.BigInt: if (isNull) Byte(0); else { Byte(8); Int64(Convert.ToInt64(value)); } break;
                case ColumnType.Bit: if (isNull) Byte(0); else { Byte(1); Byte(Convert.ToBoolean(value) ? 1 : 0); } break;
                case ColumnType.Float: if (isNull) Byte(0); else { Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(value))); } break;
                case ColumnType.Guid:
                    if (isNull) Byte(0);
                    else { Byte(16); Bytes((value is Guid ? (Guid)value : new Guid(Convert.ToString(value))).ToByteArray()); }
                    break;
                case ColumnType.DateTime:
                    if (isNull) { Byte(0); break; }
                    DateTime d = TdsServer.ToDateTime(value);
                    Byte(8);
                    Int32((d.Date - TdsServer.Epoch1900).Days);
                    Int32((int)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond));
                    break;
                case ColumnType.DateTime2:
                    if (isNull) { Byte(0); break; }
                    DateTime d2 = TdsServer.ToDateTime(value);
                    Byte(8);
                    Bytes(BitConverter.GetBytes(d2.TimeOfDay.Ticks), 5);
                    Bytes(BitConverter.GetBytes(d2.Date.Ticks / TimeSpan.TicksPerDay), 3);
                    break;
                case ColumnType.NVarChar:
                    Plp(isNull ? null : Encoding.Unicode.GetBytes(value is DateTime ? ((DateTime)value).ToString(TdsServer.DateFormat, CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture)));
                    break;
                case ColumnType.VarBinary:
                    Plp(isNull ? null : value as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture)));
                    break;
            }
        }

        private void Bytes(byte[] bytes, int count) { stream.Write(bytes, 0, count); }

        private void Plp(byte[] data)
        {
            if (data == null) { Int64(-1); return; }
            Int64(data.Length);
            if (data.Length > 0) { Int32(data.Length); Bytes(data); }
            Int32(0);
        }
    }

    internal class TdsReader
    {
        private readonly byte[] p;
        private int pos;

        public TdsReader(byte[] p, int pos) { this.p = p; this.pos = pos; }

        public bool End { get { return pos >= p.Length; } }
        public int Peek() { return p[pos]; }
        public int Byte() { return p[pos++]; }
        public int UInt16() { int v = BitConverter.ToUInt16(p, pos); pos += 2; return v; }
        public int Int32() { int v = BitConverter.ToInt32(p, pos); pos += 4; return v; }
        public byte[] Take(int n) { byte[] b = new byte[n]; Buffer.BlockCopy(p, pos, b, 0, n); pos += n; return b; }
        public string Unicode(int chars) { return Encoding.Unicode.GetString(Take(chars * 2)); }

        /// <summary>Reads TYPE_INFO and the value of an RPC parameter, as SQLite stores it.</summary>
        public object TypedValue()
        {
            int type = Byte();
            int length;
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x24: case 0x6F:
                    Byte();
                    length = Byte();
                    if (length == 0) return DBNull.Value;
                    byte[] b = Take(length);
                    if (type == 0x24) return TdsServer.ToSqlite(new Guid(b));
                    if (type == 0x6D) return length == 8 ? BitConverter.ToDouble(b, 0) : BitConverter.ToSingle(b, 0);
                    if (type == 0x6F)
                    {
                        DateTime day = TdsServer.Epoch1900.AddDays(BitConverter.ToInt32(b, 0));
                        return TdsServer.ToSqlite(day.AddTicks((long)Math.Round(BitConverter.ToUInt32(b, 4) * (double)TimeSpan.TicksPerSecond / 300)));
                    }
                    long n = 0;
                    for (int i = length - 1; i >= 0; i--) n = (n << 8) | b[i];
                    return length == 4 ? (int)n : length == 2 ? (short)n : n;
                case 0x2A:
                    int scale = Byte();
                    length = Byte();
                    if (length == 0) return DBNull.Value;
                    byte[] t = Take(length);
                    long time = 0, date = 0;
                    for (int i = length - 4; i >= 0; i--) time = (time << 8) | t[i];
                    for (int i = length - 1; i >= length - 3; i--) date = (date << 8) | t[i];
                    for (int i = scale; i < 7; i++) time *= 10;
                    return TdsServer.ToSqlite(new DateTime(date * TimeSpan.TicksPerDay + time));
                case 0xE7: case 0xA5: case 0xAD: case 0xA7:
                    int max = UInt16();
                    if (type != 0xA5 && type != 0xAD) Take(5);
                    byte[] data = max == 0xFFFF ? Plp() : Short();
                    if (data == null) return DBNull.Value;
                    if (type == 0xE7) return Encoding.Unicode.GetString(data);
                    if (type == 0xA7) return Encoding.UTF8.GetString(data);
                    return data;
                default:
                    throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
            }
        }

        private byte[] Short()
        {
            int length = UInt16();
            return length == 0xFFFF ? null : Take(length);
        }

        private byte[] Plp()
        {
            long total = BitConverter.ToInt64(p, pos);
            pos += 8;
            if (total == -1) return null;
            MemoryStream data = new MemoryStream();
            int chunk;
            while ((chunk = Int32()) != 0) data.Write(Take(chunk), 0, chunk);
            return data.ToArray();
        }
    }
}
