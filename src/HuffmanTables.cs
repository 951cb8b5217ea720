// The two decoding trees of one deflate block: literal/length and distance.
internal class HuffmanTables
{
    public HuffmanTree Literals;
    public HuffmanTree Distances;
}
