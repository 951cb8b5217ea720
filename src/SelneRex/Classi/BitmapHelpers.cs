using System;
using Android.App;
using Android.Graphics;
using AndroidX.ExifInterface.Media;

namespace SelneRex.Classi
{
    /// <summary>
    /// Images read from files and content URIs: whole, as thumbnails, or turned upright as their
    /// EXIF orientation says. An unreadable image gives null.
    /// </summary>
    internal static class BitmapHelpers
    {
        public static Bitmap GetBitmap(Android.Net.Uri uri)
        {
            try
            {
                using (System.IO.Stream stream = Application.Context.ContentResolver.OpenInputStream(uri))
                {
                    return BitmapFactory.DecodeStream(stream);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static Bitmap GetThumbnail(Android.Net.Uri uri, int width, int height)
        {
            return GetThumbnail(uri, GetBitmap(uri), width, height);
        }

        /// <summary>
        /// The thumbnail of a bitmap already read from uri.
        /// </summary>
        public static Bitmap GetThumbnail(Android.Net.Uri uri, Bitmap bitmap, int width, int height)
        {
            return bitmap == null ? null : Bitmap.CreateScaledBitmap(bitmap, width, height, true);
        }

        public static Bitmap GetThumbnail(string path, int width, int height)
        {
            return GetThumbnail(null, BitmapFactory.DecodeFile(path), width, height);
        }

        public static Bitmap LoadAndRotateBitmap(Android.Net.Uri uri)
        {
            return uri == null ? null : LoadAndRotateBitmap(uri.Path);
        }

        public static Bitmap LoadAndRotateBitmap(string path)
        {
            Bitmap bitmap = BitmapFactory.DecodeFile(path);
            if (bitmap == null)
            {
                return null;
            }
            int degrees;
            switch (new ExifInterface(path).GetAttributeInt(ExifInterface.TagOrientation, ExifInterface.OrientationNormal))
            {
                case ExifInterface.OrientationRotate90: degrees = 90; break;
                case ExifInterface.OrientationRotate180: degrees = 180; break;
                case ExifInterface.OrientationRotate270: degrees = 270; break;
                default: return bitmap;
            }
            Matrix matrix = new Matrix();
            matrix.PostRotate(degrees);
            return Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
        }
    }
}
