/*
 * Shows a screen where the user splits a fixed amount across up to three input fields and accepts
 * the split only when its sum is within amount ± tolerance. The constructor stores the amount, the
 * tolerance, and each field's enabled flag and starting value. OnCreateView builds the header,
 * hides disabled fields, fills in the edits and wires up the buttons. Confirm and the three "all"
 * buttons report a split through Callback and then pop the fragment. Callback is invoked without a
 * check, so it has to be assigned before any button is pressed.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

internal class AmountFragment2 : Fragment
{
	/// <summary>
	/// Receives the accepted split; it is invoked before the fragment is popped.
	/// </summary>
	public ResultCallback Callback;
	private MainActivity activity;
	private View view;
	private decimal amount;
	/// <summary>
	/// Allowed deviation on each side of amount, inclusive at both ends.
	/// </summary>
	private decimal tolerance;
	private decimal firstValue;
	private decimal secondValue;
	private decimal thirdValue;
	private bool firstEnabled;
	private bool secondEnabled;
	private bool thirdEnabled;
	private string description = "";

	[Obsolete]
	public AmountFragment2(string description, decimal amount, decimal tolerance, bool firstEnabled, bool secondEnabled, bool thirdEnabled, decimal firstValue, decimal secondValue, decimal thirdValue)
	{
		this.description = description;
		this.amount = amount;
		this.tolerance = tolerance;
		this.firstEnabled = firstEnabled;
		this.secondEnabled = secondEnabled;
		this.thirdEnabled = thirdEnabled;
		this.firstValue = firstValue;
		this.secondValue = secondValue;
		this.thirdValue = thirdValue;
	}

	[Obsolete]
	public override void OnCreate(Bundle savedInstanceState)
	{
		base.OnCreate(savedInstanceState);
		// The cast assumes the host is a MainActivity and throws InvalidCastException otherwise.
		activity = (MainActivity)Activity;
	}

	[Obsolete]
	public override void OnActivityCreated(Bundle savedInstanceState)
	{
		base.OnActivityCreated(savedInstanceState);
	}

	[Obsolete]
	public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
	{
		view = inflater.Inflate(Resource.Layout.fragment_amount2, container, false);

		Button cancelButton = view.FindViewById<Button>(Resource.Id.exitButton);
		Button confirmButton = view.FindViewById<Button>(Resource.Id.confirmButton);
		Button allFirstButton = view.FindViewById<Button>(Resource.Id.allFirstButton);
		Button allThirdButton = view.FindViewById<Button>(Resource.Id.allThirdButton);
		Button allSecondButton = view.FindViewById<Button>(Resource.Id.allSecondButton);
		TextView firstLabel = view.FindViewById<TextView>(Resource.Id.firstLabel);
		TextView secondLabel = view.FindViewById<TextView>(Resource.Id.secondLabel);
		TextView thirdLabel = view.FindViewById<TextView>(Resource.Id.thirdLabel);
		EditText firstEdit = view.FindViewById<EditText>(Resource.Id.firstEdit);
		EditText secondEdit = view.FindViewById<EditText>(Resource.Id.secondEdit);
		EditText thirdEdit = view.FindViewById<EditText>(Resource.Id.thirdEdit);

		string text = ViewHelper.Translate(StringResources.Lookup(16774));
		text = text + StringResources.Lookup(16807) + ViewHelper.FormatNumber(amount, StringResources.Lookup(16810)) + StringResources.Lookup(16816) + description;
		// With a zero tolerance, the header shows only the amount and description.
		if (tolerance != decimal.Zero)
		{
			text = text + StringResources.Lookup(16822) + ViewHelper.FormatNumber(tolerance, StringResources.Lookup(16810)) + StringResources.Lookup(16856);
		}
		view.FindViewById<TextView>(Resource.Id.headerText).Text = text;

		// Gone removes the field from the layout. The edit still holds its starting value, and
		// OnConfirmClick still adds that value to the total.
		if (!firstEnabled)
		{
			firstEdit.Visibility = ViewStates.Gone;
			firstLabel.Visibility = ViewStates.Gone;
			allFirstButton.Enabled = false;
		}
		if (!secondEnabled)
		{
			secondEdit.Visibility = ViewStates.Gone;
			secondLabel.Visibility = ViewStates.Gone;
			allSecondButton.Enabled = false;
		}
		if (!thirdEnabled)
		{
			thirdEdit.Visibility = ViewStates.Gone;
			thirdLabel.Visibility = ViewStates.Gone;
			allThirdButton.Enabled = false;
		}

		// Starting values are written for every field, including hidden ones.
		firstEdit.Text = firstValue.ToString();
		secondEdit.Text = secondValue.ToString();
		thirdEdit.Text = thirdValue.ToString();

		LoadTexts();

		cancelButton.Click += OnCancelClick;
		confirmButton.Click += OnConfirmClick;
		allFirstButton.Click += OnAllFirstClick;
		allThirdButton.Click += OnAllThirdClick;
		allSecondButton.Click += OnAllSecondClick;

		return view;
	}

	private void OnCancelClick(object sender, EventArgs e)
	{
		// The keyboard is hidden before popping so it does not stay open over the previous screen.
		Dialogs.HideKeyboard(activity);
		FragmentNavigator.Pop();
	}

	private void OnConfirmClick(object sender, EventArgs e)
	{
		// The edits are looked up again from the stored view rather than captured locals. Each
		// text is converted by TextParser.ParseDecimal.
		decimal first = TextParser.ParseDecimal(view.FindViewById<EditText>(Resource.Id.firstEdit).Text);
		decimal second = TextParser.ParseDecimal(view.FindViewById<EditText>(Resource.Id.secondEdit).Text);
		decimal third = TextParser.ParseDecimal(view.FindViewById<EditText>(Resource.Id.thirdEdit).Text);
		decimal total = first + second + third;

		// With amount 100 and tolerance 0.5, a total of 100.6 is rejected here, 99.4 is rejected
		// below, and anything from 99.5 to 100.5 is accepted.
		if (total > amount + tolerance)
		{
			activity.RunOnUiThread(ShowTooHighError);
			return;
		}
		if (total < amount - tolerance)
		{
			activity.RunOnUiThread(ShowTooLowError);
			return;
		}

		// Nothing reaches Callback unless the total passed both range checks.
		Callback(first, second, third);
		FragmentNavigator.Pop();
	}

	private void OnAllFirstClick(object sender, EventArgs e)
	{
		// Sends the whole amount to the first slot. It ignores the edits and the tolerance check,
		// and it is reachable only while the button is enabled.
		Callback(amount, decimal.Zero, decimal.Zero);
		FragmentNavigator.Pop();
	}

	private void OnAllThirdClick(object sender, EventArgs e)
	{
		Callback(decimal.Zero, decimal.Zero, amount);
		FragmentNavigator.Pop();
	}

	private void OnAllSecondClick(object sender, EventArgs e)
	{
		Callback(decimal.Zero, amount, decimal.Zero);
		FragmentNavigator.Pop();
	}

	/// <summary>
	/// Overwrites the layout's texts with translated strings from the string table. The header is
	/// built separately in OnCreateView.
	/// </summary>
	private void LoadTexts()
	{
		view.FindViewById<TextView>(Resource.Id.titleText).Text = ViewHelper.Translate(StringResources.Lookup(17161));
		view.FindViewById<TextView>(Resource.Id.labelText1).Text = ViewHelper.Translate(StringResources.Lookup(23617));
		view.FindViewById<TextView>(Resource.Id.labelText2).Text = ViewHelper.Translate(StringResources.Lookup(17393));
		view.FindViewById<TextView>(Resource.Id.firstLabel).Text = ViewHelper.Translate(StringResources.Lookup(23650));
		view.FindViewById<TextView>(Resource.Id.secondLabel).Text = ViewHelper.Translate(StringResources.Lookup(23565));
		view.FindViewById<TextView>(Resource.Id.thirdLabel).Text = ViewHelper.Translate(StringResources.Lookup(23716));
		view.FindViewById<Button>(Resource.Id.confirmButton).Text = ViewHelper.Translate(StringResources.Lookup(23585));
		view.FindViewById<Button>(Resource.Id.allFirstButton).Text = ViewHelper.Translate(StringResources.Lookup(23663));
		view.FindViewById<Button>(Resource.Id.allThirdButton).Text = ViewHelper.Translate(StringResources.Lookup(23672));
		view.FindViewById<Button>(Resource.Id.allSecondButton).Text = ViewHelper.Translate(StringResources.Lookup(23597));
	}

	private void ShowTooHighError()
	{
		Dialogs.ShowMessage(activity, ViewHelper.Translate(StringResources.Lookup(23796)));
	}

	private void ShowTooLowError()
	{
		Dialogs.ShowMessage(activity, ViewHelper.Translate(StringResources.Lookup(23851)));
	}

	/// <summary>
	/// The argument order matches the first, second and third edits.
	/// </summary>
	public delegate void ResultCallback(decimal first, decimal second, decimal third);
}
