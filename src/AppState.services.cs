internal static partial class AppState
{
    // The identity under the names the older requests use.
    public static string deviceCode { get { return DeviceId; } }
    public static string userCode { get { return UserId; } }
    public static string companyCode { get { return CompanyId; } }

    // The position under the names the job screens use.
    public static decimal CurrentLatitude { get { return latitude; } }
    public static decimal CurrentLongitude { get { return longitude; } }

    // Diagnostics: nothing counts these yet, so they are sent as they start.
    public static int pendingCount, errorCount;
    public static string lastMessage = "";
}
