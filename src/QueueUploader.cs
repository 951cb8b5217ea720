using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using SelneRex.Classi;

/// <summary>
/// The outgoing queue: the requests the savers wrote to GUID-named files when they could not (or
/// were not meant to) send them. Each file is sent unchanged, and deleted once the send succeeds;
/// a failed one stays for the next round, and is counted as waiting.
/// </summary>
internal static class QueueUploader
{
    private const int PeriodMs = 60000;
    private static readonly Regex QueuedName = new Regex("[0-9a-f]{8}-[0-9a-f]{4}-[0-9a-f]{4}-[0-9a-f]{4}-[0-9a-f]{12}");
    private static readonly object busy = new object();
    private static Timer timer;

    /// <summary>
    /// A round now, then one every minute.
    /// </summary>
    public static void Start()
    {
        if (timer != null)
        {
            timer.Dispose();
        }
        timer = new Timer(state => Upload(), null, 0, PeriodMs);
    }

    private static void Upload()
    {
        // A round still running when the next is due is left to finish alone.
        if (!Monitor.TryEnter(busy))
        {
            return;
        }
        try
        {
            int waiting = 0;
            foreach (string path in Directory.GetFiles(Android.App.Application.Context.FilesDir.AbsolutePath))
            {
                string name = Path.GetFileName(path);
                byte[] request = new byte[0];
                byte[] reply = new byte[0];
                if (!QueuedName.IsMatch(name))
                {
                    continue;
                }
                if (FileRW.ReadAllBytes(name, ref request) && Dialogs.SendRequest(request, ref reply))
                {
                    FileRW.Delete(name);
                }
                else
                {
                    waiting++;
                }
            }
            AppState.pendingCount = waiting;
        }
        finally
        {
            Monitor.Exit(busy);
        }
    }
}
