/// <summary>
/// Holds one product's descriptive strings with an activity value and a measured amount, each
/// behind a plain get/set property.
/// </summary>
class ProductRecord
{
    /// <summary>
    /// Active is a short, not a bool, so any value from -32768 to 32767 can be stored; nothing
    /// limits it to 0 or 1.
    /// </summary>
    private short _Active;
    private string _Category;
    private string _Brand;
    private string _Model;
    private string _Color;
    private decimal _AmountMeasured;
    public short Active
    {
        get { return _Active; }
        set { _Active = value; }
    }
    public string Category
    {
        get { return _Category; }
        set { _Category = value; }
    }

    public string Brand
    {
        get { return _Brand; }
        set { _Brand = value; }
    }

    public string Model
    {
        get { return _Model; }
        set { _Model = value; }
    }

    public string Color
    {
        get { return _Color; }
        set { _Color = value; }
    }

    public decimal AmountMeasured
    {
        get { return _AmountMeasured; }
        set { _AmountMeasured = value; }
    }
}
