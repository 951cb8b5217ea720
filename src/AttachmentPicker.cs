/*
 * Runs a six-step wizard that collects a code, a value, a checklist, images and notes, and then
 * shows them all on a final review fragment. BuildSteps fixes the step order and shows the first
 * step. Each fragment callback stores its result, moves one step back or forward and pushes the
 * fragment for the step it lands on. Steps are found by their Kind, so each kind should appear
 * only once in the list. Confirming the review raises SelectionDone instead of showing another
 * step.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Net;
using Android.OS;
using Android.Provider;
using AndroidX.ExifInterface.Media;
using AndroidX.Core.Content;
using Org.Json;
using SelneRex.Structs;

internal class AttachmentPicker
{
	public delegate void SelectionDoneHandler();

	private enum PickerKind
	{
		None,
		Camera,
		Scanner,
		Library,
		Upload,
		Drawing,
		Combined
	}

	private struct SelectedStep
	{
		public PickerKind Kind;

		public bool IsSelected;
	}

	public SelectionDoneHandler SelectionDone;

	private List<SelectedStep> steps = new List<SelectedStep>();

	/// <summary>
	/// Copy of the steps entry that is on screen. Only its Kind is used, to find its position in
	/// steps. Until BuildSteps runs it holds the default Kind None, and ShowCurrentStep then pushes
	/// nothing.
	/// </summary>
	private SelectedStep currentStep;

	private string itemCode = "";

	private string itemValue = "";

	private List<ElementoCheckListValorizzato> checklist = new List<ElementoCheckListValorizzato>();

	private List<Immagine> images = new List<Immagine>();

	private string notes = "";

	/// <summary>
	/// Must run before any callback can fire. Calling it again clears the list and restarts at
	/// Camera, but it keeps the values collected so far.
	/// </summary>
	public void BuildSteps()
	{
		steps.Clear();
		AddStep(PickerKind.Camera, true);
		AddStep(PickerKind.Scanner, true);
		AddStep(PickerKind.Library, true);
		AddStep(PickerKind.Upload, false);
		AddStep(PickerKind.Drawing, false);
		AddStep(PickerKind.Combined, true);
		currentStep = steps[0];
		ShowCurrentStep();
	}

	private void AddStep(PickerKind kind, bool isSelected)
	{
		SelectedStep item = default(SelectedStep);
		item.Kind = kind;
		item.IsSelected = isSelected;
		steps.Add(item);
	}

	private void ShowCurrentStep()
	{
		// One-based position sent to the fragment together with steps.Count. For example, the
		// Library step is found at index 2, so it is shown as 3 of 6.
		int num = 0;
		for (int i = 0; i < steps.Count; i++)
		{
			if (steps[i].Kind == currentStep.Kind)
			{
				num = i + 1;
				break;
			}
		}
		string text = "";
		// The header is a translated resource string when AppState.du is 0. Otherwise it is the
		// code of the record AppState.WizardRecordId.
		text = AppState.du == 0 ? ViewHelper.Translate(StringResources.Lookup(53678)) : Dialogs.GetRecordCode(AppState.WizardRecordId);
		switch (currentStep.Kind)
		{
		case PickerKind.Camera:
			FragmentNavigator.Push(new CodeValueFragment(ViewHelper.Translate(StringResources.Lookup(53707)), text, num, steps.Count, itemCode, itemValue)
			{
				Listener = OnCodeEntered
			});
			break;
		case PickerKind.Scanner:
			FragmentNavigator.Push(new ItemPickerFragment(ViewHelper.Translate(StringResources.Lookup(53707)), text, num, steps.Count, itemValue)
			{
				Callback = OnItemSelected
			});
			break;
		case PickerKind.Library:
			FragmentNavigator.Push(new TagChecklistFragment(ViewHelper.Translate(StringResources.Lookup(53707)), text, num, steps.Count, itemValue, checklist)
			{
				Listener = OnChecklistDone
			});
			break;
		case PickerKind.Upload:
			// The current step's IsSelected is passed through here, and the Upload step was added
			// with false.
			FragmentNavigator.Push(new ImagePickerFragment2(ViewHelper.Translate(StringResources.Lookup(53707)), "", text, num, steps.Count, currentStep.IsSelected, images, false)
			{
				Callback = OnImagesSelected
			});
			break;
		case PickerKind.Drawing:
			FragmentNavigator.Push(new TextEntryFragment(ViewHelper.Translate(StringResources.Lookup(53707)), text, num, steps.Count, notes)
			{
				OnResult = OnNoteEntered
			});
			break;
		case PickerKind.Combined:
			FragmentNavigator.Push(new ChecklistReviewFragment(ViewHelper.Translate(StringResources.Lookup(53707)), text, num, steps.Count, itemCode, itemValue, checklist, images, notes)
			{
				Listener = OnReviewFinished
			});
			break;
		}
	}

	private void OnCodeEntered(bool goBack, string code, string value)
	{
		itemCode = code;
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

	private void OnItemSelected(bool goBack, string value)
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

	private void OnChecklistDone(bool goBack, List<ElementoCheckListValorizzato> items)
	{
		// Keeps the caller's list reference itself, unlike the images step, which copies the
		// entries.
		checklist = items;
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
		// Refills the existing list rather than taking the caller's reference, so the images
		// object held here stays the one handed to the other fragments.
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

	/// <summary>
	/// Going back re-shows the previous step. Going forward pushes nothing more and only calls
	/// SelectionDone when a handler is set, so with no subscriber the wizard stops here.
	/// </summary>
	private void OnReviewFinished(bool goBack)
	{
		if (goBack)
		{
			MovePrevious();
			ShowCurrentStep();
		}
		else if (SelectionDone != null)
		{
			SelectionDone();
		}
	}

	private void MovePrevious()
	{
		for (int num = 0; num < steps.Count; num++)
		{
			if (steps[num].Kind == currentStep.Kind)
			{
				// On the first step the search breaks without moving, so going back from Camera
				// pushes the Camera fragment again.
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
