// Stand-in for the Android host (Mono.Android API): Android.Views (+ .InputMethods), plain views that keep their state and raise their events (no rendering).
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using StandIn;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper(Context baseContext, int themeResId) : base(baseContext) { Theme = themeResId; }
        internal int Theme { get; }
    }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }

        public Context Context { get; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Clickable { get; set; }
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public ViewGroup Parent { get; internal set; }
        /// <summary>Never null: wrap_content until a layout or a parent sets it.</summary>
        public ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        internal Color? BackgroundColor { get; private set; }
        internal int BackgroundResource { get; private set; }

        public event EventHandler Click;

        public void SetBackgroundColor(Color color) => BackgroundColor = color;
        public void SetBackgroundResource(int resid) => BackgroundResource = resid;
        public void SetBackgroundDrawable(Drawable d) { }
        public void Invalidate() { }
        /// <summary>No view is shown in a window of the screen here, so none has a window token.</summary>
        public Android.OS.IBinder WindowToken => null;

        /// <summary>A tap: raises Click with this view as sender.</summary>
        public virtual bool PerformClick()
        {
            if (Click == null) return false;
            Click(this, EventArgs.Empty);
            return true;
        }

        /// <summary>Depth-first over this view and its children; the same instance each time.</summary>
        public T FindViewById<T>(int id) where T : View
        {
            var v = FindViewById(id);
            return v == null ? null : v as T
                ?? throw new InvalidCastException("View " + (Res.IdName(id) ?? id.ToString()) + " is a " + v.GetType().Name + ", not a " + typeof(T).Name);
        }
        public View FindViewById(int id) => id == 0 ? null : Find(id);
        internal virtual View Find(int id) => Id == id ? this : null;

        protected virtual void OnDraw(Canvas canvas) { }
        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnDetachedFromWindow() { }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context) { }

        public int ChildCount => Children.Count;
        public View GetChildAt(int index) => index >= 0 && index < Children.Count ? Children[index] : null;

        public void AddView(View child) => AddView(child, -1);
        public void AddView(View child, LayoutParams layoutParams)
        {
            child.LayoutParameters = layoutParams;
            AddView(child, -1);
        }
        public void AddView(View child, int index)
        {
            if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.Parent = this;
            child.LayoutParameters = AdoptParams(child.LayoutParameters);
            Children.Insert(index < 0 || index > Children.Count ? Children.Count : index, child);
        }
        public void RemoveView(View child)
        {
            if (Children.Remove(child)) child.Parent = null;
        }
        public void RemoveViewAt(int index) => RemoveView(Children[index]);

        /// <summary>The layout parameters a child gets in this kind of group.</summary>
        internal virtual LayoutParams AdoptParams(LayoutParams p) => p;

        internal override View Find(int id)
        {
            if (Id == id) return this;
            foreach (var c in Children)
                if (c.Find(id) is View v) return v;
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;
            public int Width;
            public int Height;

            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public int LeftMargin;
            public int TopMargin;
            public int RightMargin;
            public int BottomMargin;

            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m) SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
            }
            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        internal LayoutInflater(Context context) { Context = context; }

        public Context Context { get; }
        public static LayoutInflater From(Context context) => context is Activity a ? a.LayoutInflater : new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        /// <summary>Builds the views of Resources/layout/NAME.xml; attached to root, it returns root, as Android does.</summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => Layouts.Inflate(Context, resource, root, attachToRoot);
    }

    public class Window : Java.Lang.Object
    {
        public void SetLayout(int width, int height) { }
        public void SetBackgroundDrawable(Drawable drawable) { }
        /// <summary>The window's top view; nothing is drawn, so it is in no window of the screen.</summary>
        public View DecorView { get; } = new View(null);
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }

    /// <summary>The input method service. No soft keyboard is shown here, so there is none to hide.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => false;
    }
}
