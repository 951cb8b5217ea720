class ItemRow
{
    public string Title { get; set; }
    public string Code { get; set; }
    public string Description { get; set; }
    public string Status { get; set; }
    public string Operator { get; set; }
    public string Location { get; set; }
    public string Reference { get; set; }
    public string Category { get; set; }
    public string Notes { get; set; }
    public int Quantity { get; set; }
    public bool IsCompleted { get; set; }
}
