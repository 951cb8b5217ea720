/// <summary>
/// Holds a tag row's codes, group and two visibility flags; Key and WhsCode read and write one
/// shared field, so setting either one changes what the other returns.
/// </summary>
class FlagRecord
{
    private string _WhsCode;
    private string _code;
    private string _group;
    private bool _isVisible;
    private bool _defaultZone;

    public string WhsCode
    {
        get { return _WhsCode; }
        set { _WhsCode = value; }
    }
    public string Code
    {
        get { return _code; }
        set { _code = value; }
    }

    public string Group
    {
        get { return _group; }
        set { _group = value; }
    }
    public bool IsVisible
    {
        get { return _isVisible; }
        set { _isVisible = value; }
    }
    public bool DefaultZone
    {
        get { return _defaultZone; }
        set { _defaultZone = value; }
    }

    /// <summary>
    /// The tag code the pickers match rows by, held as WhsCode.
    /// </summary>
    public string Key
    {
        get { return _WhsCode; }
        set { _WhsCode = value; }
    }
    /// <summary>
    /// IsSelected is a separate auto-property, so selection state is tied to no other field and
    /// starts false.
    /// </summary>
    public bool IsSelected { get; set; }
}
