/*
 * Collects a note's code, free text, date, optional number and optional images, checks them and
 * hands them to the OnSubmit callback before popping the navigation stack. OnCreateView inflates
 * the layout, wires every button and prefills today's date, and also the code when exactly one
 * exists. It hides the image or number controls when their mode is List. The date buttons and
 * OnConfirmClick read the date straight from the text fields and share IsDateValid. Images come
 * back from ImagePickerFragment through OnImagesChanged, and a scanned code can fill the number
 * through OnScanClick and HandleScanResult.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using SelneRex.Structs;

[Obsolete]
class InvoiceFormFragment : Fragment
{
	/// <summary>
	/// Invoked by OnConfirmClick only after every check passes; it receives the upper-cased text
	/// and the images list instance itself.
	/// </summary>
	public SubmitHandler OnSubmit;
	private MainActivity activity;
	private View view;
	/// <summary>
	/// Stays empty until a code is prefilled or chosen, and OnConfirmClick refuses to submit while
	/// TextParser.HasText rejects it.
	/// </summary>
	private string selectedCode = "";
	/// <summary>
	/// The same list instance is given to ImagePickerFragment and to OnSubmit, so OnImagesChanged
	/// refills it in place rather than replacing it.
	/// </summary>
	private List<Immagine> images = new List<Immagine>();
	private ZXing.Mobile.MobileBarcodeScanner scanner;
	/// <summary>
	/// List hides the related controls in OnCreateView, and Detail makes the value mandatory in
	/// OnConfirmClick.
	/// </summary>
	private FeatureFlags.ViewMode numberMode;
	private FeatureFlags.ViewMode imageMode;

	[Obsolete]
	public InvoiceFormFragment(FeatureFlags.ViewMode imageMode, FeatureFlags.ViewMode numberMode)
	{
		this.imageMode = imageMode;
		this.numberMode = numberMode;
	}

	[Obsolete]
	public override void OnCreate(Bundle savedInstanceState)
	{
		base.OnCreate(savedInstanceState);
		// Stored here because the click handlers need it for dialogs and the UI thread; the cast
		// throws InvalidCastException if the host activity is not a MainActivity.
		this.activity = (MainActivity)this.Activity;
	}

	[Obsolete]
	public override void OnActivityCreated(Bundle savedInstanceState)
	{
		base.OnActivityCreated(savedInstanceState);
	}

	[Obsolete]
	public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
	{
		this.view = inflater.Inflate(Resource.Layout.fragment_invoice_form, container, false);
		Button backButton = this.view.FindViewById<Button>(Resource.Id.exitButton);
		backButton.Click += this.OnBackClick;
		Button chooseCodeButton = this.view.FindViewById<Button>(Resource.Id.chooseCodeButton);
		chooseCodeButton.Click += this.OnChooseCodeClick;
		Button imagesButton = this.view.FindViewById<Button>(Resource.Id.imagesButton);
		imagesButton.Click += this.OnImagesClick;
		Button confirmButton = this.view.FindViewById<Button>(Resource.Id.confirmButton);
		confirmButton.Click += this.OnConfirmClick;
		ImageButton previousDayButton = this.view.FindViewById<ImageButton>(Resource.Id.previousDayButton);
		previousDayButton.Click += this.OnPreviousDayClick;
		ImageButton nextDayButton = this.view.FindViewById<ImageButton>(Resource.Id.nextDayButton);
		nextDayButton.Click += this.OnNextDayClick;
		Button scanButton = this.view.FindViewById<Button>(Resource.Id.btnScan);
		scanButton.Click += this.OnScanClick;
		// With exactly one code there is nothing to choose, so it is selected up front; with any
		// other count the user picks it through OnChooseCodeClick.
		if (Dialogs.GetCodeList(FeatureFlags.ItemKind.Note).Count == 1)
		{
			this.selectedCode = Dialogs.GetCodeList(FeatureFlags.ItemKind.Note)[0].Codice;
			this.view.FindViewById<TextView>(Resource.Id.noteCodeText).Text = Dialogs.GetKindDescription(FeatureFlags.ItemKind.Note, this.selectedCode);
		}
		this.view.FindViewById<EditText>(Resource.Id.dayField).Text = DateTime.Today.Day.ToString();
		this.view.FindViewById<EditText>(Resource.Id.monthField).Text = DateTime.Today.Month.ToString();
		this.view.FindViewById<EditText>(Resource.Id.yearField).Text = DateTime.Today.Year.ToString();
		// Created once per view and reused by every OnScanClick.
		this.scanner = new ZXing.Mobile.MobileBarcodeScanner();
		if (this.imageMode == FeatureFlags.ViewMode.List)
		{
			this.view.FindViewById<Button>(Resource.Id.imagesButton).Visibility = ViewStates.Gone;
			this.view.FindViewById<TextView>(Resource.Id.imagesLabel).Visibility = ViewStates.Gone;
			this.view.FindViewById<TextView>(Resource.Id.imageCountText).Visibility = ViewStates.Gone;
		}
		if (this.numberMode == FeatureFlags.ViewMode.List)
		{
			this.view.FindViewById<Button>(Resource.Id.btnScan).Visibility = ViewStates.Gone;
			this.view.FindViewById<TextView>(Resource.Id.numberLabel).Visibility = ViewStates.Gone;
			this.view.FindViewById<EditText>(Resource.Id.numberField).Visibility = ViewStates.Gone;
		}
		this.UpdateImageCount();
		this.ApplyTranslations();
		return this.view;
	}

	[Obsolete]
	private void OnBackClick(object sender, EventArgs e)
	{
		FragmentNavigator.Pop();
	}

	private void OnChooseCodeClick(object sender, EventArgs e)
	{
		List<CodiceDescrizione> codes = Dialogs.GetCodeList(FeatureFlags.ItemKind.Note);
		new ListChoiceDialog(this.activity, ViewHelper.Translate(StringResources.Lookup(18243)), codes)
		{
			ItemChosen = new ListChoiceDialog.ItemChosenHandler(this.OnCodeChosen)
		}.Show(this.FragmentManager, StringResources.Lookup(16992));
	}

	/// <summary>
	/// Called by ListChoiceDialog with the picked code, which is stored for OnConfirmClick and
	/// shown by its description.
	/// </summary>
	private void OnCodeChosen(string code)
	{
		this.selectedCode = code;
		this.view.FindViewById<TextView>(Resource.Id.noteCodeText).Text = Dialogs.GetKindDescription(FeatureFlags.ItemKind.Note, code);
	}

	private void OnImagesClick(object sender, EventArgs e)
	{
		FragmentNavigator.Push(new ImagePickerFragment(ViewHelper.Translate(StringResources.Lookup(17141)), this.images)
		{
			ImagesChanged = new ImagePickerFragment.ImagesCallback(this.OnImagesChanged)
		});
	}

	private void OnImagesChanged(List<Immagine> newImages)
	{
		this.images.Clear();
		foreach (Immagine image in newImages)
		{
			this.images.Add(image);
		}
		this.UpdateImageCount();
	}

	private void OnPreviousDayClick(object sender, EventArgs e)
	{
		if (!this.IsDateValid())
		{
			return;
		}
		// Building the DateTime only after IsDateValid keeps the constructor from throwing, and
		// AddDays handles month and year rollover, e.g. 1/3/2024 becomes 29/2/2024.
		DateTime dateTime = new DateTime(TextParser.ToInt(this.view.FindViewById<EditText>(Resource.Id.yearField).Text), TextParser.ToInt(this.view.FindViewById<EditText>(Resource.Id.monthField).Text), TextParser.ToInt(this.view.FindViewById<EditText>(Resource.Id.dayField).Text));
		this.view.FindViewById<EditText>(Resource.Id.dayField).Text = dateTime.AddDays(-1.0).Day.ToString();
		this.view.FindViewById<EditText>(Resource.Id.monthField).Text = dateTime.AddDays(-1.0).Month.ToString();
		this.view.FindViewById<EditText>(Resource.Id.yearField).Text = dateTime.AddDays(-1.0).Year.ToString();
	}

	private void OnNextDayClick(object sender, EventArgs e)
	{
		if (!this.IsDateValid())
		{
			return;
		}
		DateTime dateTime = new DateTime(TextParser.ToInt(this.view.FindViewById<EditText>(Resource.Id.yearField).Text), TextParser.ToInt(this.view.FindViewById<EditText>(Resource.Id.monthField).Text), TextParser.ToInt(this.view.FindViewById<EditText>(Resource.Id.dayField).Text));
		// For example 31/12/2023 becomes 1/1/2024, while 31/12/2100 becomes 1/1/2101, which
		// IsDateValid rejects, so further clicks return early until the fields are edited.
		this.view.FindViewById<EditText>(Resource.Id.dayField).Text = dateTime.AddDays(1.0).Day.ToString();
		this.view.FindViewById<EditText>(Resource.Id.monthField).Text = dateTime.AddDays(1.0).Month.ToString();
		this.view.FindViewById<EditText>(Resource.Id.yearField).Text = dateTime.AddDays(1.0).Year.ToString();
	}

	private void OnConfirmClick(object sender, EventArgs e)
	{
		string text = this.view.FindViewById<EditText>(Resource.Id.textField).Text;
		int year = TextParser.ToInt(this.view.FindViewById<EditText>(Resource.Id.yearField).Text);
		int day = TextParser.ToInt(this.view.FindViewById<EditText>(Resource.Id.dayField).Text);
		int number = TextParser.ToInt(this.view.FindViewById<EditText>(Resource.Id.numberField).Text);
		int month = TextParser.ToInt(this.view.FindViewById<EditText>(Resource.Id.monthField).Text);
		// The order of these checks decides which message the user sees first: code, text, date,
		// images, then number.
		if (!TextParser.HasText(this.selectedCode))
		{
			Dialogs.ShowMessage(this.activity, ViewHelper.Translate(StringResources.Lookup(17268)));
			return;
		}
		if (!TextParser.HasText(text))
		{
			Dialogs.ShowMessage(this.activity, ViewHelper.Translate(StringResources.Lookup(17302)));
			return;
		}
		if ((!this.IsDateValid()))
		{
			Dialogs.ShowMessage(this.activity, ViewHelper.Translate(StringResources.Lookup(17321)));
			return;
		}
		// Images are only required in Detail mode, and a number of 0 counts as missing.
		if (this.imageMode == FeatureFlags.ViewMode.Detail && this.images.Count == 0)
		{
			Dialogs.ShowMessage(this.activity, ViewHelper.Translate(StringResources.Lookup(17341)));
			return;
		}
		if (this.numberMode == FeatureFlags.ViewMode.Detail && number == 0)
		{
			Dialogs.ShowMessage(this.activity, ViewHelper.Translate(StringResources.Lookup(17368)));
			return;
		}
		// The DateTime here cannot throw because IsDateValid passed above, and Pop follows so the
		// form closes only after a successful submit.
		this.OnSubmit(this.selectedCode, text.ToUpper(), new DateTime(year, month, day), number, this.images);
		FragmentNavigator.Pop();
	}

	/// <summary>
	/// Accepts only text that starts with the looked-up prefix and splits it on '#'. With two
	/// parts, the first part after its first two characters must equal UserId and the second
	/// becomes the number. With three parts, the first part after its first two characters must
	/// equal DeviceIdCode, the second must equal UserId and the third becomes the number.
	/// </summary>
	private void HandleScanResult(ZXing.Result result)
	{
		if (result == null || !TextParser.HasText(result.Text))
		{
			return;
		}
		int num = 0;
		if (result.Text.StartsWith(StringResources.Lookup(23737)))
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
		// A result of 0 means no shape matched, so the field is left as it was and no toast
		// appears.
		if ((num != 0))
		{
			this.view.FindViewById<EditText>(Resource.Id.numberField).Text = num.ToString();
			this.activity.RunOnUiThread(new Action(this.ShowScanToast));
		}
	}

	/// <summary>
	/// Day and month are parsed as bytes and the year as a short, and the accepted range is years
	/// 2000 to 2100 and months 1 to 12. The &amp;&amp; chain reaches DateTime.DaysInMonth only
	/// after month and year are in range, since it throws otherwise. For example, 29/2/2023 fails
	/// because DaysInMonth returns 28.
	/// </summary>
	private bool IsDateValid()
	{
		byte day = TextParser.ToByte(this.view.FindViewById<EditText>(Resource.Id.dayField).Text);
		byte month = TextParser.ToByte(this.view.FindViewById<EditText>(Resource.Id.monthField).Text);
		short year = TextParser.ToShort(this.view.FindViewById<EditText>(Resource.Id.yearField).Text);
		return day >= 1 && (month >= 1 && (year <= 2100 && (year >= 2000 && (month <= 12 && day <= DateTime.DaysInMonth(year, month)))));
	}

	/// <summary>
	/// Does nothing in List mode, where the count view is hidden. With no images it shows a
	/// translated upper-case text, otherwise the count, e.g. "3".
	/// </summary>
	private void UpdateImageCount()
	{
		if (this.imageMode != FeatureFlags.ViewMode.List)
		{
			if (this.images.Count == 0)
			{
				this.view.FindViewById<TextView>(Resource.Id.imageCountText).Text = ViewHelper.Translate(StringResources.Lookup(23897)).ToUpper();
				return;
			}
			this.view.FindViewById<TextView>(Resource.Id.imageCountText).Text = this.images.Count.ToString();
		}
	}

	/// <summary>
	/// Fills labels and buttons with looked-up strings through ViewHelper.SetText.
	/// </summary>
	private void ApplyTranslations()
	{
		ViewHelper.SetText(this.view, Resource.Id.loginText4, StringResources.Lookup(24042));
		ViewHelper.SetText(this.view, Resource.Id.confirmButton, StringResources.Lookup(22691));
		ViewHelper.SetText(this.view, Resource.Id.chooseCodeButton, StringResources.Lookup(24158));
		ViewHelper.SetText(this.view, Resource.Id.imagesButton, StringResources.Lookup(24168));
		ViewHelper.SetText(this.view, Resource.Id.btnScan, StringResources.Lookup(22804));
		ViewHelper.SetText(this.view, Resource.Id.noteCodeText, StringResources.Lookup(22829));
		ViewHelper.SetText(this.view, Resource.Id.imagesLabel, StringResources.Lookup(22786));
		ViewHelper.SetText(this.view, Resource.Id.groupText, StringResources.Lookup(24181));
		ViewHelper.SetText(this.view, Resource.Id.dateLabel, StringResources.Lookup(22822));
		ViewHelper.SetText(this.view, Resource.Id.codeLabel, StringResources.Lookup(22746));
	}

	/// <summary>
	/// The scanner is reconfigured with the default overlay and translated prompts on every click,
	/// and the awaited result is then parsed by HandleScanResult.
	/// </summary>
	private async void OnScanClick(object sender, EventArgs e)
	{
		this.scanner.UseCustomOverlay = false;
		this.scanner.TopText = ViewHelper.Translate(StringResources.Lookup(22917));
		this.scanner.BottomText = ViewHelper.Translate(StringResources.Lookup(22148));
		ZXing.Result result = await this.scanner.Scan();
		this.HandleScanResult(result);
	}

	/// <summary>
	/// Posted through RunOnUiThread by HandleScanResult after the number field is filled.
	/// </summary>
	private void ShowScanToast()
	{
		Toast.MakeText(this.activity, ViewHelper.Translate(StringResources.Lookup(22871)), ToastLength.Short).Show();
	}

	/// <summary>
	/// Matches the arguments OnConfirmClick passes: code, upper-cased text, validated date, number
	/// and the shared images list.
	/// </summary>
	public delegate void SubmitHandler(string code, string text, DateTime date, int number, List<Immagine> images);
}
