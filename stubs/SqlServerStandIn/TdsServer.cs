// SQL Server stand-in (not SQL Server): a small TDS 7.4 server that the real System.Data.SqlClient
// logs into and queries. Each database is a SQLite file in the data folder; the T-SQL is rewritten
// by SqlTranslator and run through Mono.Data.Sqlite. Only what the library, Entity Framework and
// SqlClient use is written.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public class TdsServer : IDisposable
    {
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss.fffffff";
        internal static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private readonly int port;
        private readonly string dataDir, user, password;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private TcpListener listener;
        private long transactionCount;

        public TdsServer(int port, string dataDir, string user, string password)
        {
            this.port = port;
            this.dataDir = Path.GetFullPath(dataDir);
            this.user = user;
            this.password = password;
            Directory.CreateDirectory(this.dataDir);
            using (SqliteConnection master = Open("master"))
            {
                Run(master, "PRAGMA journal_mode=WAL");
                Run(master, "CREATE TABLE IF NOT EXISTS sysdatabases (name nvarchar(128) COLLATE NOCASE PRIMARY KEY)");
                Run(master, "INSERT OR IGNORE INTO sysdatabases (name) VALUES ('master')");
            }
        }

        public void Start()
        {
            // Binds to the loopback address only, so unlike SQL Server no other machine can
            // connect.
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread accept = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        lock (clients) clients.Add(client);
                        Thread session = new Thread(() => Serve(client));
                        session.IsBackground = true;
                        session.Start();
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            });
            accept.IsBackground = true;
            accept.Start();
        }

        public void Dispose()
        {
            if (listener != null) listener.Stop();
            lock (clients) foreach (TcpClient client in clients) client.Close();
        }

        /// <summary>Makes an empty database, replacing one of the same name.</summary>
        public void CreateDatabase(string name)
        {
            // An existing database of the same name is deleted and replaced, where SQL Server's
            // CREATE DATABASE fails on a name already in use.
            SqliteConnection.ClearAllPools();
            foreach (string suffix in new[] { "", "-wal", "-shm" })
                File.Delete(DbPath(name) + suffix);
            using (SqliteConnection master = Open("master"))
            using (SqliteCommand cmd = new SqliteCommand("INSERT OR IGNORE INTO sysdatabases (name) VALUES (@name)", master))
            {
                cmd.Parameters.AddWithValue("@name", name);
                cmd.ExecuteNonQuery();
            }
            using (SqliteConnection db = Open(name)) Run(db, "PRAGMA journal_mode=WAL");
        }

        /// <summary>Runs a T-SQL script, its batches separated by GO lines.</summary>
        public void RunScript(string database, string script)
        {
            using (SqliteConnection db = Open(database))
            {
                foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    foreach (string statement in SqlTranslator.Translate(batch))
                        Run(db, statement);
            }
        }

        private bool Exists(string name)
        {
            using (SqliteConnection master = Open("master"))
            using (SqliteCommand cmd = new SqliteCommand("SELECT COUNT(*) FROM sysdatabases WHERE name = @name", master))
            {
                cmd.Parameters.AddWithValue("@name", name);
                return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
            }
        }

        private string DbPath(string name)
        {
            return Path.Combine(dataDir, name.ToLowerInvariant() + ".db");
        }

        private SqliteConnection Open(string name)
        {
            SqliteConnection connection = new SqliteConnection("Data Source=" + DbPath(name));
            connection.Open();
            Run(connection, "PRAGMA busy_timeout=10000");
            return connection;
        }

        private static void Run(SqliteConnection connection, string sql)
        {
            using (SqliteCommand cmd = new SqliteCommand(sql, connection)) cmd.ExecuteNonQuery();
        }

        // ---- one client session ----

        private class Session
        {
            public Stream Stream;
            public int PacketSize = 4096;
            public string Database;
            public SqliteConnection Db;
            public SqliteTransaction Transaction;
            public long TransactionId;
        }

        private void Serve(TcpClient client)
        {
            Session s = new Session { Stream = client.GetStream() };
            try
            {
                byte type;
                byte[] message;
                while (ReadMessage(s.Stream, out type, out message))
                {
                    TdsWriter w = new TdsWriter();
                    bool close = false;
                    switch (type)
                    {
                        case 0x12: PreLogin(w); break;
                        case 0x10: close = !Login(s, message, w); break;
                        case 0x01: Batch(s, message, w); break;
                        case 0x03: Rpc(s, message, w); break;
                        case 0x0E: TransactionRequest(s, message, w); break;
                        // Requests are handled one at a time, so an attention is read only after
                        // the previous reply is sent, and it cancels nothing as it would in SQL
                        // Server.
                        case 0x06: w.Done(0xFD, 0x0020, 0, 0); break;
                        // Other packet types, such as bulk load, end the session.
                        default: close = true; break;
                    }
                    Send(s, w.ToArray());
                    if (close) break;
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (Exception e)
            {
                Console.Error.WriteLine("session closed: " + e.Message);
            }
            finally
            {
                if (s.Db != null) s.Db.Dispose();
                client.Close();
                lock (clients) clients.Remove(client);
            }
        }

        private static bool ReadMessage(Stream stream, out byte type, out byte[] message)
        {
            MemoryStream payload = new MemoryStream();
            type = 0;
            message = null;
            byte[] header = new byte[8];
            while (true)
            {
                if (!ReadFully(stream, header, 8)) return false;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                if (!ReadFully(stream, body, body.Length)) return false;
                payload.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) break;
            }
            message = payload.ToArray();
            return true;
        }

        private static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        private static void Send(Session s, byte[] data)
        {
            int chunk = s.PacketSize - 8;
            byte packetId = 1;
            int offset = 0;
            do
            {
                int n = Math.Min(chunk, data.Length - offset);
                bool last = offset + n >= data.Length;
                byte[] packet = new byte[n + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[6] = packetId++;
                Buffer.BlockCopy(data, offset, packet, 8, n);
                s.Stream.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < data.Length);
            s.Stream.Flush();
        }

        private static void PreLogin(TdsWriter w)
        {
            // VERSION 10.0, ENCRYPTION not supported, INSTOPT, MARS off
            byte[][] options = { new byte[] { 10, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[] { 0x00 } };
            byte[] ids = { 0x00, 0x01, 0x02, 0x04 };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Byte(ids[i]);
                w.BigEndian16(offset);
                w.BigEndian16(options[i].Length);
                offset += options[i].Length;
            }
            w.Byte(0xFF);
            foreach (byte[] option in options) w.Bytes(option);
        }

        private bool Login(Session s, byte[] p, TdsWriter w)
        {
            Func<int, string> text = at => Encoding.Unicode.GetString(p, BitConverter.ToUInt16(p, at), BitConverter.ToUInt16(p, at + 2) * 2);
            s.PacketSize = Math.Max(512, Math.Min(32767, BitConverter.ToInt32(p, 8)));
            string loginUser = text(40);
            byte[] scrambled = new byte[BitConverter.ToUInt16(p, 46) * 2];
            Buffer.BlockCopy(p, BitConverter.ToUInt16(p, 44), scrambled, 0, scrambled.Length);
            for (int i = 0; i < scrambled.Length; i++)
            {
                int b = scrambled[i] ^ 0xA5;
                scrambled[i] = (byte)(((b << 4) | (b >> 4)) & 0xFF);
            }
            string database = text(68);
            // An empty database name falls back to master, not to a login's default database as in
            // SQL Server.
            if (database.Length == 0) database = "master";
            if (loginUser != user || Encoding.Unicode.GetString(scrambled) != password)
            {
                w.Error(18456, 14, 1, "Login failed for user '" + loginUser + "'.");
                w.Done(0xFD, 0x0002, 0, 0);
                return false;
            }
            if (!Exists(database))
            {
                w.Error(4060, 11, 1, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
                w.Error(18456, 14, 1, "Login failed for user '" + loginUser + "'.");
                w.Done(0xFD, 0x0002, 0, 0);
                return false;
            }
            s.Database = database;
            s.Db = Open(database);
            w.EnvChange(1, database, "master");
            w.EnvChangeBytes(7, Collation, new byte[0]);
            // LOGINACK: interface, TDS 7.4, program name, version 10.0
            TdsWriter ack = new TdsWriter();
            ack.Byte(1);
            ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            ack.BVarChar("Microsoft SQL Server");
            ack.Bytes(new byte[] { 10, 0, 0, 0 });
            w.Token(0xAD, ack.ToArray());
            w.EnvChange(4, s.PacketSize.ToString(CultureInfo.InvariantCulture), "4096");
            w.Done(0xFD, 0, 0, 0);
            return true;
        }

        private static int SkipHeaders(byte[] p)
        {
            return BitConverter.ToInt32(p, 0);
        }

        private void Batch(Session s, byte[] p, TdsWriter w)
        {
            int start = SkipHeaders(p);
            string sql = Encoding.Unicode.GetString(p, start, p.Length - start);
            Execute(s, sql, new Dictionary<string, object>(), w, 0xFD);
        }

        private void Rpc(Session s, byte[] p, TdsWriter w)
        {
            TdsReader r = new TdsReader(p, SkipHeaders(p));
            int nameLength = r.UInt16();
            string procedure = nameLength == 0xFFFF ? "#" + r.UInt16() : r.Unicode(nameLength);
            r.UInt16();
            List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
            string notSupplied = null;
            while (!r.End && r.Peek() != 0x80 && r.Peek() != 0xFF)
            {
                string name = r.Unicode(r.Byte());
                // status bit 0x02: the client sent no value (a parameter whose Value is null)
                if ((r.Byte() & 0x02) != 0 && notSupplied == null) notSupplied = name;
                parameters.Add(new KeyValuePair<string, object>(name, r.TypedValue()));
            }
            // Only sp_executesql, by name or as procedure #10, is run; SQL Server would run any
            // other procedure, but here it gets error 2812.
            if ((procedure != "#10" && !procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) || parameters.Count == 0)
            {
                w.Error(2812, 16, 62, "Could not find stored procedure '" + procedure + "'.");
                w.Done(0xFE, 0x0002, 0, 0);
                return;
            }
            if (notSupplied != null)
            {
                w.Error(8178, 16, 1, "The parameterized query '" + parameters[1].Value + "' expects the parameter '" + notSupplied + "', which was not supplied.");
                w.Done(0xFE, 0x0002, 0, 0);
                return;
            }
            Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            // The first two parameters are the statement and its declarations. The declarations
            // are not read, so values are not converted to their declared types as SQL Server
            // does.
            foreach (KeyValuePair<string, object> parameter in parameters.Skip(2)) values[parameter.Key] = parameter.Value;
            bool ok = Execute(s, (string)parameters[0].Value, values, w, 0xFF);
            w.Byte(0x79);
            w.Int32(ok ? 0 : -6);
            w.Done(0xFE, ok ? 0 : 0x0002, 0, 0);
        }

        private void TransactionRequest(Session s, byte[] p, TdsWriter w)
        {
            TdsReader r = new TdsReader(p, SkipHeaders(p));
            int request = r.UInt16();
            // Only begin, commit and rollback are acted on, and the isolation level and
            // transaction name are not read. Any other request gets a bare DONE.
            if (request == 5)
            {
                s.Transaction = s.Db.BeginTransaction();
                s.TransactionId = Interlocked.Increment(ref transactionCount);
                w.EnvChangeBytes(8, BitConverter.GetBytes(s.TransactionId), new byte[0]);
            }
            else if ((request == 7 || request == 8) && s.Transaction != null)
            {
                if (request == 7) s.Transaction.Commit(); else s.Transaction.Rollback();
                s.Transaction.Dispose();
                s.Transaction = null;
                w.EnvChangeBytes(request == 7 ? 9 : 10, new byte[0], BitConverter.GetBytes(s.TransactionId));
            }
            w.Done(0xFD, 0, 0, 0);
        }

        // ---- running statements ----

        private bool Execute(Session s, string sql, Dictionary<string, object> values, TdsWriter w, byte doneToken)
        {
            // The CREATE DATABASE form is caught only when the session is in master and carries no
            // options such as ON or COLLATE; otherwise it goes to SQLite, unlike SQL Server, which
            // accepts it from any database.
            Match create = Regex.Match(sql, @"^\s*CREATE\s+DATABASE\s+\[?([^\]\s;]+)\]?\s*;?\s*$", RegexOptions.IgnoreCase);
            if (create.Success && s.Database.Equals("master", StringComparison.OrdinalIgnoreCase))
            {
                CreateDatabase(create.Groups[1].Value);
                w.Done(doneToken, 0, 0, 0);
                return true;
            }
            List<string> statements;
            try
            {
                statements = SqlTranslator.Translate(sql);
            }
            catch (Exception e)
            {
                w.Error(102, 15, 1, "Incorrect syntax: " + e.Message);
                w.Done(doneToken, 0x0002, 0, 0);
                return false;
            }
            for (int i = 0; i < statements.Count; i++)
            {
                int more = i + 1 < statements.Count ? 0x0001 : 0;
                try
                {
                    RunStatement(s, statements[i], values, w, doneToken, more);
                }
                catch (Exception e)
                {
                    // Every SQLite error becomes number 50000, so a key violation cannot be told
                    // apart from other failures. The rest of the batch is skipped, while SQL
                    // Server goes on after many statement errors.
                    w.Error(50000, 16, 1, e.Message.Replace("SQLite error", "").Trim());
                    w.Done(doneToken, 0x0002, 0, 0);
                    return false;
                }
            }
            if (statements.Count == 0) w.Done(doneToken, 0, 0, 0);
            return true;
        }

        private void RunStatement(Session s, string sql, Dictionary<string, object> values, TdsWriter w, byte doneToken, int more)
        {
            using (SqliteCommand cmd = new SqliteCommand(sql, s.Db, s.Transaction))
            {
                foreach (Match match in Regex.Matches(sql, @"@\w+"))
                {
                    object value;
                    if (!cmd.Parameters.Contains(match.Value) && values.TryGetValue(match.Value, out value))
                        cmd.Parameters.AddWithValue(match.Value, value);
                }
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.FieldCount == 0)
                    {
                        string verb = sql.TrimStart().Split(' ', '\r', '\n', '\t')[0].ToUpperInvariant();
                        int command = verb == "INSERT" ? 0xC3 : verb == "DELETE" ? 0xC4 : verb == "UPDATE" ? 0xC5 : 0;
                        w.Done(doneToken, more | (command != 0 ? 0x0010 : 0), command, command != 0 ? reader.RecordsAffected : 0);
                        return;
                    }
                    // All rows are buffered before the column metadata is sent, because column
                    // types may be chosen from the values.
                    List<object[]> rows = new List<object[]>();
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                    ColumnType[] types = new ColumnType[reader.FieldCount];
                    w.Byte(0x81);
                    w.UInt16(types.Length);
                    for (int c = 0; c < types.Length; c++)
                    {
                        types[c] = TypeOf(reader.GetDataTypeName(c), rows.Select(row => row[c]));
                        w.Int32(0);
                        w.UInt16(0x0009);
                        w.TypeInfo(types[c], Collation);
                        w.BVarChar(reader.GetName(c));
                    }
                    foreach (object[] row in rows)
                    {
                        w.Byte(0xD1);
                        for (int c = 0; c < types.Length; c++) w.Value(types[c], row[c]);
                    }
                    w.Done(doneToken, more | 0x0010, 0xC1, rows.Count);
                }
            }
        }

        private static ColumnType TypeOf(string declared, IEnumerable<object> values)
        {
            string name = Regex.Replace(declared ?? "", @"\(.*$", "").Trim().ToLowerInvariant();
            switch (name)
            {
                // smallint, date, smalldatetime and real are reported as int, datetime and float,
                // not as their own SQL Server types.
                case "int": case "integer": case "smallint": return ColumnType.Int;
                case "tinyint": return ColumnType.TinyInt;
                case "bigint": return ColumnType.BigInt;
                case "bit": return ColumnType.Bit;
                case "uniqueidentifier": return ColumnType.Guid;
                case "datetime": case "date": case "smalldatetime": return ColumnType.DateTime;
                case "datetime2": return ColumnType.DateTime2;
                case "float": case "real": return ColumnType.Float;
                case "varbinary": case "binary": case "image": case "blob": return ColumnType.VarBinary;
                case "nvarchar": case "varchar": case "nchar": case "char": case "ntext": case "text": return ColumnType.NVarChar;
            }
            // A column whose declared type is missing or unlisted, such as an expression or a
            // decimal, is typed from its non-null values, not by its SQL type as in SQL Server. No
            // values gives Int, 5 and 3000000000 give BigInt, and any string gives NVarChar.
            ColumnType type = ColumnType.Int;
            foreach (object value in values.Where(v => v != null && v != DBNull.Value))
            {
                if (value is string) return ColumnType.NVarChar;
                if (value is byte[]) return ColumnType.VarBinary;
                if (value is double || value is float || value is decimal) type = ColumnType.Float;
                else if (value is DateTime) type = ColumnType.DateTime2;
                else if (value is Guid) type = ColumnType.Guid;
                else if (value is bool) type = ColumnType.Bit;
                else if (type == ColumnType.Int && (Convert.ToInt64(value) > int.MaxValue || Convert.ToInt64(value) < int.MinValue)) type = ColumnType.BigInt;
            }
            return type;
        }

        internal static object ToSqlite(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is Guid) return value.ToString().ToLowerInvariant();
            if (value is DateTime) return ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
            if (value is bool) return (bool)value ? 1L : 0L;
            return value;
        }

        internal static DateTime ToDateTime(object value)
        {
            return value is DateTime ? (DateTime)value : DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }
    }

    public enum ColumnType { Int, TinyInt, BigInt, Bit, Guid, DateTime, DateTime2, Float, NVarChar, VarBinary }
}
