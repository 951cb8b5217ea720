/// <summary>
/// Holds four text parts and an IsEnabled flag, each in a private field behind a get/set property;
/// the flag starts false and does not alter what the text properties return.
/// </summary>
class TextBlock
{
    private string _Section;
    private string _Subtitle;
    private string _Summary;
    private bool _IsEnabled;
    private string _Footer;

    public string Section
    {
        get { return _Section; }
        set { _Section = value; }
    }
    public string Subtitle
    {
        get { return _Subtitle; }
        set { _Subtitle = value; }
    }
    public string Summary
    {
        get { return _Summary; }
        set { _Summary = value; }
    }
    public bool IsEnabled
    {
        get { return _IsEnabled; }
        set { _IsEnabled = value; }
    }
    public string Footer
    {
        get { return _Footer; }
        set { _Footer = value; }
    }
}
