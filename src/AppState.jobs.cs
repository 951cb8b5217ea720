internal static partial class AppState
{
    // The device's form: ButtonLayoutHelper sizes buttons on the short or the long screen side.
    public static string co = "";

    // The scan page's two preset entries: reference, group and key each.
    public static string dy = "", ea = "", eb = "", ec = "", ee = "";

    // The row picked in the job list (PageListFragment).
    public static int em, en, fc;
    public static string eo = "", ep = "", eq = "", er = "", es = "", et = "", eu = "", ev = "", ew = "", ex = "", ey = "",
        ez = "", fa = "", fb = "", fd = "";

    /// <summary>
    /// Clears the picked row.
    /// </summary>
    public static void a()
    {
        em = en = fc = 0;
        eo = ep = eq = er = es = et = eu = ev = ew = ex = ey = ez = fa = fb = fd = "";
    }

    // The vehicle checklists, as the settings hold them (ChecklistFragment's titles and codes).
    public static string ChecklistSettings { get { return FeatureFlags.ChecklistSettings; } }
    public static string StartChecklist { get { return FeatureFlags.StartChecklist; } }
    public static string MiddleChecklist { get { return FeatureFlags.MiddleChecklist; } }
    public static string EndChecklist { get { return FeatureFlags.EndChecklist; } }
    public static string ChecklistId { get { return ChecklistSettings; } }
    public static string ChecklistCode { get { return StartChecklist; } }
    public static string ChecklistVersion { get { return MiddleChecklist; } }
    public static string ChecklistRequired { get { return EndChecklist; } }

    // The hub: the service token that gates its details, the service level, and the header texts.
    public static string ServiceToken = "";
    public static int ServiceLevel;
    public static string InfoType = "";

    public static string ScreenTitle
    {
        get { return AppState2.GetFirstRecord().Code; }
    }
}
