/*
 * Shows a pick-one screen with three radio buttons, each standing for a status code of 1, 2 or 3.
 * The constructor stores the current code, and OnCreateView inflates the layout, wires the click
 * handlers, checks the matching button and fills in the localized texts. Tapping a radio button
 * sends its code through SelectionChanged and then pops the screen with FragmentNavigator. The
 * exit button pops the screen without reporting anything.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

class NumberChoiceFragment : Fragment
{
	/// <summary>
	/// Receives the chosen code: 1, 2 or 3.
	/// </summary>
	public delegate void ValueSelectedHandler(int status);
	public ValueSelectedHandler SelectionChanged;

	MainActivity MyActivity;
	View MyView;
	/// <summary>
	/// The code to preselect when the view is built.
	/// </summary>
	int Status;

	public NumberChoiceFragment(int status)
	{
		this.Status = status;
	}

	public override void OnCreate(Bundle savedInstanceState)
	{

		base.OnCreate(savedInstanceState);
		MyActivity = (MainActivity)this.Activity;
	}
	public override void OnActivityCreated(Bundle savedInstanceState)
	{
		base.OnActivityCreated(savedInstanceState);
	}
	public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
		Bundle savedInstanceState)
	{
		MyView = inflater.Inflate(Resource.Layout.fragment_number_choice, container, false);
		var button1 = MyView.FindViewById<Button>(Resource.Id.exitButton);
		RadioButton rbNotYetButton = MyView.FindViewById<RadioButton>(Resource.Id.rbNotYetButton);
		RadioButton rbMalButton = MyView.FindViewById<RadioButton>(Resource.Id.rbMalButton);
		RadioButton rbGoodButton = MyView.FindViewById<RadioButton>(Resource.Id.rbGoodButton);

		button1.Click += Button1_Click;
		rbNotYetButton.Click += RbNotYetButton_Click;
		rbMalButton.Click += RbMalButton_Click;
		rbGoodButton.Click += RbGoodButton_Click;

		// All three are cleared first, so at most the one matching Status ends up checked.
		rbNotYetButton.Checked = false;
		rbMalButton.Checked = false;
		rbGoodButton.Checked = false;

		// For example, Status 2 checks only rbMalButton, and any value outside 1 to 3 leaves all
		// three unchecked.
		switch (Status)
		{
			case 1:
				rbNotYetButton.Checked = true;
				break;

			case 2:
				rbMalButton.Checked = true;
				break;

			case 3:
				rbGoodButton.Checked = true;
				break;
		}

		// Runs after inflation because SetText writes into MyView.
		SetText();
		return MyView;
	}

	private void Button1_Click(object sender, EventArgs e)
	{
		FragmentNavigator.Pop();
	}

	private void RbNotYetButton_Click(object sender, EventArgs e)
	{
		// Invoked without a null check, so SelectionChanged must be assigned before the screen is
		// shown, or this throws before Pop runs.
		SelectionChanged(1);
		FragmentNavigator.Pop();
	}

	private void RbMalButton_Click(object sender, EventArgs e)
	{
		SelectionChanged(2);
		FragmentNavigator.Pop();
	}

	private void RbGoodButton_Click(object sender, EventArgs e)
	{
		SelectionChanged(3);
		FragmentNavigator.Pop();
	}

	private void SetText()
	{
		ViewHelper.SetTextView(MyView, Resource.Id.loginText4, StringResources.Lookup(26288));
		ViewHelper.SetRadioButtonText(MyView, Resource.Id.rbNotYetButton, StringResources.Lookup(25528));
		ViewHelper.SetRadioButtonText(MyView, Resource.Id.rbMalButton, StringResources.Lookup(26370));
		ViewHelper.SetRadioButtonText(MyView, Resource.Id.rbGoodButton, StringResources.Lookup(25515));
	}
}
