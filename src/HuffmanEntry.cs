/// <summary>
/// Pairs a symbol with its code length; ReadDynamicTables sets codeLength before AssignCodes.
/// </summary>
internal struct HuffmanEntry
{
    public int symbol;
    public int codeLength;
}
