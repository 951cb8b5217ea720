/*
 * Runs a wizard of three to five steps whose list depends on two view modes. It collects a
 * selection, a date with its text, an integer code and images, and hands them all to RangeChanged
 * when the review step is confirmed. BuildSteps records both modes, orders the steps and shows the
 * first one. Each fragment callback stores its value, moves one step by looking up the current
 * Kind in steps and shows the next fragment. Both modes are also passed to the review fragment,
 * which receives every collected value.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Net;
using Android.OS;
using Android.Provider;
using AndroidX.ExifInterface.Media;
using AndroidX.Core.Content;
using SelneRex.Classi;
using SelneRex.Structs;

internal class DateRangePicker
{
	public delegate void RangeChangedHandler(string selection, string dateText, DateTime date, int code, List<Immagine> images);

	private enum RangeKind
	{
		None,
		Holiday,
		Window,
		Timed,
		Notes,
		Full
	}

	private struct SelectedRange
	{
		public RangeKind Kind;

		public bool IsSelected;
	}

	public RangeChangedHandler RangeChanged;

	private List<SelectedRange> steps = new List<SelectedRange>();

	private SelectedRange currentStep;

	private string selection = "";

	private string dateText = "";

	/// <summary>
	/// Starts as DataOra.Blank until the date step reports a value.
	/// </summary>
	private DateTime date = DataOra.Blank;

	private int code;

	private List<Immagine> images = new List<Immagine>();

	private FeatureFlags.ViewMode imageMode;

	private FeatureFlags.ViewMode codeMode;

	/// <summary>
	/// Must run before any callback can fire. A second call rebuilds the list for the new modes but
	/// keeps the values already collected.
	/// </summary>
	public void BuildSteps(FeatureFlags.ViewMode imageMode, FeatureFlags.ViewMode codeMode)
	{
		this.imageMode = imageMode;
		this.codeMode = codeMode;
		steps.Clear();
		AddStep(RangeKind.Holiday, true);
		AddStep(RangeKind.Window, true);
		// The Timed and Notes steps are each added selected for Detail and not selected for Grid,
		// and are left out for any other mode. For example, codeMode Grid with imageMode Detail
		// gives Holiday, Window, Timed, Notes and Full, five steps. With neither mode set to
		// Detail or Grid, only Holiday, Window and Full remain.
		if (codeMode == FeatureFlags.ViewMode.Detail)
		{
			AddStep(RangeKind.Timed, true);
		}
		if (codeMode == FeatureFlags.ViewMode.Grid)
		{
			AddStep(RangeKind.Timed, false);
		}
		if (imageMode == FeatureFlags.ViewMode.Detail)
		{
			AddStep(RangeKind.Notes, true);
		}
		if (imageMode == FeatureFlags.ViewMode.Grid)
		{
			AddStep(RangeKind.Notes, false);
		}
		AddStep(RangeKind.Full, true);
		currentStep = steps[0];
		ShowCurrentStep();
	}

	private void AddStep(RangeKind kind, bool isSelected)
	{
		SelectedRange item = default(SelectedRange);
		item.Kind = kind;
		item.IsSelected = isSelected;
		steps.Add(item);
	}

	private void ShowCurrentStep()
	{
		// One-based position among the steps actually built. When Timed is left out, Notes is
		// shown as 3 of 4 rather than 4 of 5.
		int num = 0;
		for (int i = 0; i < steps.Count; i++)
		{
			if (steps[i].Kind == currentStep.Kind)
			{
				num = i + 1;
				break;
			}
		}
		// The header text stays empty for every step of this wizard.
		string text = "";
		switch (currentStep.Kind)
		{
		case RangeKind.Holiday:
			FragmentNavigator.Push(new SelectionFragment(ViewHelper.Translate(StringResources.Lookup(53823)), ViewHelper.Translate(StringResources.Lookup(53842)), text, num, steps.Count, FeatureFlags.ItemKind.Note, selection, true)
			{
				Callback = OnSelectionMade
			});
			break;
		case RangeKind.Window:
			FragmentNavigator.Push(new DateInputFragment(ViewHelper.Translate(StringResources.Lookup(53823)), text, num, steps.Count, dateText, date)
			{
				DateEntered = OnDateEntered
			});
			break;
		case RangeKind.Timed:
			FragmentNavigator.Push(new CodeEntryFragment(ViewHelper.Translate(StringResources.Lookup(53823)), text, num, steps.Count, code)
			{
				OnResult = OnCodeEntered
			});
			break;
		case RangeKind.Notes:
			// Passes the current step's IsSelected, which is true in Detail mode and false in Grid
			// mode.
			FragmentNavigator.Push(new ImagePickerFragment2(ViewHelper.Translate(StringResources.Lookup(53823)), "", text, num, steps.Count, currentStep.IsSelected, images, true)
			{
				Callback = OnImagesSelected
			});
			break;
		case RangeKind.Full:
			FragmentNavigator.Push(new ReviewFragment(ViewHelper.Translate(StringResources.Lookup(53823)), text, num, steps.Count, selection, dateText, date, code, images, imageMode, codeMode)
			{
				ResultCallback = OnReviewFinished
			});
			break;
		}
	}

	private void OnSelectionMade(bool goBack, string value)
	{
		selection = value;
		if (goBack)
		{
			MovePrevious();
		}
		else
		{
			MoveNext();
		}
		ShowCurrentStep();
	}

	private void OnDateEntered(bool goBack, string text, DateTime value)
	{
		dateText = text;
		date = value;
		if (goBack)
		{
			MovePrevious();
		}
		else
		{
			MoveNext();
		}
		ShowCurrentStep();
	}

	private void OnImagesSelected(bool goBack, List<Immagine> selected)
	{
		// Refills the existing list in place, so the same list object is what RangeChanged later
		// receives.
		images.Clear();
		foreach (Immagine item in selected)
		{
			images.Add(item);
		}
		if (goBack)
		{
			MovePrevious();
		}
		else
		{
			MoveNext();
		}
		ShowCurrentStep();
	}

	private void OnCodeEntered(bool goBack, int value)
	{
		code = value;
		if (goBack)
		{
			MovePrevious();
		}
		else
		{
			MoveNext();
		}
		ShowCurrentStep();
	}

	private void OnReviewFinished(bool goBack)
	{
		if (goBack)
		{
			// Going back from the review re-shows the step before Full, whichever step that is for
			// the chosen modes.
			MovePrevious();
			ShowCurrentStep();
		}
		else if (RangeChanged != null)
		{
			// Images go out as a reference to the list held here, not as a copy.
			RangeChanged(selection, dateText, date, code, images);
		}
	}

	private void MovePrevious()
	{
		for (int num = 0; num < steps.Count; num++)
		{
			if (steps[num].Kind == currentStep.Kind)
			{
				if (num != 0)
				{
					currentStep = steps[num - 1];
					return;
				}
				break;
			}
		}
	}

	private void MoveNext()
	{
		for (int num = 0; num < steps.Count; num++)
		{
			if (steps[num].Kind == currentStep.Kind)
			{
				// On the last step currentStep is kept unchanged.
				if (num != steps.Count - 1)
				{
					currentStep = steps[num + 1];
				}
				break;
			}
		}
	}
}
