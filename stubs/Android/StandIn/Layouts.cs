// Stand-in for the Android host (Mono.Android API): the layout inflater, building views from Resources/layout/NAME.xml through the app's Resource constants.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Views
{
    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message) { }
    }
}

namespace StandIn
{
    static class Layouts
    {
        const string AndroidNs = "http://schemas.android.com/apk/res/android";

        public static View Inflate(Context context, int layoutId, ViewGroup root, bool attachToRoot)
        {
            var name = Res.LayoutName(layoutId)
                ?? throw new Resources.NotFoundException("Layout #" + layoutId + " (0x" + layoutId.ToString("x") + ") is not in Resource.Layout");
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".xml");
            if (!File.Exists(file)) throw new Resources.NotFoundException("Layout " + name + ": no file " + file);
            var view = Build(context, XDocument.Load(file).Root, name);
            if (root == null || !attachToRoot) return view;
            root.AddView(view);
            return root;
        }

        static View Build(Context context, XElement e, string layout)
        {
            if (e.Name.LocalName == "include")
            {
                var included = ((string)e.Attribute("layout") ?? "").Replace("@layout/", "");
                var id = Res.Number("Layout", included) ?? throw new InflateException("Layout " + layout + ".xml: unknown layout " + included);
                var inner = Inflate(context, id, null, false);
                Apply(inner, e, layout);
                return inner;
            }
            var view = Create(ViewType(e.Name.LocalName, layout), context);
            Apply(view, e, layout);
            if (view is ViewGroup group)
                foreach (var child in e.Elements().Where(c => c.Name.LocalName != "requestFocus" && c.Name.LocalName != "tag"))
                    group.AddView(Build(context, child, layout));
            return view;
        }

        static void Apply(View view, XElement e, string layout)
        {
            foreach (var a in e.Attributes().Where(a => a.Name.NamespaceName == AndroidNs))
            {
                var v = a.Value;
                switch (a.Name.LocalName)
                {
                    case "id":
                        var idName = v.Substring(v.IndexOf('/') + 1);
                        view.Id = Res.Id(idName) ?? throw new InflateException("Layout " + layout + ".xml: unknown id " + idName + " (not in Resource.Id)");
                        break;
                    case "text" when view is TextView t: t.Text = Value(v, layout); break;
                    case "hint" when view is TextView t: t.Hint = Value(v, layout); break;
                    case "checked" when view is CompoundButton c: c.Checked = v == "true"; break;
                    case "enabled": view.Enabled = v != "false"; break;
                    case "visibility": view.Visibility = v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible; break;
                    case "orientation" when view is LinearLayout l: l.Orientation = v == "vertical" ? Orientation.Vertical : Orientation.Horizontal; break;
                    case "src" when view is ImageView i && v.StartsWith("@drawable/"):
                        i.SetImageResource(Res.Number("Drawable", v.Substring(10)) ?? throw new InflateException("Layout " + layout + ".xml: unknown drawable " + v));
                        break;
                    case "layout_width": view.LayoutParameters.Width = Size(v); break;
                    case "layout_height": view.LayoutParameters.Height = Size(v); break;
                }
            }
        }

        static string Value(string v, string layout) =>
            v.StartsWith("@string/") ? Res.String(v.Substring(8)) ?? throw new InflateException("Layout " + layout + ".xml: no string " + v.Substring(8)) : v;

        static int Size(string v) =>
            v == "match_parent" || v == "fill_parent" ? ViewGroup.LayoutParams.MatchParent
            : v == "wrap_content" ? ViewGroup.LayoutParams.WrapContent
            : int.TryParse(new string(v.TakeWhile(char.IsDigit).ToArray()), out int n) ? n : ViewGroup.LayoutParams.WrapContent;

        /// <summary>A plain name is an Android.Widget or Android.Views class, else the app's own class of no namespace; a dotted one is a .NET full type name in any loaded assembly.</summary>
        static Type ViewType(string element, string layout)
        {
            var t = (element.Contains('.') ? null : typeof(View).Assembly.GetType("Android.Widget." + element) ?? typeof(View).Assembly.GetType("Android.Views." + element))
                ?? Res.LoadedType(element);
            return t != null && typeof(View).IsAssignableFrom(t) ? t : throw new InflateException("Layout " + layout + ".xml: unknown view class <" + element + ">");
        }

        static View Create(Type t, Context context)
        {
            try
            {
                var withContext = t.GetConstructor(new[] { typeof(Context) });
                if (withContext != null) return (View)withContext.Invoke(new object[] { context });
                var withAttrs = t.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) })
                    ?? throw new InflateException(t.FullName + " has no (Context) or (Context, IAttributeSet) constructor");
                return (View)withAttrs.Invoke(new object[] { context, null });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
