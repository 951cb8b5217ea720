/*
 * Non-cancelable dialog in which the user writes a free-text report, replaces it with a
 * SelectionDialog pick, or appends text returned by the activity that the Speak button starts.
 * OnCreateView inflates the layout, wires the four buttons and stores the layout. Every handler
 * uses that layout to find the edit text, so the handlers rely on OnCreateView having run. OK
 * submits through DataSubmitter and, on success, raises OnConfirmed before dismissing. When the
 * text is empty or the submit fails, the dialog stays open and shows a message.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;

/// <summary>
/// Rapportino dei lavori
/// </summary>
internal class InputDialogFragment : DialogFragment
{
    private Activity activity;
    private View layout;
    private Button btnClose;
    private Button btnOK;
    private Button btnList;
    private Button btnSpeak;

    public delegate void ConfirmCallback();
    /// <summary>
    /// Raised after a successful submit, just before dismissal; it may be left null because it is
    /// invoked with ?..
    /// </summary>
    public ConfirmCallback OnConfirmed;

    /// <summary>
    /// Matched in OnActivityResult to recognise the result of the activity started by the Speak
    /// button.
    /// </summary>
    private readonly int VoiceRequestCode = 10;

    public InputDialogFragment(Activity context)
    {
        activity = context;
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        layout = inflater.Inflate(Resource.Layout.SWRapportino, container, true);

        btnClose = layout.FindViewById<Button>(Resource.Id.SWRapportino_Btn_L);
        btnOK = layout.FindViewById<Button>(Resource.Id.SWRapportino_Btn_R);
        btnList = layout.FindViewById<Button>(Resource.Id.SWRapportino_Btn_List);
        btnSpeak = layout.FindViewById<Button>(Resource.Id.SWRapportino_Btn_Speak);

        btnClose.Click += BtnClose_Click;
        btnOK.Click += BtnOK_Click;
        btnList.Click += BtnList_Click;
        btnSpeak.Click += BtnSpeak_Click;

        // The List button shows only when FeatureFlags.LinkRecords is non-empty.
        btnList.Visibility = (FeatureFlags.LinkRecords.Count > 0 ? ViewStates.Visible : ViewStates.Gone);

        SetLabels();

        // Wrap-content sizing and a transparent background let the inflated layout's own shape act
        // as the dialog.
        Dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
        SetStyle(DialogFragmentStyle.NoFrame, 3);
        // Back presses and outside taps cannot close it; within this class, only Close and a
        // successful OK call Dismiss.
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
        Dismiss();
    }

    private void BtnOK_Click(object sender, EventArgs e)
    {
        EditText txtRapportino = layout.FindViewById<EditText>(Resource.Id.SWRapportino_Etx);

        // Text that TextParser.HasText rejects shows a message and keeps the dialog open.
        if (!TextParser.HasText(txtRapportino.Text))
        {
            Dialogs.ShowMessage(activity, StringResources.Lookup(12762));
            return;
        }

        DataSubmitter submitter = new DataSubmitter();

        // DataSubmitter falls back to writing a file, so this returns false only when that write
        // fails after the send was skipped or failed.
        if (!submitter.Submit(activity, txtRapportino.Text))
        {
            Dialogs.ShowLastError(activity);
            return;
        }

        this.OnConfirmed?.Invoke();

        Dismiss();
    }

    private void BtnList_Click(object sender, EventArgs e)
    {
        // The picked item replaces the whole edit text through changeTextRapportino.
        new SelectionDialog(activity)
        {
            ItemSelected = changeTextRapportino
        }.Show(FragmentManager, StringResources.Lookup(12927));
    }

    private void changeTextRapportino(string txt)
    {
        EditText txtRapportino = layout.FindViewById<EditText>(Resource.Id.SWRapportino_Etx);
        txtRapportino.Text = txt;
    }

    private void BtnSpeak_Click(object sender, EventArgs e)
    {
        Intent ISpeech = new Intent(StringResources.Lookup(13008));
        ISpeech.PutExtra(StringResources.Lookup(13212), StringResources.Lookup(13248));
        ISpeech.PutExtra(StringResources.Lookup(13051), ViewHelper.Translate(StringResources.Lookup(13079)));
        // The numeric extras are passed as given under looked-up keys, and the locale extra uses
        // the device default.
        ISpeech.PutExtra(StringResources.Lookup(13150), 1500);
        ISpeech.PutExtra(StringResources.Lookup(13262), 1500);
        ISpeech.PutExtra(StringResources.Lookup(13089), 15000);
        ISpeech.PutExtra(StringResources.Lookup(3093), 1);
        ISpeech.PutExtra(StringResources.Lookup(3130), Java.Util.Locale.Default);

        // Any exception from starting the activity is swallowed, so the button then does nothing
        // visible.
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

        EditText txtRapportino = layout.FindViewById<EditText>(Resource.Id.SWRapportino_Etx);

        // Only a Result.Ok for VoiceRequestCode is used. The first returned entry is appended
        // rather than substituted, so repeated use builds up the text.
        if (requestCode == VoiceRequestCode && resultCode == Result.Ok)
        {
            IList<string> matches = data.GetStringArrayListExtra(StringResources.Lookup(3188));

            if (matches.Count != 0)
            {
                txtRapportino.Text += matches[0];
            }
        }
    }

    /// <summary>
    /// Unhooks every handler that OnCreateView attached, if it ran.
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
            btnSpeak.Click -= BtnSpeak_Click;
        }
    }

    private void SetLabels()
    {
        // All captions come from StringResources rather than from the layout.
        ViewHelper.SetText(layout, Resource.Id.SWRapportino_TitText, StringResources.Lookup(3319));
        ViewHelper.SetButtonText(layout, Resource.Id.SWRapportino_Btn_R, StringResources.Lookup(2104));
        ViewHelper.SetButtonText(layout, Resource.Id.SWRapportino_Btn_List, StringResources.Lookup(3367));
        ViewHelper.SetButtonText(layout, Resource.Id.SWRapportino_Btn_L, StringResources.Lookup(2127));
        ViewHelper.SetButtonText(layout, Resource.Id.SWRapportino_Btn_Speak, StringResources.Lookup(2118));
    }
}
