internal static partial class FeatureFlags
{
    // The vehicle checklists: the tractor's and the trailer's title and contact tag code.
    public static string ChecklistSettings { get; set; } = "";
    public static string StartChecklist { get; set; } = "";
    public static string MiddleChecklist { get; set; } = "";
    public static string EndChecklist { get; set; } = "";
}
