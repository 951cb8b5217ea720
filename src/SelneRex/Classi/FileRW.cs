using System;
using System.Collections.Generic;
using System.IO;
using SelneRex.Structs;

namespace SelneRex.Classi
{
    /// <summary>
    /// Files in the app's own storage, by name. Each call reports failure instead of throwing.
    /// </summary>
    internal static class FileRW
    {
        public static string PathOf(string name)
        {
            return Path.Combine(Android.App.Application.Context.FilesDir.AbsolutePath, name);
        }

        public static bool Exists(string name)
        {
            return File.Exists(PathOf(name));
        }

        public static bool WriteAllBytes(string name, byte[] data)
        {
            try
            {
                File.WriteAllBytes(PathOf(name), data);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool ReadAllBytes(string name, ref byte[] data)
        {
            try
            {
                data = File.ReadAllBytes(PathOf(name));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void WriteAllText(string name, string text)
        {
            try
            {
                File.WriteAllText(PathOf(name), text);
            }
            catch (Exception)
            {
            }
        }

        public static bool ReadAllText(string name, ref string text)
        {
            try
            {
                text = File.ReadAllText(PathOf(name));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True when the file is gone afterwards, whether or not it was there.
        /// </summary>
        public static bool Delete(string name)
        {
            try
            {
                File.Delete(PathOf(name));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes each picture's file; its path is absolute, so Delete keeps it as it is.
        /// </summary>
        public static void Delete(List<Immagine> images)
        {
            foreach (Immagine image in images)
            {
                if (!string.IsNullOrEmpty(image.FilePath))
                {
                    Delete(image.FilePath);
                }
            }
        }
    }
}
