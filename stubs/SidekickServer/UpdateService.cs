// The update web service of the stand-in server (SOAP 1.1, document/literal wrapped, namespace
// https://sidekick.example) and the licence service, which always refuses. Users, tables and rows come
// from the data folder; every reply that isn't a fault echoes the request's WS-Security username token,
// signed and encrypted with it, as the client's policy requires.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;
using Sytavio.ClientDbUpdater.localhost;
using LicenseStatus = Sytavio.RENBETIX.Sidekick.Common.LicenseStatus;
using SecurityHelper = Sytavio.RENBETIX.Sidekick.Common.SecurityHelper;

namespace SidekickServer
{
    public class UpdateService
    {
        private const string Ns = "https://sidekick.example";
        private const string LicenseNs = "https://sidekick.example/LicenseService";
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string WsseNs = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";

        // The largest request the service takes, in kilobytes (ASP.NET's default maxRequestLength).
        private const int MaxRequestLength = 4096;

        private readonly string dataFolder;
        private readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();

        private class Session
        {
            public string Kind;
            public string Folder;
            public DateTime Since;
            public string[] Pncs;
            public readonly List<IncrementalUpdateZipFile> Files = new List<IncrementalUpdateZipFile>();
        }

        public UpdateService(string dataFolder)
        {
            this.dataFolder = dataFolder;
        }

        public Response Handle(Request request, string baseUrl)
        {
            XmlDocument envelope = new XmlDocument();
            envelope.Load(new MemoryStream(request.Body));
            XmlElement call = (XmlElement)envelope.GetElementsByTagName("Body", SoapNs)[0].SelectSingleNode("*");
            XmlElement token = (XmlElement)envelope.GetElementsByTagName("UsernameToken", WsseNs)[0];
            try
            {
                if (call.NamespaceURI == LicenseNs)
                {
                    return Reply(call.LocalName, LicenseNs, Licence(call), null, null);
                }
                XmlElement user = Authenticate(token);
                Console.WriteLine("  {0} by {1}", call.LocalName, user.GetAttribute("name"));
                return Reply(call.LocalName, Ns, Call(call, user, baseUrl), token, user.GetAttribute("name"));
            }
            catch (Exception e)
            {
                Console.WriteLine("  fault: " + e.Message);
                string fault = "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + Escape(e.Message) + "</faultstring><detail/></soap:Fault>";
                return new Response(500, "text/xml; charset=utf-8", Envelope("", fault));
            }
        }

        /// <summary>The file a session offers for an HTTP download (/sessions/guid/file), or null.</summary>
        public string SessionFile(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            lock (sessions)
            {
                Session session;
                return parts.Length == 3 && parts[0] == "sessions" && sessions.TryGetValue(parts[1], out session)
                    ? Path.Combine(session.Folder, Path.GetFileName(parts[2])) : null;
            }
        }

        /// <summary>The user of the username token; the token carries the password as the client's configuration holds it, plain as 008's installer writes it.</summary>
        private XmlElement Authenticate(XmlElement token)
        {
            string name = token == null ? null : token.GetElementsByTagName("Username", WsseNs)[0].InnerText;
            XmlElement user = FindUser(dataFolder, name);
            if (user == null)
            {
                throw new Exception("Account not found");
            }
            XmlElement password = (XmlElement)token.GetElementsByTagName("Password", WsseNs)[0];
            string plain = password == null ? "" : password.InnerText;
            if (plain != user.GetAttribute("password"))
            {
                throw new Exception("Account not valid");
            }
            CheckUser(user);
            return user;
        }

        internal static XmlElement FindUser(string dataFolder, string name)
        {
            XmlDocument users = new XmlDocument();
            users.Load(Path.Combine(dataFolder, "users.xml"));
            return users.DocumentElement.SelectNodes("user").Cast<XmlElement>().FirstOrDefault(u => u.GetAttribute("name") == name);
        }

        internal static void CheckUser(XmlElement user)
        {
            if (user.GetAttribute("locked") == "true")
            {
                throw new Exception("Your account has been locked");
            }
            if (user.GetAttribute("expired") == "true")
            {
                throw new Exception("Your license is expired");
            }
        }

        /// <summary>Runs one method; returns its Result element, or null for a void method.</summary>
        private string Call(XmlElement call, XmlElement user, string baseUrl)
        {
            string method = call.LocalName;
            Func<string, string> arg = name => call[name, Ns] == null ? null : call[name, Ns].InnerText;
            string guid = arg("guid");
            switch (method)
            {
                case "Ping":
                    return null;
                case "PingWithSystemInfo":
                    Console.WriteLine("  {0} {1}, {2}", arg("applicationName"), arg("applicationVersion"), arg("operatingSystem"));
                    return null;
                case "GetUserSettings":
                    return Serialize(method, new UserSettings
                    {
                        MaximumNoUpdateTime = int.Parse(user.GetAttribute("maximumNoUpdateTime")),
                        UpdateWarningTime = int.Parse(user.GetAttribute("updateWarningTime")),
                        LicenseExpirationDate = XmlConvert.ToDateTime(user.GetAttribute("licenseExpirationDate"), XmlDateTimeSerializationMode.Local),
                        LicenseExpirationWarningTime = int.Parse(user.GetAttribute("licenseExpirationWarningTime"))
                    });
                case "GetMaxRequestLength":
                    // The limit is only reported. The request reader takes a body of any
                    // Content-Length, whereas ASP.NET rejects a request larger than its
                    // maxRequestLength.
                    return Value(method, MaxRequestLength.ToString());

                case "InitializeFullUpdateEx":
                    return Value(method, NewSession("full update", Path.Combine(dataFolder, "sessions"), null, DateTime.MinValue));
                case "GetFullUpdateFileList":
                    return Serialize(method, FullUpdateFiles(Find(guid, "full update")));
                case "GetFullUpdateTableList":
                    Find(guid, "full update");
                    return Serialize(method, Tables().Where(t => Directory.Exists(FullFolder(t))).Select(Table).ToArray());
                case "GetFullUpdateUrl":
                    Find(guid, "full update");
                    return Value(method, baseUrl + "/sessions/" + guid + "/");

                case "InitializeIncrementalUpdateEx":
                    return Value(method, NewSession("incremental update", Path.Combine(dataFolder, "sessions"), null, XmlConvert.ToDateTime(arg("lastUpdateDate"), XmlDateTimeSerializationMode.RoundtripKind)));
                case "GetIncrementalUpdateTableList":
                case "GetPNCUpdateTableList":
                    return Serialize(method, ChangedTables(Find(guid, method.Contains("PNC") ? "PNC update" : "incremental update")));
                case "CreateIncrementalUpdateFile":
                case "CreatePNCUpdateFile":
                    CreateChangedFile(Find(guid, method.Contains("PNC") ? "PNC update" : "incremental update"), arg("tableName"));
                    return null;
                case "GetIncrementalUpdateFileList":
                case "GetPNCUpdateFileList":
                    return Serialize(method, Find(guid, method.Contains("PNC") ? "PNC update" : "incremental update").Files.ToArray());
                case "GetDeletedRecords":
                    Find(guid, null);
                    return Value(method, Convert.ToBase64String(DeletedRecords(arg("tableName"), arg("tableKeys"), Convert.FromBase64String(arg("zipData")))));

                case "InitializePNCUpdateEx":
                    string[] pncs = arg("pncList").Split(',').Select(p => p.Trim()).ToArray();
                    foreach (string pnc in pncs)
                    {
                        if (!Tables().Any(t => t.HasAttribute("pncColumn") && Rows(t).Rows.Cast<DataRow>().Any(r => Convert.ToString(r[t.GetAttribute("pncColumn")]) == pnc)))
                        {
                            throw new Exception("PNC Not Found:" + pnc);
                        }
                    }
                    return Value(method, NewSession("PNC update", Path.Combine(dataFolder, "sessions"), pncs, DateTime.MinValue));

                case "GetFullUpdateFile":
                case "GetIncrementalUpdateFile":
                case "GetPNCUpdateFile":
                    return Value(method, Convert.ToBase64String(File.ReadAllBytes(SessionPath(guid, arg("fileName")))));
                case "GetFullUpdateFileSize":
                case "GetIncrementalUpdateFileSize":
                case "GetPNCUpdateFileSize":
                    return Value(method, new FileInfo(SessionPath(guid, arg("fileName"))).Length.ToString());
                case "GetFullUpdateFileChunk":
                case "GetIncrementalUpdateFileChunk":
                case "GetPNCUpdateFileChunk":
                    using (FileStream file = File.OpenRead(SessionPath(guid, arg("fileName"))))
                    {
                        file.Position = long.Parse(arg("offset"));
                        byte[] chunk = new byte[Math.Max(0, Math.Min(int.Parse(arg("bufferSize")), file.Length - file.Position))];
                        file.Read(chunk, 0, chunk.Length);
                        return Value(method, Convert.ToBase64String(chunk));
                    }
                case "GetFullUpdateFileHash":
                case "GetIncrementalUpdateFileHash":
                case "GetPNCUpdateFileHash":
                case "GetDiagnosticLogFileHash":
                case "GetProgrammingLogFileHash":
                    return Value(method, Hash(SessionPath(guid, arg("fileName"))));
                case "FinalizeFullUpdate":
                case "FinalizeIncrementalUpdate":
                case "FinalizePNCUpdate":
                    EndSession(guid, true);
                    return Value(method, XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.RoundtripKind));
                case "ReportAbortFullUpdate":
                case "ReportAbortIncrementalUpdate":
                case "ReportAbortPNCUpdate":
                    EndSession(guid, true);
                    return null;

                case "InitializeUploadLogEx":
                    return Value(method, NewSession("upload log", Path.Combine(dataFolder, "uploads", user.GetAttribute("name")), null, DateTime.MinValue));
                case "UploadDiagnosticLogFile":
                case "UploadProgrammingLogFile":
                case "UploadDiagnosticLogFileChunk":
                case "UploadProgrammingLogFileChunk":
                    using (FileStream file = new FileStream(SessionPath(guid, arg("fileName")), FileMode.OpenOrCreate))
                    {
                        byte[] buffer = Convert.FromBase64String(arg("buffer"));
                        file.Position = arg("offset") == null ? 0 : long.Parse(arg("offset"));
                        file.Write(buffer, 0, buffer.Length);
                        return null;
                    }
                case "ImportDiagnosticLogFile":
                case "ImportProgrammingLogFile":
                    string zip = SessionPath(guid, arg("fileName"));
                    new FastZip().ExtractZip(zip, Path.Combine(Path.GetDirectoryName(zip), Path.GetFileNameWithoutExtension(zip)), null);
                    return null;
                case "FinalizeUploadLog":
                    EndSession(guid, false);
                    return null;
            }
            throw new Exception("Unknown method " + method);
        }

        private string NewSession(string kind, string parent, string[] pncs, DateTime since)
        {
            string guid = Guid.NewGuid().ToString();
            Session session = new Session { Kind = kind, Folder = Path.Combine(parent, guid), Pncs = pncs, Since = since };
            Directory.CreateDirectory(session.Folder);
            lock (sessions)
            {
                sessions[guid] = session;
            }
            return guid;
        }

        /// <summary>The session of that guid (of that kind, when one is given).</summary>
        private Session Find(string guid, string kind)
        {
            Session session;
            lock (sessions)
            {
                if (guid == null || !sessions.TryGetValue(guid, out session) || (kind != null && session.Kind != kind))
                {
                    throw new Exception("The " + (kind ?? "update") + " session " + guid + " must be initialized");
                }
            }
            return session;
        }

        private string SessionPath(string guid, string fileName)
        {
            return Path.Combine(Find(guid, null).Folder, Path.GetFileName(fileName));
        }

        private void EndSession(string guid, bool deleteFiles)
        {
            Session session = Find(guid, null);
            lock (sessions)
            {
                sessions.Remove(guid);
            }
            if (deleteFiles)
            {
                Directory.Delete(session.Folder, true);
            }
        }

        private IEnumerable<XmlElement> Tables()
        {
            XmlDocument tables = new XmlDocument();
            tables.Load(Path.Combine(dataFolder, "tables.xml"));
            return tables.DocumentElement.SelectNodes("table").Cast<XmlElement>();
        }

        private static SidekickTable Table(XmlElement table)
        {
            string name = table.GetAttribute("name");
            return new SidekickTable
            {
                ApplicationName = "Sidekick",
                TableName = name,
                TableKeys = table.GetAttribute("keys"),
                MappedTableName = table.HasAttribute("mappedName") ? table.GetAttribute("mappedName") : name,
                MappedTableKeys = table.HasAttribute("mappedKeys") ? table.GetAttribute("mappedKeys") : table.GetAttribute("keys"),
                OrderNumber = table.ParentNode.SelectNodes("table").Cast<XmlElement>().ToList().IndexOf(table),
                ColumnMappingList = table.SelectNodes("column").Cast<XmlElement>().Select(c => new SidekickTableColumnMapping
                {
                    ApplicationName = "Sidekick",
                    TableName = name,
                    ColumnName = c.GetAttribute("name"),
                    MappedColumnName = c.GetAttribute("mappedName")
                }).ToArray()
            };
        }

        private string FullFolder(XmlElement table)
        {
            return Path.Combine(dataFolder, "full", table.GetAttribute("name"));
        }

        /// <summary>Zips each table's text files (full/&lt;table&gt;/*.txt) into the session: &lt;table&gt;.zip.</summary>
        private FullUpdateZipFile[] FullUpdateFiles(Session session)
        {
            List<FullUpdateZipFile> files = new List<FullUpdateZipFile>();
            foreach (XmlElement table in Tables().Where(t => Directory.Exists(FullFolder(t))))
            {
                string name = table.GetAttribute("name");
                string zip = Path.Combine(session.Folder, name + ".zip");
                if (!File.Exists(zip))
                {
                    new FastZip().CreateZip(zip, FullFolder(table), false, @"\.txt$");
                }
                files.Add(new FullUpdateZipFile
                {
                    TableName = name,
                    FileName = name + ".zip",
                    FileSize = new FileInfo(zip).Length,
                    FileDate = File.GetLastWriteTime(zip),
                    TextFileList = Directory.GetFiles(FullFolder(table), "*.txt").OrderBy(f => f)
                        .Select(f => new FullUpdateTextFile { FileName = Path.GetFileName(f), FileSize = new FileInfo(f).Length }).ToArray()
                });
            }
            return files.ToArray();
        }

        /// <summary>A table's rows: tables/&lt;table&gt;.xml, DataSet XML with its schema, keyed by the table's keys.</summary>
        private DataTable Rows(XmlElement table)
        {
            string name = table.GetAttribute("name");
            DataSet set = new DataSet();
            set.ReadXml(Path.Combine(dataFolder, "tables", name + ".xml"), XmlReadMode.ReadSchema);
            DataTable rows = set.Tables[name];
            rows.PrimaryKey = table.GetAttribute("keys").Split(',').Select(k => rows.Columns[k.Trim()]).ToArray();
            return rows;
        }

        /// <summary>The rows an incremental update brings (changed since the client's date) or a PNC update (of its PNCs).</summary>
        private DataTable Changed(Session session, XmlElement table)
        {
            DataTable rows = Rows(table);
            DataTable changed = rows.Clone();
            foreach (DataRow row in rows.Rows)
            {
                bool wanted = session.Pncs != null
                    ? session.Pncs.Contains(Convert.ToString(row[table.GetAttribute("pncColumn")]))
                    : row[table.GetAttribute("dateColumn")] is DateTime && (DateTime)row[table.GetAttribute("dateColumn")] > session.Since;
                if (wanted)
                {
                    changed.ImportRow(row);
                }
            }
            // The date of a row's last change is the server's own record; the client's table hasn't it.
            if (table.HasAttribute("dateColumn"))
            {
                changed.Columns.Remove(table.GetAttribute("dateColumn"));
            }
            return changed;
        }

        private static byte[] ToXml(DataTable table)
        {
            DataSet set = new DataSet();
            set.Tables.Add(table);
            MemoryStream xml = new MemoryStream();
            set.WriteXml(xml);
            return xml.ToArray();
        }

        private SidekickTable[] ChangedTables(Session session)
        {
            List<SidekickTable> tables = new List<SidekickTable>();
            foreach (XmlElement table in Tables().Where(t => t.HasAttribute(session.Pncs != null ? "pncColumn" : "dateColumn")))
            {
                DataTable changed = Changed(session, table);
                SidekickTable described = Table(table);
                described.TableRows = changed.Rows.Count;
                described.TableSize = changed.Rows.Count == 0 ? 0 : ToXml(changed).Length;
                tables.Add(described);
            }
            return tables.ToArray();
        }

        /// <summary>Writes the table's changed rows into the session: &lt;table&gt;.zip holding &lt;table&gt;.xml.</summary>
        private void CreateChangedFile(Session session, string tableName)
        {
            XmlElement table = Tables().First(t => t.GetAttribute("name") == tableName);
            byte[] xml = ToXml(Changed(session, table));
            string zip = Path.Combine(session.Folder, tableName + ".zip");
            File.WriteAllBytes(zip, Zip(tableName + ".xml", xml));
            session.Files.RemoveAll(f => f.TableName == tableName);
            session.Files.Add(new IncrementalUpdateZipFile
            {
                TableName = tableName,
                FileName = tableName + ".zip",
                FileSize = new FileInfo(zip).Length,
                XmlFileName = tableName + ".xml",
                XmlFileSize = xml.Length
            });
        }

        /// <summary>Of the keys the client holds (a zipped &lt;table&gt;_keys.xml), those no longer in the data, zipped as &lt;table&gt;_del.xml.</summary>
        private byte[] DeletedRecords(string tableName, string tableKeys, byte[] zipData)
        {
            DataTable rows = Rows(Tables().First(t => t.GetAttribute("name") == tableName));
            DataTable keys = new DataTable(tableName);
            foreach (string key in tableKeys.Split(','))
            {
                keys.Columns.Add(key.Trim(), rows.Columns[key.Trim()].DataType);
            }
            DataSet held = new DataSet();
            held.Tables.Add(keys);
            using (ZipFile zip = new ZipFile(new MemoryStream(zipData)))
            {
                held.ReadXml(zip.GetInputStream(zip[0]), XmlReadMode.IgnoreSchema);
            }
            DataTable deleted = keys.Clone();
            foreach (DataRow row in keys.Rows)
            {
                if (rows.Rows.Find(row.ItemArray) == null)
                {
                    deleted.ImportRow(row);
                }
            }
            return Zip(tableName + "_del.xml", ToXml(deleted));
        }

        private static byte[] Zip(string name, byte[] data)
        {
            MemoryStream result = new MemoryStream();
            using (ZipOutputStream output = new ZipOutputStream(result))
            {
                output.PutNextEntry(new ZipEntry(name));
                output.Write(data, 0, data.Length);
            }
            return result.ToArray();
        }

        private static string Hash(string file)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(file))
            {
                return BitConverter.ToString(md5.ComputeHash(stream));
            }
        }

        /// <summary>The licence service refuses every licence: the token comes back with the status Invalid.</summary>
        private static string Licence(XmlElement call)
        {
            XmlElement argument = (XmlElement)call.SelectSingleNode("*");
            if (argument == null)
            {
                throw new Exception("The licence service refuses the request");
            }
            XmlDocument token = new XmlDocument();
            token.LoadXml(argument.InnerText);
            XmlElement status = (XmlElement)token.DocumentElement.SelectSingleNode("*[local-name()='LicenseStatus']")
                ?? (XmlElement)token.DocumentElement.AppendChild(token.CreateElement("LicenseStatus", token.DocumentElement.NamespaceURI));
            status.InnerText = LicenseStatus.Invalid.ToString();
            return Value(call.LocalName, token.OuterXml);
        }

        private static string Value(string method, string text)
        {
            return "<" + method + "Result>" + Escape(text) + "</" + method + "Result>";
        }

        private static string Serialize<T>(string method, T value)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(method + "Result") { Namespace = Ns });
            StringWriter text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                namespaces.Add("", Ns);
                serializer.Serialize(writer, value, namespaces);
            }
            return text.ToString();
        }

        private static Response Reply(string method, string ns, string result, XmlElement token, string userName)
        {
            string header = token == null ? "" :
                "<soap:Header><wsse:Security xmlns:wsse=\"" + WsseNs + "\"><wsse:UsernameToken Id=\"" + Escape(token.GetAttribute("Id")) + "\"><wsse:Username>" + Escape(userName) +
                "</wsse:Username></wsse:UsernameToken><wsse:Signature TokenRef=\"" + Escape(token.GetAttribute("Id")) + "\"/><wsse:EncryptedData TokenRef=\"" + Escape(token.GetAttribute("Id")) +
                "\"/></wsse:Security></soap:Header>";
            return new Response(200, "text/xml; charset=utf-8", Envelope(header, "<" + method + "Response xmlns=\"" + ns + "\">" + result + "</" + method + "Response>"));
        }

        private static string Envelope(string header, string body)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs + "\">" + header + "<soap:Body>" + body + "</soap:Body></soap:Envelope>";
        }

        private static string Escape(string text)
        {
            return System.Security.SecurityElement.Escape(text ?? "");
        }
    }
}
