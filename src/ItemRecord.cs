/// <summary>
/// Holds an item's state, category, priority and quantity, and the properties store and return
/// values unchanged. A new instance starts in Draft, with zero counts and a null category.
/// </summary>
class ItemRecord
{
    public enum ItemState
    {
        Draft = 0,
        Review = 1,
        Approved = 2,
        Published = 3,
        Archived = 4,
        Deleted = 5
    }

    private short warehouseCode;
    private short priority;
    private string category;
    private ItemState state;
    private int quantity;

    public short WarehouseCode { get => warehouseCode; set => warehouseCode = value; }
    public short Priority { get => priority; set => priority = value; }
    public string Category { get => category; set => category = value; }
    public ItemState State { get => state; set => state = value; }
    public int Quantity { get => quantity; set => quantity = value; }
    public int ImageResource { get; set; }
}
