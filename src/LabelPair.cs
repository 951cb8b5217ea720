/// <summary>
/// Two unrelated strings, First and Second, as auto-properties without checks.
/// </summary>
class LabelPair
{
    public string First { get; set; }
    public string Second { get; set; }
}
