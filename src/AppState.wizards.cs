internal static partial class AppState
{
    // The session code scanned lots are sent with, and the record a wizard's title names.
    public static string dl = "";
    public static int dv;
    public static int SelectedRecordId;
    public static AppState2.Record SelectedRecord;
    public static string OperatorCode { get { return OperatorId.ToString(); } }
    public static string TerminalCode { get { return cz; } }
}

