using System;

class ItemDetailRow
{
    public string Kind { get; set; }
    public string Note { get; set; }
    public string Description { get; set; }
    public string Reference { get; set; }
    public string Article { get; set; }
    public string Batch { get; set; }
    public string Operator { get; set; }
    public string Remark { get; set; }
    public string Document { get; set; }
    public string Machine { get; set; }
    public decimal Quantity { get; set; }
    public decimal TotalQuantity { get; set; }
    public int Minutes { get; set; }
    public int TotalMinutes { get; set; }
    public DateTime Date { get; set; }
}
