/// <summary>
/// Describes one field by Id, Name, Hint and an IsRequired flag; the flag is stored here but
/// nothing in this class enforces it.
/// </summary>
class FieldSpec
{
    private int _Id;
    private string _Name;
    private string _Hint;
    private bool _IsRequired;

    public int Id
    {
        get { return _Id; }
        set { _Id = value; }
    }
    public string Name
    {
        get { return _Name; }
        set { _Name = value; }
    }
    public string Hint
    {
        get { return _Hint; }
        set { _Hint = value; }
    }
    public bool IsRequired
    {
        get { return _IsRequired; }
        set { _IsRequired = value; }
    }
}
