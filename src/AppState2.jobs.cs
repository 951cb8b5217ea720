using System.Collections.Generic;

internal partial class AppState2
{
    public static List<AppState2.Record> a = new List<AppState2.Record>();
}
