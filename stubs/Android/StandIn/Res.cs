// Stand-in for the Android host (Mono.Android API): the app's resource table, read from its Resource class, Resources/values/*.xml and AndroidManifest.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace StandIn
{
    /// <summary>Resource names and numbers: Resource.Layout, .Id, .Drawable, .String, ... of the app, found by reflection.</summary>
    public static class Res
    {
        const string AndroidNs = "http://schemas.android.com/apk/res/android";
        static Dictionary<string, Dictionary<int, string>> names;
        static Dictionary<string, Dictionary<string, int>> numbers;
        static Dictionary<string, string> strings;
        static XElement manifest;

        /// <summary>Reads the Resource class of the app (or of any loaded assembly) that has nested Layout and Id classes.</summary>
        internal static void Load(Assembly app)
        {
            var candidates = new[] { app }.Concat(AppDomain.CurrentDomain.GetAssemblies()).Where(a => a != null && !a.IsDynamic);
            var resource = candidates.SelectMany(a => SafeTypes(a).Where(t => t.Name == "Resource"))
                .FirstOrDefault(t => t.GetNestedType("Layout") != null && t.GetNestedType("Id") != null);
            names = new Dictionary<string, Dictionary<int, string>>();
            numbers = new Dictionary<string, Dictionary<string, int>>();
            foreach (var kind in resource?.GetNestedTypes() ?? Type.EmptyTypes)
            {
                var fields = kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)).ToList();
                numbers[kind.Name] = fields.ToDictionary(f => f.Name, f => (int)f.GetValue(null));
                names[kind.Name] = new Dictionary<int, string>();
                foreach (var f in fields) names[kind.Name].TryAdd((int)f.GetValue(null), f.Name);
            }
            var values = Path.Combine(AppContext.BaseDirectory, "Resources", "values");
            strings = (Directory.Exists(values) ? Directory.GetFiles(values, "*.xml") : Array.Empty<string>())
                .SelectMany(f => XDocument.Load(f).Root.Elements("string"))
                .GroupBy(e => (string)e.Attribute("name")).ToDictionary(g => g.Key, g => Unescape(g.First().Value));
            manifest = new[] { Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml"), Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml") }
                .Where(File.Exists).Select(f => XDocument.Load(f).Root).FirstOrDefault();
            PackageName = (string)manifest?.Attribute("package") ?? resource?.Namespace ?? app?.GetName().Name;
        }

        /// <summary>The number of Resource.Id.NAME, or null.</summary>
        public static int? Id(string name) => Number("Id", name);
        /// <summary>The name of an id number in Resource.Id, or null.</summary>
        public static string IdName(int id) => Name("Id", id);
        public static string LayoutName(int id) => Name("Layout", id);
        public static string DrawableName(int id) => Name("Drawable", id);
        public static string StringName(int id) => Name("String", id);
        public static string StringValue(int id) => StringName(id) is string n ? String(n) : null;
        /// <summary>The value of &lt;string name="NAME"&gt;, or null.</summary>
        public static string String(string name) => strings != null && strings.TryGetValue(name, out var v) ? v : null;

        public static int? Number(string kind, string name)
        {
            Ensure();
            return numbers.TryGetValue(kind, out var m) && m.TryGetValue(name, out int v) ? v : null;
        }

        public static string Name(string kind, int id)
        {
            Ensure();
            return names.TryGetValue(kind, out var m) && m.TryGetValue(id, out var n) ? n : null;
        }

        internal static string PackageName { get; private set; }
        internal static string VersionName => (string)manifest?.Attribute(XName.Get("versionName", AndroidNs)) ?? "1.0";
        internal static int VersionCode => int.TryParse((string)manifest?.Attribute(XName.Get("versionCode", AndroidNs)), out int c) ? c : 1;

        static void Ensure()
        {
            if (names == null) Load(Assembly.GetEntryAssembly());
        }

        /// <summary>The type of this full name in the first loaded assembly that has one, or null.</summary>
        internal static Type LoadedType(string fullName) => AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName, false)).FirstOrDefault(t => t != null);

        static IEnumerable<Type> SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"");
    }
}
