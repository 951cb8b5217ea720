/// <summary>
/// Holds an item's integer Number with three strings; ArticoloValido is a string rather than a
/// bool, so any text can be stored and none is checked.
/// </summary>
class ItemInfo
{
    private int _Number;
    private string _ArticoloValido;
    private string _Notes;
    private string _Reference;

    public int Number
    {
        get { return _Number; }
        set { _Number = value; }
    }
    public string ArticoloValido
    {
        get { return _ArticoloValido; }
        set { _ArticoloValido = value; }
    }
    public string Notes
    {
        get { return _Notes; }
        set { _Notes = value; }
    }
    public string Reference
    {
        get { return _Reference; }
        set { _Reference = value; }
    }
}
