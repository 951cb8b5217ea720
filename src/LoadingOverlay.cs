/// <summary>
/// Shows a clear-masked AndHUD progress indicator on the given activity when constructed and
/// dismisses it on Dispose or, failing that, in the finalizer.
/// </summary>
internal class LoadingOverlay : System.IDisposable {
    private Android.App.Activity activity;
    public LoadingOverlay(Android.App.Activity activity) {
        this.activity = activity;
        AndroidHUD.AndHUD.Shared.Show(activity, null, -1, AndroidHUD.MaskType.Clear, null, null, true, null);
    }
    ~LoadingOverlay() {
        AndroidHUD.AndHUD.Shared.Dismiss(this.activity);
    }
    public void Dispose() {
        AndroidHUD.AndHUD.Shared.Dismiss(this.activity);
        System.GC.SuppressFinalize(this);
    }
}
