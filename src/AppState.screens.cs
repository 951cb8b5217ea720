internal static partial class AppState
{
    /// <summary>
    /// The codes that scanned labels carry, under the names the count screens use for cr and cq.
    /// </summary>
    public static short CompanyCode { get { return (short)(int)cr; } }
    public static int SiteCode { get { return cq; } }

    /// <summary>
    /// The identity as text, under the names the log and history requests use.
    /// </summary>
    public static string companyCode { get { return CompanyId; } }
    public static string userCode { get { return UserId; } }
    public static string deviceCode { get { return DeviceId; } }
}
