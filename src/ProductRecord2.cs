/// <summary>
/// Describes a stocked product as a flat mutable container covering identity, physical attributes,
/// storage location, vendor and quantity limits. The first group of properties wraps named private
/// fields and the second group uses auto-properties. Both groups simply store and return what is
/// assigned, with no validation, trimming or cross-field checks. Every string starts as null, every
/// number starts at zero, and Availability starts as Disabled, the member whose value is zero.
/// </summary>
class ProductRecord2
{
    public enum AvailabilityMode
    {
        Disabled = 0,
        Enabled = 1
    }

    private short warehouseCode;
    private short docType;
    private string code;
    private string barcode;
    private string color;
    private AvailabilityMode availability;
    /// <summary>
    /// Height is kept as text, so no numeric parsing or unit conversion happens here.
    /// </summary>
    private string height;
    private string material;
    private short kind;
    private string finish;
    private short level;
    private string coating;
    private string grade;
    /// <summary>
    /// Quantity, Count, Total and Capacity are separate fields, and setting one never updates
    /// another or any of the count properties further down.
    /// </summary>
    private int quantity;
    private string location;
    private string bin;
    private int count;
    private string vendor;
    private string vendorCode;
    private int total;
    private string origin;
    private string region;
    private int capacity;
    private string batch;
    private string lot;
    private string shelf;
    private string aisle;
    private string zone;
    private string note;
    private string remark;
    private string tag;
    /// <summary>
    /// Minimum is not checked against Maximum, so a caller can store a minimum larger than the
    /// maximum.
    /// </summary>
    private int minimum;
    private int maximum;

    public short WarehouseCode { get => warehouseCode; set => warehouseCode = value; }
    public short DocType { get => docType; set => docType = value; }
    public string Code { get => code; set => code = value; }
    public string Barcode { get => barcode; set => barcode = value; }
    public string Color { get => color; set => color = value; }
    public AvailabilityMode Availability { get => availability; set => availability = value; }
    public string Height { get => height; set => height = value; }
    public string Material { get => material; set => material = value; }
    public short Kind { get => kind; set => kind = value; }
    public string Finish { get => finish; set => finish = value; }
    public short Level { get => level; set => level = value; }
    public string Coating { get => coating; set => coating = value; }
    public string Grade { get => grade; set => grade = value; }
    public int Quantity { get => quantity; set => quantity = value; }
    public string Location { get => location; set => location = value; }
    public string Bin { get => bin; set => bin = value; }
    public int Count { get => count; set => count = value; }
    public string Vendor { get => vendor; set => vendor = value; }
    public string VendorCode { get => vendorCode; set => vendorCode = value; }
    public int Total { get => total; set => total = value; }
    public string Origin { get => origin; set => origin = value; }
    public string Region { get => region; set => region = value; }
    public int Capacity { get => capacity; set => capacity = value; }
    public string Batch { get => batch; set => batch = value; }
    public string Lot { get => lot; set => lot = value; }
    public string Shelf { get => shelf; set => shelf = value; }
    public string Aisle { get => aisle; set => aisle = value; }
    public string Zone { get => zone; set => zone = value; }
    public string Note { get => note; set => note = value; }
    public string Remark { get => remark; set => remark = value; }
    public string Tag { get => tag; set => tag = value; }
    public int Minimum { get => minimum; set => minimum = value; }
    public int Maximum { get => maximum; set => maximum = value; }

    /// <summary>
    /// These auto-properties are independent of the fields above: QuantityCount does not mirror
    /// Quantity, and ColorId is not derived from Color.
    /// </summary>
    public short ItemId { get; set; }
    /// <summary>
    /// Stock is a short, so a caller assigning an int must cast it, and in an unchecked context
    /// values above 32767 wrap around to negatives.
    /// </summary>
    public short Stock { get; set; }
    public int CategoryId { get; set; }
    public int GroupId { get; set; }
    public int ColorId { get; set; }
    public int LevelId { get; set; }
    public int QuantityCount { get; set; }
    public int StockCount { get; set; }
}
