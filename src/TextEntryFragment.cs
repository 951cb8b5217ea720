/*
 * Shows a one-field text entry screen for a step in a multi-step flow, prefilled with the text
 * passed to the constructor. OK and Next both read the field, pop the fragment, and then report
 * the text through OnResult, differing only in the boolean flag. Cancel pops without calling
 * OnResult. The Speak button starts an activity for result, and when that activity returns,
 * OnActivityResult appends its first string to the field.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.Util;

internal class TextEntryFragment : Android.App.Fragment
{
	public delegate void TextResultCallback(bool next, string text);

	/// <summary>
	/// Receives (false, text) from OK or (true, text) from Next; it is called without a null check,
	/// so it must be assigned before either button is pressed.
	/// </summary>
	public TextResultCallback OnResult;

	private MainActivity activity;

	private View rootView;

	private string title = "";

	private string description = "";

	private string text = "";

	private int step;

	private int count;

	/// <summary>
	/// Lets OnActivityResult tell the Speak button's activity apart from any other result delivered
	/// to this fragment.
	/// </summary>
	private readonly int SpeechRequestCode = 10;

	public TextEntryFragment(string title, string description, int step, int count, string text)
	{
		this.text = text;
		this.step = step;
		this.count = count;
		this.description = description;
		// The caller's title is followed by a fixed separator and a translated suffix.
		this.title = title + StringResources.Lookup(11744) + ViewHelper.Translate(StringResources.Lookup(11748));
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
		rootView = inflater.Inflate(Resource.Layout.fragment_text_entry, container, false);
		Button cancelButton = rootView.FindViewById<Button>(Resource.Id.exitButton);
		Button okButton = rootView.FindViewById<Button>(Resource.Id.continueButton);
		Button nextButton = rootView.FindViewById<Button>(Resource.Id.nextButton);
		Button speakButton = rootView.FindViewById<Button>(Resource.Id.speakButton);
		EditText editText = rootView.FindViewById<EditText>(Resource.Id.editText);
		cancelButton.Click += OnCancelClick;
		okButton.Click += OnOkClick;
		nextButton.Click += OnNextClick;
		speakButton.Click += OnSpeakClick;
		editText.Text = text;
		// The first step removes Next, leaving only OK and Cancel.
		if (step == 1)
		{
			nextButton.Visibility = ViewStates.Gone;
		}
		rootView.FindViewById<TextView>(Resource.Id.pageTitleText).Text = title;
		rootView.FindViewById<TextView>(Resource.Id.headerText).Text = description;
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
		// The field is read before the pop, while rootView still holds the current text.
		text = rootView.FindViewById<EditText>(Resource.Id.editText).Text;
		FragmentNavigator.Pop();
		OnResult(false, text);
	}

	private void OnNextClick(object sender, EventArgs e)
	{
		text = rootView.FindViewById<EditText>(Resource.Id.editText).Text;
		FragmentNavigator.Pop();
		OnResult(true, text);
	}

	/// <summary>
	/// The intent's action and extras come from StringResources lookups; any exception from
	/// StartActivityForResult is swallowed, so the field is left unchanged.
	/// </summary>
	private void OnSpeakClick(object sender, EventArgs e)
	{
		Intent intent = new Intent(StringResources.Lookup(11928));
		intent.PutExtra(StringResources.Lookup(12024), StringResources.Lookup(12060));
		intent.PutExtra(StringResources.Lookup(12169), ViewHelper.Translate(StringResources.Lookup(12201)));
		intent.PutExtra(StringResources.Lookup(12074), 1500);
		intent.PutExtra(StringResources.Lookup(12223), 1500);
		intent.PutExtra(StringResources.Lookup(11971), 15000);
		intent.PutExtra(StringResources.Lookup(12136), 1);
		intent.PutExtra(StringResources.Lookup(10248), Locale.Default);
		try
		{
			StartActivityForResult(intent, SpeechRequestCode);
		}
		catch
		{
		}
	}

	public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
	{
		base.OnActivityResult(requestCode, resultCode, data);
		EditText editText = rootView.FindViewById<EditText>(Resource.Id.editText);
		// Results with another request code, or with any code other than Ok, leave the field
		// untouched.
		if (requestCode != SpeechRequestCode || resultCode != Result.Ok)
		{
			return;
		}
		IList<string> list = data.GetStringArrayListExtra(StringResources.Lookup(10326));
		if (list.Count != 0)
		{
			// The text is appended with no separator, so repeated use builds up: "ab" plus a
			// result of "cd" gives "abcd".
			editText.Text += list[0];
		}
	}

	private void SetButtonLabels()
	{
		ViewHelper.SetText(rootView, Resource.Id.continueButton, StringResources.Lookup(10412));
		ViewHelper.SetText(rootView, Resource.Id.nextButton, StringResources.Lookup(10500));
		ViewHelper.SetText(rootView, Resource.Id.speakButton, StringResources.Lookup(10495));
	}
}
