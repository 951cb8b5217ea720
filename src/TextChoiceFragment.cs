/*
 * Shows a pick-one screen with two radio buttons, each standing for a text mode. It works like the
 * numeric version, except that both the preselection and the reported values are strings from
 * StringResources. OnCreateView checks the button whose lookup string equals Mode and sets the
 * localized labels. A tap on either radio button passes a looked-up string to SelectionChanged and
 * then pops the screen. The exit button only pops.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

[Obsolete]
class TextChoiceFragment : Fragment
{
	public delegate void TextSelectedHandler(string mode);
	public TextSelectedHandler SelectionChanged;

	MainActivity MyActivity;
	View MyView;
	/// <summary>
	/// The constructor always overwrites this empty default.
	/// </summary>
	string Mode = "";

	public TextChoiceFragment(string _mode)
	{
		this.Mode = _mode;
	}

	[Obsolete]
	public override void OnCreate(Bundle savedInstanceState)
	{
		
		base.OnCreate(savedInstanceState);
		MyActivity = (MainActivity)this.Activity;
	}

	[Obsolete]
	public override void OnActivityCreated(Bundle savedInstanceState)
	{
		base.OnActivityCreated(savedInstanceState);
	}
	[Obsolete]
	public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
		Bundle savedInstanceState)
	{
		MyView = inflater.Inflate(Resource.Layout.fragment_text_choice, container, false);

		var button1 = MyView.FindViewById<Button>(Resource.Id.exitButton);
		RadioButton firstButton = MyView.FindViewById<RadioButton>(Resource.Id.firstButton);
		RadioButton secondButton = MyView.FindViewById<RadioButton>(Resource.Id.secondButton);

		button1.Click += Button1_Click;
		firstButton.Click += FirstButton_Click;
		secondButton.Click += SecondButton_Click;

		// Both start unchecked, so a Mode that equals neither lookup string leaves nothing
		// selected.
		firstButton.Checked = false;
		secondButton.Checked = false;

		// C# string == compares ordinally and is case-sensitive, so Mode must match the looked-up
		// text exactly.
		if (Mode == StringResources.Lookup(26280))
		{
			firstButton.Checked = true;
		}else if (Mode == StringResources.Lookup(26286))
		{
			secondButton.Checked = true;
		}
		// Called after inflation because the labels are written into MyView.
		SetText();
		return MyView;
	}

	private void Button1_Click(object sender, EventArgs e)
	{
		FragmentNavigator.Pop();
	}

	private void FirstButton_Click(object sender, EventArgs e)
	{
		// Reports the value that preselects this button. The caller must assign SelectionChanged
		// before the screen is shown.
		SelectionChanged(StringResources.Lookup(26284));
		FragmentNavigator.Pop();
	}

	private void SecondButton_Click(object sender, EventArgs e)
	{
		// As in FirstButton_Click, a null SelectionChanged throws here and the screen is not
		// popped.
		SelectionChanged(StringResources.Lookup(26290));
		FragmentNavigator.Pop();
	}

	private void SetText()
	{
		ViewHelper.SetTextView(MyView, Resource.Id.loginText4, StringResources.Lookup(26337));
		ViewHelper.SetRadioButtonText(MyView, Resource.Id.firstButton, StringResources.Lookup(26599));
		ViewHelper.SetRadioButtonText(MyView, Resource.Id.secondButton, StringResources.Lookup(26539));
	}

}
