using System;
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Text.Method;



//dialog di informazioni più vecchio, ma ancora in uso
[Obsolete]
class DetailDialog : DialogFragment
{
    #region "Component/Objects"
    Activity context;
    View view;
    Button btnSI;
    string testo = "";

    #endregion

    /// <summary>
    /// Same as NoticeDialog but with its own layout and different translated title and button text.
    /// </summary>
    public DetailDialog(Activity activity, string text)
    {
        context = activity;
        testo = text;
    }

    [Obsolete]
    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        view = inflater.Inflate(Resource.Layout.dialog_info3, container, true);

        //setta sfondo trasparete
        Dialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));

        // Called after the dialog already exists, so the style set here does not restyle the
        // current window.
        SetStyle(DialogFragmentStyle.NoFrame, 3);

        // default false
        Dialog.SetCancelable(false);
        // The fragment later sets its own flag on the dialog, so that flag is cleared too.
        Cancelable = false;

        view.FindViewById<TextView>(Resource.Id.textviewInformazioni).Text = testo;
        view.FindViewById<TextView>(Resource.Id.textviewInformazioni).MovementMethod = new ScrollingMovementMethod();


        // The button keeps the btnAvanti id from the layout; only its text and field name differ.
        btnSI = view.FindViewById<Button>(Resource.Id.btnAvanti);
        btnSI.Text = ViewHelper.Localize(StringResources.Lookup(14333));
        btnSI.Click += Dismiss_Click;

        view.FindViewById<TextView>(Resource.Id.lblTitolo).Text = ViewHelper.Localize(StringResources.Lookup(14321));

        //You can control your dialog fragment while clicking ouside
        Dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        Dialog.SetCanceledOnTouchOutside(false);

        return view;
    }

    [Obsolete]
    public override void OnResume()
    {
        base.OnResume();
    }

    /// <summary>
    /// Unhooks itself before dismissing so a second tap cannot run the handler again.
    /// </summary>
    private void Dismiss_Click(object sender, EventArgs e)
    {
        btnSI.Click -= Dismiss_Click;
        Dismiss();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);

        // btnSI is only set in OnCreateView, so there is nothing to unhook before the view exists.
        if (disposing && view != null)
            btnSI.Click -= Dismiss_Click;
    }
}
