// The replacement for the maker's server (dotnet run --project stubs/Server -- --port PORT --data DIR): answers from the data folder, keeps requests in DIR/received.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SelneRexServer
{
    internal static class Program
    {
        private static string dataFolder;
        private static string receivedFolder;
        private static int sequence;

        private static int Main(string[] args)
        {
            int port = 0;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                {
                    int.TryParse(args[i + 1], out port);
                }
                else if (args[i] == "--data")
                {
                    dataFolder = args[i + 1];
                }
            }
            if (port <= 0 || port > 65535 || string.IsNullOrEmpty(dataFolder))
            {
                Console.Error.WriteLine("usage: dotnet run --project stubs/Server -- --port PORT --data DIR");
                return 2;
            }
            dataFolder = Path.GetFullPath(dataFolder);
            receivedFolder = Path.Combine(dataFolder, "received");
            Directory.CreateDirectory(receivedFolder);
            // Numbering goes on after the requests a previous run kept.
            foreach (string file in Directory.GetFiles(receivedFolder, "*.json"))
            {
                int number;
                string name = Path.GetFileName(file);
                if (name.Length > 6 && int.TryParse(name.Substring(0, 6), out number))
                {
                    sequence = Math.Max(sequence, number);
                }
            }
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("SelneRex server on http://127.0.0.1:{0}/, data {1}", port, dataFolder);
            while (true)
            {
                Handle(listener.GetContext());
            }
        }

        /// <summary>
        /// One request: keep it, answer it (compressed; an empty answer is an empty body), log it.
        /// </summary>
        private static void Handle(HttpListenerContext context)
        {
            string command = "-";
            int requestRows = 0;
            int number = 0;
            try
            {
                if (context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath.StartsWith("/lookup/"))
                {
                    Lookup(context);
                    return;
                }
                if (context.Request.HttpMethod != "POST")
                {
                    Reply(context, 405, new byte[0]);
                    Log(number, command, 0, "refused " + context.Request.HttpMethod);
                    return;
                }
                MemoryStream body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                byte[] request = body.ToArray();
                List<RecordField[]> rows = RecordDump.Parse(request);
                if (rows == null || rows[0].Length == 0)
                {
                    number = Keep(request, null, "");
                    Reply(context, 400, new byte[0]);
                    Log(number, command, 0, "not a record (" + request.Length + " bytes)");
                    return;
                }
                requestRows = rows.Count;
                command = RecordDump.Text(rows[0][0]);
                number = Keep(request, rows, command);
                byte[] answer = command == StringResources.Lookup(51018) ? Answers.Login(request, dataFolder) : Answers.Table(command, dataFolder);
                byte[] packed = answer.Length == 0 ? answer : Deflater.Compress(answer);
                Reply(context, 200, packed);
                int answerRows = answer.Length >= 4 ? BitConverter.ToInt32(answer, 0) : 0;
                Log(number, command, requestRows, "answer rows " + answerRows + ", " + answer.Length + " bytes (" + packed.Length + " sent)");
            }
            catch (Exception ex)
            {
                Log(number, command, requestRows, "error " + ex.GetType().Name + ": " + ex.Message);
                try
                {
                    Reply(context, 500, new byte[0]);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The stand-in for the lookup service: GET /lookup/CODE answers DIR/lookup/CODE.json as it stands, 404 without one.
        /// </summary>
        private static void Lookup(HttpListenerContext context)
        {
            string code = Uri.UnescapeDataString(context.Request.Url.AbsolutePath.Substring("/lookup/".Length));
            string path = Path.Combine(dataFolder, "lookup", code + ".json");
            bool found = code.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && File.Exists(path);
            Reply(context, found ? 200 : 404, found ? File.ReadAllBytes(path) : new byte[0]);
            Log(0, "lookup " + code, 0, found ? "answer lookup/" + code + ".json" : "none, 404");
        }

        private static void Reply(HttpListenerContext context, int status, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/octet-stream";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>
        /// One line per request: time, number under received (0 when not kept), command, rows, outcome.
        /// </summary>
        private static void Log(int number, string command, int rows, string outcome)
        {
            Console.WriteLine("{0:HH:mm:ss.fff} #{1:D6} {2} request rows {3}, {4}", DateTime.Now, number, command, rows, outcome);
        }

        /// <summary>
        /// Writes received/NNNNNN-COMMAND.json: {"seq", "time", "command", "rows": [{NAME: text or
        /// nested rows or base64}]}; a body that is no record is kept as "raw" base64.
        /// </summary>
        private static int Keep(byte[] request, List<RecordField[]> rows, string command)
        {
            sequence++;
            string label = rows == null ? "invalid" : command.Length == 0 ? "none" : command.Length > 40 ? command.Substring(0, 40) : command;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                label = label.Replace(c, '_');
            }
            string path = Path.Combine(receivedFolder, sequence.ToString("D6") + "-" + label + ".json");
            JsonWriterOptions options = new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (FileStream file = File.Create(path))
            using (Utf8JsonWriter writer = new Utf8JsonWriter(file, options))
            {
                writer.WriteStartObject();
                writer.WriteNumber("seq", sequence);
                writer.WriteString("time", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff"));
                writer.WriteString("command", command);
                if (rows == null)
                {
                    writer.WriteString("raw", Convert.ToBase64String(request));
                }
                else
                {
                    writer.WritePropertyName("rows");
                    RecordDump.WriteRows(writer, rows);
                }
                writer.WriteEndObject();
            }
            return sequence;
        }
    }
}
