// Stand-in for the program's web functions: https://functions.example/api/… (SQL from natural language, model-picture
// scanning, update feed), https://licensing-functions.example/api/… (billing), the picture store
// https://scanstore.example/scanned-images/… and the phone page https://www.scanportal.example/scanModel?id=….
// A small HTTPS server on loopback; stubs/functions/start makes its certificate and points the host names here.
// Payloads go through the program's own Cripto with the placeholder passphrases the calling code passes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PelnoDor;

namespace FunctionsStandIn
{
    public class Request
    {
        public string Method = "", Host = "", Path = "", Query = "";
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body = new byte[0];
        public string Text => Encoding.UTF8.GetString(Body);

        public string QueryValue(string name)
        {
            foreach (string pair in Query.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && pair.Substring(0, eq) == name)
                    return Uri.UnescapeDataString(pair.Substring(eq + 1));
            }
            return "";
        }
    }

    public class Reply
    {
        public int Status = 200;
        public string ContentType = "text/plain; charset=utf-8";
        public byte[] Body = new byte[0];

        public static Reply Text(string text, int status = 200, string contentType = "text/plain; charset=utf-8")
        {
            return new Reply { Status = status, ContentType = contentType, Body = Encoding.UTF8.GetBytes(text) };
        }

        // Replies of the web functions are Cripto text under the passphrase the caller decrypts with.
        public static Reply Encrypted(string text, string passphrase, int status = 200)
        {
            return Text(Cripto.Encrypt(text, passphrase), status);
        }
    }

    public static class Program
    {
        public static readonly string Data = Environment.GetEnvironmentVariable("PD_FUNCTIONS_DATA") ?? "/tmp/pelnodor-functions";
        static readonly object stateLock = new object();

        public static void Main(string[] args)
        {
            var certificate = new X509Certificate2(args[0], args[1]);
            int port = args.Length > 2 ? int.Parse(args[2]) : 443;
            Directory.CreateDirectory(Data);
            Updates.WriteDefaultFeed();

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("web functions stand-in listening on 127.0.0.1:" + port + ", data in " + Data);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(_ => Serve(client, certificate));
            }
        }

        static void Serve(TcpClient client, X509Certificate2 certificate)
        {
            try
            {
                using (client)
                using (var ssl = new SslStream(client.GetStream()))
                {
                    ssl.AuthenticateAsServer(certificate, false, SslProtocols.Tls12, false);
                    Request request = ReadRequest(ssl);
                    if (request == null)
                        return;
                    Reply reply;
                    try
                    {
                        lock (stateLock)
                            reply = Route(request);
                    }
                    catch (Exception e)
                    {
                        reply = Reply.Text("ERROR: " + e.Message, 500);
                    }
                    Console.WriteLine(request.Method + " " + request.Host + request.Path + " -> " + reply.Status);
                    string head = "HTTP/1.1 " + reply.Status + " " + (reply.Status == 200 ? "OK" : "Error") + "\r\n" +
                        "Content-Type: " + reply.ContentType + "\r\nContent-Length: " + reply.Body.Length + "\r\nConnection: close\r\n\r\n";
                    ssl.Write(Encoding.ASCII.GetBytes(head));
                    ssl.Write(reply.Body);
                    ssl.Flush();
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
            }
        }

        static Request ReadRequest(Stream stream)
        {
            string line = ReadLine(stream);
            if (string.IsNullOrEmpty(line))
                return null;
            string[] parts = line.Split(' ');
            var request = new Request { Method = parts[0] };
            string target = parts.Length > 1 ? parts[1] : "/";
            int q = target.IndexOf('?');
            request.Path = q < 0 ? target : target.Substring(0, q);
            request.Query = q < 0 ? "" : target.Substring(q + 1);
            while (!string.IsNullOrEmpty(line = ReadLine(stream)))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                    request.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            request.Host = request.Headers.TryGetValue("Host", out string host) ? host.Split(':')[0].ToLowerInvariant() : "";

            if (request.Headers.TryGetValue("Expect", out string expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
            {
                stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"), 0, 25);
                stream.Flush();
            }

            var body = new MemoryStream();
            if (request.Headers.TryGetValue("Content-Length", out string length))
            {
                Copy(stream, body, long.Parse(length));
            }
            else if (request.Headers.TryGetValue("Transfer-Encoding", out string encoding) && encoding.Contains("chunked"))
            {
                long size;
                while ((size = Convert.ToInt64(ReadLine(stream).Split(';')[0].Trim(), 16)) > 0)
                {
                    Copy(stream, body, size);
                    ReadLine(stream);
                }
                while (!string.IsNullOrEmpty(ReadLine(stream)))
                {
                }
            }
            request.Body = body.ToArray();
            return request;
        }

        static string ReadLine(Stream stream)
        {
            var bytes = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r')
                    bytes.Add((byte)b);
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        static void Copy(Stream from, Stream to, long count)
        {
            var buffer = new byte[65536];
            while (count > 0)
            {
                int read = from.Read(buffer, 0, (int)Math.Min(buffer.Length, count));
                if (read <= 0)
                    throw new IOException("request body cut short");
                to.Write(buffer, 0, read);
                count -= read;
            }
        }

        static Reply Route(Request r)
        {
            string name = r.Path.StartsWith("/api/") ? r.Path.Substring(5) : "";
            switch (r.Host)
            {
                case "functions.example":
                    if (name == "GetSQLfromNLQ")
                        return NaturalLanguage.Answer(r);
                    if (name == Updates.FeedName)
                        return Updates.Answer(r);
                    if (r.Path.StartsWith("/downloads/"))
                        return Files.Serve(Path.Combine(Data, "downloads"), r.Path.Substring(11), "application/octet-stream");
                    if (name.StartsWith("ScanSession"))
                        return Scanning.Answer(name, r);
                    break;
                case "licensing-functions.example":
                    return Billing.Answer(name, r);
                case "scanstore.example":
                    if (r.Path.StartsWith("/scanned-images/"))
                        return Files.Serve(Scanning.ImageFolder, r.Path.Substring(16), "image/jpeg");
                    break;
                case "www.scanportal.example":
                    if (r.Path == "/scanModel")
                        return Scanning.PhonePage(r);
                    break;
            }
            return Reply.Text("Not found: " + r.Host + r.Path, 404);
        }
    }

    public static class Files
    {
        public static Reply Serve(string folder, string name, string contentType)
        {
            name = Uri.UnescapeDataString(name);
            string file = Path.Combine(folder, name);
            if (name.Contains("/") || name.Contains("..") || !File.Exists(file))
                return Reply.Text("Not found: " + name, 404);
            return new Reply { ContentType = contentType, Body = File.ReadAllBytes(file) };
        }

        public static T ReadJson<T>(string file) where T : new()
        {
            return File.Exists(file) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(file)) ?? new T() : new T();
        }

        public static void WriteJson(string file, object value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonConvert.SerializeObject(value, Formatting.Indented));
        }
    }

    // GetSQLfromNLQ: turning a request into SQL is a language model's work; this stand-in answers with a plain statement
    // built from the request: the statement type asked for, over the first object whose definition came with it.
    public static class NaturalLanguage
    {
        static readonly Regex objectHeader = new Regex(
            @"^#\s*create\s+(?:or\s+replace\s+)?(?:(?:secure|transient|temporary|temp|materialized|recursive|dynamic)\s+)*(?:table|view)\s+([^\s(]+)",
            RegexOptions.IgnoreCase);
        static readonly Regex columnLine = new Regex(@"^#\s+(""[^""]+""|[A-Za-z_][\w$]*)(?:\s|,|$)");
        static readonly string[] notColumns = { "primary", "constraint", "unique", "foreign", "as", "select", "comment", "cluster" };

        public static Reply Answer(Request r)
        {
            string sql;
            try
            {
                JObject q = JObject.Parse(Cripto.Decrypt(r.Text, "<request-key>"));
                sql = Statement((string)q["nlqInput"] ?? "", (string)q["nlqTrigger"] ?? "");
            }
            catch (JsonException)
            {
                sql = "ERROR: the request could not be read.";
            }
            return Reply.Encrypted(sql, "");
        }

        static string Statement(string input, string trigger)
        {
            string[] lines = input.Split('\n');
            int header = Array.FindIndex(lines, l => objectHeader.IsMatch(l));
            if (header < 0)
                return "ERROR: no Snowflake object with its definition came with the request; add a table or view.";

            string objectName = objectHeader.Match(lines[header]).Groups[1].Value;
            var columns = new List<string>();
            for (int i = header + 1; i < lines.Length && lines[i].StartsWith("#") && !lines[i].StartsWith("###"); i++)
            {
                Match m = columnLine.Match(lines[i]);
                if (lines[i].TrimStart('#', ' ', '\t').StartsWith(")"))
                    break;
                if (m.Success && !notColumns.Contains(m.Groups[1].Value.ToLowerInvariant()))
                    columns.Add(m.Groups[1].Value);
            }
            string list = columns.Count > 0 ? string.Join(", ", columns) : "*";
            string request = lines.Where(l => l.StartsWith("### ")).Skip(1).LastOrDefault()?.Substring(4).Trim() ?? "";

            string statement;
            switch (trigger.Trim().ToUpperInvariant())
            {
                case "INSERT":
                    statement = "INSERT INTO " + objectName + " (" + list + ")\nSELECT " + list + "\nFROM " + objectName;
                    break;
                case "UPDATE":
                    statement = "UPDATE " + objectName + "\nSET " + (columns.Count > 0 ? columns[0] + " = " + columns[0] : "");
                    break;
                case "DELETE":
                    statement = "DELETE FROM " + objectName;
                    break;
                default:
                    statement = "SELECT " + list + "\nFROM " + objectName;
                    break;
            }
            return (request.Length > 0 ? "-- " + request + "\n" : "") + statement;
        }
    }

    // The update feed the Updater asks: POST https://functions.example/api/GetLatestVersion?code=<function-key>, any body
    // (the caller's {"version":"a.b.c.d"}, Cripto under "<request-key>"); the reply, Cripto under "<response-key>", is
    // {"Version":"a.b.c.d","InstallerUrl":"https://…"} read from update.json in the stand-in's data folder.
    public static class Updates
    {
        public const string FeedName = "GetLatestVersion";
        static string FeedFile => Path.Combine(Program.Data, "update.json");

        public static void WriteDefaultFeed()
        {
            if (!File.Exists(FeedFile))
                Files.WriteJson(FeedFile, new JObject
                {
                    ["Version"] = typeof(Cripto).Assembly.GetName().Version.ToString(),
                    ["InstallerUrl"] = "https://functions.example/downloads/PelnoDorSetup.exe"
                });
        }

        public static Reply Answer(Request r)
        {
            JObject feed = JObject.Parse(File.ReadAllText(FeedFile));
            var answer = new JObject { ["Version"] = (string)feed["Version"], ["InstallerUrl"] = (string)feed["InstallerUrl"] };
            return Reply.Encrypted(answer.ToString(Formatting.None), "<response-key>");
        }
    }
}
