// The two decoding trees of one deflate block: literal/length (a) and distance (l).
internal class HuffmanTables
{
    public HuffmanTree a;
    public HuffmanTree l;
}
