using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;

/// <summary>
/// What runs behind the pages from the app's start: the location updates that keep AppState's
/// position, and a timer that sends the keep-alive and diagnostics records and queues the position
/// snapshots.
/// </summary>
class BackgroundServices : Java.Lang.Object, ILocationListener
{
    internal static TimeSpan Period = TimeSpan.FromMinutes(1);
    private static Timer timer;
    private static BackgroundServices listener;
    private readonly Activity activity;

    private BackgroundServices(Activity activity)
    {
        this.activity = activity;
    }

    /// <summary>
    /// Starts the updates and the timer, whose first round runs at once; a new start replaces the
    /// last one's listener and timer. A round sends only while a user is logged in: every record carries the
    /// user.
    /// </summary>
    public static void Start(Activity activity)
    {
        BackgroundServices services = new BackgroundServices(activity);
        LocationManager locations = (LocationManager)activity.GetSystemService(Context.LocationService);
        AppState.gpsEnabled = locations.IsProviderEnabled(LocationManager.GpsProvider);
        if (listener != null)
        {
            locations.RemoveUpdates(listener);
        }
        listener = services;
        locations.RequestLocationUpdates(LocationManager.GpsProvider, 10000, 0, services);
        timer?.Dispose();
        timer = new Timer(services.Tick, null, TimeSpan.Zero, Period);
    }

    private void Tick(object state)
    {
        if (AppState.LoginRequired)
        {
            return;
        }
        new HeartbeatSender().Send(0);
        new PingSender().SendPing();
        new DiagnosticsChecker().Check();
        new EventReporter().Report(AppState.RecordId);
        new DiagnosticsSaver().Save(this.activity);
        new RecordExporter().Export(this.activity);
    }

    public void OnLocationChanged(Location location)
    {
        AppState.latitude = (decimal)location.Latitude;
        AppState.longitude = (decimal)location.Longitude;
        AppState.altitude = (decimal)location.Altitude;
        AppState.speed = (decimal)location.Speed;
        AppState.accuracy = (decimal)location.Accuracy;
        AppState.lastFixUtc = DateTimeOffset.FromUnixTimeMilliseconds(location.Time).UtcDateTime;
        AppState.lastUpdate = DateTime.Now;
    }

    public void OnProviderDisabled(string provider)
    {
        AppState.gpsEnabled = false;
    }

    public void OnProviderEnabled(string provider)
    {
        AppState.gpsEnabled = true;
    }

    public void OnStatusChanged(string provider, Availability status, Bundle extras)
    {
    }
}
