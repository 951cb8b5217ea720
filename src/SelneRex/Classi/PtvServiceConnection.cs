/*
 * Receives Android's bind callbacks for the navigation service. It exposes the resulting Messenger
 * and a connected flag, which DataService reads to decide how points are sent. Both callbacks log
 * the component's class name.
 */
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Widget;

namespace SelneRex.Classi
{
    public class PtvServiceConnection : Java.Lang.Object, IServiceConnection
    {
        private DataService dataService;

        internal PtvServiceConnection(DataService service)
        {
            IsConnected = false;
            dataService = service;
        }

        private static readonly string LogTag = typeof(PtvServiceConnection).FullName;

        public bool IsConnected { get; private set; }

        public Messenger Messenger { get; private set; }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            Log.Debug(LogTag, StringResources.Lookup(56235) + name.ClassName);
            Messenger = new Messenger(service);
            IsConnected = Messenger != null;

            if (IsConnected)
            {
                Toast.MakeText(AppState.AppContext, StringResources.Lookup(54449), ToastLength.Short).Show();
                return;
            }

            Toast.MakeText(AppState.AppContext, StringResources.Lookup(54481), ToastLength.Short).Show();
        }

        /// <summary>
        /// Android calls this when the service's process is lost. The binding stays in place, and
        /// OnServiceConnected runs again if the service restarts; until then DataService sees no
        /// connection.
        /// </summary>
        public void OnServiceDisconnected(ComponentName name)
        {
            Log.Debug(LogTag, StringResources.Lookup(54517) + name.ClassName);
            IsConnected = false;
            Messenger = null;
        }
    }
}
