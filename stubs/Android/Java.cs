// Stand-in for the Android host (Mono.Android API): Java.Lang, Java.IO, Java.Util, Java.Interop and Org.Json, over the BCL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Java.Lang
{
    /// <summary>Base of every host object. It can also box a plain value (int, string, ...), as Tag and SelectedItem need.</summary>
    public class Object : IDisposable
    {
        internal readonly object Value;

        public Object() { }
        internal Object(object value) { Value = value; }

        internal static Object Wrap(object value) => value == null ? null : value as Object ?? new Object(value);

        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }

        public override string ToString() =>
            Value != null ? Convert.ToString(Value, CultureInfo.InvariantCulture) : GetType().FullName + "@" + GetHashCode().ToString("x");
        public override bool Equals(object obj) => Value != null && obj is Object o ? Equals(Value, o.Value) : ReferenceEquals(this, obj);
        public override int GetHashCode() => Value != null ? Value.GetHashCode() : base.GetHashCode();

        public static implicit operator Object(int value) => new Object(value);
        public static implicit operator Object(long value) => new Object(value);
        public static implicit operator Object(bool value) => new Object(value);
        public static implicit operator Object(double value) => new Object(value);
        public static implicit operator Object(float value) => new Object(value);
        public static implicit operator Object(string value) => value == null ? null : new Object(value);
        public static explicit operator int(Object o) => Convert.ToInt32(Unbox(o), CultureInfo.InvariantCulture);
        public static explicit operator long(Object o) => Convert.ToInt64(Unbox(o), CultureInfo.InvariantCulture);
        public static explicit operator bool(Object o) => Convert.ToBoolean(Unbox(o), CultureInfo.InvariantCulture);
        public static explicit operator double(Object o) => Convert.ToDouble(Unbox(o), CultureInfo.InvariantCulture);
        public static explicit operator string(Object o) => o?.ToString();

        static object Unbox(Object o) =>
            o?.Value ?? throw new InvalidCastException(o == null ? "null Java object" : "Java object " + o.GetType().Name + " holds no value");
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
    }
    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }
    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }
    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }
    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message) { }
    }

    public static class JavaSystem
    {
        /// <summary>Does not end the test process: the device marks the app as ended.</summary>
        public static void Exit(int status) => StandIn.Device.EndProcess();
    }
}

namespace Java.IO
{
    public interface ISerializable { }

    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message) { }
    }

    /// <summary>A path on this machine, with the java.io.File operations the app uses.</summary>
    public class File : Java.Lang.Object, ISerializable
    {
        public File(string path) { Path = System.IO.Path.GetFullPath(path ?? throw new ArgumentNullException(nameof(path))); }
        public File(string parent, string child) : this(parent == null ? child : System.IO.Path.Combine(parent, child)) { }
        public File(File parent, string child) : this(parent?.Path, child) { }

        public string Path { get; }
        public string AbsolutePath => Path;
        public string Name => System.IO.Path.GetFileName(Path.TrimEnd('/'));
        public bool IsFile => System.IO.File.Exists(Path);
        public bool IsDirectory => System.IO.Directory.Exists(Path);

        public bool Exists() => IsFile || IsDirectory;
        public long Length() => IsFile ? new System.IO.FileInfo(Path).Length : 0;
        public bool Mkdirs() => !Exists() && Directory(Path);
        public bool Delete()
        {
            if (IsFile) System.IO.File.Delete(Path);
            else if (IsDirectory && !System.IO.Directory.EnumerateFileSystemEntries(Path).Any()) System.IO.Directory.Delete(Path);
            else return false;
            return true;
        }
        public File[] ListFiles() =>
            IsDirectory ? System.IO.Directory.EnumerateFileSystemEntries(Path).OrderBy(p => p, StringComparer.Ordinal).Select(p => new File(p)).ToArray() : null;
        public string[] List() => ListFiles()?.Select(f => f.Name).ToArray();

        public override string ToString() => Path;
        public override bool Equals(object obj) => obj is File f && f.Path == Path;
        public override int GetHashCode() => Path.GetHashCode();

        static bool Directory(string path)
        {
            System.IO.Directory.CreateDirectory(path);
            return true;
        }
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object, Java.IO.ISerializable
    {
        public Locale(string language, string country = "") { Language = language; Country = country; }

        /// <summary>From this machine's UI culture; the invariant culture counts as English.</summary>
        public static Locale Default
        {
            get
            {
                var c = CultureInfo.CurrentUICulture;
                if (c.Name == "") return new Locale("en");
                return new Locale(c.TwoLetterISOLanguageName, c.Name.Contains('-') ? c.Name.Substring(c.Name.LastIndexOf('-') + 1) : "");
            }
        }

        public string Language { get; }
        public string Country { get; }
        public override string ToString() => Country == "" ? Language : Language + "_" + Country;
    }
}

namespace Java.Interop
{
    /// <summary>Marks a method exported to Java (e.g. a layout's onClick handler); no effect here.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute() { }
        public ExportAttribute(string name) { }
    }
}

namespace Org.Json
{
    /// <summary>Placeholder: the app imports the namespace but uses none of it.</summary>
    public class JSONObject : Java.Lang.Object { }
}
