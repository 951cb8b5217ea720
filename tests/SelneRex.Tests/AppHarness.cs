using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Net;
using System.Net.Sockets;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the replacement server on a copy of the README's example data, and the app through the
/// stand-in on a fresh device folder, as the host does.
/// </summary>
public sealed class AppHarness : IDisposable
{
    public static readonly string Root = FindRoot();
    // The app's static state as its initializers left it, taken before any test runs the app: a
    // type initializer does not run again when it is invoked.
    private static readonly Dictionary<FieldInfo, object> StartState = new[] { typeof(AppState), typeof(AppState2), typeof(FeatureFlags) }
        .SelectMany(state => state.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(field => !field.IsLiteral).ToDictionary(field => field, field => field.GetValue(null));
    public readonly string DataDir = NewFolder();
    private Process server;

    public AppHarness()
    {
        CopyFolder(Path.Combine(Root, "stubs", "Server", "example"), this.DataDir);
        // A new device: the app's static state starts as in a new process. Each field gets its start
        // value back, and the lists, which all start empty, are emptied again.
        foreach (KeyValuePair<FieldInfo, object> start in StartState)
        {
            if (start.Value is System.Collections.IList list && !list.IsFixedSize)
            {
                list.Clear();
            }
            if (!start.Key.IsInitOnly)
            {
                start.Key.SetValue(null, start.Value);
            }
        }
        Device.DataDir = NewFolder();
    }

    public string Address { get; private set; }

    /// <summary>
    /// Starts the server; the app is pointed at it. Without this call the app points at a port
    /// where nothing listens.
    /// </summary>
    public void StartServer()
    {
        string configuration = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
        string dll = Path.Combine(Root, "stubs", "Server", "bin", configuration, "net10.0", "Server.dll");
        int port = FreePort();
        this.server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --port {port} --data \"{this.DataDir}\"")
        {
            RedirectStandardOutput = true,
            UseShellExecute = false
        });
        // The server's first line says it listens.
        this.server.StandardOutput.ReadLine();
        // A thread of its own drains the log, so the pool stays free for the app's background work.
        new System.Threading.Thread(() => this.server.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
        this.Address = $"http://127.0.0.1:{port}/";
        Environment.SetEnvironmentVariable("SELNEREX_SERVICE_ADDRESS", this.Address);
        Environment.SetEnvironmentVariable("SELNEREX_LOOKUP_ADDRESS", this.Address + "lookup/");
    }

    /// <summary>
    /// Starts the app; where the disclosure shows (a new device), its continue button is tapped, as a user does.
    /// </summary>
    public string StartApp()
    {
        string screen = this.Launch();
        return Device.TopActivity is SelneRex.Activities.Disclosure ? Device.Do("tap continueButton") : screen;
    }

    /// <summary>
    /// Starts the app and returns its first screen.
    /// </summary>
    public string Launch()
    {
        if (this.server == null)
        {
            Environment.SetEnvironmentVariable("SELNEREX_SERVICE_ADDRESS", $"http://127.0.0.1:{FreePort()}/");
        }
        // A new start of the app is a new process on a device, so nothing of the last run's state stays.
        AppState.Reset();
        return Device.Start(typeof(MainActivity).Assembly);
    }

    public string Login(string user, string password, string warehouse)
    {
        Device.Do("type userField " + user);
        Device.Do("type passwordField " + password);
        Device.Do("type warehouseField " + warehouse);
        Device.Do("tap loginButton");
        return Device.Wait();
    }

    /// <summary>
    /// Sets what the server answers to a command: a JSON list of rows, field token to value.
    /// </summary>
    public void WriteTable(string command, string json)
    {
        File.WriteAllText(Path.Combine(this.DataDir, "tables", command + ".json"), json);
    }

    /// <summary>
    /// Writes a small PNG picture (width by 3 pixels) in the device's folder and returns its path.
    /// </summary>
    public static string Picture(string name, int width = 4)
    {
        string path = Path.Combine(Device.DataDir, name);
        using (FileStream file = File.Create(path))
        {
            Android.Graphics.Bitmap.CreateBitmap(width, 3, Android.Graphics.Bitmap.Config.Argb8888).Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, file);
        }
        return path;
    }

    public string[] Received(string command)
    {
        return Directory.GetFiles(Path.Combine(this.DataDir, "received"), "*-" + command + ".json");
    }

    /// <summary>
    /// Whether a received request holds the picture's bytes: in a bytes field (base64), or in a
    /// field that carries a packed record as base64 text.
    /// </summary>
    public static bool HoldsBytes(string received, byte[] picture)
    {
        string hex = Convert.ToHexString(picture);
        return Texts(JsonDocument.Parse(received).RootElement).Any(text =>
        {
            byte[] bytes = new byte[text.Length];
            return Convert.TryFromBase64String(text, bytes, out int length) && Convert.ToHexString(bytes, 0, length).Contains(hex);
        });
    }

    private static IEnumerable<string> Texts(JsonElement element)
    {
        if (element.ValueKind == JsonValueKind.String)
        {
            return new[] { element.GetString() };
        }
        if (element.ValueKind == JsonValueKind.Array)
        {
            return element.EnumerateArray().SelectMany(Texts);
        }
        return element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().SelectMany(p => Texts(p.Value)) : Enumerable.Empty<string>();
    }

    public void Dispose()
    {
        if (this.server != null && !this.server.HasExited)
        {
            this.server.Kill();
        }
    }

    private static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private static string NewFolder()
    {
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "selnerex-" + Guid.NewGuid().ToString("N"))).FullName;
    }

    private static void CopyFolder(string from, string to)
    {
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(to, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
    }

    private static string FindRoot()
    {
        DirectoryInfo folder = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(folder.FullName, "stubs", "Server")))
        {
            folder = folder.Parent;
        }
        return folder.FullName;
    }
}
