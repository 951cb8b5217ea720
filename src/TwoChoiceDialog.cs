using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;

//dialog di informazioni per OK o ANNULLA
class TwoChoiceDialog : DialogFragment
{
    #region "Component/Objects"

    /// <summary>
    /// The two delegate types share a signature; keeping them separate stops a handler for one
    /// button being assigned to the other by mistake.
    /// </summary>
    public delegate void FirstChoiceHandler();
    public delegate void SecondChoiceHandler();
    public FirstChoiceHandler FirstChosen;
    public SecondChoiceHandler SecondChosen;
    private Activity context;
    View view;
    string testo;
    Button btnConferma;
    Button btnAnnulla;
    #endregion



    /// <summary>
    /// OK/cancel dialog: FirstChosen fires for btnConferma, SecondChosen for btnAnnulla, each only
    /// if set.
    /// </summary>
    public TwoChoiceDialog(Activity activity, string testo)
    {
        context = activity;
        this.testo = testo;
    }


    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        view = inflater.Inflate(Resource.Layout.dialog_info4, container, true);

        view.FindViewById<TextView>(Resource.Id.textviewInformazioni).Text = testo;
        view.FindViewById<TextView>(Resource.Id.lblTitolo).Text = ViewHelper.Localize(StringResources.Lookup(12489));
        btnConferma = view.FindViewById<Button>(Resource.Id.btnConferma);
        btnConferma.Text = ViewHelper.Localize(StringResources.Lookup(12628));
        btnAnnulla = view.FindViewById<Button>(Resource.Id.btnAnnulla);
        btnAnnulla.Text = ViewHelper.Localize(StringResources.Lookup(12687));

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
        btnAnnulla.Click += Dismiss_Click_Secondary;
        return view;
    }

    public override void OnResume()
    {
        base.OnResume();
    }

    /// <summary>
    /// Both buttons are unhooked whichever is pressed, so a quick tap on the other button cannot
    /// fire a second choice.
    /// </summary>
    private void Dismiss_Click(object sender, EventArgs e)
    {

        if (FirstChosen != null)
            FirstChosen.Invoke();

        btnConferma.Click -= Dismiss_Click;
        btnAnnulla.Click -= Dismiss_Click_Secondary;
       
        Dismiss();
    }

    /// <summary>
    /// Same order as Dismiss_Click: callback first, then unhook, then close.
    /// </summary>
    private void Dismiss_Click_Secondary(object sender, EventArgs e)
    {

        if (SecondChosen != null)
            SecondChosen.Invoke();

        btnConferma.Click -= Dismiss_Click;
        btnAnnulla.Click -= Dismiss_Click_Secondary;
        Dismiss();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // Both buttons are only set in OnCreateView, so there is nothing to unhook before the
        // view exists.
        if (disposing && view != null)
        {
            btnConferma.Click -= Dismiss_Click;
            btnAnnulla.Click -= Dismiss_Click_Secondary;
        }
    }
}
