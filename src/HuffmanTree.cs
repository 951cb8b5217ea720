// A node of a deflate Huffman decoding tree; InflateHelper walks it one bit at a time.
internal class HuffmanTree
{
    /// <summary>
    /// True for a leaf, whose symbol is in l.
    /// </summary>
    public bool a;
    /// <summary>
    /// Child for a 1 bit.
    /// </summary>
    public HuffmanTree b;
    /// <summary>
    /// Child for a 0 bit.
    /// </summary>
    public HuffmanTree m;
    public int l;
}
