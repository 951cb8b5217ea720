// The server's answers, built with RecordBuilder from the data folder: the login from users.json, every other command from tables/<token>.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace SelneRexServer
{
    internal static class Answers
    {
        /// <summary>
        /// The login: user and password arrive scrambled (TextParser.Scramble undoes itself). A match
        /// of user, password and (when the entry names one) warehouse answers the user's row;
        /// anything else one row with USERID 0.
        /// </summary>
        public static byte[] Login(byte[] request, string dataFolder)
        {
            // Copies of row 1 (a queued request may hold two) are ignored.
            RecordReader reader = new RecordReader(request);
            reader.ReadNextBlock();
            string user = TextParser.Scramble(reader.GetString2(StringResources.Lookup(51041)));
            string password = TextParser.Scramble(reader.GetString2(StringResources.Lookup(51047)));
            string warehouse = reader.GetString2(StringResources.Lookup(51053));
            RecordBuilder answer = new RecordBuilder();
            string path = Path.Combine(dataFolder, "users.json");
            if (File.Exists(path))
            {
                using (JsonDocument users = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    foreach (JsonElement entry in users.RootElement.EnumerateArray())
                    {
                        string entryWarehouse = Property(entry, "warehouse");
                        if (Property(entry, "user") == user && Property(entry, "password") == password
                            && (entryWarehouse == "" || entryWarehouse == warehouse))
                        {
                            answer.AddString("USERID", Property(entry, "id"));
                            answer.AddString("COMPANYID", Property(entry, "company"));
                            answer.AddString("USERNAME", Property(entry, "name"));
                            answer.AddString("ROLE", Property(entry, "role"));
                            answer.AddString("MINVERSION", Property(entry, "minversion"));
                            return answer.Serialize();
                        }
                    }
                }
            }
            answer.AddString("USERID", "0");
            return answer.Serialize();
        }

        /// <summary>
        /// The rows of tables/&lt;command&gt;.json; no such file (or a command that is no plain file
        /// name) gives an empty answer.
        /// </summary>
        public static byte[] Table(string command, string dataFolder)
        {
            foreach (char c in command)
            {
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '-')
                {
                    return new byte[0];
                }
            }
            string path = Path.Combine(dataFolder, "tables", command + ".json");
            if (command.Length == 0 || !File.Exists(path))
            {
                return new byte[0];
            }
            using (JsonDocument table = JsonDocument.Parse(File.ReadAllText(path)))
            {
                return Build(table.RootElement);
            }
        }

        /// <summary>
        /// A JSON list of row objects as one record. The fields are all names met in any row (names
        /// upper-cased, as the reader compares them); a row without a field gets it empty. A field that
        /// holds a list in any row is a bytes field holding that list as a nested record.
        /// </summary>
        public static byte[] Build(JsonElement rows)
        {
            if (rows.ValueKind != JsonValueKind.Array)
            {
                throw new InvalidDataException("a table must be a list of rows");
            }
            List<string> names = new List<string>();
            HashSet<string> nestedNames = new HashSet<string>();
            List<Dictionary<string, JsonElement>> values = new List<Dictionary<string, JsonElement>>();
            foreach (JsonElement row in rows.EnumerateArray())
            {
                if (row.ValueKind != JsonValueKind.Object)
                {
                    throw new InvalidDataException("a row must be an object of field to text");
                }
                Dictionary<string, JsonElement> fields = new Dictionary<string, JsonElement>();
                foreach (JsonProperty property in row.EnumerateObject())
                {
                    string name = property.Name.ToUpperInvariant();
                    if (!names.Contains(name))
                    {
                        names.Add(name);
                    }
                    if (property.Value.ValueKind == JsonValueKind.Array)
                    {
                        nestedNames.Add(name);
                    }
                    fields[name] = property.Value;
                }
                values.Add(fields);
            }
            RecordBuilder builder = new RecordBuilder();
            if (names.Count == 0)
            {
                // Without fields, every row but the first is one empty row, so [] and [{}] answer nothing.
                for (int r = 1; r < values.Count; r++)
                {
                    builder.FlushPayload();
                }
                return builder.Serialize();
            }
            // Each field is registered once; every row sets all of them and is flushed as it ends.
            foreach (string name in names)
            {
                builder.RegisterKey(name, nestedNames.Contains(name) ? RecordBuilder.ValueKind.Bytes : RecordBuilder.ValueKind.String);
            }
            foreach (Dictionary<string, JsonElement> row in values)
            {
                foreach (string name in names)
                {
                    JsonElement value;
                    bool has = row.TryGetValue(name, out value);
                    if (nestedNames.Contains(name))
                    {
                        builder.SetBytes(name, !has ? new byte[0] : value.ValueKind == JsonValueKind.Array ? Build(value) : Encoding.UTF8.GetBytes(Text(value)));
                    }
                    else
                    {
                        builder.SetString(name, has ? Text(value) : "");
                    }
                }
                builder.FlushPayload();
            }
            return builder.Serialize();
        }

        /// <summary>
        /// A JSON value as record text: strings as they are, numbers as written, true/false as S/N.
        /// </summary>
        private static string Text(JsonElement value)
        {
            switch (value.ValueKind)
            {
                case JsonValueKind.String:
                    return value.GetString();
                case JsonValueKind.True:
                    return "S";
                case JsonValueKind.False:
                    return "N";
                case JsonValueKind.Null:
                case JsonValueKind.Undefined:
                    return "";
                default:
                    return value.GetRawText();
            }
        }

        private static string Property(JsonElement entry, string name)
        {
            JsonElement value;
            return entry.ValueKind == JsonValueKind.Object && entry.TryGetProperty(name, out value) ? Text(value) : "";
        }
    }
}
