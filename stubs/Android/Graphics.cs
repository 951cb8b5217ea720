// Stand-in for the Android host (Mono.Android API): Android.Graphics (+ .Drawables) and Android.Animation; plain values, no drawing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using Android.Views;
using StandIn;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb) { A = (byte)(argb >> 24); R = (byte)(argb >> 16); G = (byte)(argb >> 8); B = (byte)argb; }
        public Color(int r, int g, int b, int a = 255) { A = (byte)a; R = (byte)r; G = (byte)g; B = (byte)b; }

        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public int ToArgb() => A << 24 | R << 16 | G << 8 | B;

        public static Color Transparent => new Color(0);
        public static Color Black => new Color(0, 0, 0);
        public static Color White => new Color(255, 255, 255);
        public static Color Red => new Color(255, 0, 0);
        public static Color Green => new Color(0, 255, 0);
        public static Color Blue => new Color(0, 0, 255);
        public static Color Gray => new Color(136, 136, 136);
        public static Color DarkGray => new Color(68, 68, 68);
        public static Color LightGray => new Color(204, 204, 204);
        public static Color Yellow => new Color(255, 255, 0);

        /// <summary>"#RRGGBB" or "#AARRGGBB"; any other text (a hidden token, say) is taken as it is and gives black.</summary>
        public static Color ParseColor(string colorString)
        {
            var hex = colorString?.Trim().TrimStart('#');
            if (colorString != null && colorString.Trim().StartsWith("#") && (hex.Length == 6 || hex.Length == 8)
                && uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint v))
                return new Color((int)(hex.Length == 6 ? v | 0xFF000000 : v));
            return Black;
        }

        public static implicit operator int(Color c) => c.ToArgb();
        public override string ToString() => "#" + ToArgb().ToString("X8");
    }

    /// <summary>An image of a size, with the file it was decoded from if any.</summary>
    public class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int width, int height, string sourcePath = null) { Width = width; Height = height; SourcePath = sourcePath; }

        public int Width { get; }
        public int Height { get; }
        internal string SourcePath { get; }

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(dstWidth, dstHeight, src.SourcePath);
        /// <summary>The part of source turned by m's rotation; a quarter turn swaps the sides.</summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter) =>
            m != null && m.Degrees % 180 != 0 ? new Bitmap(height, width, source.SourcePath) : new Bitmap(width, height, source.SourcePath);

        /// <summary>Writes the source file's bytes; a bitmap with no file (a drawn one) is written as a blank PNG of its size.</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            if (SourcePath != null && File.Exists(SourcePath))
            {
                using var f = File.OpenRead(SourcePath);
                f.CopyTo(stream);
            }
            else ImageFiles.WriteBlankPng(stream, Math.Max(1, Width), Math.Max(1, Height));
            return true;
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            CompressFormat(string name) { Name = name; }
            public string Name { get; }
            public static readonly CompressFormat Jpeg = new CompressFormat("JPEG");
            public static readonly CompressFormat Png = new CompressFormat("PNG");
            public static readonly CompressFormat Webp = new CompressFormat("WEBP");
        }

        public sealed class Config : Java.Lang.Object
        {
            public static readonly Config Argb8888 = new Config();
            public static readonly Config Rgb565 = new Config();
        }
    }

    /// <summary>Reads the size from a PNG or JPEG header; the pixels are never decoded.</summary>
    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds;
            public int InSampleSize = 1;
            public Bitmap.Config InPreferredConfig;
            public int OutWidth;
            public int OutHeight;
        }

        public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);
        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            if (!File.Exists(pathName)) return null;
            using var s = File.OpenRead(pathName);
            return Decode(s, opts, pathName);
        }
        public static Bitmap DecodeStream(Stream stream) => Decode(stream, null, (stream as FileStream)?.Name);
        public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts) => Decode(stream, opts, (stream as FileStream)?.Name);

        static Bitmap Decode(Stream s, Options opts, string path)
        {
            var size = ImageFiles.ReadSize(s);
            int sample = Math.Max(1, opts?.InSampleSize ?? 1);
            int w = size?.Width / sample ?? -1, h = size?.Height / sample ?? -1;
            if (opts != null) { opts.OutWidth = w; opts.OutHeight = h; }
            return size == null || opts?.InJustDecodeBounds == true ? null : new Bitmap(w, h, path);
        }
    }

    /// <summary>Keeps only the rotation.</summary>
    public class Matrix : Java.Lang.Object
    {
        internal float Degrees { get; private set; }
        public bool PostRotate(float degrees) { Degrees = (Degrees + degrees) % 360; return true; }
    }

    public class Rect : Java.Lang.Object
    {
        public int Left, Top, Right, Bottom;
    }

    public class RectF : Java.Lang.Object
    {
        public float Left, Top, Right, Bottom;
        public RectF() { }
        public RectF(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public float Width() => Right - Left;
        public float Height() => Bottom - Top;
    }

    public class Shader : Java.Lang.Object { }

    public class Paint : Java.Lang.Object
    {
        public Color Color { get; set; }
        public bool AntiAlias { get; set; }
        public float StrokeWidth { get; set; }
        public float TextSize { get; set; }
        public Shader Shader { get; private set; }
        public void SetStyle(Style style) { }
        public Shader SetShader(Shader shader) => Shader = shader;

        public sealed class Style : Java.Lang.Object
        {
            public static readonly Style Fill = new Style();
            public static readonly Style Stroke = new Style();
            public static readonly Style FillAndStroke = new Style();
        }
    }

    /// <summary>Nothing is drawn here.</summary>
    public class Canvas : Java.Lang.Object
    {
        public Canvas() { }
        public Canvas(Bitmap bitmap) { }
        public void DrawArc(RectF oval, float startAngle, float sweepAngle, bool useCenter, Paint paint) { }
        public void DrawCircle(float cx, float cy, float radius, Paint paint) { }
        public void DrawColor(Color color) { }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
    }
}

namespace Android.Animation
{
    public abstract class Animator : Java.Lang.Object
    {
        public abstract void Start();
        public virtual void Cancel() { }
    }

    /// <summary>Runs at once: Start posts one Update per given value to the UI queue, in order.</summary>
    public class ValueAnimator : Animator
    {
        int[] values = Array.Empty<int>();

        public event EventHandler<AnimatorUpdateEventArgs> Update;
        public Java.Lang.Object AnimatedValue { get; private set; }

        public static ValueAnimator OfInt(params int[] values) => new ValueAnimator { values = values };
        public ValueAnimator SetDuration(long duration) => this;

        public override void Start()
        {
            foreach (var v in values)
                Device.Post(() =>
                {
                    AnimatedValue = v;
                    Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
                });
        }

        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; }
            public ValueAnimator Animation { get; }
        }
    }
}

namespace StandIn
{
    /// <summary>Image headers and a minimal PNG writer.</summary>
    static class ImageFiles
    {
        public static (int Width, int Height)? ReadSize(Stream s)
        {
            if (!s.CanSeek)
            {
                var copy = new MemoryStream();
                s.CopyTo(copy);
                copy.Position = 0;
                s = copy;
            }
            var head = new byte[24];
            if (s.Read(head, 0, 24) < 24) return null;
            if (head[0] == 0x89 && head[1] == 'P' && head[2] == 'N' && head[3] == 'G') return (BigEndian(head, 16), BigEndian(head, 20));
            if (head[0] != 0xFF || head[1] != 0xD8) return null;
            s.Position = 2;
            var r = new BinaryReader(s);
            while (s.Position < s.Length - 4)
            {
                if (r.ReadByte() != 0xFF) continue;
                int marker = r.ReadByte();
                if (marker == 0xFF || marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) continue;
                int len = r.ReadByte() << 8 | r.ReadByte();
                bool frame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                if (frame)
                {
                    r.ReadByte();
                    int h = r.ReadByte() << 8 | r.ReadByte();
                    int w = r.ReadByte() << 8 | r.ReadByte();
                    return (w, h);
                }
                s.Position += len - 2;
            }
            return null;
        }

        /// <summary>A white 8-bit greyscale PNG.</summary>
        public static void WriteBlankPng(Stream output, int width, int height)
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                var row = new byte[width + 1];
                Array.Fill(row, (byte)255, 1, width);
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            output.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
            var ihdr = new byte[13];
            PutBigEndian(ihdr, 0, width);
            PutBigEndian(ihdr, 4, height);
            ihdr[8] = 8;
            Chunk(output, "IHDR", ihdr);
            Chunk(output, "IDAT", raw.ToArray());
            Chunk(output, "IEND", Array.Empty<byte>());
        }

        static void Chunk(Stream output, string type, byte[] data)
        {
            var buf = new byte[data.Length + 12];
            PutBigEndian(buf, 0, data.Length);
            for (int i = 0; i < 4; i++) buf[4 + i] = (byte)type[i];
            data.CopyTo(buf, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < data.Length + 8; i++)
            {
                crc ^= buf[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            PutBigEndian(buf, data.Length + 8, (int)~crc);
            output.Write(buf);
        }

        static int BigEndian(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
        static void PutBigEndian(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }
    }
}
