internal static partial class AppState
{
    /// <summary>
    /// The codes that scanned labels carry, under the names the count screens use for cr and cq.
    /// </summary>
    public static short CompanyCode { get { return (short)(int)cr; } }
    public static int SiteCode { get { return cq; } }
}
