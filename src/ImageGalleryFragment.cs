/*
 * A fragment that lets the user step through the items of AppState2's first record and keep, for
 * the item on screen, a list of material entries copied from the constructor's list. The two image
 * buttons move the index with wrap-around. ShowRecord then rewrites the header and
 * currentRecordId, and RefreshList rebuilds the list rows from the entries with that id. The
 * forward button opens a form or a picker, chosen by mode and FeatureFlags, and both report back
 * through AddEntry. Each add or removal raises ItemsChanged with the whole list.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelneRex;
using SelneRex.Structs;

[Obsolete]
class ImageGalleryFragment : Fragment
{
	#region Interfacce

	/// <summary>
	/// Invoked without a null check after every add or removal, so a handler must be attached
	/// before the list can change.
	/// </summary>
	public ImageGalleryFragment.ListChangedHandler ItemsChanged;

	#endregion

	#region Dichiarazioni

	private MainActivity mainActivity;
	private View rootView;
	/// <summary>
	/// Index into AppState2.GetFirstRecord().Items; it starts at 0 and wraps in both directions.
	/// </summary>
	private int currentIndex;

	/// <summary>
	/// Id of the item on screen, set in ShowRecord; entries are filtered and matched by it.
	/// </summary>
	private short currentRecordId;
	/// <summary>
	/// Rows bound to the list view, rebuilt by RefreshList; their positions match the list's item
	/// positions, which OnEntryClick relies on.
	/// </summary>
	private List<DeliveryNote> notes = new List<DeliveryNote>();
	private List<ChecklistFragment2.MaterialEntry> entries = new List<ChecklistFragment2.MaterialEntry>();
	private string mode = "";

	#endregion

	#region Costruttore

	public ImageGalleryFragment(List<ChecklistFragment2.MaterialEntry> items, string mode)
	{
		this.mode = mode;

		// The list is copied, so adds and removes here don't change the caller's list, though the
		// entry objects are shared.
		entries.Clear();
		foreach (var item in items)
			entries.Add(item);
	}

	#endregion

	#region Metodi sovrascritti

	public override void OnCreate(Bundle savedInstanceState)
	{
		base.OnCreate(savedInstanceState);

		mainActivity = (MainActivity)Activity;
	}

	public override void OnActivityCreated(Bundle savedInstanceState)
	{
		base.OnActivityCreated(savedInstanceState);
	}

	public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
	{
		rootView = inflater.Inflate(Resource.Layout.dr_fragment_analisi, container, false);

		rootView.FindViewById<Button>(Resource.Id.analisi_indietro).Click += OnBackClick;
		rootView.FindViewById<Button>(Resource.Id.analisi_avanti).Click += OnProposeClick;
		rootView.FindViewById<ImageButton>(Resource.Id.analisi_aggiungi).Click += OnPreviousClick;
		rootView.FindViewById<ImageButton>(Resource.Id.analisi_immagini).Click += OnNextClick;
		rootView.FindViewById<ListView>(Resource.Id.analisi_lista).ItemClick += OnEntryClick;

		SetLabels();

		// With only one item there is nothing to step through, so the navigation layout is hidden.
		if (AppState2.GetFirstRecord().Items.Count == 1)
			rootView.FindViewById<LinearLayout>(Resource.Id.analisi_layout).Visibility = ViewStates.Gone;

		// ShowRecord needs rootView, so it runs only after inflation; it also sets currentRecordId
		// before the list is first built.
		ShowRecord();

		return rootView;
	}

	#endregion

	#region Metodi privati

	private void OnBackClick(object sender, EventArgs e)
	{
		FragmentNavigator.Pop();
	}

	private void OnProposeClick(object sender, EventArgs e)
	{
		// The two checks are separate ifs, so if both looked-up strings equalled mode, both
		// branches would run.
		if (mode == StringResources.Lookup(18267))
		{
			if (FeatureFlags.CurrentPhase == FeatureFlags.PhaseKind.Middle)
				FragmentNavigator.Push(new InvoiceFormFragment(FeatureFlags.ReferenceMode, FeatureFlags.TargetMode) { OnSubmit = OnInvoiceSubmitted });
			else
				new DateRangePicker() { RangeChanged = OnRangeSelected }.BuildSteps(FeatureFlags.ReferenceMode, FeatureFlags.TargetMode);
		}

		if (mode == StringResources.Lookup(18265))
		{
			if (FeatureFlags.LastPhase == FeatureFlags.PhaseKind.Middle)
				FragmentNavigator.Push(new InvoiceFormFragment(FeatureFlags.OriginMode, FeatureFlags.DestinationMode) { OnSubmit = OnInvoiceSubmitted });
			else
				new DateRangePicker() { RangeChanged = OnRangeSelected }.BuildSteps(FeatureFlags.OriginMode, FeatureFlags.DestinationMode);
		}
	}

	/// <summary>
	/// The form and the picker deliver the same fields, so each callback just forwards to AddEntry.
	/// </summary>
	private void OnInvoiceSubmitted(string code, string description, DateTime date, int quantity, List<Immagine> images)
	{
		AddEntry(code, description, date, quantity, images);
	}

	private void OnRangeSelected(string code, string description, DateTime date, int quantity, List<Immagine> images)
	{
		AddEntry(code, description, date, quantity, images);
	}

	private void OnPreviousClick(object sender, EventArgs e)
	{
		// Wraps backwards: with 3 items, index 0 becomes 2.
		if (currentIndex == 0)
			currentIndex = AppState2.GetFirstRecord().Items.Count - 1;
		else
			currentIndex--;

		ShowRecord();
	}

	private void OnNextClick(object sender, EventArgs e)
	{
		// Wraps forwards: with 3 items, index 2 becomes 0.
		if (currentIndex == AppState2.GetFirstRecord().Items.Count - 1)
			currentIndex = 0;
		else
			currentIndex++;

		ShowRecord();
	}

	private void OnEntryClick(object sender, AdapterView.ItemClickEventArgs e)
	{
		// e.Position indexes notes, which holds only the current item's entries.
		if (notes.Count == 0)
			return;

		// Removes the first entry whose id, name, label and date match the tapped row; the break
		// is needed because continuing a foreach after Remove would throw.
		foreach (var entry in entries)
		{
			if (entry.Id != currentRecordId)
				continue;

			if (entry.Name != notes[e.Position].CodMaster)
				continue;

			if (entry.Label != notes[e.Position].TrackingCode)
				continue;

			if (entry.Date != notes[e.Position].DispatchDate)
				continue;

			entries.Remove(entry);
			break;
		}

		RefreshList();
		ItemsChanged(entries);
	}

	/// <summary>
	/// An entry with the same id, code, description and date counts as a duplicate and is silently
	/// ignored; quantity and images are not compared.
	/// </summary>
	private void AddEntry(string code, string description, DateTime date, int quantity, List<Immagine> images)
	{
		foreach (var entry in entries)
		{
			if (entry.Id != currentRecordId)
				continue;

			if (entry.Name != code)
				continue;

			if (entry.Label != description)
				continue;

			if (entry.Date != date)
				continue;

			return;
		}

		var newEntry = new ChecklistFragment2.MaterialEntry { Id = currentRecordId, Name = code, Label = description, Date = date, Count = quantity, Images = new List<Immagine>() };

		foreach (var image in images)
			newEntry.Images.Add(image);

		entries.Add(newEntry);
		// ShowRecord also calls RefreshList, so the new entry appears at once.
		ShowRecord();

		ItemsChanged(entries);
	}

	private void ShowRecord()
	{
		AppState2.Item record = AppState2.GetFirstRecord().Items[currentIndex];

		var label = rootView.FindViewById<TextView>(Resource.Id.analisi_impianto);
		label.Text = "";
		// Each header line joins a localized caption, a looked-up separator and a record field,
		// with another looked-up string between lines.
		label.Text += ViewHelper.Localize(StringResources.Lookup(18376)) + StringResources.Lookup(18357) + record.Info1 + StringResources.Lookup(18360);
		label.Text += ViewHelper.Localize(StringResources.Lookup(18340)) + StringResources.Lookup(18357) + record.Title + StringResources.Lookup(18360);
		label.Text += ViewHelper.Localize(StringResources.Lookup(18367)) + StringResources.Lookup(18357) + record.Code;

		currentRecordId = AppState2.GetFirstRecord().Items[currentIndex].Id;

		RefreshList();
	}

	private void RefreshList()
	{
		notes.Clear();

		foreach (var entry in entries)
		{
			if (entry.Id != currentRecordId)
				continue;

			var note = new DeliveryNote();

			note.CodMaster = entry.Name;
			note.Carrier = Dialogs.LookupDescription(FeatureFlags.ItemKind.Note, entry.Name);
			note.DispatchDate = entry.Date;
			note.TrackingCode = entry.Label;
			notes.Add(note);
		}

		// A new adapter is set on each refresh rather than updating the old one.
		rootView.FindViewById<ListView>(Resource.Id.analisi_lista).Adapter = new DateRowAdapter(mainActivity, notes);
	}

	private void SetLabels()
	{
		ViewHelper.SetText(rootView, Resource.Id.analisi_intestazione, StringResources.Lookup(18388));

		ViewHelper.SetButtonText(rootView, Resource.Id.analisi_avanti, StringResources.Lookup(18413));
	}

	#endregion

	#region Altro

	public delegate void ListChangedHandler(List<ChecklistFragment2.MaterialEntry> entries);

	#endregion
}
