// A node of a deflate Huffman decoding tree; InflateHelper walks it one bit at a time.
internal class HuffmanTree
{
    /// <summary>
    /// True for a leaf, whose symbol is in Symbol.
    /// </summary>
    public bool IsLeaf;
    /// <summary>
    /// Child for a 1 bit.
    /// </summary>
    public HuffmanTree One;
    /// <summary>
    /// Child for a 0 bit.
    /// </summary>
    public HuffmanTree Zero;
    public int Symbol;
}
