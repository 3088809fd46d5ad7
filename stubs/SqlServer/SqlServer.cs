// Stand-in for Microsoft SQL Server, which can't be had here. A TDS 7.4 server over SQLite: one
// SQLite file per database (<data>/<name>.sqlite, through Mono.Data.Sqlite), one SQL login given at
// start. It answers PRELOGIN (no encryption), LOGIN7, SQL batches, RPC (sp_executesql and stored
// procedures by name), transaction requests and attention, and rewrites the T-SQL it gets for SQLite
// (TSql below). Stored procedures are kept in each database (table __proc) and run on RPC with their
// parameters.
//   mono SqlServer.exe --port <port> --data <folder> --user <login> --password <password>
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public class SqlServer
    {
        readonly TcpListener listener;
        public readonly string DataFolder, User, Password;
        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        /// <summary>Port 0 takes a free port (see Port after Start).</summary>
        public SqlServer(int port, string dataFolder, string user, string password)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            DataFolder = dataFolder; User = user; Password = password;
            Directory.CreateDirectory(dataFolder);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                try { while (true) { var c = listener.AcceptTcpClient(); new Thread(() => new Session(this, c).Run()) { IsBackground = true }.Start(); } }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Stop() { listener.Stop(); }

        public string DbFile(string name) { return Path.Combine(DataFolder, name.ToLowerInvariant() + ".sqlite"); }
        public bool DbExists(string name) { return name.Equals("master", StringComparison.OrdinalIgnoreCase) || File.Exists(DbFile(name)); }

        public static void Main(string[] args)
        {
            var a = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2) a[args[i]] = args[i + 1];
            var s = new SqlServer(int.Parse(a["--port"]), a["--data"], a["--user"], a["--password"]);
            s.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + s.Port + ", data in " + s.DataFolder);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    class SqlError : Exception
    {
        public int Number;
        public SqlError(int number, string message) : base(message) { Number = number; }
    }

    /// <summary>One client connection.</summary>
    class Session
    {
        readonly SqlServer server;
        readonly TcpClient client;
        readonly Stream net;
        int packetSize = 4096;
        string loginDb = "master", db;
        SqliteConnection con;
        SqliteTransaction tran;
        long tranId;
        bool fmtOnly, browse;
        MemoryStream outBuf = new MemoryStream();
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x00 }; // Latin1_General_CI_AS
        static readonly Encoding Ansi = Encoding.GetEncoding(1252);

        public Session(SqlServer s, TcpClient c) { server = s; client = c; net = c.GetStream(); }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte type, status;
                    var msg = ReadMessage(out type, out status);
                    if (msg == null) break;
                    if ((status & 0x08) != 0) Reset();
                    try { Handle(type, msg); }
                    catch (SqlError e) { Error(e.Number, e.Message); Done(0x02, 0, 0, 0xFD); }
                    catch (Exception e) { Error(50000, e.Message); Done(0x02, 0, 0, 0xFD); }
                    Flush();
                    if (type == 0x10 && db == null) break;
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally { if (con != null) con.Dispose(); client.Close(); }
        }

        byte[] ReadMessage(out byte type, out byte status)
        {
            var m = new MemoryStream(); type = 0; status = 0;
            var h = new byte[8];
            while (true)
            {
                if (!ReadAll(h, 8)) return null;
                type = h[0]; status |= h[1];
                int len = (h[2] << 8) | h[3];
                var b = new byte[len - 8];
                if (!ReadAll(b, b.Length)) return null;
                m.Write(b, 0, b.Length);
                if ((h[1] & 1) != 0) return m.ToArray();
            }
        }

        bool ReadAll(byte[] b, int n)
        {
            for (int o = 0; o < n;) { int r = net.Read(b, o, n - o); if (r <= 0) return false; o += r; }
            return true;
        }

        void Flush()
        {
            var data = outBuf.ToArray(); outBuf = new MemoryStream();
            int max = packetSize - 8, pos = 0; byte id = 1;
            do
            {
                int n = Math.Min(max, data.Length - pos);
                var p = new byte[n + 8];
                p[0] = 4; p[1] = (byte)(pos + n >= data.Length ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[6] = id++;
                Array.Copy(data, pos, p, 8, n);
                net.Write(p, 0, p.Length);
                pos += n;
            } while (pos < data.Length);
        }

        void Reset()
        {
            fmtOnly = browse = false;
            if (tran != null) { tran.Rollback(); tran = null; }
            if (db != null) Use(loginDb); // reopened, in case the database was dropped and created again meanwhile
            Env(18, new byte[0], new byte[0]);
        }

        void Handle(byte type, byte[] m)
        {
            switch (type)
            {
                case 0x12: PreLogin(); break;
                case 0x10: Login(m); break;
                case 0x01:
                    {
                        int p = BitConverter.ToInt32(m, 0);
                        Exec(Encoding.Unicode.GetString(m, p, m.Length - p), new Dictionary<string, object>(), false);
                        break;
                    }
                // SqlClient sends the SET FMTONLY OFF of a schema-only read ahead of its next SQL batch
                // only, so an RPC (a command builder's INSERT) starts with those options off.
                case 0x03: fmtOnly = browse = false; Rpc(m); break;
                case 0x0E: TransactionRequest(m); break;
                case 0x06: Done(0x20, 0, 0, 0xFD); break;
                default: throw new SqlError(50000, "Unsupported TDS request " + type);
            }
        }

        // ---- login ----

        void PreLogin()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS
            byte[][] data = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int off = data.Length * 5 + 1;
            for (int i = 0; i < data.Length; i++)
            {
                outBuf.WriteByte((byte)i); outBuf.WriteByte((byte)(off >> 8)); outBuf.WriteByte((byte)off);
                outBuf.WriteByte(0); outBuf.WriteByte((byte)data[i].Length); off += data[i].Length;
            }
            outBuf.WriteByte(0xFF);
            foreach (var d in data) outBuf.Write(d, 0, d.Length);
        }

        static string LoginString(byte[] m, int at)
        {
            int off = BitConverter.ToUInt16(m, at), len = BitConverter.ToUInt16(m, at + 2);
            return Encoding.Unicode.GetString(m, off, len * 2);
        }

        void Login(byte[] m)
        {
            packetSize = Math.Max(512, Math.Min(32767, BitConverter.ToInt32(m, 8)));
            string user = LoginString(m, 40), database = LoginString(m, 68);
            int poff = BitConverter.ToUInt16(m, 44), plen = BitConverter.ToUInt16(m, 46) * 2;
            var pw = new byte[plen];
            for (int i = 0; i < plen; i++) { int b = m[poff + i] ^ 0xA5; pw[i] = (byte)(((b << 4) | (b >> 4)) & 0xFF); }
            if (user != server.User || Encoding.Unicode.GetString(pw) != server.Password)
            {
                Error(18456, "Login failed for user '" + user + "'.", 14);
                Done(0x02, 0, 0, 0xFD);
                return;
            }
            if (database.Length == 0) database = "master";
            if (!server.DbExists(database))
            {
                Error(4060, "Cannot open database \"" + database + "\" requested by the login. The login failed.", 11);
                Done(0x02, 0, 0, 0xFD);
                return;
            }
            loginDb = database;
            Use(database);
            Env(7, Collation, new byte[0]);
            Env(4, packetSize.ToString(), "4096");
            var ack = new MemoryStream();
            ack.WriteByte(1); ack.Write(new byte[] { 0x74, 0, 0, 4 }, 0, 4);
            BVarChar(ack, "Microsoft SQL Server"); ack.Write(new byte[] { 15, 0, 0x07, 0xD0 }, 0, 4);
            Token(0xAD, ack.ToArray());
            Done(0, 0, 0, 0xFD);
        }

        // ---- databases ----

        void Use(string name)
        {
            name = TSql.Unquote(name);
            if (!server.DbExists(name)) throw new SqlError(911, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
            if (tran != null) { tran.Rollback(); tran = null; }
            if (con != null) con.Dispose();
            con = Open(name);
            string old = db ?? "master";
            db = name;
            Env(1, name, old);
            Error(5701, "Changed database context to '" + name + "'.", 0);
        }

        SqliteConnection Open(string name)
        {
            var c = new SqliteConnection("Data Source=" + server.DbFile(name));
            c.Open();
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = "PRAGMA busy_timeout=20000; CREATE TABLE IF NOT EXISTS __proc (name TEXT PRIMARY KEY COLLATE NOCASE, params TEXT, body TEXT)";
                cmd.ExecuteNonQuery();
            }
            return c;
        }

        // ---- requests ----

        void TransactionRequest(byte[] m)
        {
            int p = BitConverter.ToInt32(m, 0);
            // Only begin, commit and rollback requests are acted on. Other transaction manager
            // requests, such as a save point, get a plain DONE with no effect, unlike SQL Server.
            switch (BitConverter.ToUInt16(m, p))
            {
                case 5: Begin(); break;
                case 7: Commit(); break;
                case 8: Rollback(); break;
            }
            Done(0, 0, 0, 0xFD);
        }

        void Begin()
        {
            tran = con.BeginTransaction();
            Env(8, BitConverter.GetBytes(++tranId), new byte[0]);
        }

        void Commit()
        {
            // With no open transaction, a commit here still succeeds. SQL Server raises error
            // 3902.
            if (tran != null) { tran.Commit(); tran = null; }
            Env(9, new byte[0], BitConverter.GetBytes(tranId));
        }

        void Rollback()
        {
            // With no open transaction, a rollback here still succeeds. SQL Server raises error
            // 3903.
            if (tran != null) { tran.Rollback(); tran = null; }
            Env(10, new byte[0], BitConverter.GetBytes(tranId));
        }

        void Rpc(byte[] m)
        {
            int p = BitConverter.ToInt32(m, 0);
            while (p < m.Length)
            {
                string name;
                int nlen = BitConverter.ToUInt16(m, p); p += 2;
                // Only procedure id 10 is mapped to sp_executesql. Any other well-known procedure
                // id becomes an "sp_" name and gets the empty success above, while SQL Server runs
                // that procedure.
                if (nlen == 0xFFFF) { name = BitConverter.ToUInt16(m, p) == 10 ? "sp_executesql" : "sp_" + BitConverter.ToUInt16(m, p); p += 2; }
                else { name = Encoding.Unicode.GetString(m, p, nlen * 2); p += nlen * 2; }
                p += 2; // option flags
                var values = new List<KeyValuePair<string, object>>();
                while (p < m.Length && m[p] != 0x80 && m[p] != 0xFF)
                {
                    int l = m[p++];
                    string pn = Encoding.Unicode.GetString(m, p, l * 2).ToLowerInvariant(); p += l * 2;
                    // The status byte is skipped, so output parameters are never sent back to the
                    // client. SQL Server returns their values after the call.
                    p++; // status
                    values.Add(new KeyValuePair<string, object>(pn, ReadParam(m, ref p)));
                }
                if (p < m.Length) p++;
                CallProcedure(TSql.Unquote(name), values);
            }
        }

        void CallProcedure(string name, List<KeyValuePair<string, object>> values)
        {
            var prms = new Dictionary<string, object>();
            string body;
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                body = (string)values[0].Value;
                foreach (var v in values.Skip(2)) prms[v.Key] = v.Value;
            }
            else
            {
                string[] names;
                if (!FindProcedure(name, out names, out body))
                {
                    // An unknown procedure whose name starts with sp_ or xp_ is answered with
                    // return status 0 and has no effect. SQL Server runs its system procedure, or
                    // raises error 2812 when there is none.
                    if (name.StartsWith("sp_", StringComparison.OrdinalIgnoreCase) || name.StartsWith("xp_", StringComparison.OrdinalIgnoreCase))
                    { Token(0x79, BitConverter.GetBytes(0)); Done(0, 0, 0, 0xFE); return; }
                    throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
                }
                for (int i = 0; i < names.Length; i++) prms[names[i]] = DBNull.Value;
                for (int i = 0; i < values.Count; i++) prms[values[i].Key.Length > 0 ? values[i].Key : names[i]] = values[i].Value;
            }
            bool fmt = fmtOnly, br = browse; // SET options inside a procedure or sp_executesql end with it
            bool ok = Exec(body, prms, true);
            fmtOnly = fmt; browse = br;
            Token(0x79, BitConverter.GetBytes(0));
            Done(ok ? 0 : 0x02, 0, 0, 0xFE);
        }

        bool FindProcedure(string name, out string[] names, out string body)
        {
            names = null; body = null;
            using (var cmd = con.CreateCommand())
            {
                cmd.CommandText = "SELECT params, body FROM __proc WHERE name = @n";
                cmd.Parameters.AddWithValue("@n", name);
                using (var r = cmd.ExecuteReader())
                {
                    if (!r.Read()) return false;
                    names = ((string)r[0]).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    body = (string)r[1];
                    return true;
                }
            }
        }

        static object ReadParam(byte[] m, ref int p)
        {
            byte t = m[p++];
            int len, scale = 0;
            switch (t)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24: // INTN BITN FLTN DATETIMN MONEYN GUID
                    p++; len = m[p++];
                    if (len == 0) return DBNull.Value;
                    p += len;
                    return Fixed(t, m, p - len, len);
                case 0x6A: case 0x6C: // DECIMALN NUMERICN
                    p += 2; scale = m[p++]; len = m[p++];
                    if (len == 0) return DBNull.Value;
                    {
                        decimal d = 0;
                        for (int i = len - 1; i >= 1; i--) d = d * 256 + m[p + i];
                        if (m[p] == 0) d = -d;
                        p += len;
                        return d / (decimal)Math.Pow(10, scale);
                    }
                case 0x28: // DATEN
                    len = m[p++]; if (len == 0) return DBNull.Value;
                    p += 3; return new DateTime(1, 1, 1).AddDays(m[p - 3] | m[p - 2] << 8 | m[p - 1] << 16);
                case 0x2A: // DATETIME2N
                    scale = m[p++]; len = m[p++]; if (len == 0) return DBNull.Value;
                    {
                        long ticks = 0; for (int i = len - 4; i >= 0; i--) ticks = ticks * 256 + m[p + i];
                        int days = m[p + len - 3] | m[p + len - 2] << 8 | m[p + len - 1] << 16;
                        p += len;
                        return new DateTime(1, 1, 1).AddDays(days).AddTicks(ticks * (long)Math.Pow(10, 7 - scale));
                    }
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD: // var/char, nvar/nchar, var/binary
                    {
                        int max = BitConverter.ToUInt16(m, p); p += 2;
                        if (t != 0xA5 && t != 0xAD) p += 5;
                        byte[] b;
                        if (max == 0xFFFF)
                        {
                            ulong total = BitConverter.ToUInt64(m, p); p += 8;
                            if (total == ulong.MaxValue) return DBNull.Value;
                            var ms = new MemoryStream();
                            for (int c; (c = BitConverter.ToInt32(m, p)) != 0; p += 4 + c) ms.Write(m, p + 4, c);
                            p += 4; b = ms.ToArray();
                        }
                        else
                        {
                            len = BitConverter.ToUInt16(m, p); p += 2;
                            if (len == 0xFFFF) return DBNull.Value;
                            b = new byte[len]; Array.Copy(m, p, b, 0, len); p += len;
                        }
                        if (t == 0xA5 || t == 0xAD) return b;
                        return t == 0xE7 || t == 0xEF ? Encoding.Unicode.GetString(b) : Ansi.GetString(b);
                    }
                case 0x63: case 0x23: case 0x22: // NTEXT TEXT IMAGE
                    {
                        p += 4; if (t != 0x22) p += 5;
                        len = BitConverter.ToInt32(m, p); p += 4;
                        if (len == -1) return DBNull.Value;
                        var b = new byte[len]; Array.Copy(m, p, b, 0, len); p += len;
                        return t == 0x22 ? (object)b : t == 0x63 ? Encoding.Unicode.GetString(b) : Ansi.GetString(b);
                    }
                default: throw new SqlError(8009, "Parameter type 0x" + t.ToString("X2") + " is not supported by the stand-in.");
            }
        }

        static object Fixed(byte t, byte[] m, int p, int len)
        {
            switch (t)
            {
                case 0x26: return len == 1 ? m[p] : len == 2 ? BitConverter.ToInt16(m, p) : len == 4 ? BitConverter.ToInt32(m, p) : (object)BitConverter.ToInt64(m, p);
                case 0x68: return m[p] != 0;
                case 0x6D: return len == 4 ? BitConverter.ToSingle(m, p) : BitConverter.ToDouble(m, p);
                case 0x6F:
                    if (len == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(m, p)).AddMinutes(BitConverter.ToUInt16(m, p + 2));
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(m, p)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(m, p + 4) * 10 / 3.0));
                case 0x6E: return len == 4 ? BitConverter.ToInt32(m, p) / 10000m : (((long)BitConverter.ToInt32(m, p) << 32) | BitConverter.ToUInt32(m, p + 4)) / 10000m;
                default: var g = new byte[16]; Array.Copy(m, p, g, 0, 16); return new Guid(g);
            }
        }

        // ---- statements ----

        /// <summary>Runs a batch (or a procedure body); false when a statement failed.</summary>
        bool Exec(string sql, Dictionary<string, object> prms, bool inProc)
        {
            var stmts = TSql.Split(sql);
            for (int i = 0; i < stmts.Count; i++)
            {
                ushort more = (ushort)(i < stmts.Count - 1 ? 1 : 0);
                try { Statement(stmts[i], prms, inProc, more); }
                catch (SqlError e) { Error(e.Number, e.Message); Done(0x02, 0, 0, (byte)(inProc ? 0xFF : 0xFD)); return false; }
                catch (SqliteException e) { Error(102, e.Message.Replace(Environment.NewLine, " ")); Done(0x02, 0, 0, (byte)(inProc ? 0xFF : 0xFD)); return false; }
            }
            if (stmts.Count == 0 && !inProc) Done(0, 0, 0, 0xFD);
            return true;
        }

        void Statement(List<TSql.Tok> t, Dictionary<string, object> prms, bool inProc, ushort more)
        {
            byte done = (byte)(inProc ? 0xFF : 0xFD);
            string w0 = TSql.Word(t, 0), w1 = TSql.Word(t, 1);
            if (w0 == "USE") { Use(TSql.Name(t, 1)); Done(more, 0, 0, done); return; }
            if (w0 == "SET")
            {
                // Only FMTONLY and NO_BROWSETABLE are kept. Every other SET option, NOCOUNT among
                // them, is accepted and has no effect here, while SQL Server applies it.
                bool on = TSql.Word(t, 2) == "ON";
                if (w1 == "FMTONLY") fmtOnly = on;
                if (w1 == "NO_BROWSETABLE") browse = on;
                Done(more, 0, 0, done); return;
            }
            if ((w0 == "BEGIN" && w1.StartsWith("TRAN")) || (w0 == "COMMIT") || (w0 == "ROLLBACK"))
            {
                if (w0 == "BEGIN") Begin(); else if (w0 == "COMMIT") Commit(); else Rollback();
                Done(more, 0, 0, done); return;
            }
            // ALTER DATABASE is accepted and changes nothing here. SQL Server applies the change.
            if (w1 == "DATABASE" && (w0 == "CREATE" || w0 == "DROP" || w0 == "ALTER"))
            {
                string name = TSql.Name(t, 2);
                if (w0 == "CREATE")
                {
                    if (server.DbExists(name)) throw new SqlError(1801, "Database '" + name + "' already exists. Choose a different database name.");
                    Open(name).Dispose();
                }
                else if (w0 == "DROP")
                {
                    if (!server.DbExists(name)) throw new SqlError(3701, "Cannot drop the database '" + name + "', because it does not exist or you do not have permission.");
                    SqliteConnection.ClearAllPools();
                    File.Delete(server.DbFile(name));
                }
                Done(more, 0, 0, done); return;
            }
            var nameToks = t.Skip(1).TakeWhile(x => x.Kind == 'w' || x.Text == ".").ToList();
            string proc = (w0 == "EXEC" || w0 == "EXECUTE") && nameToks.Count > 0 ? TSql.Unquote(string.Concat(nameToks.Select(x => x.Text))) : "";
            if (w1 == "LOGIN" || w1 == "USER" || proc.StartsWith("sp_", StringComparison.OrdinalIgnoreCase) || proc.StartsWith("xp_", StringComparison.OrdinalIgnoreCase))
            { Done(more, 0, 0, done); return; } // logins and server settings: the stand-in has its one login
            if (w0 == "CREATE" && (w1 == "PROCEDURE" || w1 == "PROC")) { CreateProcedure(t); Done(more, 0, 0, done); return; }
            if (w0 == "DROP" && (w1 == "PROCEDURE" || w1 == "PROC"))
            {
                using (var c = Command("DELETE FROM __proc WHERE name = @n", null)) { c.Parameters.AddWithValue("@n", TSql.Name(t, 2)); c.ExecuteNonQuery(); }
                Done(more, 0, 0, done); return;
            }
            if (w0 == "EXEC" || w0 == "EXECUTE")
            {
                var args = new List<KeyValuePair<string, object>>();
                for (int i = 1 + nameToks.Count; i < t.Count; i++)
                    if (t[i].Text != ",") args.Add(new KeyValuePair<string, object>("", TSql.Value(t[i], prms)));
                CallProcedure(proc, args);
                Done(more, 0, 0, done); return;
            }
            if (w0 == "BULK") { int n = BulkInsert(t); Done((ushort)(more | 0x10), 0xC3, n, done); return; }
            string sql = TSql.Rewrite(t, TextColumns());
            bool query = w0 == "SELECT" || w0 == "WITH";
            if (fmtOnly && !query) { Done(more, 0, 0, done); return; }
            using (var cmd = Command(sql, prms))
            {
                if (query)
                {
                    using (var r = cmd.ExecuteReader(fmtOnly ? CommandBehavior.SchemaOnly : CommandBehavior.Default))
                    {
                        int rows = Result(r);
                        Done((ushort)(more | 0x10), 0xC1, rows, done);
                    }
                }
                else
                {
                    int n = cmd.ExecuteNonQuery();
                    bool dml = w0 == "INSERT" || w0 == "UPDATE" || w0 == "DELETE";
                    Done((ushort)(more | (dml ? 0x10 : 0)), (ushort)(dml ? 0xC3 : 0), dml ? n : 0, done);
                    if (w0 == "CREATE" || w0 == "DROP" || w0 == "ALTER") textColumns = null;
                }
            }
        }

        SqliteCommand Command(string sql, Dictionary<string, object> prms)
        {
            var cmd = con.CreateCommand();
            cmd.CommandText = sql;
            cmd.Transaction = tran;
            if (sql.IndexOf("sys_", StringComparison.OrdinalIgnoreCase) >= 0) SystemViews();
            if (prms != null)
                foreach (var p in prms)
                    if (sql.IndexOf(p.Key, StringComparison.OrdinalIgnoreCase) >= 0) cmd.Parameters.AddWithValue(p.Key, Bind(p.Value));
            return cmd;
        }

        static object Bind(object v)
        {
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            if (v is bool) return (bool)v ? 1L : 0L;
            if (v is decimal) return (double)(decimal)v;
            if (v is Guid) return v.ToString();
            return v;
        }

        /// <summary>sys.databases and sys.server_principals as temporary tables of this connection.</summary>
        void SystemViews()
        {
            using (var c = con.CreateCommand())
            {
                c.CommandText = "CREATE TEMP TABLE IF NOT EXISTS sys_databases (name TEXT COLLATE NOCASE, database_id INT);" +
                                "CREATE TEMP TABLE IF NOT EXISTS sys_server_principals (name TEXT COLLATE NOCASE, type TEXT);" +
                                "DELETE FROM sys_databases; DELETE FROM sys_server_principals;" +
                                "INSERT INTO sys_server_principals VALUES (@u, 'S')";
                c.Parameters.AddWithValue("@u", server.User);
                c.ExecuteNonQuery();
                var names = new List<string> { "master" };
                names.AddRange(Directory.GetFiles(server.DataFolder, "*.sqlite").Select(f => Path.GetFileNameWithoutExtension(f)).Where(n => n != "master"));
                for (int i = 0; i < names.Count; i++)
                {
                    c.CommandText = "INSERT INTO sys_databases VALUES (@n, @i)";
                    c.Parameters.Clear(); c.Parameters.AddWithValue("@n", names[i]); c.Parameters.AddWithValue("@i", i + 1);
                    c.ExecuteNonQuery();
                }
            }
        }

        HashSet<string> textColumns;

        /// <summary>Names of the text columns of this database (string + is || between them).</summary>
        HashSet<string> TextColumns()
        {
            if (textColumns != null) return textColumns;
            var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var tables = new List<string>();
            using (var c = con.CreateCommand())
            {
                c.CommandText = "SELECT name FROM sqlite_master WHERE type IN ('table','view')";
                using (var r = c.ExecuteReader()) while (r.Read()) tables.Add(r.GetString(0));
                foreach (var tb in tables)
                {
                    c.CommandText = "PRAGMA table_info(\"" + tb.Replace("\"", "\"\"") + "\")";
                    using (var r = c.ExecuteReader())
                        while (r.Read())
                            if (IsTextType(r.GetValue(2) as string)) set.Add(r.GetString(1));
                }
            }
            return textColumns = set;
        }

        static bool IsTextType(string type) { type = (type ?? "").ToLowerInvariant(); return type.Contains("char") || type.Contains("text"); }

        void CreateProcedure(List<TSql.Tok> t)
        {
            int i = 2; string name = TSql.Name(t, ref i); var names = new List<string>();
            while (i < t.Count && TSql.Word(t, i) != "AS")
            {
                if (t[i].Text.StartsWith("@")) names.Add(t[i].Text.ToLowerInvariant());
                i++;
            }
            string body = t[i].Source.Substring(t[i].End);
            using (var c = Command("INSERT OR REPLACE INTO __proc VALUES (@n, @p, @b)", null))
            {
                c.Parameters.AddWithValue("@n", name);
                c.Parameters.AddWithValue("@p", string.Join(",", names));
                c.Parameters.AddWithValue("@b", body);
                c.ExecuteNonQuery();
            }
        }

        /// <summary>BULK INSERT table FROM 'file' (UTF-16, fields split by FIELDTERMINATOR, rows by ROWTERMINATOR).</summary>
        int BulkInsert(List<TSql.Tok> t)
        {
            string table = TSql.Name(t, 2), file = null, field = "\t", row = "\n";
            for (int i = 2; i < t.Count; i++)
            {
                string w = TSql.Word(t, i);
                if (w == "FROM") file = TSql.Str(t[i + 1]);
                if (w == "FIELDTERMINATOR") field = TSql.Str(t[i + 2]);
                if (w == "ROWTERMINATOR") row = TSql.Str(t[i + 2]);
            }
            field = field.Replace("\\t", "\t").Replace("\\n", "\r\n"); row = row.Replace("\\t", "\t").Replace("\\n", "\r\n");
            string text = File.ReadAllText(file.Replace('\\', Path.DirectorySeparatorChar), Encoding.Unicode);
            if (!text.Contains(row)) row = row.Replace("\r\n", "\n"); // a file written with bare newlines
            var names = new List<string>(); var binary = new List<bool>(); var bit = new List<bool>();
            using (var c = Command("SELECT * FROM \"" + table + "\"", null))
            using (var r = c.ExecuteReader(CommandBehavior.SchemaOnly))
                for (int k = 0; k < r.FieldCount; k++) { names.Add(r.GetName(k)); binary.Add(r.GetDataTypeName(k).ToLowerInvariant().Contains("binary")); bit.Add(r.GetDataTypeName(k).ToLowerInvariant() == "bit"); }
            int n = 0;
            foreach (var line in text.Split(new[] { row }, StringSplitOptions.RemoveEmptyEntries))
            {
                // empty fields are left out, so that the columns take their defaults
                var f = line.Split(new[] { field }, StringSplitOptions.None);
                var given = Enumerable.Range(0, Math.Min(f.Length, names.Count)).Where(k => f[k].Length > 0).ToList();
                using (var c = Command("INSERT INTO \"" + table + "\" (" + string.Join(",", given.Select(k => "\"" + names[k] + "\"")) + ") VALUES (" +
                                       string.Join(",", given.Select(k => "@p" + k)) + ")", null))
                {
                    foreach (int k in given)
                    {
                        string h = f[k].StartsWith("0x") ? f[k].Substring(2) : f[k]; // binary fields are hexadecimal text
                        c.Parameters.AddWithValue("@p" + k, binary[k] ? (object)Enumerable.Range(0, h.Length / 2).Select(b => Convert.ToByte(h.Substring(b * 2, 2), 16)).ToArray()
                            : bit[k] ? (object)(f[k] == "1" || f[k].Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : 0) : f[k]);
                    }
                    n += c.ExecuteNonQuery();
                }
            }
            return n;
        }

        // ---- results ----

        class Col { public string Name, Table, BaseName; public byte Type; public int Size; public bool Plp, Key, Identity; }

        int Result(SqliteDataReader r)
        {
            var rows = new List<object[]>();
            while (r.Read()) { var v = new object[r.FieldCount]; r.GetValues(v); rows.Add(v); }
            DataTable schema = null;
            try { schema = r.GetSchemaTable(); } catch (Exception) { }
            var cols = new List<Col>();
            for (int i = 0; i < r.FieldCount; i++)
            {
                var c = new Col { Name = r.GetName(i) };
                if (schema != null && i < schema.Rows.Count && !(schema.Rows[i]["BaseTableName"] is DBNull) && (string)schema.Rows[i]["BaseTableName"] != "")
                {
                    c.Table = (string)schema.Rows[i]["BaseTableName"]; c.BaseName = (string)schema.Rows[i]["BaseColumnName"];
                    c.Key = true.Equals(schema.Rows[i]["IsKey"]);
                }
                if (c.Table == null && c.Name.Contains("(")) c.Name = ""; // an expression without a name, as SQL Server sends it
                string decl = r.GetDataTypeName(i) ?? "";
                c.Identity = decl == "INTEGER";
                SetType(c, decl, rows.Select(v => v[i]).Where(v => !(v is DBNull)));
                cols.Add(c);
            }
            // a table's columns are key columns only when the result holds its whole primary key
            foreach (var g in cols.Where(c => c.Key).GroupBy(c => c.Table, StringComparer.OrdinalIgnoreCase).ToList())
                if (g.Select(c => c.BaseName).Distinct(StringComparer.OrdinalIgnoreCase).Count() != KeyCount(g.Key))
                    foreach (var c in g) c.Key = false;
            var meta = new MemoryStream();
            meta.WriteByte(0x81); meta.Write(BitConverter.GetBytes((ushort)cols.Count), 0, 2);
            foreach (var c in cols)
            {
                meta.Write(new byte[4], 0, 4);
                // nullable (not a key column: FillSchema makes a primary key only of columns that aren't),
                // updatable (0x08: read/write as SqlClient reads it), identity; a key int goes as INT1/2/4/8
                ushort flags = (ushort)((NotNull(c) ? 0 : 0x01) | 0x08 | (c.Identity ? 0x10 : 0));
                meta.Write(BitConverter.GetBytes(flags), 0, 2);
                meta.WriteByte(NotNull(c) && c.Type == 0x26 ? (byte)(c.Size == 1 ? 0x30 : c.Size == 2 ? 0x34 : c.Size == 4 ? 0x38 : 0x7F) : c.Type);
                if (c.Type == 0xA7 || c.Type == 0xE7 || c.Type == 0xA5) { meta.Write(BitConverter.GetBytes((ushort)(c.Plp ? 0xFFFF : c.Size)), 0, 2); if (c.Type != 0xA5) meta.Write(Collation, 0, 5); }
                else if (!NotNull(c)) meta.WriteByte((byte)c.Size);
                BVarChar(meta, c.Name);
            }
            if (browse)
            {
                var tables = cols.Where(c => c.Table != null).Select(c => c.Table).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                var tn = new MemoryStream();
                foreach (var tb in tables) { tn.WriteByte(1); tn.Write(BitConverter.GetBytes((ushort)tb.Length), 0, 2); var b = Encoding.Unicode.GetBytes(tb); tn.Write(b, 0, b.Length); }
                var ci = new MemoryStream();
                for (int i = 0; i < cols.Count; i++)
                {
                    var c = cols[i];
                    bool diff = c.Table != null && !c.BaseName.Equals(c.Name, StringComparison.Ordinal);
                    ci.WriteByte((byte)(i + 1));
                    ci.WriteByte((byte)(c.Table == null ? 0 : tables.FindIndex(x => x.Equals(c.Table, StringComparison.OrdinalIgnoreCase)) + 1));
                    ci.WriteByte((byte)((c.Table == null ? 0x04 : 0) | (c.Key ? 0x08 : 0) | (diff ? 0x20 : 0)));
                    if (diff) BVarChar(ci, c.BaseName);
                }
                var data = meta.ToArray(); outBuf.Write(data, 0, data.Length);
                Token(0xA4, tn.ToArray()); Token(0xA5, ci.ToArray());
            }
            else { var data = meta.ToArray(); outBuf.Write(data, 0, data.Length); }
            foreach (var v in rows)
            {
                outBuf.WriteByte(0xD1);
                for (int i = 0; i < cols.Count; i++) Value(cols[i], v[i]);
            }
            return rows.Count;
        }

        static bool NotNull(Col c) { return c.Key && (c.Type == 0x26 || c.Type == 0xA7 || c.Type == 0xE7 || c.Type == 0xA5); }

        int KeyCount(string table)
        {
            int n = 0;
            using (var c = con.CreateCommand())
            {
                c.CommandText = "PRAGMA table_info(\"" + table.Replace("\"", "\"\"") + "\")";
                using (var r = c.ExecuteReader()) while (r.Read()) if (Convert.ToInt32(r.GetValue(5)) > 0) n++;
            }
            return n;
        }

        static void SetType(Col c, string decl, IEnumerable<object> values)
        {
            string d = decl.ToLowerInvariant(), b = d.Split('(')[0].Trim();
            int size = 0;
            if (d.Contains("(")) int.TryParse(d.Split('(')[1].Split(',', ')')[0], out size);
            if (b == "")
            {
                var first = values.FirstOrDefault();
                if (first is long || first is int || first is bool) b = values.All(v => Convert.ToInt64(v) >= int.MinValue && Convert.ToInt64(v) <= int.MaxValue) ? "int" : "bigint";
                else if (first is double || first is float) b = "float";
                else if (first is byte[]) { b = "varbinary"; size = -1; }
                else if (first is DateTime) b = "datetime";
                else { b = "nvarchar"; size = values.Any(v => v.ToString().Length > 4000) ? -1 : 4000; }
            }
            switch (b)
            {
                case "int": case "integer": c.Type = 0x26; c.Size = 4; break;
                case "smallint": c.Type = 0x26; c.Size = 2; break;
                case "tinyint": c.Type = 0x26; c.Size = 1; break;
                case "bigint": c.Type = 0x26; c.Size = 8; break;
                case "bit": c.Type = 0x68; c.Size = 1; break;
                // Decimal, numeric and money columns are sent as 8-byte floats here. SQL Server
                // sends them with their own decimal or money types.
                case "float": case "real": case "decimal": case "numeric": case "money": c.Type = 0x6D; c.Size = 8; break;
                // Every date and time column is sent as DATETIME here. SQL Server sends date and
                // datetime2 with their own types.
                case "datetime": case "date": case "smalldatetime": case "datetime2": c.Type = 0x6F; c.Size = 8; break;
                case "varbinary": case "binary": case "image": c.Type = 0xA5; c.Plp = size <= 0 || b == "image"; c.Size = size; break;
                case "varchar": case "char": case "text": c.Type = 0xA7; c.Plp = size <= 0 || b == "text"; c.Size = size; break;
                default: c.Type = 0xE7; c.Plp = size <= 0 || size > 4000 || b == "ntext"; c.Size = size * 2; break;
            }
        }

        void Value(Col c, object v)
        {
            var o = outBuf;
            bool nul = v == null || v is DBNull;
            switch (c.Type)
            {
                case 0x26:
                    if (nul) { o.WriteByte(0); return; }
                    if (!NotNull(c)) o.WriteByte((byte)c.Size);
                    long l = Convert.ToInt64(v, CultureInfo.InvariantCulture);
                    o.Write(BitConverter.GetBytes(l), 0, c.Size); return;
                case 0x68:
                    if (nul) { o.WriteByte(0); return; }
                    o.WriteByte(1); o.WriteByte((byte)(Convert.ToBoolean(v is string ? (object)((string)v != "0" && (string)v != "False") : v) ? 1 : 0)); return;
                case 0x6D:
                    if (nul) { o.WriteByte(0); return; }
                    o.WriteByte(8); o.Write(BitConverter.GetBytes(Convert.ToDouble(v, CultureInfo.InvariantCulture)), 0, 8); return;
                case 0x6F:
                    {
                        if (nul) { o.WriteByte(0); return; }
                        var dt = v is DateTime ? (DateTime)v : DateTime.Parse(v.ToString(), CultureInfo.InvariantCulture);
                        var span = dt - new DateTime(1900, 1, 1);
                        o.WriteByte(8); o.Write(BitConverter.GetBytes((int)Math.Floor(span.TotalDays)), 0, 4);
                        o.Write(BitConverter.GetBytes((uint)Math.Round((span - TimeSpan.FromDays(Math.Floor(span.TotalDays))).TotalMilliseconds * 0.3)), 0, 4);
                        return;
                    }
            }
            byte[] b = nul ? null : v is byte[] ? (byte[])v : c.Type == 0xA7 ? Ansi.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture))
                : c.Type == 0xA5 ? Encoding.UTF8.GetBytes(v.ToString()) : Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
            if (!c.Plp)
            {
                o.Write(BitConverter.GetBytes((ushort)(b == null ? 0xFFFF : b.Length)), 0, 2);
                if (b != null) o.Write(b, 0, b.Length);
                return;
            }
            o.Write(BitConverter.GetBytes(b == null ? ulong.MaxValue : (ulong)b.Length), 0, 8);
            if (b == null) return;
            if (b.Length > 0) { o.Write(BitConverter.GetBytes(b.Length), 0, 4); o.Write(b, 0, b.Length); }
            o.Write(new byte[4], 0, 4);
        }

        // ---- tokens ----

        void Token(byte type, byte[] data)
        {
            outBuf.WriteByte(type);
            if (type != 0x79) outBuf.Write(BitConverter.GetBytes((ushort)data.Length), 0, 2);
            outBuf.Write(data, 0, data.Length);
        }

        static void BVarChar(Stream s, string v) { s.WriteByte((byte)v.Length); var b = Encoding.Unicode.GetBytes(v); s.Write(b, 0, b.Length); }
        static void USVarChar(Stream s, string v) { s.Write(BitConverter.GetBytes((ushort)v.Length), 0, 2); var b = Encoding.Unicode.GetBytes(v); s.Write(b, 0, b.Length); }

        void Env(byte type, string nv, string ov)
        {
            var m = new MemoryStream(); m.WriteByte(type); BVarChar(m, nv); BVarChar(m, ov); Token(0xE3, m.ToArray());
        }

        void Env(byte type, byte[] nv, byte[] ov)
        {
            var m = new MemoryStream(); m.WriteByte(type);
            m.WriteByte((byte)nv.Length); m.Write(nv, 0, nv.Length); m.WriteByte((byte)ov.Length); m.Write(ov, 0, ov.Length);
            Token(0xE3, m.ToArray());
        }

        void Error(int number, string message, byte cls = 16)
        {
            var m = new MemoryStream();
            m.Write(BitConverter.GetBytes(number), 0, 4); m.WriteByte(1); m.WriteByte(cls);
            USVarChar(m, message); BVarChar(m, "SqlServerStandIn"); BVarChar(m, ""); m.Write(BitConverter.GetBytes(1), 0, 4);
            Token((byte)(cls > 10 ? 0xAA : 0xAB), m.ToArray()); // ERROR, or INFO below class 11
        }

        void Done(int status, int curCmd, long count, int token)
        {
            if (tran != null) status |= 0x04;
            outBuf.WriteByte((byte)token);
            outBuf.Write(BitConverter.GetBytes((ushort)status), 0, 2);
            outBuf.Write(BitConverter.GetBytes((ushort)curCmd), 0, 2);
            outBuf.Write(BitConverter.GetBytes(count), 0, 8);
        }
    }
}
