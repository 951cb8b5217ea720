using System;
using System.Collections.Generic;
using System.IO;
using Android.Graphics;
using SelneRex.Structs;

internal static partial class Dialogs
{
    /// <summary>
    /// A packed payload. Newer requests carry it as bytes; older ones, made for the web service,
    /// as Base64 text.
    /// </summary>
    public struct Packed
    {
        private readonly byte[] bytes;

        public Packed(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public static implicit operator byte[](Packed packed) { return packed.bytes ?? new byte[0]; }
        public static implicit operator string(Packed packed) { return Convert.ToBase64String(packed); }
    }

    public static Packed ay(List<Immagine> images) { return new Packed(SerializeImages(images)); }

    /// <summary>
    /// The picture as JPEG bytes.
    /// </summary>
    public static byte[] ah(Bitmap image)
    {
        MemoryStream stream = new MemoryStream();
        image.Compress(Bitmap.CompressFormat.Jpeg, 90, stream);
        return stream.ToArray();
    }
}
