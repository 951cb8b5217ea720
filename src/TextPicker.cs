/*
 * Runs a four-step wizard that gathers a selection, images and notes, then shows them on a review
 * fragment and raises TextDone when the review is confirmed. Each step's callback saves the value
 * it received, moves one place by finding the current Kind in steps, and pushes the fragment for
 * the new step. Going back from the first step leaves it unchanged, so the same fragment is pushed
 * again. BuildSteps must run first to fill the list and select the first step.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Net;
using Android.OS;
using Android.Provider;
using AndroidX.ExifInterface.Media;
using AndroidX.Core.Content;
using SelneRex.Structs;

internal class TextPicker
{
	public delegate void TextDoneHandler();

	private enum TextKind
	{
		None,
		Range,
		Choice,
		Images,
		Entry
	}

	private struct SelectedText
	{
		public TextKind Kind;

		public bool IsSelected;
	}

	public TextDoneHandler TextDone;

	private List<SelectedText> steps = new List<SelectedText>();

	private SelectedText currentStep;

	private string selection = "";

	private List<Immagine> images = new List<Immagine>();

	private string notes = "";

	public void BuildSteps()
	{
		steps.Clear();
		AddStep(TextKind.Range, true);
		AddStep(TextKind.Choice, false);
		AddStep(TextKind.Images, false);
		AddStep(TextKind.Entry, true);
		currentStep = steps[0];
		ShowCurrentStep();
	}

	private void AddStep(TextKind kind, bool isSelected)
	{
		SelectedText item = default(SelectedText);
		item.Kind = kind;
		item.IsSelected = isSelected;
		steps.Add(item);
	}

	private void ShowCurrentStep()
	{
		// One-based position sent with steps.Count. For example, Images sits at index 2 and is
		// shown as 3 of 4.
		int num = 0;
		for (int i = 0; i < steps.Count; i++)
		{
			if (steps[i].Kind == currentStep.Kind)
			{
				num = i + 1;
				break;
			}
		}
		// The header is a translated resource string when AppState.du is 0. Otherwise it is the
		// code of the record AppState.WizardRecordId.
		string text = (AppState.du == 0) ? ViewHelper.Translate(StringResources.Lookup(54163)) : Dialogs.GetRecordCode(AppState.WizardRecordId);
		switch (currentStep.Kind)
		{
		case TextKind.Range:
			// The stored selection is passed back in, so a revisit receives the value chosen
			// before.
			FragmentNavigator.Push(new SelectionFragment(ViewHelper.Translate(StringResources.Lookup(44098)), ViewHelper.Translate(StringResources.Lookup(44552)), text, num, steps.Count, FeatureFlags.ItemKind.Text, selection, true)
			{
				Callback = OnSelectionMade
			});
			break;
		case TextKind.Choice:
			// Passes the current step's IsSelected, and the Choice step was added with false.
			FragmentNavigator.Push(new ImagePickerFragment2(ViewHelper.Translate(StringResources.Lookup(44098)), "", text, num, steps.Count, currentStep.IsSelected, images, false)
			{
				Callback = OnImagesSelected
			});
			break;
		case TextKind.Images:
			FragmentNavigator.Push(new TextEntryFragment(ViewHelper.Translate(StringResources.Lookup(44098)), text, num, steps.Count, notes)
			{
				OnResult = OnNoteEntered
			});
			break;
		case TextKind.Entry:
			FragmentNavigator.Push(new CodeReviewFragment(ViewHelper.Translate(StringResources.Lookup(44098)), text, num, steps.Count, selection, images, notes)
			{
				Listener = OnReviewFinished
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

	private void OnImagesSelected(bool goBack, List<Immagine> selected)
	{
		// Refills the existing list in place rather than keeping the caller's reference.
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

	private void OnNoteEntered(bool goBack, string value)
	{
		notes = value;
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
		// Going back re-shows the step before Entry. Going forward raises TextDone only when a
		// handler is set, and pushes nothing further.
		if (goBack)
		{
			MovePrevious();
			ShowCurrentStep();
		}
		else if (TextDone != null)
		{
			TextDone();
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

	private void MovePrevious()
	{
		for (int num = 0; num < steps.Count; num++)
		{
			if (steps[num].Kind == currentStep.Kind)
			{
				// On the first step the loop breaks without moving currentStep.
				if (num != 0)
				{
					currentStep = steps[num - 1];
					return;
				}
				break;
			}
		}
	}
}
