/// <summary>
/// Holds one record's text fields and two short codes as a plain mutable container. Each property
/// reads and writes its own private field with no checks, so nothing is trimmed, validated or
/// converted on the way in or out. A new instance has zero in both short codes and null in every
/// string until a caller sets them.
/// </summary>
class BatchRecord
{
    /// <summary>
    /// Members carry explicit numbers, so reordering them leaves their integer values unchanged.
    /// </summary>
    public enum RecordStatus
    {
        Inactive = 0,
        Active = 1
    }

    private short warehouseCode;
    private short docType;
    private string title;
    private string author;
    private string publisher;
    private string isbn;
    private string language;
    private string genre;
    private string format;
    private string edition;
    private string summary;
    private string keywords;

    public short WarehouseCode { get => warehouseCode; set => warehouseCode = value; }
    public short DocType { get => docType; set => docType = value; }
    public string Title { get => title; set => title = value; }
    public string Author { get => author; set => author = value; }
    public string Publisher { get => publisher; set => publisher = value; }
    public string Isbn { get => isbn; set => isbn = value; }
    public string Language { get => language; set => language = value; }
    public string Genre { get => genre; set => genre = value; }
    public string Format { get => format; set => format = value; }
    public string Edition { get => edition; set => edition = value; }
    public string Summary { get => summary; set => summary = value; }
    public string Keywords { get => keywords; set => keywords = value; }
}
