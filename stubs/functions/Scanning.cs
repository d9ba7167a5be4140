// Stand-in for the scan service behind https://functions.example/api/ScanSession…, its picture store
// https://scanstore.example/scanned-images/… and the phone page https://www.scanportal.example/scanModel?id=….
// Sessions, pictures and their details are kept in the stand-in's data folder; pictures are read with tesseract.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PelnoDor;

namespace FunctionsStandIn
{
    public class ScanItem
    {
        public int ScanItemNumber;
        public string OriginalFilename = "";
        public DateTime CreationUtc;
        public string BlobName = "";
        public string Device = "";
        public string OcrAnalysisJson = "";
        public string ScannedObjects = "";
        public int? ProximityPercent;
    }

    public class StoredScanSession
    {
        public string Id = "";
        public string Account = "";
        public string Username = "";
        public DateTime StartedUtc;
        public DateTime EndedUtc;
        public bool Closed;
        public int LastItem;
        public List<ScanItem> Items = new List<ScanItem>();

        public bool IsOpen => !Closed && EndedUtc > DateTime.UtcNow;
    }

    public static class Scanning
    {
        const string RequestKey = "<request-key>", ResponseKey = "<response-key>";
        public static string ImageFolder => Path.Combine(Program.Data, "scans", "images");
        static string SessionsFile => Path.Combine(Program.Data, "scans", "sessions.json");

        public static Reply Answer(string name, Request r)
        {
            var sessions = Files.ReadJson<List<StoredScanSession>>(SessionsFile);
            if (name == "ScanSessionUploadImage")
            {
                var form = Multipart(r);
                form.TryGetValue("ScanSession", out var id);
                form.TryGetValue("Device", out var device);
                form.TryGetValue("File", out var file);
                StoredScanSession upload = sessions.FirstOrDefault(s => s.Id == id?.Text && s.IsOpen);
                if (upload == null || file == null)
                    return Reply.Text("Unknown or closed scan session, or no file.", 404);
                string error = AddPicture(upload, file, device?.Text ?? "");
                Files.WriteJson(SessionsFile, sessions);
                return error == null ? Reply.Text("OK") : Reply.Text(error, 400);
            }

            JObject q = JObject.Parse(Cripto.Decrypt(r.Text, RequestKey));
            if (name == "ScanSessionOpen")
            {
                string account = (string)q["account"] ?? "", username = (string)q["username"] ?? "";
                if (account == "" || username == "")
                    return Reply.Encrypted("ERROR: account and username are required.", ResponseKey, 400);
                StoredScanSession open = sessions.FirstOrDefault(s => s.Account == account && s.Username == username && s.IsOpen);
                if (open == null)
                {
                    open = new StoredScanSession
                    {
                        Id = Guid.NewGuid().ToString("N"), Account = account, Username = username,
                        StartedUtc = DateTime.UtcNow, EndedUtc = DateTime.UtcNow.AddDays(7)
                    };
                    sessions.Add(open);
                    Files.WriteJson(SessionsFile, sessions);
                }
                return Reply.Encrypted(Status(open), ResponseKey);
            }

            string sessionId = (string)q["scanSession"] ?? (string)q["ScanSession"] ?? "";
            StoredScanSession session = sessions.FirstOrDefault(s => s.Id == sessionId);
            switch (name)
            {
                case "ScanSessionGetStatus":
                    return session == null
                        ? Reply.Encrypted("ERROR: unknown scan session.", ResponseKey, 404)
                        : Reply.Encrypted(Status(session), ResponseKey);
                case "ScanSessionClose":
                    if (session == null || session.Closed)
                        return Reply.Encrypted("false", ResponseKey);
                    session.Closed = true;
                    Files.WriteJson(SessionsFile, sessions);
                    return Reply.Encrypted("true", ResponseKey);
                case "ScanSessionDeleteItems":
                    if (session == null || !session.IsOpen)
                        return Reply.Encrypted("ERROR: unknown or closed scan session.", ResponseKey, 404);
                    var numbers = ((string)q["items"] ?? "").Split(',').Select(s => s.Trim()).Where(s => s != "").ToList();
                    var items = numbers.Select(n => session.Items.FirstOrDefault(i => i.ScanItemNumber.ToString() == n)).ToList();
                    if (numbers.Count == 0 || items.Contains(null))
                        return Reply.Encrypted("ERROR: no such item in the scan session: " + (string)q["items"], ResponseKey, 404);
                    foreach (ScanItem item in items)
                    {
                        session.Items.Remove(item);
                        File.Delete(Path.Combine(ImageFolder, item.BlobName));
                    }
                    Files.WriteJson(SessionsFile, sessions);
                    return Reply.Encrypted("", ResponseKey);
                case "ScanSessionReadDetails":
                    if (session == null)
                        return Reply.Encrypted("ERROR: unknown scan session.", ResponseKey, 404);
                    int lastRecord = (int?)q["lastRecord"] ?? 0;
                    var rows = session.Items.Where(i => i.ScanItemNumber > lastRecord).Select(i => new JObject
                    {
                        ["SCAN_ITEM"] = i.ScanItemNumber,
                        ["ORIGINAL_FILENAME"] = i.OriginalFilename,
                        ["CREATION_DATETIME_UTC"] = i.CreationUtc,
                        ["BLOB_NAME"] = i.BlobName,
                        ["OCR_ANALYSIS_JSON"] = i.OcrAnalysisJson,
                        ["SCANNED_OBJECTS"] = i.ScannedObjects,
                        ["PROXIMITY_PERCENT"] = i.ProximityPercent
                    });
                    return Reply.Encrypted(new JArray(rows).ToString(Formatting.None), ResponseKey);
                case "ScanSessionUpdateDetails":
                    var update = q.ToObject<ScanSessionDetailsUpdate>();
                    if (session == null || update.ScanDetails.Any(d => !session.Items.Any(i => i.ScanItemNumber == d.ScanItem)))
                        return Reply.Encrypted("false", ResponseKey);
                    foreach (ScanSessionDetailsItem detail in update.ScanDetails)
                    {
                        ScanItem item = session.Items.First(i => i.ScanItemNumber == detail.ScanItem);
                        item.ScannedObjects = detail.ScannedObjects;
                        item.ProximityPercent = detail.ProximityPercent;
                    }
                    Files.WriteJson(SessionsFile, sessions);
                    return Reply.Encrypted("true", ResponseKey);
            }
            return Reply.Text("Not found: " + name, 404);
        }

        // The phone page: a plain upload form for the session in ?id=…, posting back to itself.
        public static Reply PhonePage(Request r)
        {
            var sessions = Files.ReadJson<List<StoredScanSession>>(SessionsFile);
            string id = r.QueryValue("id");
            StoredScanSession session = sessions.FirstOrDefault(s => s.Id == id && s.IsOpen);
            if (session == null)
                return Reply.Text(Page("This scan session is unknown or closed."), 404, "text/html; charset=utf-8");

            string message = "";
            if (r.Method == "POST")
            {
                Multipart(r).TryGetValue("File", out var file);
                string error = file == null ? "No picture was sent." : AddPicture(session, file, "Phone page");
                Files.WriteJson(SessionsFile, sessions);
                if (error != null)
                    return Reply.Text(Page(WebUtility.HtmlEncode(error)), 400, "text/html; charset=utf-8");
                message = "<p>Picture " + session.LastItem + " received.</p>";
            }
            return Reply.Text(Page(message +
                "<form method=\"post\" enctype=\"multipart/form-data\" action=\"/scanModel?id=" + WebUtility.UrlEncode(id) + "\">" +
                "<input type=\"file\" name=\"File\" accept=\"image/*\" capture=\"environment\"> " +
                "<input type=\"submit\" value=\"Upload\"></form>"), 200, "text/html; charset=utf-8");
        }

        static string Page(string body)
        {
            return "<!DOCTYPE html><html><head><meta name=\"viewport\" content=\"width=device-width\"><title>Scan Data Model</title></head>" +
                "<body><h1>Scan Data Model</h1>" + body + "</body></html>";
        }

        static string Status(StoredScanSession s)
        {
            return JsonConvert.SerializeObject(new ScanSessionStatus
            {
                ScanSession = s.Id, Counter = s.Items.Count, StartedUtc = s.StartedUtc, EndedUtc = s.EndedUtc
            });
        }

        // Stores the picture as <session>_<NNN>.jpg and reads its words with their boxes into the ScanningMap the
        // program clusters. Returns null, or the reason the picture was refused.
        static string AddPicture(StoredScanSession session, Part file, string device)
        {
            Directory.CreateDirectory(ImageFolder);
            int number = session.LastItem + 1;
            string blobName = session.Id + "_" + number.ToString().PadLeft(3, '0') + ".jpg";
            string path = Path.Combine(ImageFolder, blobName);
            File.WriteAllBytes(path, file.Bytes);

            ScanningMap map = Ocr(path);
            if (map == null)
            {
                File.Delete(path);
                return "The file is not a picture that can be read.";
            }
            session.LastItem = number;
            session.Items.Add(new ScanItem
            {
                ScanItemNumber = number, OriginalFilename = file.FileName, CreationUtc = DateTime.UtcNow,
                BlobName = blobName, Device = device, OcrAnalysisJson = JsonConvert.SerializeObject(map)
            });
            return null;
        }

        static ScanningMap Ocr(string path)
        {
            var start = new ProcessStartInfo("tesseract", "\"" + path + "\" stdout tsv")
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            };
            string tsv;
            using (Process p = Process.Start(start))
            {
                p.StandardError.ReadToEndAsync();
                tsv = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    return null;
            }

            // Columns: level page block paragraph line word left top width height confidence text.
            var map = new ScanningMap();
            foreach (string line in tsv.Split('\n').Skip(1))
            {
                string[] c = line.TrimEnd('\r').Split('\t');
                if (c.Length < 12 || !int.TryParse(c[0], out int level))
                    continue;
                double left = double.Parse(c[6], CultureInfo.InvariantCulture), top = double.Parse(c[7], CultureInfo.InvariantCulture);
                double width = double.Parse(c[8], CultureInfo.InvariantCulture), height = double.Parse(c[9], CultureInfo.InvariantCulture);
                if (level == 1)
                {
                    map.docX = width;
                    map.docY = height;
                    map.docDistance = Math.Sqrt(width * width + height * height);
                }
                else if (level == 5 && c[11].Trim() != "")
                {
                    map.fields.Add(new ScanningMapField
                    {
                        text = c[11].Trim(), x1 = left, y1 = top, x2 = left + width, y2 = top + height,
                        centerX = left + width / 2, centerY = top + height / 2
                    });
                }
            }
            return map.docX > 0 ? map : null;
        }

        public class Part
        {
            public string FileName = "";
            public byte[] Bytes = new byte[0];
            public string Text => Encoding.UTF8.GetString(Bytes);
        }

        static Dictionary<string, Part> Multipart(Request r)
        {
            var parts = new Dictionary<string, Part>();
            r.Headers.TryGetValue("Content-Type", out string type);
            Match b = Regex.Match(type ?? "", @"boundary=""?([^"";]+)""?");
            if (!b.Success)
                return parts;
            byte[] body = r.Body;
            byte[] boundary = Encoding.ASCII.GetBytes("--" + b.Groups[1].Value);
            int pos = IndexOf(body, boundary, 0);
            while (pos >= 0)
            {
                int start = pos + boundary.Length + 2;
                int next = IndexOf(body, boundary, start);
                if (next < 0 || start >= body.Length)
                    break;
                int headerEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
                string headers = Encoding.UTF8.GetString(body, start, headerEnd - start);
                int contentStart = headerEnd + 4, contentEnd = next - 2;
                Match name = Regex.Match(headers, @"\bname=""?([^"";\r\n]+)""?");
                Match fileName = Regex.Match(headers, @"\bfilename=""?([^"";\r\n]*)""?");
                if (name.Success)
                    parts[name.Groups[1].Value] = new Part
                    {
                        FileName = fileName.Success ? fileName.Groups[1].Value : "",
                        Bytes = Slice(body, contentStart, contentEnd - contentStart)
                    };
                pos = next;
            }
            return parts;
        }

        static byte[] Slice(byte[] data, int start, int length)
        {
            var slice = new byte[Math.Max(0, length)];
            Array.Copy(data, start, slice, 0, slice.Length);
            return slice;
        }

        static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }
    }
}
