// Strict reading of a serialized record (src/RecordFormat.cs format) into rows of fields, and their JSON form for DIR/received.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace SelneRexServer
{
    internal sealed class RecordField
    {
        public string Name;
        public int Kind;
        public byte[] Value;
    }

    internal static class RecordDump
    {
        private const int BytesKind = 8;
        private static readonly UTF8Encoding strictUtf8 = new UTF8Encoding(false, true);

        /// <summary>
        /// The rows of data when it is exactly one record as RecordBuilder.Serialize writes it (row
        /// count, header, rows whose lengths add up, nothing left over); otherwise null.
        /// </summary>
        public static List<RecordField[]> Parse(byte[] data)
        {
            try
            {
                if (data.Length < 8)
                {
                    return null;
                }
                int rowCount = BitConverter.ToInt32(data, 0);
                int headerLength = BitConverter.ToInt32(data, 4);
                if (rowCount < 1 || headerLength < 0 || headerLength > data.Length - 8)
                {
                    return null;
                }
                string[] parts = strictUtf8.GetString(data, 8, headerLength).Split('#');
                if (parts.Length % 2 != 0)
                {
                    return null;
                }
                int[] kinds = new int[parts.Length / 2];
                for (int i = 0; i < kinds.Length; i++)
                {
                    if (!int.TryParse(parts[2 * i + 1], out kinds[i]) || kinds[i] < 1 || kinds[i] > 9)
                    {
                        return null;
                    }
                }
                List<RecordField[]> rows = new List<RecordField[]>();
                int position = 8 + headerLength;
                while (position < data.Length)
                {
                    int rowLength = ReadLength(data, ref position);
                    int rowStart = position;
                    RecordField[] row = new RecordField[kinds.Length];
                    for (int i = 0; i < kinds.Length; i++)
                    {
                        int length = ReadLength(data, ref position);
                        byte[] value = new byte[length];
                        Buffer.BlockCopy(data, position, value, 0, length);
                        position += length;
                        row[i] = new RecordField { Name = parts[2 * i], Kind = kinds[i], Value = value };
                    }
                    if (position - rowStart != rowLength)
                    {
                        return null;
                    }
                    rows.Add(row);
                }
                return rows.Count == rowCount ? rows : null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// A length prefix that must fit in what is left of data.
        /// </summary>
        private static int ReadLength(byte[] data, ref int position)
        {
            if (position > data.Length - 4)
            {
                throw new ArgumentException("record ends inside a length");
            }
            int length = BitConverter.ToInt32(data, position);
            position += 4;
            if (length < 0 || length > data.Length - position)
            {
                throw new ArgumentException("length runs past the record");
            }
            return length;
        }

        public static string Text(RecordField field)
        {
            return Encoding.UTF8.GetString(field.Value);
        }

        /// <summary>
        /// Rows as a JSON list of objects, name to text. A bytes field that is itself a record becomes
        /// a nested list of rows, other bytes base64. A name repeated in one row gets "#2", "#3"...
        /// </summary>
        public static void WriteRows(Utf8JsonWriter writer, List<RecordField[]> rows)
        {
            writer.WriteStartArray();
            foreach (RecordField[] row in rows)
            {
                writer.WriteStartObject();
                Dictionary<string, int> seen = new Dictionary<string, int>();
                foreach (RecordField field in row)
                {
                    int count;
                    seen.TryGetValue(field.Name, out count);
                    seen[field.Name] = ++count;
                    writer.WritePropertyName(count == 1 ? field.Name : field.Name + "#" + count);
                    List<RecordField[]> nested = field.Kind == BytesKind ? Parse(field.Value) : null;
                    if (nested != null)
                    {
                        WriteRows(writer, nested);
                    }
                    else if (field.Kind == BytesKind)
                    {
                        writer.WriteStringValue(Convert.ToBase64String(field.Value));
                    }
                    else
                    {
                        writer.WriteStringValue(Text(field));
                    }
                }
                writer.WriteEndObject();
            }
            writer.WriteEndArray();
        }
    }
}
