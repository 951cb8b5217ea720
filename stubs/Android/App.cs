// Stand-in for the Android host (Mono.Android API): Android.App, activities, fragments and dialogs with their lifecycle, driven by StandIn.Device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using StandIn;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public enum DialogFragmentStyle { Normal = 0, NoTitle = 1, NoFrame = 2, NoInput = 3 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    public class Application : ContextWrapper
    {
        public Application() : base(null) { }

        /// <summary>The application context of the running app.</summary>
        public static Context Context => Device.App;
    }

    public class Activity : ContextThemeWrapper
    {
        LayoutInflater inflater;
        FragmentManager fragments;

        public Activity() : base(null, 0) { }

        public Intent Intent { get; set; }
        public bool IsFinishing { get; internal set; }
        public LayoutInflater LayoutInflater => inflater ??= new LayoutInflater(this);
        public FragmentManager FragmentManager => fragments ??= new FragmentManager(this);
        public Window Window { get; } = new Window();
        public override Context ApplicationContext => Device.App;

        /// <summary>The root of the activity's views (set by SetContentView).</summary>
        internal View Content { get; private set; }
        internal (Activity Activity, Fragment Fragment, int Code) Caller;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;

        public void SetContentView(int layoutResId) => Content = LayoutInflater.Inflate(layoutResId, null);
        public void SetContentView(View view) => Content = view;
        public T FindViewById<T>(int id) where T : View => Content?.FindViewById<T>(id);
        public View FindViewById(int id) => Content?.FindViewById(id);

        /// <summary>Runs at once on the UI thread; from another thread it is queued for the UI thread.</summary>
        public void RunOnUiThread(Action action) => Device.RunOnUi(action);
        public void StartActivityForResult(Intent intent, int requestCode) => Device.StartActivity(intent, requestCode, this, null);
        public void Finish() => Device.Finish(this);

        /// <summary>Answered as a user who allows them, through the UI queue; they stay granted on this device.</summary>
        public void RequestPermissions(string[] permissions, int requestCode) => Device.Post(() =>
        {
            Device.Grant(permissions);
            OnRequestPermissionsResult(requestCode, permissions, permissions.Select(_ => Permission.Granted).ToArray());
        });

        public virtual void OnBackPressed() => Finish();
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnStart() { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnDestroy() { }
        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
    }

    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; }
        public Context Context => Activity;
        public FragmentManager FragmentManager { get; internal set; }
        public View View { get; internal set; }
        public string Tag { get; internal set; }
        public bool IsAdded { get; internal set; }
        public bool IsHidden { get; internal set; }
        public bool IsVisible => IsAdded && !IsHidden && View != null;
        public Android.Content.Res.Resources Resources => Android.Content.Res.Resources.Instance;
        internal int ContainerId;

        public void StartActivity(Intent intent) => Device.StartActivity(intent, -1, Activity, this);
        public void StartActivityForResult(Intent intent, int requestCode) => Device.StartActivity(intent, requestCode, Activity, this);
        public string GetString(int resId) => Resources.GetString(resId);

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnViewStateRestored(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        internal void Create(Activity activity, FragmentManager manager, ViewGroup container)
        {
            Activity = activity;
            FragmentManager = manager;
            IsAdded = true;
            OnCreate(null);
            View = OnCreateView(activity.LayoutInflater, container, null);
            if (View != null) OnViewCreated(View, null);
        }

        internal void Start()
        {
            OnActivityCreated(null);
            OnViewStateRestored(null);
            OnStart();
            OnResume();
        }

        internal void Destroy()
        {
            OnPause();
            OnStop();
            OnDestroyView();
            OnDestroy();
            IsAdded = false;
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal readonly Activity Owner;
        internal readonly List<Fragment> Added = new List<Fragment>();

        internal FragmentManager(Activity owner) { Owner = owner; }

        public IList<Fragment> Fragments => Added.ToList();
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Add(int containerId, Fragment f, string tag)
        {
            var container = Owner.FindViewById(containerId) as ViewGroup
                ?? throw new Java.Lang.IllegalArgumentException("No view found for id " + containerId + " (" + (Res.IdName(containerId) ?? "?") + ") for fragment " + f.GetType().Name);
            f.ContainerId = containerId;
            f.Tag = tag;
            Added.Add(f);
            f.Create(Owner, this, container);
            if (f.View != null) container.AddView(f.View);
            f.Start();
        }

        internal void Remove(Fragment f)
        {
            if (!Added.Remove(f)) return;
            f.Destroy();
            (f.View?.Parent as ViewGroup)?.RemoveView(f.View);
        }

        internal void SetHidden(Fragment f, bool hidden)
        {
            if (f.IsHidden == hidden) return;
            f.IsHidden = hidden;
            if (f.View != null) f.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            f.OnHiddenChanged(hidden);
        }
    }

    /// <summary>Queued operations, applied in order and at once by Commit.</summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> ops = new List<Action>();

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op(() => manager.Add(containerViewId, fragment, tag));
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Op(() =>
        {
            foreach (var f in manager.Added.Where(f => f.ContainerId == containerViewId).ToList()) manager.Remove(f);
            manager.Add(containerViewId, fragment, tag);
        });
        public FragmentTransaction Remove(Fragment fragment) => Op(() => manager.Remove(fragment));
        public FragmentTransaction Hide(Fragment fragment) => Op(() => manager.SetHidden(fragment, true));
        public FragmentTransaction Show(Fragment fragment) => Op(() => manager.SetHidden(fragment, false));

        public int Commit()
        {
            foreach (var op in ops) op();
            ops.Clear();
            return 0;
        }

        FragmentTransaction Op(Action op)
        {
            ops.Add(op);
            return this;
        }
    }

    /// <summary>A dialog window; while shown it is on top of the screen.</summary>
    public class Dialog : Java.Lang.Object
    {
        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        public Window Window { get; } = new Window();
        public bool IsShowing => Device.Dialogs.Contains(this);
        internal bool Cancelable = true;
        internal string Title;
        internal View Content;
        internal DialogFragment Owner;

        public void SetCancelable(bool flag) => Cancelable = flag;
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public void SetTitle(string title) => Title = title;
        public void SetContentView(View view) => Content = view;
        public virtual void Show() => Device.ShowDialog(this);
        public void Cancel() => Dismiss();
        public virtual void Dismiss()
        {
            if (Owner != null && Owner.Dialog == this && Owner.IsAdded) Owner.Dismiss();
            else Device.CloseDialog(this);
        }
    }

    public class AlertDialog : Dialog
    {
        internal string Message;
        internal readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons =
            new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();

        protected AlertDialog(Context context) : base(context) { }

        public void SetMessage(string message) => Message = message;

        /// <summary>The driver's "dialog positive|negative|neutral": the button's handler runs, then the dialog closes.</summary>
        internal void Press(int which)
        {
            Buttons[which].Handler?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;

            public Builder(Context context) { dialog = new AlertDialog(context); }

            public Builder SetTitle(string title) { dialog.Title = title; return this; }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetView(View view) { dialog.Content = view; return this; }
            public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(-1, text, handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(-2, text, handler);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(-3, text, handler);
            public AlertDialog Create() => dialog;
            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }

            Builder Button(int which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons[which] = (text, handler);
                return this;
            }
        }
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }
        public bool Cancelable { get; set; } = true;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);
        public void SetStyle(DialogFragmentStyle style, int theme) { }

        /// <summary>Creates the Dialog (with its Window) before OnCreateView, then shows the view as the dialog's content.</summary>
        public void Show(FragmentManager manager, string tag)
        {
            Activity = manager.Owner;
            FragmentManager = manager;
            Tag = tag;
            IsAdded = true;
            OnCreate(null);
            Dialog = OnCreateDialog(null);
            Dialog.Owner = this;
            Dialog.Cancelable = Cancelable;
            View = OnCreateView(Activity.LayoutInflater, null, null);
            if (View != null)
            {
                Dialog.SetContentView(View);
                OnViewCreated(View, null);
            }
            Start();
            Device.ShowDialog(Dialog);
        }

        /// <summary>Closes the dialog and ends the fragment; the fragment is not disposed.</summary>
        public void Dismiss()
        {
            if (!IsAdded) return;
            Device.CloseDialog(Dialog);
            Destroy();
        }
    }
}
