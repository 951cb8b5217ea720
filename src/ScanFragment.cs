/*
 * Two Android fragments that pick a record and hand it to a DetailFragment. ScanFragment builds
 * FlagRecord entries from FeatureFlags contacts into SubmissionList and fills a list view from it.
 * The user can then tap a row, press one of two preset buttons, or scan a barcode whose text is
 * parsed into key/value pairs and matched against the list. A matching scan stores three fields,
 * which the selected button later passes on, so that button is hidden until such a scan.
 * InputFragment shows a text field prefilled from its constructor and reports the text through its
 * submitted delegate on confirm. It can also start an external activity whose first returned
 * string is appended to the field.
 */
using System;
using ZXing.Mobile;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;

[Obsolete]
class ScanFragment
 : Fragment
{
    MainActivity context;
    View view;

    /// <summary>
    /// Filled by AddRecord from OnCreateView. The adapter is built over this same list, so a row
    /// position indexes it directly.
    /// </summary>
    List<FlagRecord> SubmissionList = new List<FlagRecord>();
    MobileBarcodeScanner Scanner;

    /// <summary>
    /// Set together only by HandleScanResult after a scan matches a record. The selected button
    /// passes them on, and it stays hidden until that happens.
    /// </summary>
    string scannedTax = "";
    string scannedFormRef = "";
    string scannedTaxOffice = "";

    [Obsolete]
    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // The cast requires the host activity to be a MainActivity. This context is used later for
        // the dialog, the adapter, the toast and RunOnUiThread.
        this.context = (MainActivity)base.Activity;
    }

    [Obsolete]
    public override void OnActivityCreated(Bundle savedInstanceState)
    {
        base.OnActivityCreated(savedInstanceState);
    }

    [Obsolete]
    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        view = inflater.Inflate(Resource.Layout.fragment_scan, container, false);

        Button BackButton = view.FindViewById<Button>(Resource.Id.exitButton);
        Button QRReaderButton = view.FindViewById<Button>(Resource.Id.btnScan);
        Button SelectedButton = view.FindViewById<Button>(Resource.Id.selectedButton);
        Button FirstButton = view.FindViewById<Button>(Resource.Id.firstGroupButton);
        Button SecondButton = view.FindViewById<Button>(Resource.Id.secondGroupButton);
        ListView lstView = view.FindViewById<ListView>(Resource.Id.lstView);
        LinearLayout SavedFormRefLayout = view.FindViewById<LinearLayout>(Resource.Id.savedFormRefLayout);
        // The saved-reference panel and the selected button start hidden. HandleScanResult shows
        // them after a matching scan.
        SavedFormRefLayout.Visibility = ViewStates.Gone;
        SelectedButton.Visibility = ViewStates.Gone;

        BackButton.Click += delegate
        {
            FragmentNavigator.Pop();
        };

        SelectedButton.Click += delegate
        {
            FragmentNavigator.ReplaceTop(new DetailFragment(scannedTax, scannedFormRef, scannedTaxOffice));
        };

        FirstButton.Click += delegate
        {
            ShowFirstGroup();
        };

        SecondButton.Click += delegate
        {
            ShowSecondGroup();
        };

        lstView.ItemClick += delegate (object sender1, AdapterView.ItemClickEventArgs e1)
        {
            // With no records there is nothing to index, so taps are ignored.
            if (SubmissionList.Count == 0)
            {
                return;
            }
            EditText EditText = view.FindViewById<EditText>(Resource.Id.formRefField);
            // A row only opens details once the text field passes HasText. Otherwise a message is shown
            // and nothing navigates.
            if (!TextParser.HasText(EditText.Text))
            {
                Dialogs.ShowMessage(context, ViewHelper.Translate(StringResources.Lookup(23948)));
                return;
            }
            // Passes the typed text, then the tapped record's Key and Code. Row order equals list
            // order because the adapter wraps SubmissionList.
            FragmentNavigator.ReplaceTop(new DetailFragment(EditText.Text, SubmissionList[e1.Position].Key, SubmissionList[e1.Position].Code));
        };

        // Collects distinct tag codes from verified contacts in first-seen order. For example,
        // tags A,B on one contact and B,C on another give A,B,C. Each code then yields at most one
        // record through AddRecord, and a code with no matching contact there adds none.
        List<string> codes = new List<string>();
        foreach (FeatureFlags.ContactRecord contact in FeatureFlags.ContactRecords)
        {
            if (!contact.IsVerifiedContact)
            {
                continue;
            }
            foreach (FeatureFlags.TagRecord tag in contact.Tags)
            {
                if (!codes.Contains(tag.Code))
                {
                    codes.Add(tag.Code);
                }
            }
        }
        foreach (string code in codes)
        {
            AddRecord(code);
        }

        lstView.Adapter = new SimpleListAdapter(context, SubmissionList);

        // Each preset button is enabled only when its stored value passes HasText.
        if (TextParser.HasText(AppState.FirstPresetReference))
        {
            FirstButton.Enabled = true;
        }
        else
        {
            FirstButton.Enabled = false;
        }

        if (TextParser.HasText(AppState.SecondPresetReference))
        {
            SecondButton.Enabled = true;
        }
        else
        {
            SecondButton.Enabled = false;
        }

        // One scanner per created view, reused by every press of the scan button.
        Scanner = new MobileBarcodeScanner();

        QRReaderButton.Click += LoadReader;
        ApplyTexts();
        return view;
    }

    void ShowFirstGroup()
    {
        // The group is searched by AppState.FirstPresetGroup. When no record has that group, the field is only
        // prefilled with AppState.FirstPresetReference instead of navigating.
        if (TextParser.HasText(AppState.FirstPresetGroup))
        {
            bool flag = false;
            string code = "";
            foreach (FlagRecord record in SubmissionList)
            {
                // record.Group holds GetGroupLabel output, an upper-cased translated label or an
                // empty string, so the preset must be in that form to match. Only the first
                // match's Code is used.
                if (record.Group == AppState.FirstPresetGroup)
                {
                    flag = true;
                    code = record.Code;
                    break;
                }
            }

            if (flag)
            {
                FragmentNavigator.ReplaceTop(new DetailFragment(AppState.FirstPresetReference, AppState.FirstPresetGroup, code));
                return;
            }
        }
        // Also reached when FirstPresetGroup fails HasText, so the field is prefilled and no
        // navigation happens.
        view.FindViewById<EditText>(Resource.Id.formRefField).Text = AppState.FirstPresetReference;
    }

    void ShowSecondGroup()
    {
        // Unlike the first group, the match uses SecondPresetGroup but navigation passes SecondPresetKey as the second
        // argument. Keep both names in step if this changes.
        if (TextParser.HasText(AppState.SecondPresetGroup))
        {
            bool flag = false;
            string code = "";
            foreach (FlagRecord record in SubmissionList)
            {
                if (record.Group == AppState.SecondPresetGroup)
                {
                    flag = true;
                    code = record.Code;
                    break;
                }
            }

            if (flag)
            {
                FragmentNavigator.ReplaceTop(new DetailFragment(AppState.SecondPresetReference, AppState.SecondPresetKey, code));
                return;
            }
        }
        // Also reached when SecondPresetGroup fails HasText.
        view.FindViewById<EditText>(Resource.Id.formRefField).Text = AppState.SecondPresetReference;
    }

    /// <summary>
    /// Adds at most one record for the code. A tag on the contact whose Email equals
    /// AppState.currentKey is preferred. Otherwise the first contact whose Email passes HasText is used.
    /// If neither matches, nothing is added.
    /// </summary>
    void AddRecord(string code)
    {
        // First pass covers only contacts whose Email equals AppState.currentKey. The first tag
        // with the same Code becomes the record and ends the method, so later contacts are not
        // searched.
        foreach (FeatureFlags.ContactRecord contact in FeatureFlags.ContactRecords)
        {
            if (contact.Email != AppState.currentKey)
            {
                continue;
            }
            foreach (FeatureFlags.TagRecord tag in contact.Tags)
            {
                if (tag.Code == code)
                {
                    // Key keeps the raw code, which row taps and scans match against. Code holds
                    // the upper-cased label shown as the office, Group the translated group label,
                    // and IsVisible copies the contact's IsPrimary.
                    FlagRecord record = new FlagRecord();
                    record.Key = tag.Code;
                    record.Code = tag.Label.ToUpper();
                    record.Group = GetGroupLabel(tag.Value);
                    record.IsVisible = contact.IsPrimary;
                    SubmissionList.Add(record);
                    return;
                }
            }
        }

        // Fallback pass: a contact whose Email passes HasText is skipped, so only contacts with no
        // text in Email are searched here.
        foreach (FeatureFlags.ContactRecord contact in FeatureFlags.ContactRecords)
        {
            if (TextParser.HasText(contact.Email))
            {
                continue;
            }
            foreach (FeatureFlags.TagRecord tag in contact.Tags)
            {
                if (tag.Code == code)
                {
                    FlagRecord record = new FlagRecord();
                    record.Key = tag.Code;
                    record.Code = tag.Label.ToUpper();
                    record.Group = GetGroupLabel(tag.Value);
                    record.IsVisible = contact.IsPrimary;
                    SubmissionList.Add(record);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Compares the value with five looked-up strings in order, and the first equal one picks the
    /// label. Any other value returns an empty string, which a preset group only matches if it is
    /// empty itself.
    /// </summary>
    string GetGroupLabel(string value)
    {
        if (value == StringResources.Lookup(24418))
        {
            return ViewHelper.Translate(StringResources.Lookup(23049)).ToUpper();
        }
        if (value == StringResources.Lookup(24537))
        {
            return ViewHelper.Translate(StringResources.Lookup(22241)).ToUpper();
        }
        if (value == StringResources.Lookup(22985))
        {
            return ViewHelper.Translate(StringResources.Lookup(22270)).ToUpper();
        }
        if (value == StringResources.Lookup(23045))
        {
            return ViewHelper.Translate(StringResources.Lookup(22336)).ToUpper();
        }
        if (value == StringResources.Lookup(23051))
        {
            return ViewHelper.Translate(StringResources.Lookup(22358)).ToUpper();
        }
        return "";
    }

    async void LoadReader(object sender, EventArgs e)
    {
        // Top and bottom texts are set again before each scan, so a changed translation shows on
        // the next scan.
        Scanner.UseCustomOverlay = false;
        Scanner.TopText = ViewHelper.Translate(StringResources.Lookup(23740));
        Scanner.BottomText = ViewHelper.Translate(StringResources.Lookup(23761));
        ZXing.Result result = await Scanner.Scan();
        HandleScanResult(result);
    }

    void HandleScanResult(ZXing.Result result)
    {
        // A null result, empty text or text without the looked-up prefix is dropped with no
        // message to the user.
        if (result == null)
        {
            return;
        }
        if (!TextParser.HasText(result.Text))
        {
            return;
        }
        if (!result.Text.StartsWith(StringResources.Lookup(22440)))
        {
            return;
        }

        string tax = "";
        string formRef = "";
        // Fields are read as alternating key;value pairs, so an odd field count is rejected. For
        // example, "p;x;k;v" splits into four fields read as (p,x) and (k,v). Because the count is
        // even, array[i + 1] is always in range. If a key repeats, the later value overwrites the
        // earlier one.
        string[] array = result.Text.Split(';');
        if (array.Length % 2 != 0)
        {
            return;
        }
        for (int i = 0; i < array.Length; i += 2)
        {
            if (array[i] == StringResources.Lookup(22470))
            {
                tax = array[i + 1];
            }
            if (array[i] == StringResources.Lookup(22472))
            {
                formRef = array[i + 1];
            }
        }

        // Both values must be present, or the scan is ignored.
        if (!TextParser.HasText(tax))
        {
            return;
        }
        if (!TextParser.HasText(formRef))
        {
            return;
        }

        // The scanned form reference must equal some record's Key; otherwise the scan ends
        // silently.
        bool flag = false;
        foreach (var customModel in SubmissionList)
        {
            if (customModel.Key == formRef)
            {
                flag = true;
                break;
            }
        }

        if (!flag)
        {
            return;
        }

        // Only the toast goes through RunOnUiThread. The view changes below are made directly in
        // this method.
        context.RunOnUiThread(() => ShowScanMessage());

        string taxoffice = "";
        // Takes the first record with that Key, the same one the check above found. Its Code
        // becomes the office shown and passed on.
        foreach (FlagRecord record in SubmissionList)
        {
            if (record.Key == formRef)
            {
                taxoffice = record.Code;
                break;
            }
        }

        scannedTax = tax;
        scannedFormRef = formRef;
        scannedTaxOffice = taxoffice;
        view.FindViewById<LinearLayout>(Resource.Id.savedFormRefLayout).Visibility = ViewStates.Visible;
        view.FindViewById<Button>(Resource.Id.selectedButton).Visibility = ViewStates.Visible;
        view.FindViewById<TextView>(Resource.Id.applicationIdText).Text = scannedTax;
        view.FindViewById<TextView>(Resource.Id.taxOfficeText).Text = scannedTaxOffice;
        // Hides the list so the scanned entry takes its place. No code in this fragment makes the
        // list visible again.
        view.FindViewById<LinearLayout>(Resource.Id.listLayout).Visibility = ViewStates.Gone;
        view.FindViewById<ListView>(Resource.Id.lstView).Visibility = ViewStates.Gone;
    }

    void ApplyTexts()
    {
        // Every label gets its text from a looked-up key; scanLabel1 and scanLabel2 use the same
        // key.
        ViewHelper.SetText(view, Resource.Id.loginText4, StringResources.Lookup(21250));
        ViewHelper.SetText(view, Resource.Id.scanLabel1, StringResources.Lookup(21314));
        ViewHelper.SetText(view, Resource.Id.scanLabel2, StringResources.Lookup(21314));
        ViewHelper.SetText(view, Resource.Id.scanLabel3, StringResources.Lookup(11277));
        ViewHelper.SetText(view, Resource.Id.btnScan, StringResources.Lookup(11312));
        ViewHelper.SetText(view, Resource.Id.selectedButton, StringResources.Lookup(21333));
        ViewHelper.SetText(view, Resource.Id.firstGroupButton, StringResources.Lookup(11293));
        ViewHelper.SetText(view, Resource.Id.secondGroupButton, StringResources.Lookup(21264));
    }

    void ShowScanMessage()
    {
        Toast.MakeText(context, ViewHelper.Translate(StringResources.Lookup(11414)), ToastLength.Short).Show();
    }
}

/// <summary>
/// Shows a single text field prefilled with the given reference. The caller must assign submitted
/// before confirm is pressed, because confirm calls Invoke on it directly.
/// </summary>
internal class InputFragment : Fragment
{
    public TextSubmitHandler submitted;

    public delegate void TextSubmitHandler(string pin);

    MainActivity context;
    View view;

    string _rFormRef = "";
    /// <summary>
    /// Tags the activity started by LoadReader, so OnActivityResult can tell its result apart from
    /// others.
    /// </summary>
    readonly int requestCode = 10;

    public InputFragment(string RFormRef)
    {
        _rFormRef = RFormRef;
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        this.context = (MainActivity)base.Activity;
    }

    public override void OnActivityCreated(Bundle savedInstanceState)
    {
        base.OnActivityCreated(savedInstanceState);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        view = inflater.Inflate(Resource.Layout.fragment_input, container, false);
        Button cancelbtn = view.FindViewById<Button>(Resource.Id.exitButton);
        Button nextbtn = view.FindViewById<Button>(Resource.Id.confirmButton);
        Button scanbtn = view.FindViewById<Button>(Resource.Id.speakButton);
        EditText pinnoedit = view.FindViewById<EditText>(Resource.Id.editText);

        cancelbtn.Click += delegate
        {
            FragmentNavigator.Pop();
        };

        nextbtn.Click += delegate
        {
            // Reads the field at the time of the press, reports it, then leaves this fragment.
            submitted.Invoke(view.FindViewById<EditText>(Resource.Id.editText).Text);
            FragmentNavigator.Pop();
        };

        scanbtn.Click += delegate
        {
            LoadReader();
        };

        pinnoedit.Text = _rFormRef;

        return view;
    }

    void LoadReader()
    {
        // The action and the extra keys are all looked up. The numeric extras and the default
        // locale are passed as given.
        Intent intent = new Intent(StringResources.Lookup(23909));
        intent.PutExtra(StringResources.Lookup(24348), StringResources.Lookup(24426));
        intent.PutExtra(StringResources.Lookup(24228), ViewHelper.Translate(StringResources.Lookup(24256)));
        intent.PutExtra(StringResources.Lookup(23974), 1500);
        intent.PutExtra(StringResources.Lookup(24274), 1500);
        intent.PutExtra(StringResources.Lookup(24062), 15000);
        intent.PutExtra(StringResources.Lookup(24199), 1);
        intent.PutExtra(StringResources.Lookup(24432), (Java.IO.ISerializable)Java.Util.Locale.Default);
        // Any exception from starting the activity is caught and ignored, so the press then has no
        // effect.
        try
        {
            StartActivityForResult(intent, requestCode);
        }
        catch
        {
        }
    }

    public override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent intent)
    {
        base.OnActivityResult(requestCode, resultCode, intent);
        EditText pinnoedit = view.FindViewById<EditText>(Resource.Id.editText);
        // Handles only this fragment's request code with an Ok result; anything else leaves the
        // field as it is.
        if (requestCode != this.requestCode || resultCode != Result.Ok)
        {
            return;
        }

        // An empty list leaves the field unchanged. Otherwise only the first string is used, and
        // it is appended rather than replacing the text, so "AB" plus a returned "12" gives
        // "AB12".
        IList<string> contents = intent.GetStringArrayListExtra(StringResources.Lookup(24505));
        if (contents.Count == 0)
        {
            return;
        }

        pinnoedit.Text += contents[0];
    }
}
