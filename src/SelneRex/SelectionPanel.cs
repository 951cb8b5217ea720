/*
 * Runs a step-by-step wizard for one item of one record. It pushes one fragment per step and moves
 * forward or back through a step list as each fragment reports back. BeginReview builds a two-step
 * sequence. BeginApproval builds a sequence whose middle steps depend on the item's type code and
 * on the online flag. Each callback stores what its fragment returned in this panel's fields,
 * moves the current step, then shows the step again, so earlier input is handed back to a fragment
 * when the user returns to it. The last step passes every collected value to a gallery fragment,
 * and leaving it forward raises Changed.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using SelneRex.Classi;

namespace SelneRex
{
	internal class SelectionPanel
	{
		/// <summary>
		/// Identifies a step. Steps are located by matching Kind, so a kind added twice to one
		/// sequence would always resolve to its first position.
		/// </summary>
		private enum ItemKind
		{
			Empty = 0,
			Title,
			Description,
			Notes,
			Lines,
			Gallery,
			Extras,
			Pins,
			Legend,
			Summary,
			Footnotes,
			Tags,
			Main
		}
		/// <summary>
		/// One wizard step: its kind and the Selected flag handed to label and image picker
		/// fragments. Being a struct, currentStep holds a copy of a list entry, not a reference to
		/// it.
		/// </summary>
		private struct SelectionEntry
		{
			public ItemKind Kind;

			public bool Selected;
		}
		public delegate void ChangedHandler();
		/// <summary>
		/// Raised when the user leaves the final gallery step going forward; when null, nothing is
		/// notified.
		/// </summary>
		public ChangedHandler Changed;

		/// <summary>
		/// Ordered step sequence, cleared and rebuilt by each Begin method; the step number shown
		/// to the user is a position in this list plus one.
		/// </summary>
		private List<SelectionEntry> steps = new List<SelectionEntry>();

		/// <summary>
		/// Only its Kind is read, to find the active position in steps.
		/// </summary>
		private SelectionEntry currentStep;

		private short itemId;

		private short recordId;

		private string sessionCode = "";

		private string entryCode = "";

		/// <summary>
		/// Entry values are kept across steps so that going back to the entry step fills the
		/// fragment with what was submitted before.
		/// </summary>
		private DateTime entryDate = DataOra.Blank;

		private string entryNote = "";

		private ItemRecord.ItemState entryState;

		private string entryReference = "";

		private string descriptionText = "";

		private string notesText = "";

		private string linesText = "";

		/// <summary>
		/// Point arrays start empty and bitmaps start null until a label step returns them.
		/// </summary>
		private System.Drawing.PointF[] descriptionPoints = Array.Empty<System.Drawing.PointF>();

		private Bitmap descriptionImage;

		private System.Drawing.PointF[] notesPoints = Array.Empty<System.Drawing.PointF>();

		private System.Drawing.PointF[] linesPoints = Array.Empty<System.Drawing.PointF>();

		private Bitmap notesImage;

		private Bitmap linesImage;

		private string galleryText = "";

		private string extrasText = "";

		private string pinsText = "";

		/// <summary>
		/// Filled by OnImagesSelected and passed as the first image list to the approval gallery.
		/// </summary>
		private List<Structs.Immagine> images = new List<Structs.Immagine>();

		/// <summary>
		/// Each image list keeps the same instance for the panel's lifetime: callbacks clear and
		/// refill it rather than replace it.
		/// </summary>
		private List<Structs.Immagine> summaryImages = new List<Structs.Immagine>();

		private List<Structs.Immagine> footnoteImages = new List<Structs.Immagine>();

		private List<Structs.Immagine> tagImages = new List<Structs.Immagine>();

		[Obsolete]
		public void BeginReview(short recordNumber, short itemNumber)
		{
			// Ids must be set before the steps are built and shown, because both look the item up
			// by record and item number.
			recordId = recordNumber;
			itemId = itemNumber;
			sessionCode = AppState.ScanSessionCode;
			BuildReviewSteps();
			// Index 0 is Title in every sequence built here, so the wizard always opens on the
			// entry fragment.
			currentStep = steps[0];
			ShowReviewStep();
		}

		/// <summary>
		/// Review sequence: Title as step 1 of 2, then Main as step 2 of 2.
		/// </summary>
		private void BuildReviewSteps()
		{
			steps.Clear();
			AddStep(ItemKind.Title, selected: false);
			AddStep(ItemKind.Main, selected: true);
		}

		[Obsolete]
		public void BeginApproval(short recordNumber, short itemNumber)
		{
			recordId = recordNumber;
			itemId = itemNumber;
			sessionCode = AppState.ScanSessionCode;
			BuildApprovalSteps();
			currentStep = steps[0];
			ShowApprovalStep();
		}

		/// <summary>
		/// Example: for an item matching the first type code, with online on, the order is Title,
		/// Description, Gallery, Summary, Notes, Extras, Footnotes, Legend, Main, nine steps. If
		/// neither code matches, only Title, the optional Legend and Main remain.
		/// </summary>
		private void BuildApprovalSteps()
		{
			steps.Clear();
			AddStep(ItemKind.Title, selected: false);
			AppState2.Item item = AppState2.FindItem(recordId, itemId);
			if (item.TypeCode == StringResources.Lookup(43713))
			{
				AddStep(ItemKind.Description, selected: true);
				AddStep(ItemKind.Gallery, selected: true);
				AddStep(ItemKind.Summary, selected: false);
				AddStep(ItemKind.Notes, selected: false);
				AddStep(ItemKind.Extras, selected: false);
				AddStep(ItemKind.Footnotes, selected: false);
			}
			if (item.TypeCode == StringResources.Lookup(43719))
			{
				AddStep(ItemKind.Lines, selected: false);
				AddStep(ItemKind.Pins, selected: false);
				AddStep(ItemKind.Tags, selected: false);
			}
			if (FeatureFlags.IsOnline)
			{
				AddStep(ItemKind.Legend, selected: true);
			}
			AddStep(ItemKind.Main, selected: true);
		}

		private void AddStep(ItemKind kind, bool selected)
		{
			// default leaves Kind as Empty and Selected false before both are set.
			SelectionEntry item = default(SelectionEntry);
			item.Kind = kind;
			item.Selected = selected;
			steps.Add(item);
		}

		[Obsolete]
		private void ShowReviewStep()
		{
			// One-based position of the current step; it stays 0 if its kind is not in the list.
			// Example: Main at index 1 of the review list gives step 2.
			int stepNumber = 0;
			AppState2.Item item = AppState2.FindItem(recordId, itemId);
			for (int index = 0; index < steps.Count; index++)
			{
				if (steps[index].Kind == currentStep.Kind)
				{
					stepNumber = index + 1;
					break;
				}
			}
			// Heading built from a translated prefix, a separator and the item's title; FindItem
			// must return an item for this line to work.
			string message = ViewHelper.Translate(StringResources.Lookup(43757)) + StringResources.Lookup(43788) + item.Title;
			switch (currentStep.Kind)
			{
			case ItemKind.Title:
				FragmentNavigator.Push(new ScanEntryFragment(ViewHelper.Translate(StringResources.Lookup(43812)), message, stepNumber, steps.Count, entryCode, entryDate, entryNote, ItemRecord.ItemState.Review, entryReference, sessionCode)
				{
					SubmitCallback = OnEntrySubmitted
				});
				break;
			case ItemKind.Main:
				// Review passes fresh empty image lists instead of the panel's lists, so the
				// gallery starts with no images in this mode.
				FragmentNavigator.Push(new GalleryFragment(ViewHelper.Translate(StringResources.Lookup(43812)), message, stepNumber, steps.Count, recordId, itemId, sessionCode, entryCode, entryDate, ItemRecord.ItemState.Review, entryReference, descriptionText, descriptionPoints, descriptionImage, notesText, notesPoints, notesImage, linesText, linesPoints, linesImage, galleryText, extrasText, pinsText, new List<Structs.Immagine>(), new List<Structs.Immagine>(), new List<Structs.Immagine>(), new List<Structs.Immagine>(), FeatureFlags.ViewMode.List)
				{
					Listener = OnReviewGalleryClosed
				});
				break;
			}
		}

		[Obsolete]
		private void ShowApprovalStep()
		{
			int stepNumber = 0;
			AppState2.Item item = AppState2.FindItem(recordId, itemId);
			for (int index = 0; index < steps.Count; index++)
			{
				if (steps[index].Kind == currentStep.Kind)
				{
					stepNumber = index + 1;
					break;
				}
			}
			string message = ViewHelper.Translate(StringResources.Lookup(42869)) + StringResources.Lookup(42951) + item.Title;
			switch (currentStep.Kind)
			{
			case ItemKind.Title:
				// Every case hands the fragment the value stored for its step, so revisiting a
				// step shows what was entered before.
				FragmentNavigator.Push(new ScanEntryFragment(ViewHelper.Translate(StringResources.Lookup(41065)), message, stepNumber, steps.Count, entryCode, entryDate, entryNote, ItemRecord.ItemState.Approved, entryReference, sessionCode)
				{
					SubmitCallback = OnEntrySubmitted
				});
				break;
			case ItemKind.Description:
				FragmentNavigator.Push(new LabelFragment(ViewHelper.Translate(StringResources.Lookup(41078)), message, stepNumber, steps.Count, currentStep.Selected, descriptionText, descriptionPoints)
				{
					Listener = OnDescriptionLabelled
				});
				break;
			case ItemKind.Gallery:
				FragmentNavigator.Push(new TextEntryFragment(ViewHelper.Translate(StringResources.Lookup(41113)), message, stepNumber, steps.Count, galleryText)
				{
					OnResult = OnGalleryTextEntered
				});
				break;
			case ItemKind.Summary:
				FragmentNavigator.Push(new ImagePickerFragment2(ViewHelper.Translate(StringResources.Lookup(41325)), ViewHelper.Translate(StringResources.Lookup(41351)), message, stepNumber, steps.Count, currentStep.Selected, summaryImages, false)
				{
					Callback = OnSummaryImagesSelected
				});
				break;
			case ItemKind.Notes:
				FragmentNavigator.Push(new LabelFragment(ViewHelper.Translate(StringResources.Lookup(41378)), message, stepNumber, steps.Count, currentStep.Selected, notesText, notesPoints)
				{
					Listener = OnNotesLabelled
				});
				break;
			case ItemKind.Extras:
				FragmentNavigator.Push(new TextEntryFragment(ViewHelper.Translate(StringResources.Lookup(41413)), message, stepNumber, steps.Count, extrasText)
				{
					OnResult = OnExtrasTextEntered
				});
				break;
			case ItemKind.Footnotes:
				FragmentNavigator.Push(new ImagePickerFragment2(ViewHelper.Translate(StringResources.Lookup(41484)), ViewHelper.Translate(StringResources.Lookup(41351)), message, stepNumber, steps.Count, currentStep.Selected, footnoteImages, false)
				{
					Callback = OnFootnoteImagesSelected
				});
				break;
			case ItemKind.Lines:
				FragmentNavigator.Push(new LabelFragment(ViewHelper.Translate(StringResources.Lookup(41515)), message, stepNumber, steps.Count, currentStep.Selected, linesText, linesPoints)
				{
					Listener = OnLinesLabelled
				});
				break;
			case ItemKind.Pins:
				FragmentNavigator.Push(new TextEntryFragment(ViewHelper.Translate(StringResources.Lookup(41543)), message, stepNumber, steps.Count, pinsText)
				{
					OnResult = OnPinsTextEntered
				});
				break;
			case ItemKind.Tags:
				FragmentNavigator.Push(new ImagePickerFragment2(ViewHelper.Translate(StringResources.Lookup(41570)), ViewHelper.Translate(StringResources.Lookup(41351)), message, stepNumber, steps.Count, currentStep.Selected, tagImages, false)
				{
					Callback = OnTagImagesSelected
				});
				break;
			case ItemKind.Main:
				FragmentNavigator.Push(new GalleryFragment(ViewHelper.Translate(StringResources.Lookup(41065)), message, stepNumber, steps.Count, recordId, itemId, sessionCode, entryCode, entryDate, ItemRecord.ItemState.Approved, entryReference, descriptionText, descriptionPoints, descriptionImage, notesText, notesPoints, notesImage, linesText, linesPoints, linesImage, galleryText, extrasText, pinsText, images, summaryImages, footnoteImages, tagImages, FeatureFlags.ViewMode.List)
				{
					Listener = OnApprovalGalleryClosed
				});
				break;
			case ItemKind.Legend:
				break;
			}
		}

		[Obsolete]
		private void OnEntrySubmitted(bool back, string code, DateTime date, string reference, string note, ItemRecord.ItemState state, string session)
		{
			entryCode = code;
			entryDate = date;
			entryNote = note;
			entryState = state;
			entryReference = reference;
			sessionCode = session;
			// The move must happen before showing, because the Show methods read currentStep.
			if (back)
			{
				MovePrevious();
			}
			else
			{
				MoveNext();
			}
			switch (state)
			{
			case ItemRecord.ItemState.Review:
				ShowReviewStep();
				break;
			case ItemRecord.ItemState.Approved:
				ShowApprovalStep();
				break;
			}
		}

		[Obsolete]
		private void OnGalleryTextEntered(bool back, string text)
		{
			// The text is saved even when going back, so moving forward again shows it.
			galleryText = text;
			if (back)
			{
				MovePrevious();
			}
			else
			{
				MoveNext();
			}
			ShowApprovalStep();
		}

		[Obsolete]
		private void OnExtrasTextEntered(bool back, string text)
		{
			extrasText = text;
			if (back)
			{
				MovePrevious();
			}
			else
			{
				MoveNext();
			}
			ShowApprovalStep();
		}

		[Obsolete]
		private void OnPinsTextEntered(bool back, string text)
		{
			pinsText = text;
			if (back)
			{
				MovePrevious();
			}
			else
			{
				MoveNext();
			}
			ShowApprovalStep();
		}

		[Obsolete]
		private void OnImagesSelected(bool back, List<Structs.Immagine> selection)
		{
			images.Clear();
			foreach (Structs.Immagine item in selection)
			{
				images.Add(item);
			}
			if (back)
			{
				MovePrevious();
			}
			else
			{
				MoveNext();
			}
			ShowApprovalStep();
		}

		[Obsolete]
		private void OnSummaryImagesSelected(bool back, List<Structs.Immagine> selection)
		{
			// Items are copied into the field's list rather than keeping the selection list, so
			// the instance already given to the pickers and the gallery sees the new contents.
			summaryImages.Clear();
			foreach (Structs.Immagine item in selection)
			{
				summaryImages.Add(item);
			}
			if (back)
			{
				MovePrevious();
			}
			else
			{
				MoveNext();
			}
			ShowApprovalStep();
		}

		[Obsolete]
		private void OnFootnoteImagesSelected(bool back, List<Structs.Immagine> selection)
		{
			footnoteImages.Clear();
			foreach (Structs.Immagine item in selection)
			{
				footnoteImages.Add(item);
			}
			if (back)
			{
				MovePrevious();
			}
			else
			{
				MoveNext();
			}
			ShowApprovalStep();
		}

		[Obsolete]
		private void OnTagImagesSelected(bool back, List<Structs.Immagine> selection)
		{
			tagImages.Clear();
			foreach (Structs.Immagine item in selection)
			{
				tagImages.Add(item);
			}
			if (back)
			{
				MovePrevious();
			}
			else
			{
				MoveNext();
			}
			ShowApprovalStep();
		}

		[Obsolete]
		private void OnReviewGalleryClosed(bool back)
		{
			// Only going back moves and re-shows; going forward from the last step pushes no
			// fragment and just notifies Changed.
			if (back)
			{
				MovePrevious();
				ShowReviewStep();
			}
			else if (Changed != null)
			{
				Changed();
			}
		}

		[Obsolete]
		private void OnApprovalGalleryClosed(bool back)
		{
			// Same exit rule as the review gallery, but it re-enters the approval sequence.
			if (back)
			{
				MovePrevious();
				ShowApprovalStep();
			}
			else if (Changed != null)
			{
				Changed();
			}
		}

		[Obsolete]
		private void OnDescriptionLabelled(bool back, string text, System.Drawing.PointF[] points, Bitmap image)
		{
			// Text, points and bitmap from the label fragment are stored together, and later go to
			// the final gallery as one group.
			descriptionText = text;
			descriptionPoints = points;
			descriptionImage = image;
			if (back)
			{
				MovePrevious();
			}
			else
			{
				MoveNext();
			}
			ShowApprovalStep();
		}

		[Obsolete]
		private void OnNotesLabelled(bool back, string text, System.Drawing.PointF[] points, Bitmap image)
		{
			// Stored even on back, matching the description step.
			notesText = text;
			notesImage = image;
			notesPoints = points;
			if (back)
			{
				MovePrevious();
			}
			else
			{
				MoveNext();
			}
			ShowApprovalStep();
		}

		[Obsolete]
		private void OnLinesLabelled(bool back, string text, System.Drawing.PointF[] points, Bitmap image)
		{
			// The lines values feed the final gallery alongside the description and notes values.
			linesText = text;
			linesImage = image;
			linesPoints = points;
			if (back)
			{
				MovePrevious();
			}
			else
			{
				MoveNext();
			}
			ShowApprovalStep();
		}

		/// <summary>
		/// Finds the first step with the current kind and moves one ahead. On the last step it
		/// stays put, so showing repeats that step; if the kind is absent nothing changes. Example:
		/// Title at index 0 of the review list moves to Main.
		/// </summary>
		private void MoveNext()
		{
			for (int index = 0; index < steps.Count; index++)
			{
				if (steps[index].Kind == currentStep.Kind)
				{
					if (index != steps.Count - 1)
					{
						currentStep = steps[index + 1];
					}
					return;
				}
			}
		}

		/// <summary>
		/// Mirror of MoveNext: at index 0 it stays on Title, so back from the first step shows the
		/// entry fragment again.
		/// </summary>
		private void MovePrevious()
		{
			for (int index = 0; index < steps.Count; index++)
			{
				if (steps[index].Kind == currentStep.Kind)
				{
					if (index != 0)
					{
						currentStep = steps[index - 1];
					}
					return;
				}
			}
		}
	}
}
