// Stand-in for the Android host (Mono.Android API): Android.Content (+ .PM, .Res), the context that every activity and the application share.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using StandIn;

namespace Android.Content
{
    /// <summary>The app's view of the device. Every context reaches the one device state of StandIn.Device.</summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string LocationService = "location";
        public const string InputMethodService = "input_method";

        public virtual Context ApplicationContext => Device.App;
        public virtual PackageManager PackageManager => PackageManager.Instance;
        public virtual string PackageName => StandIn.Res.PackageName;
        public virtual Resources Resources => Resources.Instance;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;
        public virtual Java.IO.File FilesDir => new Java.IO.File(Device.DataDir);

        /// <summary>A folder of the device's data folder, made on demand as Android does.</summary>
        public virtual Java.IO.File GetExternalFilesDir(string type) =>
            Made(new Java.IO.File(new Java.IO.File(Device.DataDir, "external-files"), type ?? ""));
        public string GetString(int resId) => Resources.GetString(resId);
        public virtual Java.Lang.Object GetSystemService(string name) =>
            name == LocationService ? Device.Location : name == InputMethodService ? new Android.Views.InputMethods.InputMethodManager() : null;
        public Permission CheckSelfPermission(string permission) => Device.Granted(permission) ? Permission.Granted : Permission.Denied;
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new SharedPreferences(name);

        public virtual void StartActivity(Intent intent) => Device.StartActivity(intent, -1, this as Activity, null);
        /// <summary>No service app is installed here: the bind is recorded as sent, and nothing connects.</summary>
        public virtual bool BindService(Intent service, IServiceConnection connection, Bind flags)
        {
            Device.Sent(service);
            return false;
        }
        public virtual void UnbindService(IServiceConnection connection) { }

        static Java.IO.File Made(Java.IO.File dir)
        {
            System.IO.Directory.CreateDirectory(dir.Path);
            return dir;
        }
    }

    public enum FileCreationMode { Private = 0 }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        void Apply();
        bool Commit();
    }

    /// <summary>A preferences file: shared_prefs/NAME.json in the device's data folder, written at Apply or Commit.</summary>
    sealed class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string path;
        readonly Dictionary<string, string> values;

        internal SharedPreferences(string name)
        {
            path = System.IO.Path.Combine(Device.DataDir, "shared_prefs", name + ".json");
            values = System.IO.File.Exists(path) ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(path)) : new Dictionary<string, string>();
        }

        public string GetString(string key, string defValue) => values.TryGetValue(key, out var v) ? v : defValue;
        public ISharedPreferencesEditor Edit() => this;
        public ISharedPreferencesEditor PutString(string key, string value) { values[key] = value; return this; }
        public void Apply() => Commit();

        public bool Commit()
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, System.Text.Json.JsonSerializer.Serialize(values));
            return true;
        }
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper(Context baseContext) { BaseContext = baseContext; }
        public Context BaseContext { get; }
    }

    /// <summary>Content URIs made here (FileProvider) keep their file's path, so they open as that file.</summary>
    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();

        public System.IO.Stream OpenInputStream(Android.Net.Uri uri) =>
            uri?.Path != null && System.IO.File.Exists(uri.Path) ? System.IO.File.OpenRead(uri.Path) : throw new Java.IO.FileNotFoundException(uri?.ToString());
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public interface IServiceConnection
    {
        void OnServiceConnected(ComponentName name, IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string packageName, string className) { PackageName = packageName; ClassName = className; }
        public string PackageName { get; }
        public string ClassName { get; }
        public override string ToString() => PackageName + "/" + ClassName;
    }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x4000000, SingleTop = 0x20000000, ReorderToFront = 0x20000, NoHistory = 0x40000000 }

    [Flags]
    public enum Bind { AutoCreate = 1 }

    /// <summary>An intent: an action or a target class, data, and extras kept as given.</summary>
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";

        internal readonly Dictionary<string, object> ExtrasMap = new Dictionary<string, object>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type)
        {
            TargetType = type;
            Component = new ComponentName(StandIn.Res.PackageName, type.FullName);
        }

        internal Type TargetType { get; private set; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public string Package { get; set; }
        public ComponentName Component { get; private set; }
        public ActivityFlags Flags { get; set; }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, long value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, double value) => Put(name, value);
        public Intent PutExtra(string name, Java.IO.ISerializable value) => Put(name, value);
        public Intent PutExtra(string name, IParcelable value) => Put(name, value);
        public Intent PutStringArrayListExtra(string name, IList<string> value) => Put(name, value);
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetClassName(string packageName, string className)
        {
            Component = new ComponentName(packageName, className);
            TargetType = StandIn.Res.LoadedType(className);
            return this;
        }

        /// <summary>The list under the name; where the key is a hidden token that no list is kept under, the intent's only list.</summary>
        public IList<string> GetStringArrayListExtra(string name)
        {
            if (ExtrasMap.TryGetValue(name, out var v)) return v as IList<string>;
            var lists = ExtrasMap.Values.OfType<IList<string>>().ToList();
            return lists.Count == 1 ? lists[0] : null;
        }

        public override string ToString()
        {
            var parts = new List<string>();
            if (Action != null) parts.Add("action=" + Action);
            if (Component != null) parts.Add("component=" + Component.ClassName);
            if (Package != null) parts.Add("package=" + Package);
            if (Data != null) parts.Add("uri=" + Data);
            if (Type != null) parts.Add("type=" + Type);
            if (ExtrasMap.Count > 0)
                parts.Add("extras={" + string.Join(", ", ExtrasMap.Select(e => e.Key + "=" + (e.Value is IEnumerable<string> l ? "[" + string.Join(", ", l) + "]" : e.Value))) + "}");
            return string.Join(" ", parts);
        }

        Intent Put(string name, object value)
        {
            ExtrasMap[name] = value;
            return this;
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum PackageInfoFlags { Activities = 1, MetaData = 128 }

    [Flags]
    public enum ConfigChanges { Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64, Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048 }

    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        /// <summary>No other app is installed on this device.</summary>
        public Intent GetLaunchIntentForPackage(string packageName) => null;

        /// <summary>This app's own package, from its AndroidManifest.xml; other packages are not installed.</summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) =>
            packageName == StandIn.Res.PackageName ? new PackageInfo { PackageName = packageName, VersionName = StandIn.Res.VersionName, VersionCode = StandIn.Res.VersionCode }
                : throw new NameNotFoundException(packageName);

        /// <summary>No service app is installed: the list is empty.</summary>
        public IList<ResolveInfo> QueryIntentServices(Intent intent, PackageInfoFlags flags) => new List<ResolveInfo>();

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName;
        public string VersionName;
        public int VersionCode;
    }

    public class ResolveInfo : Java.Lang.Object
    {
        public ServiceInfo ServiceInfo;
    }

    public class ServiceInfo : Java.Lang.Object
    {
        public ApplicationInfo ApplicationInfo;
        public string Name;
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName;
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();

        /// <summary>The fixed screen of this stand-in device: 1080 x 1920 at density 1.</summary>
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        /// <summary>The &lt;string&gt; named after the id's field in the app's Resource.String, from Resources/values/strings.xml.</summary>
        public string GetString(int id) =>
            StandIn.Res.StringValue(id) ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x") + (StandIn.Res.StringName(id) is string n ? " (" + n + ")" : ""));

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message) { }
        }
    }
}
