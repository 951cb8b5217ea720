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
}
