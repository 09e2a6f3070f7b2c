/*
 * A stand-in of the central database's (CDB) server, written for this project so that the
 * workstation's synchronisation (framework/sync/PROTOCOL.md) can be tried and tested. It keeps
 * what the workstations post in memory, per workstation (belmevelNr, armNr of each request).
 *
 *   mono CentralServer.exe PORT [--data DIR] [--cdb HOST:PORT]... [--program-version V] [--fail]
 *
 * --data             the reference books <name>.<version>.xml (acod.1.xml...), messages.txt (lines
 *                    shown at hello) and installers; default: the data folder beside the program
 * --cdb              an address hello lists before this server's own (e.g. an instance with --fail)
 * --program-version  the program version offered; default: the asking workstation's own
 * --fail             every request is answered with HTTP 500
 * GET /admin/change?belmevelNr=&armNr=&blankNo=&status=[&referenceNo=] changes a stored
 * certificate as the central database's staff would; the workstation gets the change at its next
 * synchronisation.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace CentralServer
{
    public class Server : IDisposable
    {
        /// <summary>A workstation's certificates by blank number and the changes made to them here.</summary>
        private class Workstation
        {
            public readonly SortedDictionary<int, XElement> Rows = new SortedDictionary<int, XElement>();
            public readonly List<XElement> Changes = new List<XElement>();
        }

        private class HttpError : Exception
        {
            public HttpError(int status, string message) : base(message) { Status = status; }
            public int Status { get; private set; }
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, Workstation> store = new Dictionary<string, Workstation>();
        private readonly List<string> cdbs = new List<string>();
        private readonly int port;
        private readonly string dataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
        private readonly string programVersion;
        private readonly bool fail;
        private readonly List<string> log = new List<string>();

        public static void Main(string[] args)
        {
            Server server;
            try
            {
                server = new Server(args);
            }
            catch (Exception)
            {
                Console.Error.WriteLine("usage: CentralServer.exe PORT [--data DIR] [--cdb HOST:PORT]... [--program-version V] [--fail]");
                Environment.Exit(2);
                return;
            }
            server.Start();
            Console.WriteLine("Central database stand-in listening on http://127.0.0.1:" + server.port + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public Server(params string[] args)
        {
            port = int.Parse(args[0]);
            for (int i = 1; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--data": dataFolder = args[++i]; break;
                    case "--cdb": cdbs.Add(args[++i]); break;
                    case "--program-version": programVersion = args[++i]; break;
                    case "--fail": fail = true; break;
                    default: throw new ArgumentException(args[i]);
                }
            }
        }

        public int Port
        {
            get { return port; }
        }

        /// <summary>One line per request: method, step, HTTP status and what was done.</summary>
        public string[] Log
        {
            get { lock (log) return log.ToArray(); }
        }

        public void Start()
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string step = context.Request.Url.AbsolutePath.Trim('/');
                int status = 200;
                string note = "";
                byte[] body;
                try
                {
                    if (fail)
                    {
                        throw new HttpError(500, "--fail");
                    }
                    body = Answer(step, Form(context.Request.Url.Query.TrimStart('?')), context.Request, ref note);
                }
                catch (Exception e)
                {
                    HttpError error = e as HttpError;
                    status = error == null ? 500 : error.Status;
                    note = e.Message;
                    body = Encoding.UTF8.GetBytes(e.Message);
                }
                string line = context.Request.HttpMethod + " /" + step + " " + status + " " + note;
                lock (log) log.Add(line);
                Console.WriteLine(line);
                try
                {
                    context.Response.StatusCode = status;
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
                catch (Exception e)
                {
                    Console.WriteLine("  answer not sent: " + e.Message);
                }
            }
        }

        private byte[] Answer(string step, NameValueCollection query, HttpListenerRequest request, ref string note)
        {
            int belmevelNr = Number(query, "belmevelNr"), armNr = Number(query, "armNr");
            string key = belmevelNr + "-" + armNr;
            Workstation workstation;
            if (!store.TryGetValue(key, out workstation))
            {
                store[key] = workstation = new Workstation();
            }
            XElement answer;
            switch (step)
            {
                case "hello":
                    answer = new XElement("hello", Messages().Concat(new[] { "Рабочее место " + key + ": сертификатов в ЦБД " + workstation.Rows.Count + ", изменений " + workstation.Changes.Count })
                        .Select(m => new XElement("msg", m)));
                    foreach (string cdb in cdbs.Concat(new[] { "127.0.0.1:" + port }))
                    {
                        answer.Add(new XElement("cdb", new XAttribute("proto", "http"), new XAttribute("host", cdb.Split(':')[0]), new XAttribute("port", cdb.Split(':')[1])));
                    }
                    break;
                case "validate":
                case "save":
                    answer = new XElement(step + "Response");
                    int accepted = 0, rows = 0;
                    foreach (XElement row in ReadPackage(request).Elements("row"))
                    {
                        rows++;
                        List<string[]> errors = Check(row, belmevelNr, armNr, key);
                        answer.Add(new XElement("certificate", new XAttribute("blankNr", Attr(row, "blankNo")), new XAttribute("status", errors.Count == 0 ? 0 : 2),
                            errors.Select(e => new XElement("error", new XAttribute("field", e[0]), e[1]))));
                        if (errors.Count == 0)
                        {
                            accepted++;
                            if (step == "save")
                            {
                                workstation.Rows[int.Parse(Attr(row, "blankNo"))] = new XElement(row);
                            }
                        }
                    }
                    if (rows == 0 && step == "validate")
                    {
                        throw new HttpError(400, "no certificate to validate");
                    }
                    if (step == "save")
                    {
                        answer.Add(new XAttribute("status", accepted == rows ? 0 : accepted > 0 ? 1 : 2));
                        if (accepted < rows)
                        {
                            answer.AddFirst(new XElement("error", "Не принято сертификатов: " + (rows - accepted) + " из " + rows));
                        }
                    }
                    note = accepted + " of " + rows + " accepted";
                    break;
                case "changes":
                    int known = query["lastKnownChange"] == null ? 0 : Number(query, "lastKnownChange");
                    answer = new XElement("changes", new XAttribute("lastChangeId", Math.Max(known, workstation.Changes.Count)), workstation.Changes.Skip(known));
                    note = Math.Max(0, workstation.Changes.Count - known) + " changes";
                    break;
                case "version":
                    answer = new XElement("versions", new XElement("program", new XAttribute("name", query["program"] + "-setup.exe"), new XAttribute("version", programVersion ?? query["version"] ?? "")),
                        ReferenceFiles().Select(f => new XElement("file", new XAttribute("name", f.Key), new XAttribute("version", f.Value.Key))));
                    break;
                case "file":
                    KeyValuePair<int, string> file;
                    if (query["name"] == null || !ReferenceFiles().TryGetValue(query["name"], out file))
                    {
                        throw new HttpError(404, "no reference file " + query["name"]);
                    }
                    note = Path.GetFileName(file.Value);
                    return File.ReadAllBytes(file.Value);
                case "program":
                    string installer = Path.Combine(dataFolder, Path.GetFileName(query["name"] ?? ""));
                    return File.Exists(installer) ? File.ReadAllBytes(installer) : new byte[0];
                case "icod":
                    // The stand-in never issues a new identity file: an empty answer refuses the renewal.
                    note = "renewal refused";
                    return new byte[0];
                case "restore":
                    note = workstation.Rows.Count + " certificates";
                    return Zip(new XDocument(new XDeclaration("1.0", "UTF-8", "yes"), new XElement("dataPacket", new XAttribute("version", "2.0"), new XAttribute("name", "mcod"),
                        new XAttribute("NumBELMEVEL", belmevelNr), new XAttribute("NumARM", armNr), new XAttribute("DateOfCreate", DateTime.Now.ToString("dd.MM.yyyy")),
                        new XElement("arm", new XAttribute("lastKnownChange", workstation.Changes.Count)), workstation.Rows.Values)));
                case "simproject":
                    XElement project = store.Where(w => w.Key.StartsWith(belmevelNr + "-")).SelectMany(w => w.Value.Rows.Values).FirstOrDefault(r => Attr(r, "referenceNo") == query["id"]);
                    answer = project == null
                        ? new XElement("error", new XAttribute("code", "404"), "Проект " + query["id"] + " не найден")
                        : new XElement("simProject", new XAttribute("id", query["id"]), new XElement(project.Name, project.Attributes().Where(a => a.Value.Length > 0), project.Elements()));
                    break;
                case "admin/change":
                    XElement stored;
                    if (!workstation.Rows.TryGetValue(Number(query, "blankNo"), out stored))
                    {
                        throw new HttpError(404, "no certificate " + query["blankNo"] + " of " + key);
                    }
                    answer = new XElement("change", new XAttribute("id", workstation.Changes.Count + 1),
                        new XAttribute("oldBlankNo", Attr(stored, "blankNo")), new XAttribute("oldReferenceNo", Attr(stored, "referenceNo")), new XAttribute("oldStatus", Attr(stored, "status")),
                        new XAttribute("newBlankNo", Attr(stored, "blankNo")), new XAttribute("newReferenceNo", query["referenceNo"] ?? Attr(stored, "referenceNo")), new XAttribute("newStatus", Number(query, "status")));
                    workstation.Changes.Add(answer);
                    stored.SetAttributeValue("referenceNo", Attr(answer, "newReferenceNo"));
                    stored.SetAttributeValue("status", Attr(answer, "newStatus"));
                    break;
                default:
                    throw new HttpError(404, "no step " + step);
            }
            return Encoding.UTF8.GetBytes(answer.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>
        /// The central database's rules for a certificate of workstation key; the field and text of each error.
        /// </summary>
        private List<string[]> Check(XElement row, int belmevelNr, int armNr, string key)
        {
            List<string[]> errors = new List<string[]>();
            int blankNo, status, armNumber;
            string referenceNo = Attr(row, "referenceNo");
            if (!int.TryParse(Attr(row, "blankNo"), out blankNo) || blankNo <= 0)
            {
                errors.Add(new[] { "blankNo", "Не указан номер бланка" });
            }
            if (!int.TryParse(Attr(row, "status"), out status) || status < 7 || status > 12)
            {
                errors.Add(new[] { "status", "Недопустимый статус сертификата: " + Attr(row, "status") });
            }
            if (!Regex.IsMatch(referenceNo, @"^\d{10}$"))
            {
                errors.Add(new[] { "referenceNo", "Регистрационный номер должен состоять из 10 цифр" });
            }
            else if (referenceNo.Substring(1, 3) != belmevelNr.ToString("000"))
            {
                errors.Add(new[] { "referenceNo", "Регистрационный номер " + referenceNo + " выдан не ТПП " + belmevelNr });
            }
            if (!int.TryParse(Attr(row, "armNumber"), out armNumber) || armNumber != armNr)
            {
                errors.Add(new[] { "armNumber", "Сертификат составлен не на рабочем месте " + key });
            }
            if (Attr(row, "sender").Trim().Length == 0)
            {
                errors.Add(new[] { "sender", "Не указан отправитель" });
            }
            foreach (KeyValuePair<string, Workstation> other in store.Where(w => w.Key != key && w.Key.StartsWith(belmevelNr + "-")))
            {
                if (other.Value.Rows.ContainsKey(blankNo))
                {
                    errors.Add(new[] { "blankNo", "Бланк № " + blankNo + " уже использован на рабочем месте " + other.Key });
                }
            }
            return errors;
        }

        /// <summary>
        /// The package of a form field certBody, or of the certBody part of a multipart form.
        /// </summary>
        private static XElement ReadPackage(HttpListenerRequest request)
        {
            string text = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            string contentType = request.ContentType ?? "";
            string xml;
            if (contentType.StartsWith("multipart/form-data"))
            {
                string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=") + 9);
                xml = text.Split(new[] { boundary }, StringSplitOptions.None).Where(p => p.Contains("name=\"certBody\""))
                    .Select(p => p.Substring(p.IndexOf("\r\n\r\n") + 4)).FirstOrDefault();
            }
            else
            {
                xml = Form(text)["certBody"];
            }
            try
            {
                XElement package = XElement.Parse(xml);
                if (package.Name != "dataPacket")
                {
                    throw new FormatException("the root is " + package.Name);
                }
                return package;
            }
            catch (Exception e)
            {
                throw new HttpError(400, "no certificate package: " + e.Message);
            }
        }

        /// <summary>The newest version of each reference book in the data folder: name → (version, path).</summary>
        private Dictionary<string, KeyValuePair<int, string>> ReferenceFiles()
        {
            Dictionary<string, KeyValuePair<int, string>> files = new Dictionary<string, KeyValuePair<int, string>>();
            foreach (string path in Directory.Exists(dataFolder) ? Directory.GetFiles(dataFolder) : new string[0])
            {
                Match m = Regex.Match(Path.GetFileName(path), @"^(\w+)\.(\d+)\.xml$");
                string name = m.Groups[1].Value + ".xml";
                if (m.Success && (!files.ContainsKey(name) || files[name].Key < int.Parse(m.Groups[2].Value)))
                {
                    files[name] = new KeyValuePair<int, string>(int.Parse(m.Groups[2].Value), path);
                }
            }
            return files;
        }

        private IEnumerable<string> Messages()
        {
            string path = Path.Combine(dataFolder, "messages.txt");
            return File.Exists(path) ? File.ReadAllLines(path).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")) : new string[0];
        }

        private static byte[] Zip(XDocument package)
        {
            MemoryStream zip = new MemoryStream();
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (StreamWriter writer = new StreamWriter(archive.CreateEntry("data.xml").Open(), new UTF8Encoding(false)))
            {
                package.Save(writer);
            }
            return zip.ToArray();
        }

        /// <summary>The fields of a query or of an application/x-www-form-urlencoded body.</summary>
        private static NameValueCollection Form(string text)
        {
            NameValueCollection fields = new NameValueCollection();
            foreach (string pair in text.Split('&').Where(p => p.Length > 0))
            {
                int eq = pair.IndexOf('=');
                fields.Add(WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq)), eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1)));
            }
            return fields;
        }

        private static int Number(NameValueCollection query, string name)
        {
            int value;
            if (!int.TryParse(query[name], out value))
            {
                throw new HttpError(400, name + " is not a number");
            }
            return value;
        }

        private static string Attr(XElement e, string name)
        {
            return (string)e.Attribute(name) ?? "";
        }
    }
}
