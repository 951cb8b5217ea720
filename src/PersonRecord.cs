/// <summary>
/// Stores a person's identity, contact details and numeric figures as independent mutable
/// properties, each passing straight through to a private field with no checks or conversions.
/// Strings default to null, and the short, int and decimal values default to zero.
/// </summary>
class PersonRecord
{
    private short warehouseCode;
    private short docType;
    private string code;
    private string name;
    private string street;
    private string city;
    private string zip;
    private string country;
    private string phone;
    private string fax;
    private string website;
    /// <summary>
    /// This is a plain int with no range check, so negative values are accepted.
    /// </summary>
    private int age;
    private int limit;
    /// <summary>
    /// Decimal keeps the assigned value's digits and scale as given, and no rounding or currency
    /// handling happens here.
    /// </summary>
    private decimal amount;
    private decimal price;

    public short WarehouseCode { get => warehouseCode; set => warehouseCode = value; }
    public short DocType { get => docType; set => docType = value; }
    public string Code { get => code; set => code = value; }
    public string Name { get => name; set => name = value; }
    public string Street { get => street; set => street = value; }
    public string City { get => city; set => city = value; }
    public string Zip { get => zip; set => zip = value; }
    public string Country { get => country; set => country = value; }
    public string Phone { get => phone; set => phone = value; }
    public string Fax { get => fax; set => fax = value; }
    public string Website { get => website; set => website = value; }
    public int Age { get => age; set => age = value; }
    public int Limit { get => limit; set => limit = value; }
    public decimal Amount { get => amount; set => amount = value; }
    public decimal Price { get => price; set => price = value; }
}
