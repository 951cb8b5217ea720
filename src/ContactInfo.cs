/// <summary>
/// Pairs an email string with a phone string, each stored as given without validation.
/// </summary>
class ContactInfo
{
    private string _Email;
    private string _Phone;

    public string Email
    {
        get { return _Email; }
        set { _Email = value; }
    }

    public string Phone
    {
        get { return _Phone; }
        set { _Phone = value; }
    }
}
