// Stand-in for the Android host (Mono.Android API): Android.OS, with Handler posting to the one UI queue of StandIn.Device.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using StandIn;

namespace Android.OS
{
    public interface IParcelable { }
    public interface IBinder { }

    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();

        public void PutString(string key, string value) => map[key] = value;
        public void PutDouble(string key, double value) => map[key] = value;
        public string GetString(string key) => map.TryGetValue(key, out var v) ? v as string : null;
        public bool GetBoolean(string key, bool defaultValue = false) => map.TryGetValue(key, out var v) && v is bool b ? b : defaultValue;
        public bool ContainsKey(string key) => map.ContainsKey(key);
        public ICollection<string> KeySet() => map.Keys;
    }

    /// <summary>API level numbers, in order.</summary>
    public enum BuildVersionCodes
    {
        Base = 1, Base11, Cupcake, Donut, Eclair, Eclair01, EclairMr1, Froyo, Gingerbread, GingerbreadMr1, Honeycomb, HoneycombMr1, HoneycombMr2,
        IceCreamSandwich, IceCreamSandwichMr1, JellyBean, JellyBeanMr1, JellyBeanMr2, Kitkat, KitkatWatch, Lollipop, LollipopMr1, M, N, NMr1, O, OMr1, P, Q, R, S
    }

    /// <summary>This stand-in device: Android 10 (API 29).</summary>
    public static class Build
    {
        public static readonly string Manufacturer = "StandIn";
        public static readonly string Model = "StandIn device";

        public static class VERSION
        {
            public static readonly BuildVersionCodes SdkInt = BuildVersionCodes.Q;
            public static readonly string Release = "10";
        }
    }

    /// <summary>Shared storage: a folder inside the device's data folder.</summary>
    public static class Environment
    {
        public const string DirectoryPictures = "Pictures";
        public const string DirectoryDcim = "DCIM";
        public const string DirectoryDownloads = "Download";
        public const string DirectoryDocuments = "Documents";
        public const string MediaMounted = "mounted";

        public static string ExternalStorageState => MediaMounted;
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Device.DataDir, "sdcard");
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(ExternalStorageDirectory, type ?? "");
    }

    public static class StrictMode
    {
        public static void SetVmPolicy(VmPolicy policy) { }

        public sealed class VmPolicy : Java.Lang.Object
        {
            public sealed class Builder : Java.Lang.Object
            {
                public VmPolicy Build() => new VmPolicy();
            }
        }
    }

    public static class Process
    {
        public static int MyPid() => System.Environment.ProcessId;

        /// <summary>Killing the app's own process does not end the test process: the device marks the app as ended.</summary>
        public static void KillProcess(int pid)
        {
            if (pid == MyPid()) Device.EndProcess();
        }
    }

    public sealed class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
    }

    public sealed class Message : Java.Lang.Object
    {
        public int What;
        public int Arg1;
        public int Arg2;
        public Java.Lang.Object Obj;
        public Bundle Data { get; set; } = new Bundle();
        public Handler Target { get; set; }

        public static Message Obtain() => new Message();
        public static Message Obtain(Handler h, int what) => new Message { Target = h, What = what };
        public static Message Obtain(Handler h, int what, int arg1, int arg2) => new Message { Target = h, What = what, Arg1 = arg1, Arg2 = arg2 };
    }

    /// <summary>A messenger to a bound service. No service app is installed here, so nothing ever receives its messages.</summary>
    public class Messenger : Java.Lang.Object
    {
        public Messenger(IBinder target) { }
        public void Send(Message message) { }
    }

    /// <summary>Posts to the UI queue that the device's driver runs.</summary>
    public class Handler : Java.Lang.Object
    {
        readonly Dictionary<int, int> generation = new Dictionary<int, int>();

        public Handler() { }
        public Handler(Looper looper) { }

        public bool Post(Action action)
        {
            Device.Post(action);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Task.Delay(TimeSpan.FromMilliseconds(Math.Max(0, delayMillis))).ContinueWith(_ => Device.Post(action));
            return true;
        }

        public bool SendMessage(Message message) => SendMessageDelayed(message, 0);
        public bool SendEmptyMessage(int what) => SendMessageDelayed(Message.Obtain(this, what), 0);
        public bool SendEmptyMessageDelayed(int what, long delayMillis) => SendMessageDelayed(Message.Obtain(this, what), delayMillis);

        public bool SendMessageDelayed(Message message, long delayMillis)
        {
            message.Target = this;
            int gen = Generation(message.What, 0);
            Action deliver = () =>
            {
                if (Generation(message.What, 0) == gen) HandleMessage(message);
            };
            return delayMillis <= 0 ? Post(deliver) : PostDelayed(deliver, delayMillis);
        }

        /// <summary>Messages with this code that are not yet handled are dropped.</summary>
        public void RemoveMessages(int what) => Generation(what, 1);

        public virtual void HandleMessage(Message msg) { }

        int Generation(int what, int step)
        {
            lock (generation)
            {
                generation.TryGetValue(what, out int g);
                return generation[what] = g + step;
            }
        }
    }
}
