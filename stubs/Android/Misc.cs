// Stand-in for the Android host (Mono.Android API): Android.Net, .Provider, .Util, .Text.Method, .Runtime, .Media, .Locations, .Preferences, .Database, .Speech, AndroidX.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using StandIn;

namespace Android
{
    /// <summary>Framework resources.</summary>
    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }

    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.Net
{
    /// <summary>A URI as text. File URIs, and those FileProvider makes over a file, keep the file's real path in Path.</summary>
    public class Uri : Java.Lang.Object, IParcelable
    {
        readonly string text;

        Uri(string text, string path) { this.text = text; Path = path; }

        public string Path { get; }
        public string Scheme => text.IndexOf(':') is int i && i > 0 ? text.Substring(0, i) : null;
        public string LastPathSegment => Path == null ? null : System.IO.Path.GetFileName(Path.TrimEnd('/'));

        public static Uri Parse(string uriString)
        {
            string path = null;
            if (uriString != null && System.Uri.TryCreate(uriString, UriKind.Absolute, out var u) && u.Scheme != "") path = System.Uri.UnescapeDataString(u.AbsolutePath);
            return new Uri(uriString ?? "", path);
        }
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.Path, file.Path);
        internal static Uri ForFile(string authority, Java.IO.File file) => new Uri("content://" + authority + file.Path, file.Path);

        public override string ToString() => text;
        public override bool Equals(object obj) => obj is Uri u && u.text == text;
        public override int GetHashCode() => text.GetHashCode();
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";
    }

    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>android_id: a random 64-bit hex number made once per device (kept in its data folder); other settings are unset.</summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                if (name != AndroidId) return null;
                var file = System.IO.Path.Combine(Device.DataDir, ".android_id");
                if (!System.IO.File.Exists(file))
                {
                    System.IO.Directory.CreateDirectory(Device.DataDir);
                    System.IO.File.WriteAllText(file, Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(8)).ToLowerInvariant());
                }
                return System.IO.File.ReadAllText(file).Trim();
            }
        }
    }
}

namespace Android.Speech
{
    public static class RecognizerIntent
    {
        public const string ActionRecognizeSpeech = "android.speech.action.RECOGNIZE_SPEECH";
        public const string ExtraResults = "android.speech.extra.RESULTS";
    }
}

namespace Android.Util
{
    public interface IAttributeSet { }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density = 1f;
        public float ScaledDensity = 1f;
        public int DensityDpi = 160;
        public int WidthPixels = 1080;
        public int HeightPixels = 1920;
    }

    /// <summary>Nothing reads the log here, so nothing is kept.</summary>
    public static class Log
    {
        public static int Debug(string tag, string msg) => 0;
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod { }
    public class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod { }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }
}

namespace Android.Media
{
    /// <summary>Nothing indexes media here; the callback gets no answer.</summary>
    public static class MediaScannerConnection
    {
        public static void ScanFile(Context context, string[] paths, string[] mimeTypes, Java.Lang.Object callback) { }
    }
}

namespace Android.Preferences
{
    /// <summary>Placeholder: the app imports the namespace but uses none of it.</summary>
    public static class PreferenceManager { }
}

namespace Android.Database
{
    /// <summary>Placeholder: the app imports the namespace but uses none of it.</summary>
    public interface ICursor : IDisposable
    {
        int Count { get; }
    }
}

namespace Android.Locations
{
    public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public class Location : Java.Lang.Object
    {
        float accuracy;

        public Location(string provider) { Provider = provider; }

        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public float Speed { get; set; }
        public long Time { get; set; }
        public bool HasAccuracy { get; private set; }
        public float Accuracy { get => accuracy; set { accuracy = value; HasAccuracy = true; } }
    }

    /// <summary>Locations come from the host's "gps LAT LON" action, to every registered listener through the UI queue.</summary>
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";
        readonly List<ILocationListener> listeners = new List<ILocationListener>();

        internal LocationManager() { }

        public bool IsProviderEnabled(string provider) => true;
        public IList<string> GetProviders(bool enabledOnly) => new List<string> { GpsProvider, NetworkProvider };

        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            lock (listeners) if (!listeners.Contains(listener)) listeners.Add(listener);
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (listeners) listeners.Remove(listener);
        }

        internal void Deliver(Location location)
        {
            ILocationListener[] targets;
            lock (listeners) targets = listeners.ToArray();
            foreach (var l in targets) Device.Post(() => l.OnLocationChanged(location));
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        /// <summary>Granted once the user allowed it on this device; the permission text is taken as it is.</summary>
        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
    }

    public class FileProvider : Java.Lang.Object
    {
        /// <summary>A content URI over the file; its Path is the file's real path.</summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            file == null ? throw new Java.Lang.IllegalArgumentException("file is null") : Android.Net.Uri.ForFile(authority, file);
    }
}

namespace AndroidX.ExifInterface.Media
{
    /// <summary>No EXIF tag is read: every lookup gives its default, as for a file without the tag.</summary>
    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";
        public const int OrientationNormal = 1;
        public const int OrientationRotate90 = 6;
        public const int OrientationRotate180 = 3;
        public const int OrientationRotate270 = 8;

        public ExifInterface(string filename) { }
        public string GetAttribute(string tag) => null;
        public int GetAttributeInt(string tag, int defaultValue) => defaultValue;
    }
}
