// The deflate tables (RFC 1951) and canonical Huffman code building that InflateHelper uses.
using System.IO;

internal static class InflateTables
{
    /// <summary>
    /// Order in which a dynamic block sends the code-length code lengths.
    /// </summary>
    public static readonly int[] CodeLengthOrder = { 16, 17, 18, 0, 8, 7, 9, 6, 10, 5, 11, 4, 12, 3, 13, 2, 14, 1, 15 };
    /// <summary>
    /// Base distance of distance codes 0 to 29.
    /// </summary>
    public static readonly int[] DistanceBases =
    {
        1, 2, 3, 4, 5, 7, 9, 13, 17, 25, 33, 49, 65, 97, 129, 193, 257, 385, 513, 769,
        1025, 1537, 2049, 3073, 4097, 6145, 8193, 12289, 16385, 24577
    };
    /// <summary>
    /// Extra bits of distance codes 0 to 29.
    /// </summary>
    public static readonly int[] DistanceExtraBits = { 0, 0, 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 11, 11, 12, 12, 13, 13 };
    /// <summary>
    /// Base length and extra bits of length symbols 257 to 285.
    /// </summary>
    public static readonly int[] LengthBases =
    {
        3, 4, 5, 6, 7, 8, 9, 10, 11, 13, 15, 17, 19, 23, 27, 31, 35, 43, 51, 59, 67, 83, 99, 115, 131, 163, 195, 227, 258
    };
    public static readonly int[] LengthExtraBits = { 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 5, 5, 5, 5, 0 };
    /// <summary>
    /// The fixed codes: literals 0-143 take 8 bits, 144-255 9, 256-279 7, 280-287 8; the 30 distance
    /// codes take 5 bits.
    /// </summary>
    public static readonly HuffmanEntry[] FixedLiterals = FromLengths(FixedLengths(288, 0));
    public static readonly HuffmanEntry[] FixedDistances = FromLengths(FixedLengths(30, 5));
    public static readonly HuffmanTables Fixed = BuildTables(FixedLiterals, FixedDistances);

    private static int[] FixedLengths(int count, int length)
    {
        int[] lengths = new int[count];
        for (int i = 0; i < count; i++)
        {
            lengths[i] = length > 0 ? length : i < 144 ? 8 : i < 256 ? 9 : i < 280 ? 7 : 8;
        }
        return lengths;
    }

    public static HuffmanTables BuildTables(HuffmanEntry[] lit, HuffmanEntry[] dist)
    {
        HuffmanTables tables = new HuffmanTables();
        tables.Literals = BuildTree(lit);
        tables.Distances = BuildTree(dist);
        return tables;
    }

    public static void GetLength(int symbol, out int baseLength, out int extraBits)
    {
        if (symbol < 257 || symbol > 285)
        {
            throw new InvalidDataException("Invalid length symbol in compressed data.");
        }
        baseLength = LengthBases[symbol - 257];
        extraBits = LengthExtraBits[symbol - 257];
    }

    /// <summary>
    /// Entries for the given code lengths (index = symbol), with their canonical codes assigned.
    /// </summary>
    public static HuffmanEntry[] FromLengths(int[] lengths)
    {
        HuffmanEntry[] entries = new HuffmanEntry[lengths.Length];
        for (int i = 0; i < lengths.Length; i++)
        {
            entries[i].codeLength = lengths[i];
        }
        AssignCodes(entries);
        return entries;
    }

    /// <summary>
    /// Assigns the canonical code of each entry (index = symbol) from its codeLength; the code goes
    /// into the entry's symbol field. Length 0 means the symbol is unused.
    /// </summary>
    public static void AssignCodes(HuffmanEntry[] entries)
    {
        int[] counts = new int[16];
        foreach (HuffmanEntry entry in entries)
        {
            if (entry.codeLength < 0 || entry.codeLength > 15)
            {
                throw new InvalidDataException("Invalid code length in compressed data.");
            }
            counts[entry.codeLength]++;
        }
        counts[0] = 0;
        int[] next = new int[16];
        int code = 0;
        for (int bits = 1; bits < 16; bits++)
        {
            code = (code + counts[bits - 1]) << 1;
            next[bits] = code;
        }
        for (int i = 0; i < entries.Length; i++)
        {
            entries[i].symbol = entries[i].codeLength > 0 ? next[entries[i].codeLength]++ : 0;
        }
    }

    /// <summary>
    /// Builds the decoding tree; a code's bits run from its most significant bit down, as deflate
    /// packs them. Codes that collide are rejected; missing codes stay null children.
    /// </summary>
    public static HuffmanTree BuildTree(HuffmanEntry[] entries)
    {
        HuffmanTree root = new HuffmanTree();
        for (int i = 0; i < entries.Length; i++)
        {
            int length = entries[i].codeLength;
            if (length == 0)
            {
                continue;
            }
            HuffmanTree node = root;
            for (int bit = length - 1; bit >= 0; bit--)
            {
                if (node.IsLeaf)
                {
                    throw new InvalidDataException("Invalid Huffman code in compressed data.");
                }
                bool one = ((entries[i].symbol >> bit) & 1) != 0;
                HuffmanTree child = one ? node.One : node.Zero;
                if (child == null)
                {
                    child = new HuffmanTree();
                    if (one)
                    {
                        node.One = child;
                    }
                    else
                    {
                        node.Zero = child;
                    }
                }
                node = child;
            }
            if (node.IsLeaf || node.One != null || node.Zero != null)
            {
                throw new InvalidDataException("Invalid Huffman code in compressed data.");
            }
            node.IsLeaf = true;
            node.Symbol = i;
        }
        return root;
    }
}
