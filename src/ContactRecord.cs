/// <summary>
/// Carries one contact's address and communication details plus a service mode, as a mutable set of
/// properties that each wrap their own private field without validation. Strings start as null, the
/// two short codes start as zero, and the mode starts as Basic, because an enum field defaults to
/// the member whose value is zero.
/// </summary>
class ContactRecord
{
    public enum ServiceMode
    {
        Basic = 0,
        Standard = 1,
        Premium = 2
    }

    private short warehouseCode;
    private short docType;
    private string code;
    /// <summary>
    /// Any integer can be cast to ServiceMode, so this can hold a value outside 0 to 2 if a caller
    /// converts one.
    /// </summary>
    private ServiceMode mode;
    private string street;
    private string city;
    private string region;
    private string postalCode;
    private string country;
    private string phone;
    private string email;
    private string notes;
    private string tag;
    private string reference;

    public short WarehouseCode { get => warehouseCode; set => warehouseCode = value; }
    public short DocType { get => docType; set => docType = value; }
    public string Code { get => code; set => code = value; }
    public ServiceMode Mode { get => mode; set => mode = value; }
    public string Street { get => street; set => street = value; }
    public string City { get => city; set => city = value; }
    public string Region { get => region; set => region = value; }
    public string PostalCode { get => postalCode; set => postalCode = value; }
    public string Country { get => country; set => country = value; }
    public string Phone { get => phone; set => phone = value; }
    public string Email { get => email; set => email = value; }
    public string Notes { get => notes; set => notes = value; }
    public string Tag { get => tag; set => tag = value; }
    public string Reference { get => reference; set => reference = value; }
}
