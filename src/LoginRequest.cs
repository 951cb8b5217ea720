/// <summary>
/// Holds the values of one sign-in form; each property stores its value as given, with no checks,
/// and RememberMe starts false.
/// </summary>
class LoginRequest
{
    private string _UserName;
    private string _Password;
    private bool _RememberMe;

    public string UserName
    {
        get { return _UserName; }
        set { _UserName = value; }
    }

    public string Password
    {
        get { return _Password; }
        set { _Password = value; }
    }

    public bool RememberMe
    {
        get { return _RememberMe; }
        set { _RememberMe = value; }
    }
}
