class TwoLineItem
{
    public string Text { get; set; }
    public string Detail { get; set; }
}
