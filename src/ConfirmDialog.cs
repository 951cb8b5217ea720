using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;

//dialog di informazioni con conferma
class ConfirmDialog : DialogFragment
{
    #region "Component/Objects"

    public delegate void ActionHandler();
    public ActionHandler Confirmed;
    private Activity context;
    View view;
    string testo;
    Button btnConferma;
    #endregion



    /// <summary>
    /// Confirmation notice with one button; Confirmed, if set, runs when that button is pressed.
    /// </summary>
    public ConfirmDialog(Activity activity, string testo)
    {
        context = activity;
        this.testo = testo;
    }


    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        view = inflater.Inflate(Resource.Layout.dialog_info5, container, true);
        view.FindViewById<TextView>(Resource.Id.lblTitolo).Text = ViewHelper.Localize(StringResources.Lookup(12328));
        btnConferma = view.FindViewById<Button>(Resource.Id.btnAvanti);
        btnConferma.Text = ViewHelper.Localize(StringResources.Lookup(12346));
        view.FindViewById<TextView>(Resource.Id.textviewInformazioni).Text = testo;
        //You can control your dialog fragment while clicking ouside
        Dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        //setta sfondo trasparete
        Dialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));

        // default false
        Dialog.SetCancelable(false);
        // The fragment later sets its own flag on the dialog, so that flag is cleared too.
        Cancelable = false;

        //You can control your dialog fragment while clicking ouside
        Dialog.SetCanceledOnTouchOutside(false);

        // Called after the dialog already exists, so the style set here does not restyle the
        // current window.
        SetStyle(DialogFragmentStyle.NoFrame, 3);

        btnConferma.Click += Dismiss_Click;
        return view;
    }

    public override void OnResume()
    {
        base.OnResume();
    }

    /// <summary>
    /// Confirmed runs before the handler is unhooked, so a throwing callback leaves the button live
    /// and the dialog open.
    /// </summary>
    private void Dismiss_Click(object sender, EventArgs e)
    {

        if (Confirmed != null)
            Confirmed.Invoke();

        btnConferma.Click -= Dismiss_Click;
        Dismiss();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // btnConferma is only set in OnCreateView, so there is nothing to unhook before the view
        // exists.
        if (disposing && view != null)
            btnConferma.Click -= Dismiss_Click;
    }
}
