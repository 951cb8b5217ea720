/// <summary>
/// Holds five postal address strings, each in its own private field behind a plain get/set
/// property; nothing checks, trims or formats them, and any left unset reads back as null.
/// </summary>
class AddressBlock
{
    private string _Street;
    private string _Locality;
    private string _Region;
    private string _Country;
    private string _ZipCode;

    public string Street
    {
        get { return _Street; }
        set { _Street = value; }
    }
    public string Locality
    {
        get { return _Locality; }
        set { _Locality = value; }
    }
    public string Region
    {
        get { return _Region; }
        set { _Region = value; }
    }
    public string Country
    {
        get { return _Country; }
        set { _Country = value; }
    }
    public string ZipCode
    {
        get { return _ZipCode; }
        set { _ZipCode = value; }
    }
}
