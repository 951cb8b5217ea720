/*
 * Sends a list of geographic points either to a separate navigation service over an Android
 * Messenger or, when no service is bound, to another app through an intent built from the last
 * point. ResolveServicePackage chooses the service's package name. BindService2 binds to a named
 * class in that package through a PtvServiceConnection, and UnbindService2 releases it. The bound
 * state and the Messenger are read live from that connection. SendPoints frames each batch as
 * Init, Begin, one Point message per entry, then End, and checks the binding again before every
 * stage.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using SelneRex.Classi;

internal class DataService
{
    /// <summary>
    /// These are the Message "what" codes. SendPoints sends MessageInit (305) first, then
    /// MessageBegin (101), then one MessagePoint (100) per point, and closes with MessageEnd (300).
    /// </summary>
    private static int MessagePoint = 100;

    private static int MessageBegin = 101;

    private static int MessageEnd = 300;

    private static int MessageInit = 305;

    // The navigation service's link, one piece of code with PtvServiceConnection; it is bound
    // only while connected.
    private PtvServiceConnection connection = default;

    // BoundConnection, the same link under its first name, writes these two; DataService binds
    // PtvServiceConnection, so they read its state and a write changes nothing.
    private Messenger messenger { get { return connection.Messenger; } set { } }

    /// <summary>
    /// This becomes true only after the connection's OnServiceConnected has run. It is false
    /// between BindService2 and that asynchronous callback, and false again once UnbindService2
    /// sets connection to null.
    /// </summary>
    private bool isBound { get { return connection != null && connection.IsConnected; } set { } }

    private string packageName = "";

    /// <summary>
    /// Each point becomes a Bundle with three looked-up keys when sent to the service. When there
    /// is no service, only the last point of the list is built into a URI.
    /// </summary>
    public struct GeoPoint
    {
        public double Latitude;

        public double Longitude;

        public string Label;
    }

    private class BoundConnection : Java.Lang.Object, IServiceConnection
    {
        private DataService owner;

        public BoundConnection(DataService owner) => this.owner = owner;

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            owner.messenger = new Messenger(service);
            owner.isBound = true;
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            owner.messenger.Dispose();
            owner.messenger = null;
            owner.isBound = false;
        }
    }

    /// <summary>
    /// When bound, an empty list still produces Init, Begin and End with no Point messages in
    /// between.
    /// </summary>
    public void SendPoints(Activity activity, List<GeoPoint> points)
    {
        if (isBound)
        {
            try
            {
                // If the Init or Begin send throws, the method returns at once, so no points and
                // no End are sent for that batch.
                messenger.Send(Message.Obtain(null, MessageInit, 0, 0));
            }
            catch (Exception)
            {
                return;
            }
        }

        if (isBound)
        {
            try
            {
                messenger.Send(Message.Obtain(null, MessageBegin, 0, 0));
            }
            catch
            {
                return;
            }
        }

        // isBound is read again here. If the service disconnects after Begin, the points go down
        // the intent branch instead.
        if (points.Count != 0)
        {
            if (isBound)
            {
                foreach (GeoPoint point in points)
                {
                    // A fresh Bundle is built for each point. A send that throws is ignored and
                    // the loop continues, so one lost point does not stop the rest.
                    Bundle data = new Bundle();
                    data.PutString(StringResources.Lookup(54813), point.Label);
                    data.PutDouble(StringResources.Lookup(54866), point.Longitude);
                    data.PutDouble(StringResources.Lookup(54837), point.Latitude);
                    Message message = Message.Obtain(null, MessagePoint, 0, 0);
                    message.Data = data;
                    try
                    {
                        messenger.Send(message);
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // Without a service, only points[Count - 1] is used; for example, with points A
                // and B only B's values appear. The URI shape depends on which of two looked-up
                // strings AppState.DeviceManufacturer matches exactly. For any other value, uri
                // keeps its initial value.
                try
                {
                    string uri = "";
                    if (AppState.DeviceManufacturer == StringResources.Lookup(54908))
                    {
                        GeoPoint last = points[points.Count - 1];
                        // Each coordinate is formatted with ToString in the current culture, and
                        // the looked-up string 54937 is replaced by 54956. The same 54937 string
                        // then joins latitude and longitude. This branch places the label between
                        // two further looked-up pieces.
                        uri = StringResources.Lookup(54914)
                            + last.Latitude.ToString().Replace(StringResources.Lookup(54937), StringResources.Lookup(54956))
                            + StringResources.Lookup(54937)
                            + last.Longitude.ToString().Replace(StringResources.Lookup(54937), StringResources.Lookup(54956))
                            + StringResources.Lookup(54962)
                            + last.Label
                            + StringResources.Lookup(54960);
                    }

                    if (AppState.DeviceManufacturer == StringResources.Lookup(54966))
                    {
                        GeoPoint last = points[points.Count - 1];
                        uri = StringResources.Lookup(54964)
                            + last.Latitude.ToString().Replace(StringResources.Lookup(54937), StringResources.Lookup(54956))
                            + StringResources.Lookup(54937)
                            + last.Longitude.ToString().Replace(StringResources.Lookup(54937), StringResources.Lookup(54956));
                        // The second form carries no label. It appends a looked-up suffix to the
                        // coordinates instead.
                        uri += StringResources.Lookup(55043);
                    }

                    // ReorderToFront brings an existing instance of the target activity forward.
                    // Any failure, including no app able to handle the intent, is swallowed.
                    Intent intent = new Intent(StringResources.Lookup(55083), Android.Net.Uri.Parse(uri));
                    intent.AddFlags(ActivityFlags.ReorderToFront);
                    intent.AddFlags(ActivityFlags.NewTask);
                    activity.StartActivity(intent);
                }
                catch
                {
                }
            }
        }

        // End goes out only while the service is still bound, and only if neither Init nor Begin
        // returned early.
        if (isBound)
        {
            try
            {
                messenger.Send(Message.Obtain(null, MessageEnd, 0, 0));
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Starts from a looked-up default package, then queries two service actions in turn. Each
    /// query that finds a match takes the first match's package, so a match for the second action
    /// overrides the first. A query that throws or finds nothing leaves the earlier value.
    /// </summary>
    public void ResolveServicePackage(Activity activity)
    {
        packageName = StringResources.Lookup(53586);

        try
        {
            Intent intent = new Intent(StringResources.Lookup(53609));
            IList<ResolveInfo> services = activity.ApplicationContext.PackageManager.QueryIntentServices(intent, default(PackageInfoFlags));
            if (services.Count != 0)
            {
                packageName = services[0].ServiceInfo.ApplicationInfo.PackageName;
            }
        }
        catch
        {
        }

        try
        {
            Intent intent = new Intent(StringResources.Lookup(53640));
            IList<ResolveInfo> services = activity.ApplicationContext.PackageManager.QueryIntentServices(intent, default(PackageInfoFlags));
            if (services.Count != 0)
            {
                packageName = services[0].ServiceInfo.ApplicationInfo.PackageName;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// AutoCreate lets Android start the service if it is not running. The call returns before the
    /// link is up, and isBound turns true only when OnServiceConnected runs. ResolveServicePackage
    /// must run first, because the bind happens only when TextParser.HasText accepts packageName.
    /// </summary>
    public void BindService2(Activity activity)
    {
        if (TextParser.HasText(packageName))
        {
            try
            {
                Intent intent = new Intent();
                intent.SetClassName(packageName, StringResources.Lookup(53717));
                connection = new PtvServiceConnection(this);
                activity.BindService(intent, connection, Bind.AutoCreate);
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Unbinding is tried only while isBound holds. An exception from UnbindService is ignored, and
    /// connection is still cleared, so isBound reads false afterwards.
    /// </summary>
    public void UnbindService2(Activity activity)
    {
        if (isBound)
        {
            try
            {
                activity.UnbindService(connection);
            }
            catch
            {
            }

            // Cleared here because unbinding does not trigger OnServiceDisconnected.
            connection = null;
        }
    }
}
