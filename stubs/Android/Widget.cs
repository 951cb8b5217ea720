// Stand-in for the Android host (Mono.Android API): Android.Widget, text, buttons, images, layouts, list and spinner rows from adapters, toasts.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using StandIn;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public enum ToastLength { Short = 0, Long = 1 }

    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context) { }

        public string Text { get => text; set => text = value ?? ""; }
        public string Hint { get; set; }
        public IMovementMethod MovementMethod { get; set; }
        internal Color? TextColor { get; private set; }

        public void Append(string more) => Text += more;
        public void SetTextColor(Color color) => TextColor = color;
        public void SetTextSize(ComplexUnitType unit, float size) { }
        public void SetTextIsSelectable(bool selectable) { }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context) { }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context) { }
    }

    public class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, IAttributeSet attrs) : base(context) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>Setting a new value raises CheckedChange, as on Android.</summary>
        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                Changed();
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public virtual void Toggle() => Checked = !Checked;

        /// <summary>A tap toggles the button, then raises Click.</summary>
        public override bool PerformClick()
        {
            Toggle();
            base.PerformClick();
            return true;
        }

        internal virtual void Changed() { }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context) { }
    }

    /// <summary>Checking a radio button unchecks the others of its RadioGroup; a tap never unchecks it.</summary>
    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context) { }

        public override void Toggle()
        {
            if (!Checked) Checked = true;
        }

        internal override void Changed()
        {
            if (!Checked || !(Parent is RadioGroup group)) return;
            foreach (var other in group.Children)
                if (other != this && other is RadioButton r) r.Checked = false;
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context) { }

        internal int ImageResource { get; private set; }
        internal Bitmap Bitmap { get; private set; }

        public void SetImageResource(int resId) { ImageResource = resId; Bitmap = null; }
        public void SetImageBitmap(Bitmap bm) { Bitmap = bm; ImageResource = 0; }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context) { }
        public int Progress { get; set; }
        public int Max { get; set; } = 100;
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context) { }

        public Orientation Orientation { get; set; }

        internal override ViewGroup.LayoutParams AdoptParams(ViewGroup.LayoutParams p) => p as LayoutParams ?? new LayoutParams(p);

        public new class LayoutParams : MarginLayoutParams
        {
            public float Weight;

            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
        }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context) { }

        public void Check(int id) { if (FindViewById(id) is RadioButton r) r.Checked = true; }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context) { }
    }

    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        int ViewTypeCount { get; }
        int GetItemViewType(int position);
    }
    public interface IListAdapter : IAdapter { }
    public interface ISpinnerAdapter : IAdapter { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        internal readonly List<AdapterView> Observers = new List<AdapterView>();

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual int ViewTypeCount => 1;
        public virtual int GetItemViewType(int position) => 0;
        public bool IsEmpty => Count == 0;

        /// <summary>The lists showing this adapter rebuild their rows at the next look.</summary>
        public void NotifyDataSetChanged() { foreach (var o in Observers) o.RowsDirty = true; }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.Wrap(this[position]);
    }

    /// <summary>Rows are TextViews showing each item's text.</summary>
    public class ArrayAdapter<T> : BaseAdapter<T>
    {
        readonly Context context;
        readonly List<T> items;

        public ArrayAdapter(Context context, int textViewResourceId) : this(context, textViewResourceId, new List<T>()) { }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : this(context, textViewResourceId, (IList<T>)objects) { }
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
        {
            this.context = context;
            items = new List<T>(objects);
        }

        public override int Count => items.Count;
        public override T this[int position] => items[position];
        public override long GetItemId(int position) => position;
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView as TextView ?? new TextView(context);
            view.Text = items[position]?.ToString();
            return view;
        }
        public void SetDropDownViewResource(int resource) { }
        public void Add(T item) { items.Add(item); NotifyDataSetChanged(); }
        public void Clear() { items.Clear(); NotifyDataSetChanged(); }
    }

    /// <summary>A view whose rows come from an adapter: GetView(i, null, this) for each row, built when looked at.</summary>
    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;
        IAdapter adapter;
        int selected = InvalidPosition;
        internal List<View> Rows = new List<View>();
        internal bool RowsDirty = true;

        protected AdapterView(Context context) : base(context) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        internal IAdapter RawAdapter
        {
            get => adapter;
            set
            {
                (adapter as BaseAdapter)?.Observers.Remove(this);
                adapter = value;
                (adapter as BaseAdapter)?.Observers.Add(this);
                RowsDirty = true;
                selected = adapter != null && adapter.Count > 0 && this is AbsSpinner ? 0 : InvalidPosition;
            }
        }

        public Java.Lang.Object SelectedItem => selected >= 0 && adapter != null && selected < adapter.Count ? adapter.GetItem(selected) : null;
        public virtual void SetSelection(int position) => selected = position;

        internal List<View> BuildRows()
        {
            int count = adapter?.Count ?? 0;
            if (!RowsDirty && Rows.Count == count) return Rows;
            var rows = new List<View>();
            for (int i = 0; i < count; i++) rows.Add(adapter.GetView(i, null, this));
            Rows = rows;
            RowsDirty = false;
            return rows;
        }

        /// <summary>The user picks row N: ItemClick on a list, ItemSelected on a spinner.</summary>
        internal void Pick(int position)
        {
            var rows = BuildRows();
            if (position < 0 || position >= rows.Count) throw new ArgumentOutOfRangeException(nameof(position), "row " + position + " of " + rows.Count);
            if (this is AbsSpinner)
            {
                selected = position;
                ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, rows[position], position, adapter.GetItemId(position)));
            }
            else ItemClick?.Invoke(this, new ItemClickEventArgs(this, rows[position], position, adapter.GetItemId(position)));
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : IAdapter
    {
        protected AdapterView(Context context) : base(context) { }
        public T Adapter { get => (T)RawAdapter; set => RawAdapter = value; }
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context) { }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context) { }
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context) : base(context) { }
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context) { }
    }

    /// <summary>Shown in the next screen dump.</summary>
    public class Toast : Java.Lang.Object
    {
        public string Text { get; set; }
        public ToastLength Duration { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { Text = text, Duration = duration };
        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.GetString(resId), duration);
        public void Show() => Device.AddToast(Text);
    }
}
