/// <summary>
/// One string key with its string value; nothing here prevents null or duplicate keys.
/// </summary>
class SettingEntry
{
    private string _Key;
    private string _Value;

    public string Key
    {
        get { return _Key; }
        set { _Key = value; }
    }

    public string Value
    {
        get { return _Value; }
        set { _Value = value; }
    }
}
