// Stand-in for the device libraries no registry serves here: ZXing.Mobile (camera scanner), SignaturePad, AndroidHUD (busy overlay), MonkeyCache.FileStore.
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using StandIn;
using Color = Android.Graphics.Color;

namespace ZXing.Mobile
{
    /// <summary>The camera scanner. Scan completes on the host's "scan TEXT" action, or with null on "back".</summary>
    public class MobileBarcodeScanner
    {
        public bool UseCustomOverlay { get; set; }
        public string TopText { get; set; }
        public string BottomText { get; set; }
        public string CancelButtonText { get; set; }
        public string FlashButtonText { get; set; }

        public static void Initialize(Android.App.Application app) { }

        public Task<ZXing.Result> Scan() => Device.OpenScanner(this);
        public void Cancel() => Device.CloseScanner(this, null);
    }
}

namespace SignaturePad
{
    /// <summary>The drawing pad (a RelativeLayout, as in the library): it keeps the points drawn. The host's "type ID x,y x,y ..." draws them.</summary>
    public class SignaturePadView : Android.Widget.RelativeLayout
    {
        public SignaturePadView(Context context) : base(context) { }
        public SignaturePadView(Context context, IAttributeSet attrs) : base(context) { }

        public PointF[] Points { get; private set; } = Array.Empty<PointF>();
        public bool IsBlank => Points.Length == 0;
        public Color StrokeColor { get; set; } = Color.Black;
        public Color BackgroundColor { get; set; } = Color.White;
        public float StrokeWidth { get; set; } = 2f;

        public void LoadPoints(PointF[] points) => Points = points?.ToArray() ?? Array.Empty<PointF>();
        public void Clear() => Points = Array.Empty<PointF>();

        /// <summary>A blank image the size of the drawn area (or 300 x 150 when nothing is drawn).</summary>
        public Bitmap GetImage(Color strokeColor, Color fillColor, bool shouldCrop = true, bool keepAspectRatio = true)
        {
            if (IsBlank || !shouldCrop) return new Bitmap(300, 150);
            float w = Points.Max(p => p.X) - Points.Min(p => p.X), h = Points.Max(p => p.Y) - Points.Min(p => p.Y);
            return new Bitmap(Math.Max(1, (int)Math.Ceiling(w)), Math.Max(1, (int)Math.Ceiling(h)));
        }
        public Bitmap GetImage() => GetImage(StrokeColor, BackgroundColor);

        /// <summary>"x,y x,y ..." as typed on the host.</summary>
        internal void Draw(string text) =>
            LoadPoints(text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(','))
                .Select(xy => new PointF(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture))).ToArray());
    }
}

namespace AndroidHUD
{
    /// <summary>The busy overlay: while shown, the screen dump has a "busy" line. MaskType is the app's own enum, passed as System.Enum.</summary>
    public class AndHUD
    {
        public static AndHUD Shared { get; } = new AndHUD();

        public void Show(Context context, string status = null, int progress = -1, Enum maskType = null, TimeSpan? timeout = null,
            Action clickCallback = null, bool centered = true, Action cancelCallback = null)
        {
            Device.Busy = status ?? "";
            if (timeout is TimeSpan t) Task.Delay(t).ContinueWith(_ => Device.Post(() => Dismiss(context)));
        }

        public void Dismiss(Context context = null) => Device.Busy = null;
    }
}

namespace MonkeyCache.FileStore
{
    public class Barrel
    {
        static Barrel current;

        public static string ApplicationId { get; set; }
        public static Barrel Current => current ??= new Barrel();

        /// <summary>Nothing is cached in this stand-in, so there is nothing to empty.</summary>
        public void EmptyAll() { }
    }
}
