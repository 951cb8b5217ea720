using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;

/// <summary>
/// Information dialog with a caller-supplied title and body; Confirmed, if set, runs before the
/// dialog closes.
/// </summary>
internal class MessageDialog : DialogFragment
{
    #region "Component/Objects"

    public delegate void ConfirmHandler();
    public ConfirmHandler Confirmed;
    private Activity context;
    View view;
    Button btnConferma;
    string titolo = "";
    string messaggio = "";
    #endregion



    public MessageDialog(Activity activity, string titolo, string messaggio)
    {
        context = activity;
        this.titolo = titolo;
        this.messaggio = messaggio;
    }


    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        view = inflater.Inflate(Resource.Layout.dialog_info, container, true);
        // Scrolling lets a long message be read inside the fixed-size window set in OnResume.
        view.FindViewById<TextView>(Resource.Id.txtInformazione).MovementMethod = new Android.Text.Method.ScrollingMovementMethod();
        view.FindViewById<TextView>(Resource.Id.lblTitolo).Text = titolo;
        view.FindViewById<TextView>(Resource.Id.txtInformazione).Text = messaggio;
        btnConferma = view.FindViewById<Button>(Resource.Id.btnDismiss);
        btnConferma.Click += Dismiss_Click;
        return view;
    }

    public override void OnResume()
    {
        // Up to 1024 px wide the dialog fills the screen minus margins; wider screens get a 1000
        // px wide, 90% high window.
        if (AppState.screenWidth <= 1024)
        {
            //smart            
            Dialog.Window.SetLayout(AppState.screenWidth - 40, AppState.screenHeight - 80);
        }
        else
        {
            //tablet
            Dialog.Window.SetLayout(1000, (int)(AppState.screenHeight * 0.9));
        }

        //setta sfondo trasparete
        Dialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));

        // Called after the dialog already exists, so the style set here does not restyle the
        // current window.
        SetStyle(DialogFragmentStyle.NoFrame, 3);

        // default false
        Dialog.SetCancelable(false);
        // The fragment later sets its own flag on the dialog, so that flag is cleared too.
        Cancelable = false;

        //You can control your dialog fragment while clicking ouside
        Dialog.SetCanceledOnTouchOutside(false);

        base.OnResume();

    }

    private void Dismiss_Click(object sender, EventArgs e)
    {
        if(Confirmed != null)
            Confirmed.Invoke();

        // Confirmed runs first, so a handler that throws leaves the dialog open.
        Dismiss();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // Unhooks the button only when disposing managed state; btnConferma is set in
        // OnCreateView, so there is nothing to unhook before the view is created.
        if (disposing && view != null)
            btnConferma.Click -= Dismiss_Click;
    }
}
