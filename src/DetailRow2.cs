using System;

/// <summary>
/// One row of an open-operations or waybill list: the raw fields of the reply and the texts built
/// from them for display.
/// </summary>
class DetailRow2
{
    public int Id { get; set; }
    public string Number { get; set; }
    public string OrderCode { get; set; }
    public string TypeCode { get; set; }
    public string SecondName { get; set; }
    public string FirstName { get; set; }
    public string ContactNumber { get; set; }
    public string ContactName { get; set; }
    public string ContactNote { get; set; }
    public string Info1 { get; set; }
    public string Info2 { get; set; }
    public string Info3 { get; set; }
    public string Info4 { get; set; }
    public string Status { get; set; }
    public string Count1 { get; set; }
    public string Count2 { get; set; }
    public string Count3 { get; set; }
    public decimal Amount { get; set; }
    public int Quantity { get; set; }
    public string DocumentText { get; set; }
    public string DateText { get; set; }
    public string AddressText { get; set; }
    public string SecondAddressText { get; set; }
    public string NameText { get; set; }
    public string ContactText { get; set; }
    public string PhoneText { get; set; }
    public DateTime OpenedAt { get; set; }
    public DateTime ClosedAt { get; set; }
}
