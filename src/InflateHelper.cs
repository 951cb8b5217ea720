/*
 * Decompresses a stream of Huffman-coded blocks with back-references. CopyStream pumps
 * InflateStream.Read into a destination stream. InflateStream reads each block header through
 * BitReader, then either copies stored bytes straight from the input or decodes symbols against
 * HuffmanTree tables from InflateTables. Every output byte is also written to SlidingWindow, so
 * later back-references can copy from it. Fields carry the current block type, the stored bytes
 * left and any back-reference cut short, so a caller may pass a buffer of any size and resume. Bad
 * codes, distances or length runs throw InvalidDataException.
 */
using System;
using System.IO;

internal sealed class InflateHelper
{
    /// <summary>
    /// Reads through one InflateStream in 81920-byte chunks and writes each chunk to dest. It stops
    /// at the first Read that returns 0, which for a nonzero count happens only once the final
    /// block is drained.
    /// </summary>
    public static void CopyStream(Stream src, Stream dest)
    {
        var bytes = new byte[81920];
        var inflater = new InflateStream(src);
        int cnt;
        while ((cnt = inflater.Read(bytes, 0, bytes.Length)) > 0)
        {
            dest.Write(bytes, 0, cnt);
        }
    }

    /// <summary>
    /// Decoder state machine in which blockType -1 means a new header must be read next. Partial
    /// work is kept in fields, so each Read call resumes where the last one stopped.
    /// </summary>
    public sealed class InflateStream
    {
        private BitReader reader;
        private HuffmanTables tables;
        private bool isFinalBlock;
        /// <summary>
        /// Bytes still to copy from the current stored block (type 2); zero for Huffman blocks.
        /// </summary>
        private int storedRemaining;
        private long blockStartBits;
        private long blockEndBits;
        /// <summary>
        /// Set once ReadBlockHeader refuses to read because the final block is done; from then on
        /// Read returns 0.
        /// </summary>
        private bool finished;
        /// <summary>
        /// Bytes of the current back-reference not yet copied, because the caller's buffer filled
        /// first; pendingDistance keeps the distance that goes with them.
        /// </summary>
        private int pendingLength;
        /// <summary>
        /// Becomes true when a Huffman block's end symbol 256 is read. Stored blocks set it in
        /// their header so that ReadBlockData skips the Huffman branch for them.
        /// </summary>
        private bool endOfBlock;
        /// <summary>
        /// History of the bytes produced by both stored and Huffman blocks, which back-references
        /// copy from.
        /// </summary>
        private SlidingWindow window = new SlidingWindow(32769);
        private int blockType = -1;
        private int pendingDistance = -1;

        public InflateStream(Stream input)
        {
            reader = new BitReader(input);
        }

        /// <summary>
        /// Returns count bytes unless the final block ends first, so a return of 0 means the data
        /// is finished. When ReadBlockData yields nothing, the block is spent, blockType goes back
        /// to -1, and the loop reads the next header within the same call. For example, with count
        /// 100 and 30 bytes left in a block, 30 come from that block and 70 from the blocks after
        /// it.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            if (count == 0 || finished)
            {
                return 0;
            }
            int total = 0;
            while (total < count)
            {
                while (blockType < 0 && !finished)
                {
                    finished = !ReadBlockHeader();
                }
                if (finished)
                {
                    break;
                }
                int read = ReadBlockData(buffer, offset + total, count - total);
                if (read > 0)
                {
                    total += read;
                }
                else
                {
                    blockType = -1;
                }
            }
            return total;
        }

        /// <summary>
        /// Returns false without reading anything when the previous block carried the final flag.
        /// Otherwise it reads the flag and the type and sets up the state for the new block.
        /// </summary>
        private bool ReadBlockHeader()
        {
            if (isFinalBlock)
            {
                return false;
            }
            blockStartBits = reader.totalBitsRead;
            // Header bits, least significant first: one final flag, then a three-bit type. Here 2
            // is stored, 1 reads its tables from the stream, and 4 uses InflateTables.Fixed.
            isFinalBlock = reader.ReadBits(1) > 0;
            blockType = reader.ReadBits(3);
            if (blockType == 2)
            {
                // Stored data starts on a byte boundary, so the rest of the current byte is
                // dropped before the 16-bit length is read.
                reader.AlignToByte();
                storedRemaining = reader.ReadBits(16) ^ 61103;
                tables = null;
                endOfBlock = true;
            }
            else if (blockType == 4)
            {
                storedRemaining = 0;
                tables = InflateTables.Fixed;
                endOfBlock = false;
            }
            else if (blockType == 1)
            {
                HuffmanEntry[] literals, distances;
                // The table description follows the header directly in the bit stream, so it must
                // be consumed here before any symbol of the block is decoded.
                ReadDynamicTables(reader, out literals, out distances);
                storedRemaining = 0;
                tables = InflateTables.BuildTables(literals, distances);
                endOfBlock = false;
            }
            blockEndBits = reader.totalBitsRead;
            return true;
        }

        /// <summary>
        /// Writes up to count bytes at offset and returns how many it wrote; 0 means the current
        /// block has nothing left. Stored data is copied from the input, and Huffman data is
        /// decoded symbol by symbol until the buffer is full or symbol 256 ends the block.
        /// </summary>
        private int ReadBlockData(byte[] buffer, int offset, int count)
        {
            int start = offset;
            if (blockType == 2)
            {
                if (storedRemaining > 0)
                {
                    int chunk = Math.Min(count, storedRemaining);
                    reader.ReadBytes(buffer, offset, chunk);
                    // Stored bytes go into the window too, so a later Huffman block can refer back
                    // to them.
                    window.WriteBytes(buffer, offset, chunk);
                    storedRemaining -= chunk;
                    offset += chunk;
                }
            }
            else if (!endOfBlock)
            {
                // A back-reference cut short by the previous call is finished before any new
                // symbol is read.
                if (pendingLength > 0)
                {
                    CopyPending(buffer, ref offset, ref count);
                }
                while (count > 0)
                {
                    int symbol = ReadSymbol(reader, tables.Literals);
                    // The flag stays set after symbol 256, so the next call returns 0 and Read
                    // moves on to the next header.
                    endOfBlock = symbol == 256;
                    if (endOfBlock)
                    {
                        break;
                    }
                    if (symbol < 256)
                    {
                        buffer[offset++] = (byte)symbol;
                        window.WriteByte((byte)symbol);
                        count--;
                        continue;
                    }
                    if (symbol <= 285)
                    {
                        // The length's extra bits come before the distance code in the stream, so
                        // this order must be kept.
                        int length = DecodeLength(reader, symbol);
                        int distance = ReadDistance(reader, tables.Distances);
                        // A distance must stay inside the window and reach no further back than
                        // the bytes produced so far; after 10 output bytes, for example, distance
                        // 11 is rejected.
                        if (distance <= 0 || distance > window.windowSize || distance > window.totalWritten)
                        {
                            throw new InvalidDataException("Invalid distance in compressed data.");
                        }
                        pendingDistance = distance;
                        pendingLength = length;
                        // The copy may stop when count reaches zero; the remainder stays in
                        // pendingLength for the next call.
                        CopyPending(buffer, ref offset, ref count);
                    }
                }
            }
            blockEndBits = reader.totalBitsRead;
            return offset - start;
        }

        /// <summary>
        /// Copies min(pendingLength, count) bytes of the back-reference into buffer and into the
        /// window. When the distance is shorter than the length, the source overlaps the output, so
        /// only distance bytes are fetched and then repeated. With distance 3 and length 8, the
        /// 3-byte chunk is copied twice and then its first 2 bytes, which gives a period-3 pattern.
        /// Each piece is appended to the window, so a later resume from the same distance continues
        /// that pattern.
        /// </summary>
        private void CopyPending(byte[] buffer, ref int offset, ref int count)
        {
            int length = Math.Min(pendingLength, count);
            byte[] chunk = window.CopyFromHistory(pendingDistance, Math.Min(length, pendingDistance));
            count -= length;
            pendingLength -= length;
            while (length > chunk.Length)
            {
                Array.Copy(chunk, 0, buffer, offset, chunk.Length);
                offset += chunk.Length;
                length -= chunk.Length;
                window.WriteBytes(chunk, 0, chunk.Length);
            }
            Array.Copy(chunk, 0, buffer, offset, length);
            offset += length;
            window.WriteBytes(chunk, 0, length);
        }

        /// <summary>
        /// Discards up to count bytes in pieces of 1024 bytes. It returns true when all were
        /// skipped and false when the data ended first; a count of zero or less returns true
        /// without reading.
        /// </summary>
        public bool Skip(int count)
        {
            byte[] bytes = new byte[1024];
            int cnt;
            while (count > 0 && (cnt = Read(bytes, 0, Math.Min(1024, count))) > 0)
            {
                count -= cnt;
            }
            return count <= 0;
        }

        /// <summary>
        /// Decodes and discards everything up to the end of the final block.
        /// </summary>
        public void Drain()
        {
            byte[] bytes = new byte[1024];
            while (Read(bytes, 0, 1024) > 0)
            {
            }
        }

        /// <summary>
        /// Walks the tree one input bit at a time, taking One for a 1 and Zero for a 0, until it
        /// reaches a leaf. An absent child means the bits form no valid code, and
        /// InvalidDataException is thrown.
        /// </summary>
        private static int ReadSymbol(BitReader bits, HuffmanTree node)
        {
            while (node != null && !node.IsLeaf)
            {
                node = bits.ReadBits(1) > 0 ? node.One : node.Zero;
            }
            if (node == null)
            {
                throw new InvalidDataException("Invalid code in compressed data.");
            }
            return node.Symbol;
        }

        private static int DecodeLength(BitReader bits, int symbol)
        {
            int baseLength, extraBits;
            // GetLength supplies the base length and the number of extra bits for the length
            // symbol; the extra bits read here are added to the base.
            InflateTables.GetLength(symbol, out baseLength, out extraBits);
            if (extraBits > 0)
            {
                return baseLength + bits.ReadBits(extraBits);
            }
            return baseLength;
        }

        private static int ReadDistance(BitReader bits, HuffmanTree tree)
        {
            int code = ReadSymbol(bits, tree);
            // The code is checked against both tables, so a tree holding more symbols than the
            // tables have entries cannot index past them.
            if (code < 0 || code >= InflateTables.DistanceBases.Length || code >= InflateTables.DistanceExtraBits.Length)
            {
                throw new InvalidDataException("Invalid distance code in compressed data.");
            }
            int baseDistance = InflateTables.DistanceBases[code];
            int extraBits = InflateTables.DistanceExtraBits[code];
            if (extraBits > 0)
            {
                return baseDistance + bits.ReadBits(extraBits);
            }
            return baseDistance;
        }

        /// <summary>
        /// The header counts fall in these ranges: literalCount 257 to 288, distanceCount 1 to 32,
        /// codeLengthCount 4 to 19. Code-length code lengths arrive in CodeLengthOrder, and any of
        /// the 19 not sent stay 0. Literal and distance lengths are read as one sequence, so a
        /// repeat run may span both alphabets. The first literalCount lengths then go to literals
        /// and the rest go to distances.
        /// </summary>
        private void ReadDynamicTables(BitReader bits, out HuffmanEntry[] literals, out HuffmanEntry[] distances)
        {
            int literalCount = bits.ReadBits(5) + 257;
            int distanceCount = bits.ReadBits(5) + 1;
            int codeLengthCount = bits.ReadBits(4) + 4;
            int[] order = InflateTables.CodeLengthOrder;
            int[] codeLengthLengths = new int[19];
            for (int i = 0; i < codeLengthCount; i++)
            {
                codeLengthLengths[order[i]] = bits.ReadBits(3);
            }
            HuffmanTree codeLengthTree = InflateTables.BuildTree(InflateTables.FromLengths(codeLengthLengths));
            int[] lengths = ReadCodeLengths(bits, codeLengthTree, literalCount + distanceCount);
            literals = new HuffmanEntry[literalCount];
            for (int i = 0; i < literalCount; i++)
            {
                literals[i].codeLength = lengths[i];
            }
            InflateTables.AssignCodes(literals);
            distances = new HuffmanEntry[distanceCount];
            for (int i = 0; i < distanceCount; i++)
            {
                distances[i].codeLength = lengths[i + literalCount];
            }
            InflateTables.AssignCodes(distances);
        }

        /// <summary>
        /// Symbols 0 to 15 are lengths in themselves. Symbol 16 repeats the previous length 3 to 6
        /// times and needs an earlier entry. Symbol 17 gives 3 to 10 zeros and symbol 18 gives 11
        /// to 138 zeros; both only skip entries, since the array starts zeroed. A run that passes
        /// count throws.
        /// </summary>
        private static int[] ReadCodeLengths(BitReader bits, HuffmanTree tree, int count)
        {
            int[] lengths = new int[count];
            for (int i = 0; i < count; i++)
            {
                int symbol = ReadSymbol(bits, tree);
                if (symbol < 16)
                {
                    lengths[i] = symbol;
                }
                else if (symbol == 16)
                {
                    int repeat = bits.ReadBits(2) + 3;
                    if (i == 0 || i + repeat > count)
                    {
                        throw new InvalidDataException("Invalid code lengths in compressed data.");
                    }
                    for (int j = 0; j < repeat; j++)
                    {
                        lengths[i + j] = lengths[i - 1];
                    }
                    // The loop's own i++ supplies the last step. At i = 5, a 16 with extra bits 1
                    // repeats 4 times into entries 5 to 8, and the next symbol fills entry 9.
                    i += repeat - 1;
                }
                else if (symbol == 17)
                {
                    int repeat = bits.ReadBits(3) + 3;
                    if (i + repeat > count)
                    {
                        throw new InvalidDataException("Invalid code lengths in compressed data.");
                    }
                    i += repeat - 1;
                }
                else if (symbol == 18)
                {
                    int repeat = bits.ReadBits(7) + 11;
                    if (i + repeat > count)
                    {
                        throw new InvalidDataException("Invalid code lengths in compressed data.");
                    }
                    i += repeat - 1;
                }
            }
            return lengths;
        }
    }

    /// <summary>
    /// Serves bits least significant first from a byte stream. bitBuffer holds the loaded bits,
    /// bitPosition is the next unread bit and bitCount is how many bits are loaded; totalBitsRead
    /// counts bits consumed, not bits loaded.
    /// </summary>
    private sealed class BitReader
    {
        private uint bitBuffer;
        private int bitPosition;
        private int bitCount;
        private Stream stream;
        internal long totalBitsRead;

        internal BitReader(Stream input)
        {
            stream = input;
        }

        internal int ReadBits(int count)
        {
            totalBitsRead += count;
            // Bytes are added above the loaded bits only until enough are present, so fewer than 8
            // unread bits remain after any read. When ReadByte returns -1 at the end of input, the
            // checked cast throws OverflowException.
            for (int missing = count - (bitCount - bitPosition); missing > 0; missing -= 8)
            {
                bitBuffer |= checked((uint)stream.ReadByte()) << bitCount;
                bitCount += 8;
            }
            // For example, ReadBits(3) on an empty buffer loads one byte and returns its low 3
            // bits. A following ReadBits(7) loads a second byte and returns bits 3 to 9. Since
            // bitPosition is then 10, the buffer is shifted right by 10, leaving 6 bits at
            // position 0.
            int value = (int)(bitBuffer >> bitPosition) & ((1 << count) - 1);
            bitPosition += count;
            // Once every loaded bit is used, the buffer is emptied; otherwise consumed bits are
            // shifted out so the 32-bit buffer never fills.
            if (bitCount == bitPosition)
            {
                bitCount = bitPosition = 0;
                bitBuffer = 0u;
                return value;
            }
            if (bitPosition >= 8)
            {
                bitBuffer >>= bitPosition;
                bitCount -= bitPosition;
                bitPosition = 0;
            }
            return value;
        }

        /// <summary>
        /// Drops the unread part of the current byte, which is under 8 bits, and counts those bits
        /// as read so that totalBitsRead stays a count of consumed bits.
        /// </summary>
        internal void AlignToByte()
        {
            if (bitCount != bitPosition)
            {
                totalBitsRead += bitCount - bitPosition;
            }
            bitCount = bitPosition = 0;
            bitBuffer = 0u;
        }

        /// <summary>
        /// Reads whole bytes straight from the stream, bypassing bitBuffer. The stored-block path
        /// calls it only after AlignToByte and an exact 16-bit read have left the buffer empty.
        /// </summary>
        internal void ReadBytes(byte[] buffer, int offset, int count)
        {
            // Reads until count bytes have come; input that ends first throws EndOfStreamException,
            // so truncated data surfaces as an exception here too.
            stream.ReadExactly(buffer, offset, count);
            totalBitsRead += count << 3;
        }
    }

    /// <summary>
    /// Ring buffer of the last windowSize output bytes, where position is the next slot to write.
    /// totalWritten counts every byte ever written, which limits valid distances before the ring
    /// has filled.
    /// </summary>
    private sealed class SlidingWindow
    {
        private byte[] buffer;
        private int position;
        internal int windowSize;
        internal long totalWritten;

        internal SlidingWindow(int size)
        {
            windowSize = size;
            buffer = new byte[size];
        }

        internal void WriteByte(byte value)
        {
            buffer[position++] = value;
            if (position >= windowSize)
            {
                position = 0;
            }
            totalWritten++;
        }

        internal void WriteBytes(byte[] data, int offset, int count)
        {
            totalWritten += count;
            // A write at least as long as the window keeps only its last windowSize bytes, placed
            // in order from slot 0, so slot 0 is again the oldest.
            if (count >= windowSize)
            {
                Array.Copy(data, offset + count - windowSize, buffer, 0, windowSize);
                position = 0;
                return;
            }
            // For example, windowSize 10, position 8 and count 5 put 2 bytes in slots 8 and 9 and
            // 3 bytes in slots 0 to 2, leaving position at 3.
            if (position + count > windowSize)
            {
                int head = windowSize - position;
                int tail = position + count - windowSize;
                Array.Copy(data, offset, buffer, position, head);
                Array.Copy(data, offset + head, buffer, 0, tail);
                position = tail;
                return;
            }
            Array.Copy(data, offset, buffer, position, count);
            position += count;
            if (position == windowSize)
            {
                position = 0;
            }
        }

        /// <summary>
        /// Returns length bytes starting distance back from position. CopyPending keeps length at
        /// most distance, and ReadBlockData rejects distances above windowSize, so reads stay
        /// within written history. A start before slot 0 wraps to the end: windowSize 10, position
        /// 2, distance 5 and length 4 copy slots 7 to 9 and then slot 0.
        /// </summary>
        internal byte[] CopyFromHistory(int distance, int length)
        {
            byte[] result = new byte[length];
            if (position >= distance)
            {
                Array.Copy(buffer, position - distance, result, 0, length);
                return result;
            }
            int wrapped = distance - position;
            if (wrapped < length)
            {
                Array.Copy(buffer, windowSize - wrapped, result, 0, wrapped);
                Array.Copy(buffer, 0, result, wrapped, length - wrapped);
            }
            else
            {
                Array.Copy(buffer, windowSize - wrapped, result, 0, length);
            }
            return result;
        }
    }
}
