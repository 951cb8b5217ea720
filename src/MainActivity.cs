using Android.App;
using Android.Content.PM;
using Android.OS;

/// <summary>
/// The app's one activity after the disclosure. Its layout holds the container that every page
/// is shown in; it starts on the login page. Its pages are made with their values and callbacks,
/// which the platform cannot make again: the launcher's configuration changes are handled in
/// place, and a restored process starts again on the login page without the saved pages.
/// </summary>
[Activity(Label = "SelneRex", Theme = "@android:style/Theme.NoTitleBar", ConfigurationChanges = ConfigChanges.Mcc | ConfigChanges.Mnc | ConfigChanges.Orientation | ConfigChanges.ScreenLayout | ConfigChanges.UiMode | ConfigChanges.ScreenSize)]
public class MainActivity : Activity
{
    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(null);
        AppState.AppContext = this.ApplicationContext;
        AppState.DeviceId = Android.Provider.Settings.Secure.GetString(this.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
        AppState.AppVersion = this.PackageManager.GetPackageInfo(this.PackageName, 0).VersionName;
        AppState.DeviceManufacturer = Build.Manufacturer;
        AppState.AndroidSDKNumber = (int)Build.VERSION.SdkInt;
        AppState.screenWidth = this.Resources.DisplayMetrics.WidthPixels;
        AppState.screenHeight = this.Resources.DisplayMetrics.HeightPixels;

        this.SetContentView(Resource.Layout.activity_main);
        this.FragmentManager.BeginTransaction().Add(Resource.Id.container, new ActivationFragment()).Commit();
        // The permissions that the disclosure checks, for the location updates.
        this.RequestPermissions(new[] { StringResources.Lookup(41440), StringResources.Lookup(41603), StringResources.Lookup(41651) }, 100);
        QueueUploader.Start();
        BackgroundServices.Start(this);
    }
}
