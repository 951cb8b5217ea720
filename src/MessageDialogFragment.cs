/*
 * Non-cancelable dialog that shows a caller-supplied title and scrollable message and reports
 * activityCode through ActivityReporter unless skipReport is set. Close reports and dismisses
 * without asking for a note. OK reports, then requires a note and submits it through
 * DataSubmitter. Both buttons raise OnConfirmed before dismissing. When a report fails, the error
 * is shown through RunOnUiThread and the dialog stays open. The note editor can be replaced with a
 * SelectionDialog pick or extended with text returned by the activity started from the Speak
 * button.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text.Method;
using Android.Views;
using Android.Widget;

/// <summary>
/// Messaggio con conferma e nota facoltativa
/// </summary>
internal class MessageDialogFragment : DialogFragment
{
    private Activity activity;
    private View layout;
    private Button btnClose;
    private Button btnOK;
    private Button btnList;
    private Button btnSpeak;

    /// <summary>
    /// Passed to ActivityReporter.Report together with the time of the click.
    /// </summary>
    private int activityCode;
    /// <summary>
    /// When true, neither button reports the activity code before continuing; OK sets it once the
    /// code is reported.
    /// </summary>
    private bool skipReport;

    public delegate void ConfirmCallback();
    public ConfirmCallback OnConfirmed;

    /// <summary>
    /// Set only by the constructor and copied into the views in OnCreateView.
    /// </summary>
    private string titleText = "";
    private string messageText = "";

    private readonly int VoiceRequestCode = 10;

    /// <summary>
    /// noReport initializes skipReport; pass true when this dialog must not report the code.
    /// </summary>
    public MessageDialogFragment(Activity context, int code, string title, string message, bool noReport)
    {
        activity = context;
        activityCode = code;
        titleText = title;
        messageText = message;
        skipReport = noReport;
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        layout = inflater.Inflate(Resource.Layout.SWMessaggio, container, true);

        btnClose = layout.FindViewById<Button>(Resource.Id.SWRapportino_Btn_L);
        btnOK = layout.FindViewById<Button>(Resource.Id.SWRapportino_Btn_R);
        btnList = layout.FindViewById<Button>(Resource.Id.SWRapportino_Btn_List);
        btnSpeak = layout.FindViewById<Button>(Resource.Id.SWRapportino_Btn_Speak);

        btnClose.Click += BtnClose_Click;
        btnOK.Click += BtnOK_Click;
        btnList.Click += BtnList_Click;
        btnSpeak.Click += BtnSpeak_Click;

        btnList.Visibility = (FeatureFlags.LinkRecords.Count > 0 ? ViewStates.Visible : ViewStates.Gone);

        // Title and message come from the constructor. No captions are set, so the buttons keep
        // the layout's own text.
        layout.FindViewById<TextView>(Resource.Id.SWRapportino_TitText).Text = titleText;

        TextView txtMessaggio = layout.FindViewById<TextView>(Resource.Id.SWRapportino_TxtMessaggio);
        txtMessaggio.Text = messageText;
        // ScrollingMovementMethod lets a long message scroll inside its TextView.
        txtMessaggio.MovementMethod = new ScrollingMovementMethod();

        // Wide screens get a fixed 1000-pixel width and 90% of the height, so 1280x800 gives
        // 1000x720. Narrower screens keep a 40-pixel width margin and an 80-pixel height margin,
        // so 720x1280 gives 680x1200.
        if (AppState.screenWidth > 1024)
        {
            Dialog.Window.SetLayout(1000, (int)(AppState.screenHeight * 0.9));
        }
        else
        {
            Dialog.Window.SetLayout(AppState.screenWidth - 40, AppState.screenHeight - 80);
        }

        Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
        SetStyle(DialogFragmentStyle.NoFrame, 3);
        // Back presses and outside taps cannot close it; within this class, only Close and a
        // completed OK call Dismiss.
        Dialog.SetCancelable(false);
        // The fragment later sets its own flag on the dialog, so that flag is cleared too.
        Cancelable = false;
        Dialog.SetCanceledOnTouchOutside(false);

        return layout;
    }

    public override void OnResume()
    {
        base.OnResume();
    }

    private void BtnClose_Click(object sender, EventArgs e)
    {
        // Close does not set skipReport, but after a successful report it dismisses at once, so
        // the dialog sends no second report.
        if (!skipReport)
        {
            ActivityReporter reporter = new ActivityReporter();

            if (!reporter.Report(activityCode, DateTime.Now))
            {
                // The error is posted through RunOnUiThread, and returning keeps the dialog open
                // so the user can retry.
                activity.RunOnUiThread(() => Dialogs.ShowLastError(activity));
                return;
            }
        }

        this.OnConfirmed?.Invoke();

        Dismiss();
    }

    /// <summary>
    /// The report is sent first, before the note is checked. If it succeeds but the note is then
    /// empty or fails to submit, the activity code has already been reported, so a second OK or a
    /// Close does not report it again.
    /// </summary>
    private void BtnOK_Click(object sender, EventArgs e)
    {
        if (!skipReport)
        {
            ActivityReporter reporter = new ActivityReporter();

            if (!reporter.Report(activityCode, DateTime.Now))
            {
                activity.RunOnUiThread(() => Dialogs.ShowLastError(activity));
                return;
            }

            skipReport = true;
        }

        EditText txtNota = layout.FindViewById<EditText>(Resource.Id.SWRapportino_Etx);

        if (!TextParser.HasText(txtNota.Text))
        {
            Dialogs.ShowMessage(activity, StringResources.Lookup(3271));
            return;
        }

        DataSubmitter submitter = new DataSubmitter();

        // DataSubmitter falls back to writing a file, so this fails only when that write fails.
        if (!submitter.Submit(activity, txtNota.Text))
        {
            Dialogs.ShowLastError(activity);
            return;
        }

        // Reached only after the report (when required) and the note submission have both
        // succeeded.
        this.OnConfirmed?.Invoke();

        Dismiss();
    }

    private void BtnList_Click(object sender, EventArgs e)
    {
        new SelectionDialog(activity)
        {
            // The picked item replaces the whole note through ChangeText.
            ItemSelected = ChangeText
        }.Show(FragmentManager, StringResources.Lookup(3285));
    }

    private void ChangeText(string txt)
    {
        EditText txtNota = layout.FindViewById<EditText>(Resource.Id.SWRapportino_Etx);
        txtNota.Text = txt;
    }

    private void BtnSpeak_Click(object sender, EventArgs e)
    {
        Intent ISpeech = new Intent(StringResources.Lookup(3435));
        ISpeech.PutExtra(StringResources.Lookup(3755), StringResources.Lookup(3815));
        ISpeech.PutExtra(StringResources.Lookup(3709), ViewHelper.Translate(StringResources.Lookup(3737)));
        ISpeech.PutExtra(StringResources.Lookup(3821), 1500);
        ISpeech.PutExtra(StringResources.Lookup(3611), 1500);
        ISpeech.PutExtra(StringResources.Lookup(3482), 15000);
        ISpeech.PutExtra(StringResources.Lookup(3891), 1);
        ISpeech.PutExtra(StringResources.Lookup(3948), Java.Util.Locale.Default);

        // A failure to start the activity is swallowed without any feedback.
        try
        {
            StartActivityForResult(ISpeech, VoiceRequestCode);
        }
        catch (Exception)
        {
        }
    }

    public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
    {
        base.OnActivityResult(requestCode, resultCode, data);

        EditText txtNota = layout.FindViewById<EditText>(Resource.Id.SWRapportino_Etx);

        // Only a Result.Ok for VoiceRequestCode is used, and the first returned entry is appended
        // to the note.
        if (requestCode == VoiceRequestCode && resultCode == Result.Ok)
        {
            IList<string> matches = data.GetStringArrayListExtra(StringResources.Lookup(1048));

            if (matches.Count != 0)
            {
                txtNota.Text += matches[0];
            }
        }
    }

    /// <summary>
    /// Unhooks the Close, OK and List handlers attached in OnCreateView, if it ran.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);

        // layout is assigned in the same OnCreateView call as the button fields, so checking it
        // guards them.
        if (disposing && layout != null)
        {
            btnClose.Click -= BtnClose_Click;
            btnOK.Click -= BtnOK_Click;
            btnList.Click -= BtnList_Click;
        }
    }
}
