/*
 * Runs a five-step wizard that gathers a value, an integer id, images and notes, and shows them
 * together on a review fragment before raising ItemsDone. Each step is a fragment pushed through
 * FragmentNavigator. Its callback stores the result, moves one step back or forward by finding the
 * current Kind in steps, and pushes the fragment for the step reached. BuildSteps must run first,
 * because it fills the list and sets the first step.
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

internal class ItemPicker
{
	public delegate void ItemsDoneHandler();

	private enum ItemKind
	{
		None,
		Summary,
		Count,
		Note,
		Gallery,
		Tagged
	}

	private struct SelectedItem
	{
		public ItemKind Kind;

		public bool IsChecked;
	}

	public ItemsDoneHandler ItemsDone;

	private List<SelectedItem> steps = new List<SelectedItem>();

	private SelectedItem currentStep;

	private string itemValue = "";

	private int selectedId;

	private List<Immagine> images = new List<Immagine>();

	private string notes = "";

	public void BuildSteps()
	{
		steps.Clear();
		AddStep(ItemKind.Summary, true);
		AddStep(ItemKind.Count, true);
		AddStep(ItemKind.Note, false);
		AddStep(ItemKind.Gallery, false);
		AddStep(ItemKind.Tagged, true);
		currentStep = steps[0];
		ShowCurrentStep();
	}

	private void AddStep(ItemKind kind, bool isChecked)
	{
		SelectedItem item = default(SelectedItem);
		item.Kind = kind;
		item.IsChecked = isChecked;
		steps.Add(item);
	}

	private void ShowCurrentStep()
	{
		// One-based position sent with steps.Count. For example, Note sits at index 2 and is shown
		// as 3 of 5.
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
		string text = (AppState.du == 0) ? ViewHelper.Translate(StringResources.Lookup(53998)) : Dialogs.GetRecordCode(AppState.WizardRecordId);
		switch (currentStep.Kind)
		{
		case ItemKind.Summary:
			// The stored value goes in as the fragment's code, and the second field always starts
			// empty.
			FragmentNavigator.Push(new CodeValueFragment(ViewHelper.Translate(StringResources.Lookup(54074)), text, num, steps.Count, itemValue, "")
			{
				Listener = OnCodeEntered
			});
			break;
		case ItemKind.Count:
			FragmentNavigator.Push(new ItemIdPickerFragment(ViewHelper.Translate(StringResources.Lookup(54074)), text, num, steps.Count, selectedId)
			{
				Callback = OnIdSelected
			});
			break;
		case ItemKind.Note:
			// Passes the current step's IsChecked, and the Note step was added with false.
			FragmentNavigator.Push(new ImagePickerFragment2(ViewHelper.Translate(StringResources.Lookup(54074)), "", text, num, steps.Count, currentStep.IsChecked, images, false)
			{
				Callback = OnImagesSelected
			});
			break;
		case ItemKind.Gallery:
			FragmentNavigator.Push(new TextEntryFragment(ViewHelper.Translate(StringResources.Lookup(54074)), text, num, steps.Count, notes)
			{
				OnResult = OnNoteEntered
			});
			break;
		case ItemKind.Tagged:
			FragmentNavigator.Push(new ItemReviewFragment(ViewHelper.Translate(StringResources.Lookup(54074)), text, num, steps.Count, itemValue, selectedId, images, notes)
			{
				Listener = OnReviewFinished
			});
			break;
		}
	}

	/// <summary>
	/// Only the first string is kept and extra is dropped, so the second field reopens empty on
	/// every visit.
	/// </summary>
	private void OnCodeEntered(bool goBack, string value, string extra)
	{
		itemValue = value;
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

	private void OnIdSelected(bool goBack, int id)
	{
		selectedId = id;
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
		// Refills the existing list in place, so the images object stays the one later handed to
		// the review fragment.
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
		// Going back re-shows the Gallery step. Going forward raises ItemsDone only if a handler
		// is set, and pushes no further fragment.
		if (goBack)
		{
			MovePrevious();
			ShowCurrentStep();
		}
		else if (ItemsDone != null)
		{
			ItemsDone();
		}
	}

	private void MovePrevious()
	{
		for (int num = 0; num < steps.Count; num++)
		{
			if (steps[num].Kind == currentStep.Kind)
			{
				// On the first step the search breaks without moving, so the Summary fragment is
				// pushed again.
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
