// Stand-in for the Android host (Mono.Android API): the device driver. It starts the app, runs the UI queue and the user's actions, and prints the screen.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using StackTrace = System.Diagnostics.StackTrace;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.Provider;
using Android.Speech;
using Android.Views;
using Android.Widget;
using SignaturePad;
using ZXing.Mobile;

namespace StandIn
{
    /// <summary>
    /// The device: one app, its activity stack, open dialogs, the UI queue, and what the user does, one action a line
    /// (screen, tap, type, check, pick, back, dialog, photo, scan, say, gps, wait, quit). The thread that calls Start or Do is the UI thread.
    /// </summary>
    public static class Device
    {
        static readonly TimeSpan WaitLimit = TimeSpan.FromSeconds(60);
        /// <summary>An alert's buttons by their code, as "dialog NAME" names them.</summary>
        static readonly Dictionary<int, string> ButtonNames = new Dictionary<int, string> { [-1] = "positive", [-2] = "negative", [-3] = "neutral" };
        static readonly List<Activity> activities = new List<Activity>();
        static readonly List<Dialog> dialogs = new List<Dialog>();
        static readonly List<string> toasts = new List<string>();
        static readonly List<Intent> intents = new List<Intent>();
        static readonly List<Pending> pending = new List<Pending>();
        static readonly List<string> errors = new List<string>();
        static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
        static int toastsShown, intentsShown;
        static Thread uiThread;
        static Assembly app;
        static string dataDir;

        /// <summary>The app's files folder: SELNEREX_DEVICE_DIR, else ./device-data; made by Start.</summary>
        public static string DataDir
        {
            get => dataDir ??= System.Environment.GetEnvironmentVariable("SELNEREX_DEVICE_DIR") is string d && d != "" ? Path.GetFullPath(d)
                : Path.Combine(Directory.GetCurrentDirectory(), "device-data");
            set => dataDir = value == null ? null : Path.GetFullPath(value);
        }

        public static Application App { get; private set; }
        public static Activity TopActivity => activities.LastOrDefault();
        public static IReadOnlyList<Dialog> Dialogs => dialogs;
        /// <summary>The busy overlay's text while AndHUD shows it, else null.</summary>
        public static string Busy { get; internal set; }
        /// <summary>True once the app killed its own process.</summary>
        public static bool Ended { get; private set; }
        internal static LocationManager Location { get; private set; }

        /// <summary>Resets the device, then creates and starts the activity marked [Activity(MainLauncher = true)]. Returns the first screen.</summary>
        public static string Start(Assembly application)
        {
            // A last run's background work (a send, a sleep) ends first, at most 5 s, so that what it posts is reset with the rest and it is not taken for the runner's own.
            for (var clock = Stopwatch.StartNew(); BusyWorkers() > quietWorkers && clock.Elapsed.TotalSeconds < 5; ) Thread.Sleep(25);
            activities.Clear();
            dialogs.Clear();
            lock (toasts) toasts.Clear();
            lock (intents) intents.Clear();
            lock (pending) pending.Clear();
            errors.Clear();
            queue.Clear();
            toastsShown = intentsShown = 0;
            Busy = null;
            Ended = false;
            app = application;
            idleWorkers = BusyWorkers();
            quietWorkers = Math.Min(quietWorkers, idleWorkers);
            Res.Load(app);
            Directory.CreateDirectory(DataDir);
            App = new Application();
            Location = new LocationManager();
            var launcher = app.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new InvalidOperationException("No activity of " + app.GetName().Name + " is marked [Activity(MainLauncher = true)]");
            return OnUi(() => StartActivity(new Intent(App, launcher), -1, null, null));
        }

        /// <summary>Runs one action line, then what the UI queue holds at that moment; returns error lines, if any, and the screen.</summary>
        public static string Do(string line)
        {
            line = (line ?? "").Trim();
            int sp = line.IndexOf(' ');
            string verb = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            return OnUi(() => Act(verb, rest));
        }

        /// <summary>Pumps the UI queue until it and the thread pool stay idle (see "wait").</summary>
        public static string Wait() => Do("wait");

        static void Act(string verb, string rest)
        {
            if (Ended && verb != "screen" && verb != "quit") Fail("the app's process has ended");
            string[] words = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string arg = words.Length > 1 ? words[1] : "";
            switch (verb)
            {
                case "screen": case "quit": break;
                case "tap": Tap(Target(rest)); break;
                case "check":
                    var box = Target(rest) as CompoundButton ?? throw Error(rest + " is not a check box, radio button or switch");
                    Tap(box);
                    break;
                case "type":
                    var field = Target(words.FirstOrDefault() ?? "");
                    if (!field.Enabled) Fail(words[0] + " is disabled");
                    if (field is SignaturePadView pad) pad.Draw(arg);
                    else if (field is EditText edit) edit.Text = arg;
                    else Fail(words[0] + " is a " + field.GetType().Name + ", not a text field");
                    break;
                case "pick":
                    var list = Target(words.FirstOrDefault() ?? "") as AdapterView ?? throw Error(rest + " is not a list or spinner");
                    if (!int.TryParse(arg, out int row)) Fail("pick: row number expected");
                    list.Pick(row);
                    break;
                case "back": Back(); break;
                case "dialog": PressDialog(rest); break;
                case "photo": Photo(rest); break;
                case "scan": Scan(rest); break;
                case "say": Say(rest); break;
                case "gps":
                    var n = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.NaN).ToArray();
                    if (n.Length < 2 || n.Any(double.IsNaN)) Fail("gps: LAT LON expected");
                    var loc = new Location(LocationManager.GpsProvider) { Latitude = n[0], Longitude = n[1], Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
                    if (n.Length > 2) loc.Accuracy = (float)n[2];
                    Location.Deliver(loc);
                    break;
                case "wait": WaitIdle(); break;
                default: Fail("unknown action \"" + verb + "\" (screen, tap, type, check, pick, back, dialog, photo, scan, say, gps, wait, quit)"); break;
            }
        }

        static void Tap(View v)
        {
            if (!v.Enabled) Fail((Res.IdName(v.Id) ?? v.Id.ToString()) + " is disabled");
            v.PerformClick();
        }

        static void Back()
        {
            var p = LastPending(_ => true);
            if (p != null)
            {
                if (p.Scan != null) CloseScanner(p.Scanner, null);
                else Deliver(p, Result.Canceled, null);
            }
            else if (dialogs.Count > 0)
            {
                var d = dialogs[^1];
                if (!d.Cancelable) Fail("back: the dialog cannot be cancelled");
                d.Dismiss();
            }
            else (TopActivity ?? throw Error("back: no activity")).OnBackPressed();
        }

        static void PressDialog(string button)
        {
            int which = ButtonNames.FirstOrDefault(b => b.Value == button).Key;
            if (which == 0) Fail("dialog positive|negative|neutral expected");
            if (dialogs.Count == 0) Fail("no dialog is open");
            if (!(dialogs[^1] is AlertDialog alert) || !alert.Buttons.ContainsKey(which)) Fail("the dialog on top has no " + button + " button");
            else alert.Press(which);
        }

        static void Photo(string file)
        {
            var p = LastPending(x => x.IsPhoto) ?? throw Error("photo: no camera or gallery is waiting");
            var source = Path.GetFullPath(file);
            if (!File.Exists(source)) Fail("photo: no file " + source);
            var target = source;
            if (p.Intent.ExtrasMap.Values.OfType<Android.Net.Uri>().FirstOrDefault() is Android.Net.Uri uri && uri.Path != null)
            {
                target = uri.Path;
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(source, target, true);
            }
            Deliver(p, Result.Ok, new Intent { Data = Android.Net.Uri.FromFile(new Java.IO.File(target)) });
        }

        static void Say(string text)
        {
            var p = LastPending(x => x.Scan == null && !x.IsPhoto) ?? throw Error("say: nothing is listening");
            Deliver(p, Result.Ok, new Intent().PutStringArrayListExtra(RecognizerIntent.ExtraResults, new List<string> { text }));
        }

        static void Scan(string text)
        {
            var p = LastPending(x => x.Scan != null) ?? throw Error("scan: no scanner is open");
            CloseScanner(p.Scanner, new ZXing.Result(text, null, null, ZXing.BarcodeFormat.QR_CODE));
        }

        // ---- the UI thread and its queue

        /// <summary>Runs at once on the UI thread, else queues.</summary>
        internal static void RunOnUi(Action action)
        {
            if (Thread.CurrentThread == uiThread) action();
            else queue.Enqueue(action);
        }

        internal static void Post(Action action) => queue.Enqueue(action);

        static string OnUi(Action action)
        {
            var saved = SynchronizationContext.Current;
            uiThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(UiContext.Instance);
            try
            {
                Guard(action);
                Pump();
            }
            finally { SynchronizationContext.SetSynchronizationContext(saved); }
            var text = new StringBuilder();
            foreach (var e in errors) text.AppendLine(e);
            errors.Clear();
            return text.Append(Screen()).ToString();
        }

        static void Pump()
        {
            for (int n = 0; n < 100000 && queue.TryDequeue(out var action); n++) Guard(action);
        }

        /// <summary>Pool workers busy before the app started (a test runner's own, and the caller's thread); the app's work is what comes on top.</summary>
        static int idleWorkers;
        /// <summary>The fewest pool workers busy at any start: the runner's own, with no run's work left.</summary>
        static int quietWorkers = int.MaxValue;

        static int BusyWorkers()
        {
            ThreadPool.GetMaxThreads(out int max, out _);
            ThreadPool.GetAvailableThreads(out int available, out _);
            return max - available;
        }

        /// <summary>Idle: the UI queue empty, no work item queued and no more pool workers busy than before the app started, over 6 checks 25 ms apart.</summary>
        static void WaitIdle()
        {
            var clock = Stopwatch.StartNew();
            for (int calm = 0; calm < 6; Thread.Sleep(25))
            {
                Pump();
                bool idle = queue.IsEmpty && ThreadPool.PendingWorkItemCount == 0 && BusyWorkers() <= idleWorkers;
                calm = idle ? calm + 1 : 0;
                if (clock.Elapsed > WaitLimit) Fail("wait: still busy after " + WaitLimit.TotalSeconds + " s");
            }
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { errors.Add(Describe(e)); }
        }

        static string Describe(Exception e)
        {
            while ((e is TargetInvocationException || e is AggregateException) && e.InnerException != null) e = e.InnerException;
            if (e is ActionError) return "error: " + e.Message;
            var frame = new StackTrace(e, true).GetFrames().FirstOrDefault(f => f.GetMethod()?.DeclaringType?.Assembly == app);
            var m = frame?.GetMethod();
            return "error: " + e.GetType().FullName + ": " + e.Message
                + (m == null ? "" : "\n  at " + m.DeclaringType.FullName + "." + m.Name + (frame.GetFileName() is string f ? " (" + Path.GetFileName(f) + ":" + frame.GetFileLineNumber() + ")" : ""));
        }

        sealed class ActionError : Exception
        {
            public ActionError(string message) : base(message) { }
        }

        static Exception Error(string message) => new ActionError(message);
        static void Fail(string message) => throw new ActionError(message);

        sealed class UiContext : SynchronizationContext
        {
            public static readonly UiContext Instance = new UiContext();
            public override void Post(SendOrPostCallback d, object state) => queue.Enqueue(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
        }

        // ---- activities, dialogs, results

        /// <summary>An activity of the app starts through the UI queue, as on Android; an outside one waits for the user (with a request code) or is recorded.</summary>
        internal static void StartActivity(Intent intent, int requestCode, Activity from, Fragment fragment)
        {
            if (intent == null) throw new ArgumentNullException(nameof(intent));
            if (intent.TargetType != null && typeof(Activity).IsAssignableFrom(intent.TargetType)) Post(() => Launch(intent, requestCode, from, fragment));
            else if (requestCode >= 0) lock (pending) pending.Add(new Pending { Intent = intent, Code = requestCode, Activity = from, Fragment = fragment });
            else Sent(intent);
        }

        internal static void Sent(Intent intent)
        {
            lock (intents) intents.Add(intent);
        }

        static void Launch(Intent intent, int requestCode, Activity from, Fragment fragment)
        {
            Activity a;
            try { a = (Activity)Activator.CreateInstance(intent.TargetType); }
            catch (TargetInvocationException e) { throw e.InnerException; }
            a.Intent = intent;
            if (requestCode >= 0) a.Caller = (from, fragment, requestCode);
            var below = TopActivity;
            below?.OnPause();
            activities.Add(a);
            a.OnCreate(null);
            a.OnStart();
            a.OnResume();
            below?.OnStop();
        }

        /// <summary>The activity closes through the UI queue, after the code that called Finish has run.</summary>
        internal static void Finish(Activity a)
        {
            if (a.IsFinishing) return;
            a.IsFinishing = true;
            Post(() =>
            {
                if (!activities.Contains(a)) return;
                bool wasTop = TopActivity == a;
                if (wasTop) a.OnPause();
                activities.Remove(a);
                dialogs.RemoveAll(d => d.Context == a);
                if (wasTop && TopActivity != null)
                {
                    TopActivity.OnStart();
                    TopActivity.OnResume();
                }
                a.OnStop();
                a.OnDestroy();
                if (a.Caller is var (activity, fragment, code) && activity != null)
                    Deliver(new Pending { Activity = activity, Fragment = fragment, Code = code }, a.ResultCode, a.ResultData);
            });
        }

        static void Deliver(Pending p, Result result, Intent data)
        {
            lock (pending) pending.Remove(p);
            if (p.Fragment != null) p.Fragment.OnActivityResult(p.Code, result, data);
            else p.Activity?.OnActivityResult(p.Code, result, data);
        }

        static Pending LastPending(Func<Pending, bool> which)
        {
            lock (pending) return pending.LastOrDefault(which);
        }

        internal static void ShowDialog(Dialog d)
        {
            if (!dialogs.Contains(d)) dialogs.Add(d);
        }

        internal static void CloseDialog(Dialog d) => dialogs.Remove(d);

        internal static Task<ZXing.Result> OpenScanner(MobileBarcodeScanner scanner)
        {
            var p = new Pending { Scanner = scanner, Scan = new TaskCompletionSource<ZXing.Result>() };
            lock (pending) pending.Add(p);
            return p.Scan.Task;
        }

        internal static void CloseScanner(MobileBarcodeScanner scanner, ZXing.Result result)
        {
            var p = LastPending(x => x.Scanner == scanner);
            if (p == null) return;
            lock (pending) pending.Remove(p);
            p.Scan.TrySetResult(result);
        }

        internal static void AddToast(string text)
        {
            lock (toasts) toasts.Add(text ?? "");
        }

        internal static void EndProcess() => Ended = true;

        /// <summary>The runtime permissions granted on this device: a plain file of its folder, one name a line; none on a new device.</summary>
        static string PermissionsFile => Path.Combine(DataDir, "permissions");

        internal static bool Granted(string permission) => File.Exists(PermissionsFile) && File.ReadAllLines(PermissionsFile).Contains(permission);

        internal static void Grant(string[] permissions) => File.AppendAllLines(PermissionsFile, permissions.Where(p => !Granted(p)).Distinct().ToArray());

        /// <summary>An outside activity that the app waits on for a result: the camera or gallery, speech or another app, or the scanner.</summary>
        sealed class Pending
        {
            public Intent Intent;
            public int Code;
            public Activity Activity;
            public Fragment Fragment;
            public MobileBarcodeScanner Scanner;
            public TaskCompletionSource<ZXing.Result> Scan;
            /// <summary>A camera (its action, or any request that hands over an output file, as one under a hidden action does) or a gallery.</summary>
            public bool IsPhoto => Intent?.Action == MediaStore.ActionImageCapture || Intent?.Action == Intent.ActionPick || Intent?.Action == Intent.ActionGetContent
                || Intent?.ExtrasMap.Values.OfType<Android.Net.Uri>().Any() == true;

            public override string ToString() =>
                Scan != null ? "scanner (scan TEXT | back)" + (Scanner.TopText != null ? " top=\"" + Scanner.TopText + "\"" : "") + (Scanner.BottomText != null ? " bottom=\"" + Scanner.BottomText + "\"" : "")
                : (IsPhoto ? "camera or gallery (photo FILE | back): " : "an app for its result (say TEXT | back): ") + Intent;
        }

        // ---- finding views on the screen

        static int ParseId(string token)
        {
            token = token.Trim();
            if (int.TryParse(token, out int number)) return number;
            return Res.Id(token) ?? throw Error("unknown id " + token + " (not in Resource.Id)");
        }

        /// <summary>"ID" or "ID#N" (the N-th visible match, from 0, where rows repeat an id).</summary>
        static View Target(string token)
        {
            var parts = token.Split('#');
            int id = ParseId(parts[0]), nth = parts.Length > 1 && int.TryParse(parts[1], out int k) ? k : 0;
            var found = Matches(id, true);
            if (nth < found.Count) return found[nth];
            if (found.Count > 0) Fail(parts[0] + ": only " + found.Count + " on screen");
            if (Matches(id, false).Count > 0) Fail(parts[0] + " is not visible");
            if (dialogs.Count > 0 && TopActivity?.Content is View content && Walk(content, false).Any(v => v.Id == id)) Fail(parts[0] + " is behind the open dialog");
            Fail(parts[0] + " is not on screen");
            return null;
        }

        static List<View> Matches(int id, bool visibleOnly)
        {
            View root;
            if (dialogs.Count > 0) root = dialogs[^1].Content ?? throw Error("a dialog is open: use dialog positive|negative|neutral, or back");
            else root = TopActivity?.Content;
            return root == null ? new List<View>() : Walk(root, visibleOnly).Where(v => v.Id == id).ToList();
        }

        /// <summary>Depth-first, list rows included; with visibleOnly, Gone and Invisible views and their children are skipped.</summary>
        static IEnumerable<View> Walk(View v, bool visibleOnly)
        {
            if (visibleOnly && v.Visibility != ViewStates.Visible) yield break;
            yield return v;
            var children = v is AdapterView list ? list.BuildRows() : v is ViewGroup g ? g.Children.ToList() : new List<View>();
            foreach (var c in children)
                foreach (var d in Walk(c, visibleOnly)) yield return d;
        }

        // ---- the screen

        /// <summary>The screen as text: the top activity, its visible views, open dialogs, the busy overlay, what waits for the user, new toasts and sent intents.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            if (Ended) sb.AppendLine("process ended");
            else
            {
                var top = TopActivity;
                sb.AppendLine("activity " + (top?.GetType().Name ?? "(none)"));
                if (top?.Content != null) Dump(top.Content, 1, sb);
                foreach (var d in dialogs.ToList())
                {
                    sb.Append("dialog ").Append(d.Owner?.GetType().Name ?? d.GetType().Name).AppendLine(d.Title != null ? " \"" + Clean(d.Title) + "\"" : "");
                    if (d is AlertDialog alert)
                    {
                        if (alert.Message != null) sb.AppendLine("  message \"" + Clean(alert.Message) + "\"");
                        if (alert.Buttons.Count > 0)
                            sb.AppendLine("  buttons: " + string.Join(" | ", alert.Buttons.OrderBy(b => -b.Key).Select(b => ButtonNames[b.Key] + " \"" + Clean(b.Value.Text) + "\"")));
                    }
                    if (d.Content != null) Dump(d.Content, 1, sb);
                }
                if (Busy != null) sb.AppendLine("busy" + (Busy == "" ? "" : " \"" + Clean(Busy) + "\""));
                lock (pending) foreach (var p in pending) sb.AppendLine("waiting for " + p);
            }
            lock (toasts) for (; toastsShown < toasts.Count; toastsShown++) sb.AppendLine("toast: " + Clean(toasts[toastsShown]));
            lock (intents) for (; intentsShown < intents.Count; intentsShown++) sb.AppendLine("intent: " + intents[intentsShown]);
            return sb.ToString().TrimEnd('\n');
        }

        static void Dump(View v, int depth, StringBuilder sb)
        {
            if (v.Visibility != ViewStates.Visible) return;
            var line = Describe(v);
            if (line != null) sb.Append(' ', depth * 2).AppendLine(line);
            int inner = line != null ? depth + 1 : depth;
            if (v is AdapterView list)
            {
                var rows = list.BuildRows();
                for (int i = 0; i < rows.Count; i++)
                    sb.Append(' ', inner * 2).Append("row ").Append(i).Append(':').AppendLine(RowText(rows[i]));
            }
            else if (v is ViewGroup g)
                foreach (var c in g.Children.ToList()) Dump(c, inner, sb);
        }

        /// <summary>"name(number) Type "text" flags"; null for a view with no id, no text and no state (a plain layout).</summary>
        static string Describe(View v)
        {
            var flags = new List<string>();
            string text = v is TextView t ? t.Text : v is AbsSpinner s ? s.SelectedItem?.ToString() : null;
            if (v is CompoundButton { Checked: true }) flags.Add("checked");
            if (!v.Enabled) flags.Add("disabled");
            if (v is TextView { Hint: not null } h) flags.Add("hint=\"" + Clean(h.Hint) + "\"");
            if (Image(v) is string image) flags.Add(image);
            if (v is SignaturePadView pad) flags.Add(pad.IsBlank ? "blank" : "points=" + pad.Points.Length);
            if (v.Id == 0 && string.IsNullOrEmpty(text) && flags.Count == 0 && !(v is AdapterView)) return null;
            var sb = new StringBuilder();
            if (v.Id != 0) sb.Append(Res.IdName(v.Id)).Append('(').Append(v.Id).Append(") ");
            sb.Append(v.GetType().Name);
            if (text != null) sb.Append(" \"").Append(Clean(text)).Append('"');
            foreach (var f in flags) sb.Append(' ').Append(f);
            return sb.ToString();
        }

        static string Image(View v) =>
            v is ImageView i && i.ImageResource != 0 ? "image=" + (Res.DrawableName(i.ImageResource) ?? i.ImageResource.ToString())
            : v is ImageView b && b.Bitmap != null ? "image=bitmap " + b.Bitmap.Width + "x" + b.Bitmap.Height : null;

        static string RowText(View row)
        {
            var parts = Walk(row, true).Select(v => v is TextView t && t.Text != "" ? Clean(t.Text) : Image(v)).Where(p => p != null).ToList();
            return parts.Count == 0 ? "" : " " + string.Join(" | ", parts);
        }

        static string Clean(string s) => (s ?? "").Replace("\r", "").Replace("\n", "\\n");
    }
}
