using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using ZXing.Mobile;

/// <summary>
/// Numeric entry screen that takes a value typed in or read from a barcode; it reports the value
/// with a next/done flag through OnResult.
/// </summary>
internal class CodeEntryFragment : Android.App.Fragment
{
	public delegate void CodeResultCallback(bool next, int value);

	/// <summary>
	/// Must be assigned before OK or Next is tapped, because both invoke it without a null check.
	/// </summary>
	public CodeResultCallback OnResult;

	private MainActivity activity;

	private View rootView;

	private string title = "";

	private int value;

	private string description = "";

	private int step;

	private int count;

	private MobileBarcodeScanner scanner;

	public CodeEntryFragment(string title, string description, int step, int count, int value)
	{
		this.value = value;
		this.step = step;
		this.count = count;
		this.description = description;
		this.title = title + StringResources.Lookup(15537) + ViewHelper.Translate(StringResources.Lookup(15566));
	}

	public override void OnCreate(Bundle savedInstanceState)
	{
		base.OnCreate(savedInstanceState);
		activity = (MainActivity)base.Activity;
	}

	public override void OnActivityCreated(Bundle savedInstanceState)
	{
		base.OnActivityCreated(savedInstanceState);
	}

	public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
	{
		rootView = inflater.Inflate(Resource.Layout.fragment_code_entry, container, false);
		Button cancelButton = rootView.FindViewById<Button>(Resource.Id.exitButton);
		Button okButton = rootView.FindViewById<Button>(Resource.Id.continueButton);
		Button nextButton = rootView.FindViewById<Button>(Resource.Id.nextButton);
		Button scanButton = rootView.FindViewById<Button>(Resource.Id.btnScan);
		EditText editText = rootView.FindViewById<EditText>(Resource.Id.numberField);
		cancelButton.Click += OnCancelClick;
		okButton.Click += OnOkClick;
		nextButton.Click += OnNextClick;
		editText.Text = value.ToString();
		// The first step hides Next, so the screen can only finish with OK or Cancel.
		if (step == 1)
		{
			nextButton.Visibility = ViewStates.Gone;
		}
		rootView.FindViewById<TextView>(Resource.Id.pageTitleText).Text = title;
		rootView.FindViewById<TextView>(Resource.Id.headerText).Text = description;
		scanner = new MobileBarcodeScanner();
		scanButton.Click += async delegate
		{
			scanner.UseCustomOverlay = false;
			scanner.TopText = ViewHelper.Translate(StringResources.Lookup(11617));
			scanner.BottomText = ViewHelper.Translate(StringResources.Lookup(11671));
			ZXing.Result result = await scanner.Scan();
			ApplyScanResult(result);
		};
		ButtonLayoutHelper.ShowNthImage(rootView, step, count);
		SetButtonLabels();
		return rootView;
	}

	private void OnCancelClick(object sender, EventArgs e)
	{
		FragmentNavigator.Pop();
	}

	private void OnOkClick(object sender, EventArgs e)
	{
		value = TextParser.ToInt(rootView.FindViewById<EditText>(Resource.Id.numberField).Text);
		// The fragment is popped before the callback runs, so OnResult can open the next screen
		// without this one still on the stack.
		FragmentNavigator.Pop();
		OnResult(false, value);
	}

	private void OnNextClick(object sender, EventArgs e)
	{
		value = TextParser.ToInt(rootView.FindViewById<EditText>(Resource.Id.numberField).Text);
		FragmentNavigator.Pop();
		OnResult(true, value);
	}

	/// <summary>
	/// Fills the field only when the barcode is tied to the current record. With two '#' parts, the
	/// text after the two-character prefix must match AppState.UserId. With three parts, it must match
	/// AppState.DeviceIdCode and the middle part must match AppState.UserId. The value is always taken from the
	/// last part.
	/// </summary>
	private void ApplyScanResult(ZXing.Result result)
	{
		if (result == null)
		{
			return;
		}
		// A cancelled scan gives a null result and leaves the field unchanged; text that
		// TextParser.HasText rejects is ignored in the same way.
		if (!TextParser.HasText(result.Text))
		{
			return;
		}
		int num = 0;
		if (result.Text.StartsWith(StringResources.Lookup(15816)))
		{
			string[] array = result.Text.Split('#');
			if (array.Length == 2 && array[0].Length > 2 && TextParser.ToShort(array[0].Substring(2)) == AppState.UserId)
			{
				num = TextParser.ToInt(array[1]);
			}
			if (array.Length == 3 && array[0].Length > 2 && TextParser.ToInt(array[0].Substring(2)) == AppState.DeviceIdCode && TextParser.ToShort(array[1]) == AppState.UserId)
			{
				num = TextParser.ToInt(array[2]);
			}
		}
		// Zero means no rule matched or the value parsed as zero. In either case the typed value
		// is kept and no toast is shown.
		if (num == 0)
		{
			return;
		}
		rootView.FindViewById<EditText>(Resource.Id.numberField).Text = num.ToString();
		// The scan completes in an async handler, so the toast is posted to the UI thread.
		activity.RunOnUiThread(ShowScanToast);
	}

	private void SetButtonLabels()
	{
		ViewHelper.SetText(rootView, Resource.Id.continueButton, StringResources.Lookup(16020));
		ViewHelper.SetText(rootView, Resource.Id.nextButton, StringResources.Lookup(16054));
		ViewHelper.SetText(rootView, Resource.Id.btnScan, StringResources.Lookup(16067));
	}

	private void ShowScanToast()
	{
		Toast.MakeText(activity, ViewHelper.Translate(StringResources.Lookup(16077)), ToastLength.Short).Show();
	}
}
