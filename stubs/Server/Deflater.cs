// The answers' compressor: InflateHelper's deflate variant (block type 4 = fixed Huffman, 2 = stored) with LZ77 matching.
using System;
using System.Collections.Generic;
using System.IO;

namespace SelneRexServer
{
    internal static class Deflater
    {
        private const int WindowSize = 32768;
        private const int MinMatch = 3;
        private const int MaxMatch = 258;
        private const int MaxChain = 128;
        private const int HashBits = 15;
        /// <summary>
        /// A stored block's length has 16 bits, so every block covers at most this much input.
        /// </summary>
        private const int BlockSize = 65535;
        private const int StoredLengthMask = 61103;

        private static readonly int[] lengthSymbols = new int[MaxMatch + 1];
        private static readonly int[] distanceCodes = new int[WindowSize + 1];

        static Deflater()
        {
            // Reverse maps of InflateTables' length and distance tables; for length 258 the later
            // symbol (285, no extra bits) wins.
            for (int symbol = 257; symbol <= 285; symbol++)
            {
                int baseLength, extraBits;
                InflateTables.GetLength(symbol, out baseLength, out extraBits);
                for (int length = baseLength; length < baseLength + (1 << extraBits) && length <= MaxMatch; length++)
                {
                    lengthSymbols[length] = symbol;
                }
            }
            for (int code = 0; code < InflateTables.DistanceBases.Length; code++)
            {
                for (int distance = InflateTables.DistanceBases[code]; distance < InflateTables.DistanceBases[code] + (1 << InflateTables.DistanceExtraBits[code]) && distance <= WindowSize; distance++)
                {
                    distanceCodes[distance] = code;
                }
            }
        }

        /// <summary>
        /// Compresses data into blocks of up to 64 KiB; each block is fixed Huffman or stored, whichever
        /// is smaller. Matches reach back across blocks, as the decoder's window does.
        /// </summary>
        public static byte[] Compress(byte[] data)
        {
            BitWriter writer = new BitWriter();
            int[] head = new int[1 << HashBits];
            int[] previous = new int[WindowSize];
            for (int i = 0; i < head.Length; i++)
            {
                head[i] = -1;
            }
            List<int> tokens = new List<int>();
            int start = 0;
            do
            {
                int end = Math.Min(data.Length, start + BlockSize);
                bool final = end == data.Length;
                // A token below 256 is a literal, otherwise length << 16 | distance.
                tokens.Clear();
                long huffmanBits = 3 + InflateTables.FixedLiterals[256].codeLength;
                for (int i = start; i < end;)
                {
                    int length, distance;
                    FindMatch(data, i, end, head, previous, out length, out distance);
                    if (length >= MinMatch)
                    {
                        tokens.Add(length << 16 | distance);
                        huffmanBits += MatchBits(length, distance);
                        for (int n = 0; n < length; n++)
                        {
                            Insert(data, i + n, head, previous);
                        }
                        i += length;
                    }
                    else
                    {
                        tokens.Add(data[i]);
                        huffmanBits += InflateTables.FixedLiterals[data[i]].codeLength;
                        Insert(data, i, head, previous);
                        i++;
                    }
                }
                long storedBits = 3 + (8 - (writer.PendingBits + 3) % 8) % 8 + 16 + 8L * (end - start);
                writer.Write(final ? 1 : 0, 1);
                if (huffmanBits <= storedBits)
                {
                    writer.Write(4, 3);
                    foreach (int token in tokens)
                    {
                        if (token < 256)
                        {
                            WriteCode(writer, InflateTables.FixedLiterals[token]);
                        }
                        else
                        {
                            WriteMatch(writer, token >> 16, token & 0xFFFF);
                        }
                    }
                    WriteCode(writer, InflateTables.FixedLiterals[256]);
                }
                else
                {
                    writer.Write(2, 3);
                    writer.Align();
                    writer.Write((end - start) ^ StoredLengthMask, 16);
                    writer.WriteBytes(data, start, end - start);
                }
                start = end;
            }
            while (start < data.Length);
            return writer.ToArray();
        }

        private static int Hash(byte[] data, int i)
        {
            return ((data[i] << 10) ^ (data[i + 1] << 5) ^ data[i + 2]) & ((1 << HashBits) - 1);
        }

        private static void Insert(byte[] data, int i, int[] head, int[] previous)
        {
            if (i + MinMatch > data.Length)
            {
                return;
            }
            int hash = Hash(data, i);
            previous[i & (WindowSize - 1)] = head[hash];
            head[hash] = i;
        }

        /// <summary>
        /// Longest earlier match for position i within the window, not running past end (the block's
        /// end, so that a block can still be stored instead).
        /// </summary>
        private static void FindMatch(byte[] data, int i, int end, int[] head, int[] previous, out int bestLength, out int bestDistance)
        {
            bestLength = 0;
            bestDistance = 0;
            int maxLength = Math.Min(MaxMatch, end - i);
            if (maxLength < MinMatch)
            {
                return;
            }
            int candidate = head[Hash(data, i)];
            for (int chain = 0; chain < MaxChain && candidate >= 0 && candidate < i && i - candidate <= WindowSize; chain++)
            {
                if (data[candidate + bestLength] == data[i + bestLength])
                {
                    int length = 0;
                    while (length < maxLength && data[candidate + length] == data[i + length])
                    {
                        length++;
                    }
                    if (length > bestLength)
                    {
                        bestLength = length;
                        bestDistance = i - candidate;
                        if (length == maxLength)
                        {
                            break;
                        }
                    }
                }
                int next = previous[candidate & (WindowSize - 1)];
                if (next >= candidate)
                {
                    break;
                }
                candidate = next;
            }
        }

        private static long MatchBits(int length, int distance)
        {
            int symbol = lengthSymbols[length];
            int code = distanceCodes[distance];
            return InflateTables.FixedLiterals[symbol].codeLength + InflateTables.LengthExtraBits[symbol - 257]
                + InflateTables.FixedDistances[code].codeLength + InflateTables.DistanceExtraBits[code];
        }

        private static void WriteMatch(BitWriter writer, int length, int distance)
        {
            int symbol = lengthSymbols[length];
            int baseLength, extraBits;
            InflateTables.GetLength(symbol, out baseLength, out extraBits);
            WriteCode(writer, InflateTables.FixedLiterals[symbol]);
            writer.Write(length - baseLength, extraBits);
            int code = distanceCodes[distance];
            WriteCode(writer, InflateTables.FixedDistances[code]);
            writer.Write(distance - InflateTables.DistanceBases[code], InflateTables.DistanceExtraBits[code]);
        }

        /// <summary>
        /// Huffman codes go most significant bit first into a stream that is otherwise filled least
        /// significant bit first, so the code is reversed. InflateTables keeps the code in symbol.
        /// </summary>
        private static void WriteCode(BitWriter writer, HuffmanEntry entry)
        {
            int reversed = 0;
            for (int bit = 0; bit < entry.codeLength; bit++)
            {
                reversed = reversed << 1 | (entry.symbol >> bit & 1);
            }
            writer.Write(reversed, entry.codeLength);
        }

        private sealed class BitWriter
        {
            private MemoryStream output = new MemoryStream();
            private uint buffer;
            private int count;

            public int PendingBits
            {
                get { return count; }
            }

            public void Write(int value, int bits)
            {
                buffer |= (uint)(value & ((1 << bits) - 1)) << count;
                count += bits;
                while (count >= 8)
                {
                    output.WriteByte((byte)buffer);
                    buffer >>= 8;
                    count -= 8;
                }
            }

            public void Align()
            {
                if (count > 0)
                {
                    output.WriteByte((byte)buffer);
                }
                buffer = 0;
                count = 0;
            }

            public void WriteBytes(byte[] data, int offset, int length)
            {
                output.Write(data, offset, length);
            }

            public byte[] ToArray()
            {
                Align();
                return output.ToArray();
            }
        }
    }
}
